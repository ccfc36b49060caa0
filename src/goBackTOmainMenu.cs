/*
 * A bottom-right Back button or the Escape key loads the Tittle level.
 */
using UnityEngine;

public class goBackTOmainMenu : MonoBehaviour {

public GUISkin skin;


 void OnGUI () {
    	
		GUI.skin = skin;
        if (GUI.Button(new Rect(Screen.width - 140, Screen.height - 80, 140, 60), "Back")) {
           Application.LoadLevel("Tittle");
        }
		
		
		if(Input.GetKey("escape")) {
		Application.LoadLevel("Tittle");
		}
    }
}
