using UnityEngine;

public class setGuiTextureToFullScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
		// Rect is a struct, so each change is copied back into pixelInset before the next edit.
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;
		inset = guiTexture.pixelInset;
		inset.height = Screen.height;
		guiTexture.pixelInset = inset;
		// Only this sizing script is removed after its one-time setup; the texture remains.
		Destroy(this);
	}
	
}
