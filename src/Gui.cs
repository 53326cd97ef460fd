using UnityEngine;

/*
 * Shows name of mobs in the game when the player touches the mob using the mouse.
 */

public class Gui : MonoBehaviour {

	public Texture2D nameBar;
	string targetName;
	GUIStyle centeredStyle;

	void Start(){
		centeredStyle = new GUIStyle ();
		centeredStyle.normal.textColor = Color.white;
		centeredStyle.alignment = TextAnchor.MiddleCenter;
	}
	
	void Update(){}

	/// <summary>
	/// The type is ignored; only the name is shown.
	/// </summary>
	public void NotifyTarget(string name, Thing.ThingType type){
		targetName = name;	
	}
	
	public void NotifyNoTarget(){
		targetName =null;
	}

	void OnGUI () {
		if (targetName!=null){
			// The group starts 50 pixels left of the screen centre, and the bar and label are
			// drawn 10 pixels above it.
			GUI.BeginGroup(new Rect(Screen.width/2-50,0,296,81));
			// Without a nameBar texture nothing is drawn, even when a name is set.
			if (nameBar != null){
				GUI.DrawTexture(new Rect(0,-10,200,81), nameBar, ScaleMode.ScaleToFit, true);
				GUI.Label (new Rect(0,-10,200,81), targetName, centeredStyle);
			}
			GUI.EndGroup();
		}
	}
}
