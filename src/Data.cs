using UnityEngine;

/*
 * For retaining score status througth the game levels
 */

public class Data : MonoBehaviour {

	/// <summary>
	/// Filled by Exit just before a level change.
	/// </summary>
	public int life;
	public int gold;
	public int keys;
	public int goingToDoor;
	public int goingToLevel;
	public int currentLevel;
	
}
