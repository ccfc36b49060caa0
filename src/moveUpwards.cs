/*
 * A short-lived colored sprite that rises, fades and shrinks, removed after 1 second or when its
 * alpha reaches zero.
 */
using UnityEngine;

public class moveUpwards : MonoBehaviour {

public float speed = .1f;
	// Use this for initialization
	void Start () {
		Destroy(gameObject, 1);
		renderer.material.color = new Color(Random.Range(0,1f),Random.Range(0,1f),Random.Range(0,1f));	
		transform.Rotate(0,0, Random.Range(0,10));
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.up * speed * Time.deltaTime * 1000 * 2);
		Color fadedColor = renderer.material.color;
		// Alpha starts at 1, so with speed 0.1 it drops about 0.033 per frame and empties in about
		// 30 frames.
		fadedColor.a -= speed/3;
		renderer.material.color = fadedColor;
		Vector3 shrunkScale = transform.localScale;
		shrunkScale.x -= speed;
		shrunkScale.y -= speed;
		transform.localScale = shrunkScale;
		
		if(renderer.material.color.a <= 0){
    		Destroy(gameObject);
		}
	}
}
