/*
 * Bloom runs only on screens wider than 800 pixels.
 */
using UnityEngine;

public class disableBloom : MonoBehaviour {
	
	public BloomAndLensFlares bloom;
	// Use this for initialization
	void Start () {
		if(Screen.width > 800){
			bloom.enabled = true;
		}else{
			bloom.enabled = false;
		}
	}

}
