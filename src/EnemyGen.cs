/*
 * Spawns an enemy prefab five units to one side, chosen by generationDirection, while the player
 * is within sleepDistance and fewer than maxCreatures are alive. The timer starts one second short
 * of generationTime, so the first spawn comes after one second in range. Spawned Things get this
 * object as parent, so their IAmDead call frees a slot.
 */
using UnityEngine;

/*
 * Behaviour for the enemy generator
 */

public class EnemyGen : MonoBehaviour {

	public enum Direction
	{
		Down,
		Up,
		Left,
		Right
	};	

	public float generationTime = 10;
	public int maxCreatures = 1;
	float counter;
	public GameObject generatedEnemy;
	int creatureCounter;
	public Direction generationDirection;
	public float sleepDistance = 75;
	static bool stopGen = false;
	GameObject player;
	
	void Start () {
		player = GameObject.Find ("player");
		counter = generationTime - 1;
	}

	public void IAmDead(){
		creatureCounter --;
	}
	
	void Update () {
		if (stopGen) return;
		
		float dist = Vector3.Distance (player.transform.position, gameObject.transform.position);
		if ( dist > sleepDistance)
			return;
		
		counter += Time.deltaTime;
		
		if (counter > generationTime && creatureCounter < maxCreatures){
			creatureCounter++;
			Vector3 diff = new Vector3(0,0,-5);
			switch (generationDirection) {
			case Direction.Down:
				diff = new Vector3(0,0,-5);
				break;
			case Direction.Up:
				diff = new Vector3(0,0,5);
				break;
			case Direction.Left:
				diff = new Vector3(-5,0,0);
				break;
			case Direction.Right:
				diff = new Vector3(5,0,0);
				break;	
			}
			
			Vector3 pos = transform.position + diff;
			GameObject go = Instantiate (generatedEnemy, pos, Quaternion.identity) as GameObject;
			// The timer resets only when an enemy spawns, so a full generator spawns again as soon
			// as a slot frees.
			counter = 0;
			Thing t = go.GetComponent ("Thing") as Thing;
			t.parent = gameObject;
		}
	}
}
