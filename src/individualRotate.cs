/*
 * Pulses the object's scale around its starting size and, once rigidBodySphere sets canRotate,
 * spins Heart objects three times faster than Beer ones.
 */
using UnityEngine;

public class individualRotate : MonoBehaviour {

    // 変数
    float spin;
	public float speed;
	public float scaleEffect;
	public float effectCounter;
	
	public Vector3 originalScale;
	public Transform trans;

	
	public bool canRotate;

	void Start () {
	
	trans = transform;
	
	spin = Random.Range(-1.5f, 1.5f);
		
		// Values in [0, 0.2] and [-0.2, -0.01] become 0.2 before scaling by speed.
		if(spin <= .2f && spin >= 0)
		spin = .2f;
		
	  	if(spin >= -.2f && spin <= -.01f)
		spin = .2f;
	
		spin *= speed;
		
	  	float r = Random.Range(.1f, .3f);
	  	originalScale = trans.localScale;
	}
	
	// Update is called once per frame
	void Update () {
	
	// Sine over 5 adds up to 0.2 on each axis; effectCounter sets the phase step per frame.
	float waveScale = Mathf.Sin(scaleEffect)/5;
	trans.localScale = originalScale + new Vector3(waveScale, waveScale, waveScale);
	scaleEffect += effectCounter;

	
	if(gameObject.name.Contains("Heart") && canRotate){
		
		trans.Rotate(spin * 3, spin * 3, spin * 3);
	
		}
		
	if(gameObject.name.Contains("Beer") && canRotate){
		trans.Rotate(spin, spin, spin);
		}
		
	}
	
	 void OnBecameVisible (){
	 	
		if(gameObject.name.Contains("Heart")){
			Destroy(gameObject);
		}
		
	  }
}
