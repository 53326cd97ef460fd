/*
 * Shows a short text in the centre of the screen for about 1.5 seconds. ShowText or doText stores
 * the text, resets the timer and enables the component. Update adds frame time and disables the
 * component after 1.5 seconds, while OnGUI draws the text.
 */
using UnityEngine;

/* 
 * Convenient class to show text messages in the game
 */

public class BigMessage : MonoBehaviour {

	GUIStyle myStyle;
	public Font myFont;
	bool showGUI;
	string text;
	float counter;

	void Awake(){
		enabled = false;
	}
	
	void Start () {
		myStyle = new GUIStyle ();
		myStyle.normal.textColor = Color.white;
		myStyle.font = myFont;
		myStyle.fontSize = 50;
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.alignment = TextAnchor.UpperCenter;
	}
	
	void Update () {
		counter += Time.deltaTime;

		if (counter >1.5f){
			showGUI = false;
			enabled = false;
		}
	}

	void OnGUI () {
		if (showGUI){
			myStyle.fontSize = 50;
			myStyle.normal.textColor = Color.red;
			GUI.Label (new Rect(Screen.width/2-50, Screen.height/2-25, 100, 50), text, myStyle);
			myStyle.normal.textColor = Color.white;
			// The white copy sits one pixel right and down over the red one, which leaves a red
			// edge around the text.
			GUI.Label (new Rect(Screen.width/2-50+1, Screen.height/2-25+1, 100, 50), text, myStyle);
		}
	}

	public void doText(string _text){
		enabled = true;
		text = _text;
		showGUI = true;
		counter = 0;
	}
	
	public static void ShowText(string _text){
		BigMessage bm = GameObject.Find ("Camera").GetComponent("BigMessage") as BigMessage;
		bm.doText (_text);
	}
}
