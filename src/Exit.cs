/*
 * A trigger that sends the player to a door in this level or to another level. For the same level,
 * the player is placed at StartPoint plus the door number and keeps its height. For another level,
 * keys, life and gold go into the Data object, enemies freeze, and GoToLevel loads the scene after
 * a fade.
 */
using UnityEngine;

/*
 * Trigger exit of the level
 */

public class Exit : MonoBehaviour {

	public int goToLevel;
	public int goToDoor;
	public AudioClip sfxNextLevel;

	void OnTriggerEnter (Collider col) {
		Player p = col.gameObject.GetComponent ("Player") as Player;
		if ( p!= null) {
			GameObject data = GameObject.Find ("DataObject");
			Data m = data.GetComponent ("Data") as Data;
			if (m.currentLevel == goToLevel){
				GameObject sp = GameObject.Find ("StartPoint" + goToDoor);
				Vector3 newPos = sp.transform.position;
				newPos.y = col.gameObject.transform.position.y;
				col.gameObject.transform.position= newPos;
				p.StopPlayerActions();			
			}
			else{
				AudioSource.PlayClipAtPoint(sfxNextLevel, transform.position);
				m.goingToDoor = goToDoor;
				m.goingToLevel = goToLevel;
				m.keys = p.keys;
				Health health = p.gameObject.GetComponent ("Health") as Health;			
				m.life = health.life;
				m.gold = p.gold;	
				Debug.Log ("life "+ m.life);
				Enemy.freeze = true;
				FadeOut.DoFadeOut(GoToLevel);
			}
		}
	}

	public static void GoToLevel(){
		GameObject data = GameObject.Find ("DataObject");
		Data m = data.GetComponent ("Data") as Data;
		m.currentLevel = m.goingToLevel;
		// Level 4 and above load the Ending scene, while for example 2 loads level2.
		if (m.goingToLevel>=4)
			Application.LoadLevel("Ending");
		else
			Application.LoadLevel("level" + m.goingToLevel);
	}
}
