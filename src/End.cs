/*
 * Shows a full-screen image with two text-less styled buttons: the upper one loads the scene
 * "mainScene" and the lower one loads "mainMenu".
 */
using UnityEngine;

public class End : MonoBehaviour {

	// Input the reference to the image
	[SerializeField]
	private Texture texture;
	
	[SerializeField]
	private GUIStyle Customstart;
	
	[SerializeField]
	private GUIStyle Customexit;

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), texture);
		// The x position is a seventh of the screen width less 50, so a 700-pixel-wide screen puts
		// both buttons at x 50.
		if (GUI.Button (new Rect (Screen.width / 7 - 50, Screen.height * 1 / 3,150,50), string.Empty, Customstart)) {
			Application.LoadLevel ("mainScene");
		}
		if(GUI.Button(new Rect(Screen.width / 7 - 50, Screen.height * 2 / 3,150,50), string.Empty, Customexit))
		{
			Application.LoadLevel("mainMenu");
		}
	}
}
