/*
 * Keeps a character's hit points and handles damage, healing and death. doHit lowers life to no
 * less than zero, then flashes and plays sounds. Update notices life reaching zero, tells the
 * player about the kill and asks the Thing's OnDie whether to go on. It then plays a death
 * animation, pauses the Mob, spawns particles and destroys the object after timeToDeath.
 */
using UnityEngine;

/*
 * Behaviour of the health points of a character (player or enemy)
 */
 
public class Health : MonoBehaviour {

	public int maxLife = 100;
	public int life;
	public GameObject deathParticles;
	public GameObject damageParticles;
	bool dead;
	public AudioClip sfxHit;
	public AudioClip sfxDeath;
	public float timeToDeath = 2;
	public bool invunerable;
	
	void Start () {}

	public void CureMe(int pt){
		if (dead || life < 0) return;
		life += pt;
		if (life > maxLife)
			life = maxLife;
	}	
	
	public void doHit(int damage){
		if (invunerable)
			return;
		if (life < 0 || dead) return;
		// Life is clamped at zero, so 30 life hit for 100 becomes 0, not -70.
		life = Mathf.Max (0, life - damage);
		FlashingColor flashing = gameObject.GetComponent("FlashingColor") as FlashingColor;
		if (flashing != null)
			flashing.DoFlash();
		
		// The killing hit plays the death clip when one is set; otherwise the hit clip plays if it
		// is set.
		if (life <= 0 && sfxDeath!=null){
			AudioSource.PlayClipAtPoint(sfxDeath, transform.position);
		}
		else if (sfxHit != null){
			AudioSource.PlayClipAtPoint(sfxHit, transform.position);
		}
		
		if (life > 0 && damageParticles != null){
			GameObject dp = Instantiate(damageParticles, transform.position, Quaternion.identity) as GameObject;
			dp.transform.position = gameObject.transform.position;
			Destroy(dp, 2f);
		}
	}

	void Update () {
		if (invunerable)
			return;
		
		// The dead flag makes this run once, however many frames life stays at zero.
		if (life <= 0 && ! dead) {
			dead = true;
			GameObject player = GameObject.Find ("player");
			if (player!= gameObject){			
				Player p = player.GetComponent ("Player") as Player;
				p.NotifiyKilled(gameObject);
			}		

			Thing thing = gameObject.GetComponent("Thing") as Thing;

			bool ok = true;
			if (thing!= null){
				ok = thing.OnDie();
			}
			
			if (ok){
				if (animation!= null && animation["dead"] != null){
					animation.Blend ("dead");
				}
				else if (animation!= null && animation["die"] != null){
					animation.Blend ("die");
				}
				
				if (gameObject.GetComponent ("Mob")!= null){
					(gameObject.GetComponent ("Mob") as Mob).pause = true;
				}

				GameObject dp = Instantiate(deathParticles, transform.position, Quaternion.identity) as GameObject;
				dp.transform.position = gameObject.transform.position;
				Destroy(dp, 2f);
				Destroy (gameObject, timeToDeath);
			}
		}	
	}
}
