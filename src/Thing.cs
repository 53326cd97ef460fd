/*
 * Marks scene objects with a ThingType, a display name and an enemy flag; OnDie returns true
 * unless a subclass such as Player overrides it.
 */
using UnityEngine;

public class Thing : MonoBehaviour {
	
	public enum ThingType {
		Enemy,
		Item,
		Door,
		Other
	}
	
	public ThingType type = ThingType.Other;
	
	public string name="No Name";
	public bool isEnemy = false;
	public GameObject parent;
	public bool dead = false;
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}
	public virtual bool OnDie(){
		return true;
	}
}
