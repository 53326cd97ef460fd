/*
 * Drives the player by mouse. On each Fire1 click checkMouse raycasts and then walks to a clicked
 * floor point on layer 9, picks up an item, opens a door with a key, or shoots an enemy. Items and
 * doors that are too far away are stored in goingFor and handled in Update once the player is
 * within reach. Awake moves the player and camera to the StartPoint chosen by Data and switches
 * the child light. Start copies life, gold and keys from Data, and death loads the Gameover scene
 * after two seconds.
 */
using UnityEngine;
using System.Collections;

public class Player : Mob {
	// param
	private float maxShootDelay = 0.65f;
	private float maxDistanceToOperate = 3f;
	/// <summary>
	/// Being static, it keeps its value across scene loads and can be read without a Player
	/// reference.
	/// </summary>
	public static bool hasDarkness = true;
	// cursor
	private CursorMode cursorMode = CursorMode.ForceSoftware;
	private Vector2 hotSpot = Vector2.zero;
	
	// Other stuff
	private bool blocked = false;
	private GameObject cursor;
	public GameObject attackProjectile;
	private float shootDelay = 0;
	
	// cursors
	public Texture2D cursorTexture;
	public Texture2D cursorTextureAttack;
	
	// Element im following
	private GameObject goingFor;
	
	// Player items
	public int gold = 0;
	public int keys = 0;
	
	// SFX
	public AudioClip sfxAttack;
	public AudioClip sfxOpenDoor;
	public AudioClip sfxNoKeys;


	GameObject sp;
	private Gui myGui;
	private bool awakened = false;
	void Awake(){
		// Runs before the guard, so enemies are unfrozen on every Awake.
		Enemy.freeze = false;

		// Set initial world position
		
		 if(awakened) return;
     	 awakened = true;
		GameObject dataObject = GameObject.Find ("DataObject");
		if(dataObject != null){
		
			Data dataObj = dataObject.GetComponent("Data") as Data;
			
			

			Light l = gameObject.GetComponentInChildren(typeof(Light)) as Light;

			
			
			// first level is always lighted
			if(dataObj.goingToLevel == 0) {
				hasDarkness = false;
				l.enabled = false;
			}
			else{
				hasDarkness = true;

				l.enabled = true;

			}
			
			// The door index picks the spawn: goingToDoor 2 looks for "StartPoint2". Without a
			// DataObject, "StartPoint0" is used.
			sp  = GameObject.Find ("StartPoint"+dataObj.goingToDoor);

		}else{
			sp  = GameObject.Find ("StartPoint0");
		}
			
		if(sp != null){
			Vector3 sppos = sp.transform.position;
			// The spawn keeps the player's own height. The camera is shifted by the same
			// horizontal offset, so with the player at (0,0,0) and a spawn at (5,y,3), d is
			// (-5,0,-3) and the camera moves +5 in x and +3 in z.
			sppos.y = gameObject.transform.position.y;
			Vector3 d = gameObject.transform.position - sppos;
			d.y = 0;
			GameObject cam = GameObject.Find("Camera");
			cam.transform.position -= d;
			gameObject.transform.position = sppos;
			moving=false;
		}
	
		
	}
	protected override void Start () {
		base.Start ();

		int level = -1;
		
		// Init persisten data
		GameObject dataObject = GameObject.Find ("DataObject");
		if(dataObject != null){
		
			Data dataObj = dataObject.GetComponent("Data") as Data;
			
			Health hs= gameObject.GetComponent("Health") as Health;
			hs.life = dataObj.life;
			gold = dataObj.gold;
			keys = dataObj.keys;
			
			// The displayed level is one-based, so goingToLevel 0 shows "Prepare for level 1".
			// Without a DataObject it shows -1.
			level = dataObj.goingToLevel + 1;
			
			Debug.Log("START " + hs.life + " " + keys +" LEVEL " + level);
		}
		FadeOut.DoFadeIn(null);
		
		BigMessage.ShowText("Prepare for level " + level);
		
		target = gameObject.transform.position;
		

	
		// gui
		myGui = FindObjectOfType(typeof(Gui)) as Gui;
	
		// cursor init
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		
		cursor = GameObject.Find("pcursor");
		SetCursorPosition(transform.position);
		ShowPosCursor(false);
		
		// Replaces Mob's default of 1 whatever value the inspector holds.
		movementSpeed = 4f;

		 // Higher layers take priority: attack on 9 overrides run and idle on 3, and die on 11
		 // overrides everything. Each named clip must exist on the Animation component.
		 animation["idle"].layer = 3;
		 animation["walk"].layer = 3;
		 animation["run"].layer = 3;
		 animation["attack"].layer = 9;
		 animation["charge"].layer = 5;

		 animation["resist"].layer = 5;

		 animation["die"].layer = 11;  
		
	}
	
