using UnityEngine;

public class setGuiTextureToFullScreen : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
		// Rect is a struct, so the changed copy is written back into pixelInset.
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		guiTexture.pixelInset = inset;
		// Only this sizing script is removed after its one-time setup; the texture remains.
		Destroy(this);
	}
	
}
