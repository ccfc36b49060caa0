/*
 * Launches the item once along its up axis and enables its spin, on a child named BeerBottle for
 * bombs.
 */
using UnityEngine;

public class rigidBodySphere : MonoBehaviour {

private float force;
public float forcemin;
public float forcemax;

		public rigidBodySphere(){
		force = 3000;
		forcemin = 3000;
		forcemax = 3000;
		
		}
		
		// Use this for initialization
			
		void Start () {

	
		    force = Random.Range(forcemin, forcemax);
			gameObject.layer = 1;
			// Adds up to 0.5% jitter, so 3000 becomes 2985 to 3015.
			force = Random.Range(force - force/200, force + force/200);
			
			
			// Items on layer 1 pass through one another.
			Physics.IgnoreLayerCollision(1, 1);

			rigidbody.AddForce(transform.up * force);
			
			if(gameObject.name.Contains("bomb")){
			
			gameObject.transform.Find("BeerBottle").GetComponent<individualRotate>().canRotate = true;
			}else{
			gameObject.GetComponent<divideAndExplosive>().inr.canRotate = true;
			}

		}
}
