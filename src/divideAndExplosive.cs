/*
 * A sliceable item made of two halves, a1 and b1. Start removes the halves' colliders so rays hit
 * only the whole item, and it picks a random material index that GameController reads to choose
 * the splash. An item that leaves view unsliced counts a miss, while divide, called on a slice,
 * makes it fall as the halves drift and spin apart.
 */
using UnityEngine;

public class divideAndExplosive : MonoBehaviour {
public GameObject a1;
public GameObject b1;

public individualRotate inr;



public float a;
public float vector;
public int speed;
public float fallSpeed;
public Transform trans;
public bool isDown;

public Transform a1Transform;
public Transform b1Transform;

public Material[] TexArray;
public float currentmaterial;

public Vector3 originalScale;

	public divideAndExplosive(){
		speed = 2;
	}
	
	void Start () {
	
		Destroy(a1.collider);
		Destroy(b1.collider);
		
		trans = transform;
		
		originalScale = inr.transform.localScale;
		
		inr.enabled = true;
		
		// The int overload gives 0 to Length - 1, stored as a float.
		currentmaterial = Random.Range(0, TexArray.Length);
		
		Material tex = TexArray[(int)currentmaterial];
		
		if(gameObject.name.Contains("love")){
		
		a1.renderer.material = tex;
		b1.renderer.material = tex;
	
		}
		
		a1Transform = a1.transform;
		b1Transform = b1.transform;
		
	}
	
	void OnBecameInvisible(){
		Destroy(gameObject);
		
		// isDown is set by divide, so only unsliced items add a miss, and never past 3.
		if(isDown == false && GameController.missCount < 3){
			GameController.missCount++;
		}
	}
	
	public void divide () {
	
		Destroy(gameObject, 20);
		Destroy(rigidbody);
		
		inr.transform.localScale = originalScale;
		inr.enabled = false;
	    isDown = true;
		
		a = Random.Range(-.5f, .5f);
		
		if(a <= .2f && a >= 0)
		a = .2f;
		
	  	if(a >= -.2f && a <= -.01f)
		a = .2f;
		
		vector = Random.Range(-.5f, .5f);
	
		if(vector <= .2f && vector >= 0)
		vector = .2f;
	
	  	// Together with the check above, any value from -0.2 to 0.2 becomes 0.2.
	  	if(vector >= -.2f && vector <= .01f)
		vector = .2f;
	
		a *= speed;
	}
	

	
	void Update () {
	
	    if (isDown){
			
			if(inr.enabled){
				inr.transform.localScale = originalScale;
			}
			
			inr.enabled = false;
		
			// The fall speeds up by 0.25 each frame.
			fallSpeed -= .25f;
		
			trans.Translate(0, fallSpeed * Time.deltaTime, 0);

		trans.rotation = Quaternion.identity;

			a1Transform.Translate(Vector3.right * vector);
			b1Transform.Translate(transform.up * vector);
			
			a1Transform.Rotate(a, 0, 0);
			b1Transform.Rotate(a, 0, 0);
			

	
    }

    }
}
