/*
 * Applies a picked-up item to the player and then removes it. A life item heals 15, gold adds 10,
 * a chest adds 100 gold and a key adds one key, each with its sound. The item object is destroyed
 * whatever its type.
 */
using UnityEngine;

/*
 * Main behaviour for all items
 */

public class Item : MonoBehaviour {

	public enum ItemType {Gold, Life, Key, Chest};
	public ItemType type;	
	public AudioClip sfxGold;
	public AudioClip sfxCure;

	void Start () {}

	void Update () {}
	
	public void GetItemBy(Player p){
		switch (type) {
		case ItemType.Life:
			Health h = p.gameObject.GetComponent ("Health") as Health;
			h.CureMe (15);
			AudioSource.PlayClipAtPoint(sfxCure, transform.position);
			break;
		case ItemType.Gold:
			p.gold += 10;
			AudioSource.PlayClipAtPoint(sfxGold, transform.position);
			break;	
		case ItemType.Chest:
			p.gold += 100;
			AudioSource.PlayClipAtPoint(sfxGold, transform.position);
			break;
		case ItemType.Key:
			p.keys ++;
			AudioSource.PlayClipAtPoint(sfxGold, transform.position);
			break;
		default:
			Debug.Log ("Unkown");
			break;
		}
		Destroy (gameObject);
	}
	
}
