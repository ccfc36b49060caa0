/*
 * Runs a play level: up to two touches each raycast to slice items tagged "cutble", score them and
 * move pointer objects. divideAndExplosive raises the static missCount when an unsliced item
 * leaves view, and Update shows each new count and ends the round at three. A round end, a bomb
 * slice, Escape or the pause button all run the same pause steps and call retryMenu, and isPause
 * keeps those steps to one run.
 */
using UnityEngine;


public class GameController : MonoBehaviour {
	public Transform[] pointers;
	public bool isMenuLevel;
	public Camera cam;
	public float buttonPressedTime;
	/// <summary>
	/// Written to Time.timeScale every frame, so the default of 2 runs play at double speed.
	/// </summary>
	public float timeScale = 2f;
	
	public TrailRenderer trail;
	
	public bool isPause;
	
	public GameObject SlicedItemsParent;
	public GameObject SlowMotionGO;
	public GameObject RateUs;
	public GameObject DifficultIndicator;
	
	public int lastMissCount;
	public Texture[] missTex;
	public GameObject missDisplayerObject;
	
	public AudioSource audioMiss;
	public AudioClip[] audioShoot;
	
	public int scoreCounter;
	public int scoreMultiplayer = 1;
	
	public GameObject[] splashEffect;
	public GameObject splashParticle;
	
	public GUIText score;
	public GUIText scoreStatic;
	public GameObject displayText;
	
	/// <summary>
	/// Reset in Start, raised by divideAndExplosive and capped there at 3.
	/// </summary>
	public static int missCount;
	
	public GameObject retryMenuObject;
	public GUISkin skin;
	public Texture pauseTexure;


	void Start () {
		Vector3 gravity = Physics.gravity;
		// Stronger than default gravity; each Start replaces any earlier value, including the
		// -8000 set at game over.
		gravity.y = -30.41f;
		Physics.gravity = gravity;
	
		if(Application.loadedLevelName.Contains("Menu")){
			isMenuLevel = true;
		}
	
	missCount = 0;
	}
	
	// Update is called once per frame
	
	
	void Update(){
		
	Time.timeScale = timeScale;
	
	
	// Indexes missTex by counts 0 to 3; each change shakes the display for 0.3 s and plays the
	// miss sound.
	if(lastMissCount != missCount && missCount < 4){
		
		missDisplayerObject.guiTexture.texture = missTex[missCount];
		lastMissCount = missCount;
		
		shakeGameObjectPosition shake = missDisplayerObject.AddComponent<shakeGameObjectPosition>();
		shake.timeOut = .3f;
		shake.shakeAmount = 2;
		
		audioMiss.Play();
		
		}
	
	
		if(missCount >= 3 && isPause == false){
	
		isPause = true;
		RateUs.SetActive(true);
		SlicedItemsParent.SetActive(false);	
		SlowMotionGO.SetActive(false);
		DifficultIndicator.SetActive(false);	
		pauseTexure = null;
		
		Vector3 gravity = Physics.gravity;
		// Huge gravity drops the remaining rigidbodies out of view.
		gravity.y = -8000;
		Physics.gravity = gravity;
		Invoke("retryMenu", 0);
		
		}
	
	
		if (Input.touchCount > 0){
			
		for (var i = 0; i < Input.touchCount; i++){
			
			// Only touches 0 and 1 are used, so pointers needs two entries.
			if (i == 0){
				
				pointers[0].position = MousePoint(Input.touches[0].position);
				sliceAt(Input.touches[0].position);
				Vector3 pointerPosition = pointers[0].position;
				// The fixed depth keeps the pointer on one plane.
				pointerPosition.z = -78.8f;
				pointers[0].position = pointerPosition;
				
			}else if(i == 1){
				
				pointers[1].position = MousePoint(Input.touches[1].position);
				sliceAt(Input.touches[1].position);
				Vector3 pointerPosition = pointers[1].position;
				pointerPosition.z = -78.8f;
				pointers[1].position = pointerPosition;
			
			}
			
		}
			

    	}
		
		
		if(Input.GetKey(KeyCode.Escape)) {
			if(isPause == false){
			
			if(Application.loadedLevelName =="Menu"){
				
				Application.LoadLevel(0);
			}else{
			
				RateUs.SetActive(true);
				SlicedItemsParent.SetActive(false);	
				SlowMotionGO.SetActive(false);
				DifficultIndicator.SetActive(false);
				pauseTexure = null;
			
				Invoke("retryMenu", 0);
				isPause = true;
			}
			}
		}
	}
	
