/*
 * Starts at a random z angle and shrinks uniformly by speed per second from its initial x scale.
 */
using UnityEngine;

public class particlesReducer : MonoBehaviour {
public float scale;
public float speed;

	void Start () {
		scale = transform.localScale.x;
		float rand = Random.Range(Random.Range(0,360), Random.Range(0,360));
		transform.Rotate(0,0,rand);
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// The guard keeps the applied scale from going negative.
		if(scale > 0){
    		transform.localScale = new Vector3(scale, scale, scale);
		}
		scale -= speed * Time.deltaTime;
	}
}
