/*
 * Main menu drawn on every GUI pass: five buttons stacked at 30% of screen width, each 40% wide
 * and 10% tall, starting at 15% of the height and stepping down by 15%. On the 800x480 screen the
 * first button is (240,72,320,48). Four buttons load a scene by name, and the fifth flips sound
 * through the GameManager found in Start.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	public GUIStyle gs;
	
	private GameManager gm;
	
	void Start () {
		// OnGUI reads gm.soundOn on every pass, so an object tagged GameManager must exist when
		// Start runs.
		gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
	}
	
	void OnGUI () {
		if (GUI.Button (new Rect (Screen.width*0.3f,Screen.height*0.15f,Screen.width*0.4f,Screen.height*0.1f), "Play",gs)) {
			Application.LoadLevel("main");
		}
		if (GUI.Button (new Rect (Screen.width*0.3f,Screen.height*0.3f,Screen.width*0.4f,Screen.height*0.1f), "How to Play",gs)) {
			Application.LoadLevel("htp");
		}
		if (GUI.Button (new Rect (Screen.width*0.3f,Screen.height*0.45f,Screen.width*0.4f,Screen.height*0.1f), "High Scores",gs)) {
			Application.LoadLevel("hs");
		}
		if (GUI.Button (new Rect (Screen.width*0.3f,Screen.height*0.6f,Screen.width*0.4f,Screen.height*0.1f), "Credits",gs)) {
			Application.LoadLevel("credits");
		}
		if (GUI.Button (new Rect (Screen.width*0.3f,Screen.height*0.75f,Screen.width*0.4f,Screen.height*0.1f), gm.soundOn ? "Sound: On" : "Sound: Off",gs)) {
			gm.setSound(!gm.soundOn);
		}
	}
}
