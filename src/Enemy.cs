/*
 * Moves an enemy toward a random offset around the object named player and hits it when closer
 * than 5 units. Start sets the offset and the animation layers. Update tightens the offset once
 * within 20 units, runs the attack cooldown, then either moves through the Mob base or idles. On
 * death it notifies its generator and schedules an item drop.
 */
using UnityEngine;
using System.Collections;

/*
 * Behaviour of a standart enemy
 */
 
public class Enemy : Mob {

	Vector3 diff;

	public float attackWaitValue = 4f;
	public float attackDamage = 10;
	public float sleepDistance = 30;

	Health h;
	float attackWait;
	/// <summary>
	/// Shared by every enemy. Exit sets it when leaving a level, and Update then returns at once.
	/// </summary>
	public static bool freeze = false;
	GameObject targetGameObject;
	bool recalculated;

	protected override void Start () {
		base.Start();
		isEnemy = true;
		mobClass = "enemy";
		h = gameObject.GetComponent("Health") as Health;
		// The offset is about 0.5 plus up to 10 units on each axis, mirrored on x and z by coin
		// flips and flattened to y = 0, so enemies spread around the player instead of stacking.
		diff = new Vector3(0.5f,0,0.5f) + UnityEngine.Random.insideUnitSphere * 10;
		if (Random.Range (0,100)<50)
			diff.x = diff.x * -1;
		if (Random.Range (0,100)<50)
			diff.z = diff.z * -1;
		diff.y = 0;
		
		targetGameObject = GameObject.Find ("player");
		if (targetGameObject != null){
			target = targetGameObject.transform.position  + diff;
		}
		
		animation["idle"].layer = 1;
		if (animation["walk"] != null)
		animation["walk"].layer = 2;
		if (animation["run"] != null)
		animation["run"].layer = 2;
		animation["attack"].layer = 4;
		if (animation["dead"] != null)
		animation["dead"].layer = 5;
		if (animation["die"] != null)
		animation["die"].layer = 5;

		SetTarget (targetGameObject.transform.position + diff);
		base.Update();
	}

	protected override void Update () {
		if (targetGameObject == null || freeze)	return;	
		if (h.life <= 0) 	return;
		
		float dist = Vector3.Distance (targetGameObject.transform.position, gameObject.transform.position);
		// Done only once, with radius 5, so nearby enemies close in tighter.
		if (dist < 20 && !recalculated){
			diff = new Vector3(0.5f,0,0.5f) + UnityEngine.Random.insideUnitSphere * 5;
			if (Random.Range (0,100)<50)
				diff.x = diff.x * -1;
			if (Random.Range (0,100)<50)
				diff.z = diff.z * -1;
			diff.y = 0;		
			recalculated = true;
		}
		
		if (attackWait >0){
			attackWait -= Time.deltaTime;
		}
		
		if (attackWait <= 0 && dist < 5){
			attackWait = attackWaitValue;
			animation.Play ("attack", PlayMode.StopAll);
			Health targetHealth = targetGameObject.GetComponent ("Health") as Health;	
			targetHealth.doHit ((int)attackDamage);
		}
		
		if (attackWait <= 0){
			SetTarget (targetGameObject.transform.position + diff);
			base.Update();		
		}
		else{
			// During the cooldown after an attack, the enemy stands idle at its current spot.
			if (animation["idle"] != null & ! animation.IsPlaying("idle")){
				animation.Blend ("idle");	
			}
			moving = false;
			target = transform.position;
		}		
	}
	
	public override bool OnDie(){
		StartCoroutine(GenerateItemAfterDeath ());
		if (parent != null){
			EnemyGen eg = parent.GetComponent ("EnemyGen") as EnemyGen;
			eg.IAmDead();
		}
		return base.OnDie ();
	}
	
	IEnumerator GenerateItemAfterDeath (){
		Health h = gameObject.GetComponent("Health") as Health;
		yield return new WaitForSeconds(h.timeToDeath-0.2f);
		RandomItemGen rig = gameObject.GetComponent("RandomItemGen") as RandomItemGen;
		rig.Generate();	
	}

	void OnBecameVisible(){
		enabled = true;		
	}

	void OnBecameInvisible(){
		enabled = false;		
	}
}
