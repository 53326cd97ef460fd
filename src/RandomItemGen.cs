/*
 * Generate drops at most one of three prefabs at this object's position.
 */
using UnityEngine;

public class RandomItemGen : MonoBehaviour {
	public GameObject item1;
	public GameObject item2;
	public GameObject item3;
	
	
	void Start () {
	
	}
	
	public void Generate(){

		// The integer Random.Range excludes its max, so p is 1 to 14: each item has a 1 in 14
		// chance, and 11 in 14 calls spawn nothing.
		int p = Random.Range(1, 15);
		GameObject o;
		switch(p){
		case 1:
			o= item1;
			break;
		case 2:
			o= item2;
			break;
		case 3:
			o= item3;
			break;
		default:
			o = null;
			break;
		}
		

		if(o != null){

			GameObject instance = Instantiate(o) as GameObject;

			// Raises the instance by half its mesh height so its bottom sits at the spawn point;
			// this needs a MeshRenderer.
			instance.transform.position = transform.position +  new Vector3(0 , instance.GetComponent<MeshRenderer>().bounds.size.y / 2,0) ;
		}
	}
	

}
