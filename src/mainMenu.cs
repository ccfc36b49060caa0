/*
 * Title screen GUI: the play button shows "Loading..." and loads the Menu level after half a
 * second, while the other controls open Credits or, with Escape, quit.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour {

public GUISkin skin;

public string loading;
public string urlString;

public float timeScale;

public mainMenu(){
loading = "playGame";
urlString = "https://play.google.com/store/apps/details?id=com.example.app";
timeScale = 1;
}

 void OnGUI () {
    	
		GUI.skin = skin;
		
     	int halfHeight = Screen.height / 2;
        if (GUI.Button(new Rect(Screen.width - 250, halfHeight - 150, 220, 60), loading)) {
         	loading = "Loading...";
			Invoke ("loadlevel", .5f);
        }
		
		if (GUI.Button(new Rect(Screen.width - 263, halfHeight + 95, 220, 60), "credits")) {
		   Application.LoadLevel("Credits");
		
		}
		
	
	   	
		if(Input.GetKey("escape")) {
		Application.Quit();
		}
	 }
	 
	 void Update(){
	 // Holds time at 1 each frame, undoing the faster rate GameController sets.
	 Time.timeScale = timeScale;
	 }
	 
	 public void loadlevel(){
		Application.LoadLevel("Menu");
	 }
	 
}
