/*
 * Spawns a random prefab from LoveShapes every interval seconds, tilted by a random z angle,
 * parented under SlicedItemsParent and destroyed after 10 seconds.
 */
using UnityEngine;
using System.Collections;

public class LoveShapeGenerator : MonoBehaviour {

	public GameObject[] LoveShapes;
	public GameObject SlicedItemsParent;
	public float startTime;
	public float interval;
	
	// 角度の最小値、最大値
	public float randommin;
	public float randommax;
	private float angle;
	public Quaternion originalRotation;
	public Transform thisTransform;
	
	
	public GameObject love;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("CoStart");
	}
			
	IEnumerator CoStart(){
		// CoStart runs CoUpdate back to back forever; spawning stops once missCount reaches 3, but
		// the loop keeps waiting.
		while(true){
		   yield return StartCoroutine(CoUpdate());
		}
	}

	
	IEnumerator CoUpdate(){
		yield return new WaitForSeconds(interval);
	
		Invoke("genLoveShapes", 0f);
		thisTransform = transform;
		originalRotation = thisTransform.rotation;
	
	
	}
	
	
	public void genLoveShapes(){
	
		if(GameController.missCount >= 3){
			return;
		}
	
		angle = Random.Range(randommin, randommax);
		// The instance copies this rotation, and rigidBodySphere pushes along its up axis, so the
		// tilt sets the launch direction.
		thisTransform.eulerAngles = new Vector3(thisTransform.eulerAngles.x, thisTransform.eulerAngles.y, angle);
		love = Instantiate(LoveShapes[Random.Range(0,  LoveShapes.Length)], transform.position, transform.rotation) as GameObject;
		love.transform.parent = SlicedItemsParent.transform;
		
		
		love.audio.Play();
		Destroy(love, 10);
	}
}
