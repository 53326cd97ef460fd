/*
 * Draws the player's key count and gold next to their icons, reading the Player component on this
 * same object on each GUI pass.
 */
using UnityEngine;

/*
 * HUD for the keys and coins
 */

public class GuiStatus : MonoBehaviour {
	
	public Texture2D key;
	public Texture2D coins;
	public Font myFont;
	GUIStyle myStyle;
	Player myPlayer;
	
	void Start () {
		myStyle = new GUIStyle ();
		myStyle.normal.textColor = Color.white;
		myStyle.fontSize = 30;
		myStyle.font = myFont;
		myPlayer = gameObject.GetComponent ("Player") as Player;
	}
	
	void OnGUI () {
	    GUI.BeginGroup (new Rect (10, 40, 400, 80));
			GUI.DrawTexture (new Rect (0,0,key.width, key.height*0.8f), key, ScaleMode.ScaleToFit, true);
			// Numbers are padded with zeros to fixed widths, so 3 keys show as 03 and 250 gold as
			// 000250.
			GUI.Label (new Rect (key.width+8,12,200,81), myPlayer.keys.ToString().PadLeft(2,'0'), myStyle);
			GUI.DrawTexture (new Rect (110,0,coins.width, coins.height*0.8f), coins, ScaleMode.ScaleToFit, true);
			GUI.Label (new Rect (110+coins.width+2,12,200,81), myPlayer.gold.ToString().PadLeft(6,'0'), myStyle);
	    GUI.EndGroup ();
	}
}