	// Update is called once per frame
	protected override void UpdateAnimation () {
		
		// While shootDelay counts down, attack plays and the run/idle choice below is skipped.
		// Once the delay reaches zero, a still-playing attack is replaced by idle with StopAll.
		if(shootDelay >0) {
			animation.Play("attack"); 
		
		}else{
			if(animation.IsPlaying("attack"))
				animation.Play("idle", PlayMode.StopAll);
		}
		
		// no shooting checks
		if(shootDelay <= 0){
			
			if(moving) {
				animation.Play("run",PlayMode.StopSameLayer);
				ShowPosCursor(true);
			}
			else{ 
				animation.Play("idle",PlayMode.StopSameLayer);
				ShowPosCursor(false);
			}
		}
	}
	/// <summary>
	/// The cursor and GUI target are reset only if a fresh raycast from the mouse still hits o.
	/// </summary>
	public void NotifiyKilled(GameObject o){
		if(isHitting(o)){
			Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
			myGui.NotifyNoTarget();	
		}
	}
	protected override void Update () {
		if(dead) return;
		if(shootDelay > 0)shootDelay-=Time.deltaTime;
		
	
		
		// If arrived check mouse
		checkMouse();

		// Si vamos a algún sitio (pe una llave) y llegamos a objetivo lo cogemos 
		if(goingFor != null){
		
			float d = Vector3.Distance(goingFor.transform.position, transform.position);
				// Pickup and door opening wait until the player is within 3 units. goingFor is
				// then cleared and the player stops, even if the door stayed locked.
				if(d < maxDistanceToOperate) {
				Thing thing = goingFor.GetComponent("Thing") as Thing;
				
				if(thing.type == Thing.ThingType.Item){
					TakeItem(goingFor);
				}
				if(thing.type == Thing.ThingType.Door){
					OpenDoor(goingFor);
				}
				goingFor = null;
				StopMovement();
			}
			
		}
		
		// base.Update moves the mob and calls UpdateAnimation, and the footstep audio then follows
		// moving.
		base.Update();
		
		if(moving){
			if(!audio.isPlaying){
				audio.Play();
			}
		}else{
				audio.Stop();
		}
	}

	// Override Mob object - STOPPING 
	protected override void OnBlockingColision(GameObject obj){
		
		// If is the object im going -> open
		if(goingFor == obj){
			// Bumping into the very object being walked to counts as arriving: a door is tried,
			// while an item is left where it is.
			Thing thing = goingFor.GetComponent("Thing") as Thing;
			if(thing.type == Thing.ThingType.Door){
					OpenDoor(goingFor);				

			}
			goingFor=null;
			StopMovement();
		}
		
	}

	public void OpenDoor(GameObject door){
		Thing thing = door.GetComponent("Thing") as Thing;
		
		if(thing.type != Thing.ThingType.Door) return;
		// Each opening costs one key. NotifiyKilled runs before Destroy so its raycast can still
		// hit the door.
		if(keys > 0) {	

			AudioSource.PlayClipAtPoint(sfxOpenDoor, transform.position);

			keys --;
			NotifiyKilled(door);
			Destroy(door);
		}else
			AudioSource.PlayClipAtPoint(sfxNoKeys, transform.position);
	}
	
	// set bonus on player & destroy item
	public void TakeItem(GameObject item){
		Item itemComponent = item.GetComponent("Item") as Item;
		// Needs an Item component, and the effect on this player comes from Item.GetItemBy.
		itemComponent.GetItemBy(this);
		NotifiyKilled(item);
	}
	
	IEnumerator WaitSeconds() {
        yield return new WaitForSeconds(3);

    }
	
