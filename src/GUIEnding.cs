/*
 * Draws the ending screen with the assigned skin: a full-screen background, a centred logo, and a
 * box holding a win message and two buttons. Main Menu loads the MainMenu scene and Quit exits,
 * each after playing the button sound.
 */
using UnityEngine;

/*
 * Gui menu for the ending screen
 */
 
public class GUIEnding : MonoBehaviour {
	public Texture2D logoTexture;
	public Texture2D buttonTexture;
	public Texture2D bgTexture;
	public AudioClip sfxButton;
	public GUISkin newSkin;
	
	void Start(){}

	void doMenu(){		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), bgTexture);
		GUI.Label(new Rect(Screen.width/2-logoTexture.width/2,0,logoTexture.width,logoTexture.height), logoTexture);	
		
		GUI.BeginGroup (new Rect(Screen.width/2-150,10+logoTexture.height,300,300));
		GUI.Box (new Rect(0,0,300,200), "");
		
		GUIStyle style = GUI.skin.GetStyle("Label");
		// This edits the skin's own Label style, so later labels that use it keep the last size
		// set.
		style.fontSize = 40;
		GUI.Label (new Rect(0,5,300,81), "YOU WIN!", style);	
		style.fontSize = 20;
		GUI.Label (new Rect(0,35,300,81), "Thank you for playing!", style);

		if (GUI.Button (new Rect(55,100,180,40), "Main Menu")) {
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			Application.LoadLevel("MainMenu");
		}
		if (GUI.Button (new Rect(55,150,180,40), "Quit")) {
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			Application.Quit();
		}
		GUI.EndGroup();
	}
	
	void OnGUI () {
		GUI.skin = newSkin;
		doMenu();
	}	
}
