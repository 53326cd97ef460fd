/*
 * Handles an arrow hitting something. On touching a living enemy it deals damage and explodes, and
 * on touching scenery it only explodes. Explode spawns hit particles that last one second and then
 * destroys the arrow.
 */
using UnityEngine;

/*
 * Behaviours for the arrow particle used by the player
 */

public class Bullet : MonoBehaviour {

	public GameObject hitParticles;
	public string classOfTarget = "enemy";
	public int damage = 100;
	bool exploded;

	void Start () {
		if (!Player.hasDarkness){
			Light li = GetComponentInChildren(typeof(Light)) as Light;
			li.enabled = false;
		}
	}
	
	void Update () {
	
	}

	public void Explode(){
		GameObject hp = Instantiate(hitParticles, transform.position, Quaternion.identity) as GameObject;
		hp.transform.position = gameObject.transform.position;
		Destroy (hp, 1f);
		Destroy (gameObject);
	}

	void OnTriggerEnter (Collider col) {
		// Destroy takes effect later, so this flag stops further triggers from hitting or
		// exploding again in the meantime.
		if (exploded)
						return;
		Thing t = col.gameObject.GetComponent ("Thing") as Thing;
		if (t != null && t.isEnemy) {
			Health h = col.gameObject.GetComponent ("Health") as Health;
			if (h == null) return;
			// A target that is already dead is ignored, so the arrow passes through it.
			if (h.life <= 0)
								return;					
			h.doHit (damage);
			Explode ();
			exploded = true;
		} else if (col.gameObject.tag == "scenario") {
			Explode ();
			exploded = true;
		}
	}
}