	public bool  isHitting(GameObject o){
		// Uses the first camera in Camera.allCameras and a ray 10000 units long.
		Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		
		if (Physics.Raycast(ray, out hit, 10000)){
			if(hit.collider.gameObject == o){
				return true;
			}
			
		}
		return false;
	}
	public void checkMouse(){
		if(Input.GetButtonDown("Fire1") && !blocked){
			Ray ray = Camera.allCameras[0].ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			
			if(Physics.Raycast(ray, out hit, 10000f)){
				Thing thing = hit.collider.gameObject.GetComponent("Thing") as Thing;
				
				if(thing != null){
					
					float d = Vector3.Distance(hit.collider.transform.position, transform.position);
					//items
					if(thing.type == Thing.ThingType.Item) {
						// Items within 3 units are taken at once, and farther ones become
						// goingFor. Doors work the same way only when a key is held; without one,
						// only the no-keys sound plays.
						if(d > maxDistanceToOperate) {
							GoToTarget(hit.collider.gameObject.transform.position);
							goingFor = hit.collider.gameObject;
						}
						else	{
							
							TakeItem(hit.collider.gameObject);
						
						}
					}
					//doors
					else if(thing.type == Thing.ThingType.Door){
						if(keys > 0) {
							if(d > maxDistanceToOperate) {
								GoToTarget(hit.collider.gameObject.transform.position);
								goingFor = hit.collider.gameObject;
							}
							else	OpenDoor(hit.collider.gameObject);
						}else{
						
							AudioSource.PlayClipAtPoint(sfxNoKeys, transform.position);

						}
						
					}
					
					// enemies
					if(thing.isEnemy){
						// Enemies are checked apart from type, so a Thing can be an item or door
						// and also an enemy. A shot fires only once the delay has run out.
						Cursor.SetCursor(cursorTextureAttack, hotSpot, cursorMode);
						if(shootDelay <= 0) DoShoot( thing.gameObject.transform.position ); 
					}
					
				}
				
				// A click on layer 9 walks to the exact hit point, but not during the shot delay.
				// It runs after the Thing checks, so a Thing on layer 9 also gets this walk
				// target.
				if(hit.collider.gameObject.layer == 9)
				if(shootDelay <=  0)
				GoToTarget(hit.point);
				
				
			}

		}
		
		
		// GetButtonDown is true only in the frame the button goes down, so blocked clears again on
		// the following frame.
		if(!Input.GetButtonDown("Fire1")){
			blocked = false;
		}
	}

	private void DoShoot(Vector3 position) {

		AudioSource.PlayClipAtPoint(sfxAttack, transform.position);
		transform.LookAt(position);

        // LookAt ran first, so the projectile spawns 2 units above the player facing the enemy; it
        // is destroyed after 3 seconds.
        GameObject newAttack = Instantiate(attackProjectile, transform.position + new Vector3(0, 2, 0),transform.rotation) as GameObject;
        Destroy( newAttack, 3f);
        
		blocked = true;
		
		shootDelay = maxShootDelay;
		
        // Setting target to the current position halts walking for the shot.
        target = transform.position;
        animation.Stop();
        animation.Play("attack",PlayMode.StopAll);

	}
	
	
	public void GoToTarget(Vector3 _target){
		target = _target;
		SetCursorPosition(target);
		
		
		// The cursor marker keeps the clicked point, while the walk target is flattened to the
		// player's height so Mob moves only horizontally and LookAt does not tilt.
		target.y = transform.position.y;
		
		UpdateTarget();
		
		LookToTarget();
		
		blocked = true;
	}
	public void StopPlayerActions(){
		SetTarget(gameObject.transform.position);
		moving = false;
		CancelActions();
		animation.Play("idle");
		
	}
	public void CancelActions(){
		goingFor = null;
		ShowPosCursor(false);
		myGui.NotifyNoTarget();	
	}
	private void ShowPosCursor(bool _visible){
		(cursor.GetComponent("Projector") as Behaviour).enabled = _visible;
	}
	private void SetCursorPosition(Vector3 pos){
		pos.y = cursor.transform.position.y;
		cursor.transform.position = pos;
	}
	
	public override bool OnDie(){
		StartCoroutine(GoToGameOver());
		animation.Play("die");
		// Once dead is set, Update returns at its first line, which freezes input, movement and
		// footstep audio.
		dead = true;
		return false;
	}
	IEnumerator GoToGameOver() {
   		// The two-second wait gives the die clip time to play before the scene changes.
   		yield return new WaitForSeconds(2);
		Application.LoadLevel("Gameover");
   	}
}
