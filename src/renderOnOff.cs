using UnityEngine;

public class renderOnOff : MonoBehaviour {

public float on;

	// Update is called once per frame
	void Update () {
	
		// Range(0, 10) on integers gives 0 to 9, so the text shows on 6, 7, 8 and 9, about 40% of
		// frames, which makes it flicker.
		if(Random.Range(0, 10) > 5){
			guiText.text= "Slice to Begin";
		}else{
			guiText.text= string.Empty;
		
		}
	
	}
}
