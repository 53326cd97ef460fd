/*
 * Blinks an object's material between flashColor and its original colour. Start records that
 * colour from the object's renderer or a child's, then disables the component. DoFlash restarts
 * the countdown and enables Update, which switches colour per unit band and at zero restores the
 * original and disables itself.
 */
using UnityEngine;

/*
 * For making mobs flashing (when hit for instance)
 */

public class FlashingColor : MonoBehaviour {

	public Color flashColor = Color.red;
	public float maxCounter = 4;
	Color originalColor;
	float counter;
	bool colored;

	void Start(){
		if (gameObject.renderer != null) {
			originalColor = gameObject.renderer.material.color;
		} else {
			Renderer r = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if (r!=null)
				originalColor = r.material.color;
		}
		enabled = false;
	}
	
	void Update () {
		// The counter falls 10 units a second. From the default 4 it passes bands 3–4 plain, 2–3
		// coloured, 1–2 plain and 0–1 coloured, so a flash lasts 0.4 seconds.
		counter -= Time.deltaTime * 10;
		
		if (counter > 4 && counter < 5){
			if (!colored)
				toColor ();
		}
		else	if (counter > 3 && counter < 4){
			if (colored)
				toOriginal();
		}
		else if (counter > 2 && counter < 3){
			if (!colored)
				toColor ();
		}
		else	if (counter > 1 && counter < 2){
			if (colored)
				toOriginal();
		}
		else if (counter > 0 && counter < 1){
			if (!colored)
				toColor ();
		}
		else if (counter <= 0){
			toOriginal();
			enabled = false;
		}
	}

	public void DoFlash(){
		counter = maxCounter;
		enabled = true;
	}
	
	protected void toColor(){
		colored = true;
		if (gameObject.renderer != null) {
			gameObject.renderer.material.color = flashColor;
		} else {
			Renderer r = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if (r!=null)
				r.material.color = flashColor;
		}		
	}

	protected void toOriginal(){
		colored = false;
		if (gameObject.renderer != null) {
			gameObject.renderer.material.color = originalColor;
		} else {
			Renderer r = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if (r!=null)
				r.material.color = originalColor;
		}
	}
}
