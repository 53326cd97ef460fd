/*
 * Shows the main menu. Awake forces landscape orientation and resets the persistent Data, Start
 * plays the music, and OnGUI draws a Start and a Quit button. Start fades out, and then StartGame
 * resets Data again and loads "level0", so each new run begins on the first level with fresh
 * stats.
 */
using UnityEngine;

public class GuiMainMenu : MonoBehaviour {
	public GUISkin newSkin;
	public Texture2D logoTexture;
	public AudioClip sfxButton;
	public Texture2D buttonTexture;
	public Texture2D bgTexture;
	
	private bool pressed=false;
	public AudioClip bgm;
	void Awake(){
		
		Screen.orientation = ScreenOrientation.LandscapeLeft;
		reset();
	}
	
	
	public static void reset(){
		
		
		// Init persisten data
		GameObject dataObject = GameObject.Find ("DataObject");
		// Keeping DataObject across scene loads is what lets Data carry life, gold, keys and level
		// numbers between scenes. Because the method is static, it needs no menu instance.
		DontDestroyOnLoad (dataObject);
		
		Data dataObj = dataObject.GetComponent("Data") as Data;
		initData(dataObj);
		
		
	}
	private static void initData(Data d){
		// Life goes back to 100, and every other field this menu sets goes to 0.
		d.life = 100;
		d.gold = 0;
		d.keys = 0;
		d.goingToDoor = 0;
		d.goingToLevel = 0;
		d.currentLevel = 0;
		
	}
	void Start () {
		AudioSource.PlayClipAtPoint(bgm, transform.position);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	// Components / main menu
	void doMenu(){
		
		// Background
		GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height), bgTexture);
		
		// Logo
		GUI.Label(new Rect(Screen.width/2-(logoTexture.width/2),0, logoTexture.width, logoTexture.height), logoTexture );
		GUI.BeginGroup(new Rect(Screen.width/2-((300/2)), logoTexture.height+(10), 300,200));
		GUI.Box(new Rect(0,0,300,200),"");
		
		GUIStyle curstyle = GUI.skin.GetStyle("Label");
		curstyle.fontSize = 60;
		GUI.Label (new Rect(0, 0, 300, 81),"MENU", curstyle);
		
		if(GUI.Button( new Rect(55,100,180, 40), "Start") && pressed == false){
			FadeOut.DoFadeOut(new FadeOut.OnEndFade(StartGame));
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			pressed = true;
		}
		if(GUI.Button( new Rect(55,150,180, 40), "Quit") && pressed == false){
			AudioSource.PlayClipAtPoint(sfxButton, transform.position);
			// Application.Quit is ignored in the editor, so setting pressed keeps Start from
			// reacting afterwards.
			pressed = true;
			Application.Quit();
		}
		GUI.EndGroup();
	}
	public void StartGame(){
		reset();
		Application.LoadLevel("level0");
	}
	
	void OnGUI(){
		GUI.skin = newSkin;
		doMenu();
	}
	
}
