using UnityEngine;

/*
 * Fades the screen to black and back
 */

public class FadeOut : MonoBehaviour {

	public delegate void OnEndFade();

	public Texture2D fadeTexture;
	public float fadeTime = 1f;
	float alpha;
	float direction;
	OnEndFade onEnd;

	void Update () {
		if (direction == 0) return;
		alpha = Mathf.Clamp (alpha + direction * Time.deltaTime / fadeTime, 0, 1);
		// The delegate is called once, when the fade ends.
		if (alpha == 0 || alpha == 1){
			direction = 0;
			if (onEnd != null)
				onEnd ();
		}
	}

	void OnGUI () {
		if (alpha <= 0) return;
		GUI.color = new Color(0, 0, 0, alpha);
		GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
		GUI.color = Color.white;
	}

	void doFade(float from, float to, OnEndFade end){
		alpha = from;
		direction = to - from;
		onEnd = end;
	}

	/// <summary>
	/// To black over fadeTime, then calls end.
	/// </summary>
	public static void DoFadeOut(OnEndFade end){
		Find ().doFade (0, 1, end);
	}

	/// <summary>
	/// From black to clear, then calls end if it is not null.
	/// </summary>
	public static void DoFadeIn(OnEndFade end){
		Find ().doFade (1, 0, end);
	}

	// Requires an object named "Camera" carrying a FadeOut.
	static FadeOut Find(){
		return GameObject.Find ("Camera").GetComponent("FadeOut") as FadeOut;
	}
}
