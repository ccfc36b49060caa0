/*
 * Drives a sliceable menu item: every 0.1 s it checks whether the item's divideAndExplosive has
 * started falling, then loads levelName once, or sets timeScale to 2 for "pause".
 */
using UnityEngine;

public class loadLevel : MonoBehaviour {

public string levelName;
public divideAndExplosive divideScript;
public Transform trans;

public GameObject LoadingIndicator;
public GameObject TextVisible;
public GameObject Slice1;
public GameObject Slice2;
public bool fader;

public bool justOnce;

public loadLevel(){
levelName = "hardLove";
}

	void Start () {
	
	if(divideScript == null){
		divideScript = gameObject.GetComponent<divideAndExplosive>();
	}
	
	
		InvokeRepeating ("Updates", .1f, .1f);
		
	
		trans = transform;
		trans.Rotate(0, Random.Range(0, 360) * 10,0);
	}
	
	public void Updates(){
	// After divide, fallSpeed drops 0.25 per frame from 0, so this passes after 13 frames;
	// justOnce keeps it to one load.
	if(divideScript.fallSpeed < -3 && justOnce == false){
	if(fader){
	LoadingIndicator.SetActive(true);
	TextVisible.SetActive(false);
	Slice1.SetActive(false);
	Slice2.SetActive(false);
	}
			
				if(levelName == "pause"){
                   Time.timeScale = 2;
				}else{
				Application.LoadLevel(levelName);
				}
				justOnce = true;
		}
	}
	
	

	
	// Update is called once per frame
	void Update () {

		
		    trans.Rotate(0, 100 * Time.deltaTime, 0);
	
	
	}
}
