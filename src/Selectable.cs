/*
 * Highlights the Thing under the mouse and reports it to the Gui. On enter, the renderer's shader
 * or colour is swapped, and the cursor becomes attack if the object has Health or else a two-image
 * action animation. Exit restores the stored shader and colour and the default cursor. The static
 * target records the hovered object for all instances.
 */
using UnityEngine;

public class Selectable : MonoBehaviour {
	private  Color originalColor;
	private  Shader originalShader;
	public Shader selectionShader;
	public Texture2D cursorTexture;
	public Texture2D cursorTextureAttack;
	public Texture2D cursorTextureAction1;
	public Texture2D cursorTextureAction2;
	private CursorMode cursorMode = CursorMode.ForceSoftware;
	private Vector2 hotSpot = Vector2.zero;
	public Color selectionColor = Color.red;
	public  bool useShader=true;
	
	private bool doAnimation = false;
	private int animCount = 0;
	
	/// <summary>
	/// Shared by every Selectable, and each Awake resets it to null.
	/// </summary>
	static GameObject target;
	
	void Awake(){
		target = null;
	}
	
	void Start () {
		
		// Falls back to the first child Renderer. If there is none, the stored originals keep
		// their default values.
		if(gameObject.renderer != null){
			originalColor =gameObject.renderer.material.color;
			originalShader = gameObject.renderer.material.shader;
		}else{
			
			Renderer rend = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if(rend != null){
				originalColor = rend.material.color;
				originalShader = rend.material.shader;
			}
			
		}
	}
	
	void Update () {
		if(!doAnimation) return;
		
		// Counts frames, not time: the cursor swaps at counts 0 and 15 and the count wraps at 30,
		// so each image shows for 15 frames.
		if(animCount == 0){
			
			Cursor.SetCursor(cursorTextureAction1, hotSpot, cursorMode);
		}
		
		if(animCount == 15){
			Cursor.SetCursor(cursorTextureAction2, hotSpot, cursorMode);
		}
		
		
		animCount++;
		
		if(animCount == 30){
			animCount = 0;
		}
		
	}
	
	void OnMouseEnter() {
		Health myh = gameObject.GetComponent("Health") as Health;
		Thing me = gameObject.GetComponent("Thing") as Thing;
		
		// Objects without a Thing get no highlight, cursor change or GUI notice.
		if(me == null) return;
		target = gameObject;
		
		Gui gui = FindObjectOfType(typeof(Gui)) as Gui;
		gui.NotifyTarget( me.name ,me.type);
		
		target = gameObject;
		if( myh != null){
			Cursor.SetCursor(cursorTextureAttack, hotSpot, cursorMode);
		}else{
			
			Cursor.SetCursor(cursorTextureAction1, hotSpot, cursorMode);
			
			doAnimation = true;
			// Starting at 1 skips the count-0 swap, because action1 was just set here.
			animCount=1;
		}
		
		
		if( gameObject.renderer != null){
			
			if(useShader)  gameObject.renderer.material.shader = selectionShader;
			else gameObject.renderer.material.color = selectionColor;
			
		}else{
			
			
			Renderer rend = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if(rend != null){
				if(useShader) rend.material.shader = selectionShader;
				else rend.material.color = selectionColor;
			}
			
		}
	}
	
	public void DoOnMouseExit(){
		
		Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
		target = null;
		Gui gui = FindObjectOfType(typeof(Gui)) as Gui;
		gui.NotifyNoTarget();
		
		doAnimation = false;
		
		if( gameObject.renderer != null){
			// Both colour and shader are restored whichever one useShader changed.
			gameObject.renderer.material.color = originalColor;
			gameObject.renderer.material.shader = originalShader;
		}else{
			
			
			Renderer rend = gameObject.GetComponentInChildren(typeof(Renderer)) as Renderer;
			if(rend != null){
				rend.material.color = originalColor;
				rend.material.shader = originalShader;
			}
			
		}
	}
	
	void OnMouseExit() {
		DoOnMouseExit();
		
	}
}
