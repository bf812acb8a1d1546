/*
 * Draws the credits screen with immediate-mode GUI sized in fractions of the screen, plus a back
 * button that loads the "splash" scene. Start needs an object tagged GameManager to learn whether
 * the ad banner is on.
 */
using UnityEngine;

public class Credits : MonoBehaviour {
	
	public GUIStyle gs;
	public bool ADS_ON;
	public int GUIShift;
	
	public Texture2D t1; // credits
	public Texture2D t2;
	public Texture2D ba;
	public Texture2D sp;
	public Texture2D chr;
	public Texture2D cr1;
	
	void Start () {
		ADS_ON = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ADS_ON;
		if (ADS_ON){
			// With ads on, the bottom button moves up a tenth of the screen height to clear the
			// banner.
			GUIShift = Screen.height/10;
		}		
	}
	
	void OnGUI () {
		// The back texture is drawn first, and a button with an empty label styled by gs sits over
		// it to take the click.
		GUI.DrawTexture(new Rect(Screen.width*0.02f,Screen.height*1-Screen.height*0.1f-GUIShift,Screen.width*0.25f,Screen.height*0.05f),ba);
		if (GUI.Button (new Rect (Screen.width*0.02f,Screen.height*0.98f-Screen.height*0.1f-GUIShift,Screen.width*0.25f,Screen.height*0.07f), string.Empty,gs)) {
			Application.LoadLevel("splash");
		}
		GUI.DrawTexture(new Rect(Screen.width*0.15f,Screen.height*0.2f,Screen.width*0.7f,Screen.height*0.1f),t1);
		GUI.DrawTexture(new Rect(Screen.width*0.15f,Screen.height*0.33f,Screen.width*0.7f,Screen.height*0.1f),t2);
		GUI.DrawTexture(new Rect(Screen.width*0.15f,Screen.height*0.45f,Screen.width*0.7f,Screen.height*0.08f),sp);
		GUI.DrawTexture(new Rect(Screen.width*0.15f,Screen.height*0.51f,Screen.width*0.45f,Screen.height*0.04f),chr);
		GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.65f,Screen.width*0.8f,Screen.height*0.075f),cr1);
	}
}
