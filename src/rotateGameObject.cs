using UnityEngine;

public class rotateGameObject : MonoBehaviour {
public Vector3 axis;
public int speed;
	// Update is called once per frame
	void Update () {
		
	transform.Rotate(axis * (speed * Time.deltaTime));
		
	}
}
