using UnityEngine;

/// <summary>
/// Added at runtime by GameController, which sets timeOut and shakeAmount before Start reads them;
/// the object jitters each frame, then snaps back and the component removes itself.
/// </summary>
public class shakeGameObjectPosition : MonoBehaviour {
	
	public bool isShake = true;
	public Vector3 originalPosition;
	public float shakeAmount = .4f;
	public float timeOut = 2;
	// Use this for initialization
	
	void Start () {
		originalPosition = transform.position;
	
		Invoke("destroyGameObject", timeOut);
	
	}
	
	void destroyGameObject(){
		
		isShake = false;
		// Offsets accumulate, so the start position is restored.
		transform.position = originalPosition;
		Destroy(this);
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isShake){
			 transform.Translate(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount));
		}
	}
}
