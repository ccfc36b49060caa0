/*
 * Gives the material one random texture from TexArray at start.
 */
using UnityEngine;

public class randomTextureChanger : MonoBehaviour {

	public Texture[] TexArray;
	void Start () {
	
	renderer.material.mainTexture = TexArray[Random.Range(0, TexArray.Length)];
	
	}
	
}
