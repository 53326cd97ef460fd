/*
 * Moves a character toward target each frame unless paused, then chooses walk, run or idle. A step
 * that lands within a 1-unit sphere of a "scenario"-tagged collider is undone, the mob stops, and
 * OnBlockingColision runs once for each such collider. Reaching target calls OnTarget. Subclasses
 * override these hooks and UpdateAnimation.
 */
using UnityEngine;

public class Mob : Thing {
	
	public Vector3 target;
	protected Vector3 lastposition;
	protected float inc =0;
	protected float distance = 0;
	public float movementSpeed=1f;
	public string mobClass="nothing";
	public bool pause = false;
	public bool moving = false;
	public GameObject lastCol;

	private string currentAnimation;
	private bool in_the_move = false;
	protected virtual void Start () {
		target = transform.position;
	}
	
	// Update is called once per frame
	protected virtual void Update () {
		if(pause) return;
		MoveToTarget();
		UpdateAnimation();
	}
	protected virtual void UpdateAnimation(){
		
		if(moving)  {
			in_the_move=true;
			// Prefers walk, falls back to run only when there is no walk clip.
			if(animation["walk"] != null && !animation.IsPlaying("walk")){
				animation.Play("walk");
			}else  if(animation["walk"] == null && animation["run"] != null && !animation.IsPlaying("run")){
				animation.Play("run");
			}
		}else{
			in_the_move=false;
			if(animation["idle"] != null &&!animation.IsPlaying("idle")){
				animation.Play("idle");
			}
		}
	}
	protected void MoveToTarget(){
		
		if(transform.position == target) {
			moving = false;
			return;
		}
		moving = true;
		lastposition = transform.position;
		
		if(!moving) return;


	
		// MoveTowards never overshoots. At speed 4 and 0.02 s per frame the step is 0.08 units,
		// and a closer target is landed on exactly, which makes the equality test below true.
		transform.position = Vector3.MoveTowards(transform.position, target, movementSpeed * Time.deltaTime);
		
		if(transform.position == target){
			moving = false;
			OnTarget();
		}
		else{
			Collider[] coll = Physics.OverlapSphere(transform.position, 1f);
			foreach(Collider c in coll){
			
				if(c.tag == "scenario"){
					// Snaps back to the position held before this frame's step and makes that the
					// target, so the next Update sees position == target and stays still.
					target = lastposition;
					lastCol = c.gameObject;
					transform.position = target;
					UpdateTarget();
					moving = false;
					OnBlockingColision(c.gameObject);
				}
			}
		}
		
		
	}

	public void StopMovement(){
		moving = false;
		target = transform.position;
		UpdateTarget();
	}
	protected virtual void OnBlockingColision(GameObject obj){
		
	}
	protected virtual void OnTarget(){
	
		if(animation["idle"] != null){
			animation.Blend("idle", 0.7f, 0.1f);
		}
	}
	
	public void UpdateTarget(){
	}

	protected virtual void SetTarget(Vector3 _target){
		target = _target;
		UpdateTarget();
		LookToTarget();
		
	
	}
	
	void OnTriggerEnter(Collider col){
	
		if(col.tag == "escenario"){
			// Entering a trigger with this tag undoes the last step and halts the mob in the same
			// way as a blocking overlap.
			target = lastposition;
			transform.position = target;
			moving = false;
		
		}
	}
	protected  void LookToTarget(){
		transform.LookAt(target);
		
	}
}
