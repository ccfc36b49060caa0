/*
 * Shows a random splash texture and fades its tint alpha from 1 to 0 over 6 seconds, when Destroy
 * removes it.
 */
using UnityEngine;

public class splashTextureChange : MonoBehaviour {

public Texture[] textures;

public Color color;

public float i;

public splashTextureChange(){
    
	i = 1;

}
	void Start () {
	
		Destroy(gameObject, 6);
		renderer.material.mainTexture = textures[Random.Range(0, textures.Length)];
		
		color = renderer.material.GetColor("_TintColor");
	
	}
	
	// Update is called once per frame
	void Update () {
	
		i -= (Time.deltaTime / 6);
		color.a = i;
			
		renderer.material.SetColor("_TintColor", color);
		
	}
}
