/*
 * Lives half a second; layers 20 and 1 stop colliding.
 */
using UnityEngine;

public class SpheresScript : MonoBehaviour {

public Color color;
	void Start () {
		Destroy(gameObject, .5f);
		Physics.IgnoreLayerCollision(20, 1);
	}

	void Update () {
	}
}
