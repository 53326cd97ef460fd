/*
 * Draws an IMGUI game-over screen on each OnGUI pass, with buttons to restart, go to the main menu
 * or quit. Start plays the music clip once. Continue starts a fade whose callback, ReStartGame,
 * refills life, zeroes gold and keys in the DataObject's Data, and then reloads the level named by
 * goingToLevel.
 */
using UnityEngine;

public class GUIGameOver : MonoBehaviour {

	public GUISkin newSkin;
	public GUIStyle guiStyle;
	public Texture2D logoTexture;
	public AudioClip sfxButton;
	public Texture2D buttonTexture;
	public Texture2D bgTexture;

	/// <summary>
	/// Set once Continue is pressed, so clicks during the fade are ignored; no code path clears it.
	/// </summary>
	private bool pressed=false;
	public AudioClip bgm;
	void Start () {
		AudioSource.PlayClipAtPoint(bgm, transform.position);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Components / main menu
	void doMenu(){

		// Background
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bgTexture);

		// Logo
		GUI.Label(new Rect(Screen.width/2-(logoTexture.width/2),0, logoTexture.width, logoTexture.height), logoTexture );
	 	GUI.BeginGroup(new Rect(Screen.width/2-((300/2)), logoTexture.height+(10), 300,300));
		GUI.Box(new Rect(0,0,300,300),"");

		GUIStyle curstyle = GUI.skin.GetStyle("Label");
		// GetStyle returns the skin's own Label style, so this size stays on the skin for every
		// later label drawn with it.
		curstyle.fontSize = 40;
		GUI.Label (new Rect(0, 5, 300, 81),"GAME OVER", curstyle);

		if(GUI.Button( new Rect(55,100,180, 40), "Continue") && pressed == false){
			FadeOut.DoFadeOut(new FadeOut.OnEndFade(ReStartGame));
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			pressed = true;
		}

		if(GUI.Button( new Rect(55,150,180, 40), "Main Menu") && pressed == false){
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			Application.LoadLevel("MainMenu");
		}


       if(GUI.Button( new Rect(55,200,180, 40), "Quit") && pressed == false){
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			Application.Quit();
		}
		GUI.EndGroup();
	}
	public void ReStartGame(){
		GameObject dataObject = GameObject.Find ("DataObject");
		
		// Needs a DataObject with a Data component. goingToLevel is left as it is, so a
		// goingToLevel of 2 reloads "level2".
		Data dataObj = dataObject.GetComponent("Data") as Data;
		dataObj.life = 100;
		dataObj.gold = 0;
		dataObj.keys = 0;
		
		Application.LoadLevel("level" + dataObj.goingToLevel);
	}


	void OnGUI(){
		GUI.skin = newSkin;
		doMenu();
	}

}