	/// <summary>
	/// Returns the ray's hit point within 1500 units, whether or not Raycast hit anything.
	/// </summary>
	public Vector3 MousePoint(Vector3 mousePos)
	{
		Ray ray = cam.ScreenPointToRay(mousePos);
		RaycastHit hit;
		
		Physics.Raycast(ray, out hit, 1500);
		
		Debug.DrawRay(ray.origin, ray.direction * 10, Color.yellow);
		return hit.point;
		
		

	}
	
	/// <summary>
	/// Returns Vector3.zero on every path.
	/// </summary>
	public Vector3 sliceAt(Vector3 mousePos){
		
		Ray ray = cam.ScreenPointToRay(mousePos);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 1500)){
			
			if(hit.collider.tag == "cutble" ){
				
				// Retagging stops later rays from slicing the same item twice.
				hit.collider.tag = "Finish";
				
				string name = hit.collider.gameObject.name;
				GameObject splashObject = null;
				
				if(name.Contains("love")){
				
					// The splash prefab matches the item's random material index, so splashEffect
					// needs an entry for each index.
					float materialIndex = hit.collider.gameObject.GetComponent<divideAndExplosive>().currentmaterial;
					splashObject = Instantiate(splashEffect[(int)materialIndex], hit.point, Quaternion.identity) as GameObject;
					Instantiate(splashParticle, hit.point, Quaternion.identity);
			
		
				} else if(name.Contains("bomb")) {
					Destroy(hit.collider.gameObject);
					
					if(isPause == false){
		
					isPause = true;
					RateUs.SetActive(true);
					SlicedItemsParent.SetActive(false);	
					SlowMotionGO.SetActive(false);
					DifficultIndicator.SetActive(false);
					pauseTexure = null;
		
					// Index 5 is the bomb splash.
					splashObject = Instantiate(splashEffect[5], hit.point, Quaternion.identity) as GameObject;
					
					Vector3 gravity = Physics.gravity;
					gravity.y = -8000;
					Physics.gravity = gravity;
					
					cam.gameObject.AddComponent<shakeGameObjectPosition>();
					// Score is saved under the level name, and the retry menu waits two seconds of
					// scaled time.
					PlayerPrefs.SetString(Application.loadedLevelName, score.text);
					Invoke("retryMenu", 2);
					
		
					}
					
					// Bombs leave here, before scoring or dividing.
					return Vector3.zero;
				}
				
				if(isPause == false){
					scoreCounter += scoreMultiplayer;
					
					if(scoreMultiplayer > 1){
						// For example, a count of 13 with a multiplier of 3 shows "13 (x3)".
						score.text = scoreCounter + " (x" + scoreMultiplayer + ")";
					}else{
						score.text = scoreCounter.ToString();
					
					}
				}
				
				
				shakeGameObjectPosition shakeScore = score.gameObject.AddComponent<shakeGameObjectPosition>();
				shakeScore.timeOut = .3f;
				shakeScore.shakeAmount = .001f;
				

				divideAndExplosive divider = hit.collider.gameObject.GetComponent<divideAndExplosive>();
				
				// The collider is removed a second later, while divide starts the fall now.
				Destroy(hit.collider, 1);
				divider.divide();
				audio.clip = audioShoot[Random.Range(0, audioShoot.Length)];
				audio.Play();
				
				if(isMenuLevel){
					return Vector3.zero;
				}
				
				if(name.Contains("Button")){
					return Vector3.zero;
				}
				
				float rand = Random.Range(Random.Range(0, 360), Random.Range(0, 360));
			
			
			
				if(splashObject != null){
				splashObject.transform.Translate(0f, 0f, 100);
				}
				
				
				
				
			}
		}
		
		return Vector3.zero;
	}
	
	/// <summary>
	/// Writes the score without any multiplier suffix.
	/// </summary>
	public void retryMenu(){
		Instantiate(retryMenuObject);
		scoreStatic.text = string.Empty;
		score.text = scoreCounter.ToString();
		cam.audio.Stop();
	
	}
	
	
	public void OnGUI () {
		
		GUI.skin = skin;
		
		GUI.backgroundColor = new Color(0, 0, 0, 0);
		
		if(Application.loadedLevelName.Contains("Menu")){
			return;
		}
		
		// A 64-pixel button 6 pixels from the bottom-right corner; after a pause pauseTexure is
		// null, so it shows no image.
		if (GUI.Button(new Rect(Screen.width - 70, Screen.height - 70, 64, 64), pauseTexure)) {
			
			if(isPause == false){
			
				RateUs.SetActive(true);
				SlicedItemsParent.SetActive(false);	
				SlowMotionGO.SetActive(false);
				DifficultIndicator.SetActive(false);
				pauseTexure = null;
			
				Invoke("retryMenu", 0);
				isPause = true;
			}
		}
		
	}
	
}
