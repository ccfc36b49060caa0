/*
 * Grows the object up to scale 1, turning it 5 degrees a frame toward zero rotation.
 */
using UnityEngine;

public class gameObjectSizeIncrease : MonoBehaviour {

public float scale;
public float speed;

    void Start() {
    transform.localScale = new Vector3(0.01f,0.01f,0.01f);
    }
	
	// Update is called once per frame
	void Update () {
		// Growth is proportional to scale, so the scale field must start above zero.
		scale += speed * (Time.deltaTime) * scale;
	
		if(scale > 1){
    		scale = 1;
		
		}
		transform.localScale = new Vector3(scale, scale, scale);
		transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(0, 0, 0), 5);
	}
}
