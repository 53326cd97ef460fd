/*
 * Draws the player's life bar at the top left. The empty texture is drawn at full width, then the
 * full texture inside a group clipped to the life fraction.
 */
using UnityEngine;

/*
 * Gui for the player's life
 */
 
public class GuiLifeBar : MonoBehaviour {

	public Texture2D lifeBar;
	public Texture2D fullLifeBar;
	Health myHealth;
	
	void Start () {
		GameObject player = GameObject.Find ("player");
		myHealth = player.GetComponent ("Health") as Health;
	}

	void OnGUI () {
		
		// The float cast keeps the fraction, so for example 40 of 100 gives 0.4.
		float progress = (float)myHealth.life/myHealth.maxLife;
		
	    GUI.BeginGroup (new Rect (50, 10, fullLifeBar.width, fullLifeBar.height));
	        GUI.DrawTexture ( new Rect(0,0,fullLifeBar.width, fullLifeBar.height), lifeBar, ScaleMode.ScaleToFit, true);
	    GUI.EndGroup ();
		
		GUI.BeginGroup (new Rect (50, 10, fullLifeBar.width*progress, fullLifeBar.height));
	        GUI.DrawTexture ( new Rect(0,0,fullLifeBar.width, fullLifeBar.height), fullLifeBar, ScaleMode.ScaleToFit, true);
	    GUI.EndGroup ();
	}
}
