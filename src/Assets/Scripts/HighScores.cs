using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Uploads a pending score, then shows local (this device) or global scores in four columns.
/// </summary>
public class HighScores : MonoBehaviour {
	public string url = "http://203.0.113.10/scores/highnoon.php";
	string playerName = "Player Name";
	string playerScore = "0";
	
	string guiMode = "menu";
	//Other Scores come from server to be displayed
	string scale = "local"; // local or global
	string hsData; //store response here
	
	string gametype;
	public bool viewmode;
	public GUIStyle gs;
	public GUIStyle gs2;
	bool isLoading = true; //default Loading Screen, keep true fo async callback for network
	bool isLocal = true; //local or global
	
	private TouchScreenKeyboard keyboard;
	
	//INFO TO DISPLAY
	public string nm; //displays if these are new
	public int sc;
	public int lv;
	public bool debug;
	
	//GRAPHICS TO STORE
	public Texture2D[] texs;//loc[-1],loc[+1],glob[-1],glob[+1],back,title
	
	
	public bool ADS_ON;
	public int GUIShift;
	
	void Start () {
		// Font size is the screen diagonal over 58, e.g. 1136×720 gives 1344 px and size 23.
		int hyp = (int)(Mathf.Sqrt( Mathf.Pow(Screen.height,2)+Mathf.Pow(Screen.width,2)));//1136*720 for iphone
		Debug.Log(hyp);
		gs.fontSize = hyp/58; //16 for computer
		
		sc = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().GetScore();
		// GameManager keeps -1 when there is nothing to upload.
		if(sc>0){ //upload score
			nm = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().GetName();
			lv = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().GetLevel();
			
			StartCoroutine(uploadScore());
		}else{ //just download
			StartCoroutine(getScore()); //download all here
		}
		ADS_ON = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ADS_ON;
		if (ADS_ON){
			GUIShift = Screen.height/10;
		}
		
	}
	
	void OnGUI () {
		// texs needs at least six entries: 4 is the back button, 5 the title.
		GUI.DrawTexture(new Rect(Screen.width*0.02f,Screen.height*0.98f-Screen.height*0.06f-GUIShift,Screen.width*0.25f,Screen.height*0.05f),texs[4]);
		if (GUI.Button (new Rect (Screen.width*0.02f,Screen.height*0.98f-Screen.height*0.06f-GUIShift,Screen.width*0.25f,Screen.height*0.05f), string.Empty,gs2)) {
			Application.LoadLevel("splash");
		}
		
		
		GUI.Label (new Rect (Screen.width*0.45f,Screen.height*0.17f,Screen.width*0.1f,Screen.height*0.1f),texs[5],gs);
		// Only the inactive scale's tab is a button; tapping the active one does nothing.
		if(isLocal){ //LOCAL IN THE LEFT POSITION
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f),texs[1]);
			GUI.DrawTexture(new Rect(Screen.width*0.6f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f),texs[2]);
			if (GUI.Button (new Rect (Screen.width*0.6f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f), string.Empty,gs)) {
				//set global and reload
				if(scale!="global"){//swap scale
					scale="global";
					isLocal=false;
					StartCoroutine(getScore()); //redownload
				}
			}
			
		}
		else{//Global in the left position
			GUI.DrawTexture(new Rect(Screen.width*0.1f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f),texs[0]);
			if (GUI.Button (new Rect (Screen.width*0.1f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f), string.Empty,gs)) {
				if(scale!="local"){//swap scale
					//set local
					scale="local";
					isLocal=true;
					StartCoroutine(getScore()); //redownload
				}
			}
			GUI.DrawTexture(new Rect(Screen.width*0.6f,Screen.height*0.13f,Screen.width*0.3f,Screen.height*0.16f),texs[3]);
		}
		
		
		
		if(isLoading){ //load box moved to center
			GUI.Label(new Rect(0,Screen.height/2-20,Screen.width,Screen.height*0.1f),"LOADING...",gs);
		}
		else{ //display  the score table with the texture attached
			scoreTable(hsData);
			
		}
	}
	private IEnumerator getScore(){
		isLoading = true;
		bool local = isLocal;
		string my_url = url+"?method=retrieve";
		if(isLocal){
			// The local list is filtered by this device's id; the global list sends none.
			my_url+="&id="+SystemInfo.deviceUniqueIdentifier;
		}
		WWW w = new WWW(my_url);
		yield return w;
		if(local != isLocal) yield break; //scale changed while loading: a newer download shows
		if(w.error != null){
			Debug.Log("ERROR "+w.error);
			// Four tab-separated fields, so scoreTable's four-column check lets it through as a
			// row.
			hsData="Could not\t connect\tto\tserver\n"; //last name doesn't have \t
		}else{
			hsData = w.text;
			Debug.Log(hsData);
		}
		isLoading = false;
	}
	private IEnumerator uploadScore(){
		isLoading = true;
		// nm stays escaped; UpdateInfo unescapes it before storing.
		nm= Uri.EscapeDataString(nm);
		//Encode the name for the url
		string my_url = url+"?method=add&score="+sc+"&lvl="+lv+"&name="+nm+"&id="+SystemInfo.deviceUniqueIdentifier;
		Debug.Log(my_url);
		WWW w = new WWW(my_url);
		yield return w;
		if(w.error != null){
			Debug.Log("ERROR "+w.error);
			hsData="Could not\t connect\tto\tserver\n";
		}else{
			// On failure GameManager keeps the score until the splash scene clears it.
			GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().UpdateInfo(nm); //for Rename Change
		}
		viewmode = true;
		isLocal = true;
		// After an upload the local list is shown, replacing the error text once it loads.
		StartCoroutine(getScore());
	}
	
	private void scoreTable(string Scores){
		int width = Screen.width;
		int w1 = (int)(width*0.51f);
		int w2 = (int)(width*0.18f);
		int w3 = (int)(width*0.1f);
		int w4 = (int)(width*0.2f);
		
		// Height is 0.63 of (0.95 h − GUIShift), e.g. 1000 px high with ads gives 0.63 × 850 ≈ 535
		// px.
		GUILayout.BeginArea(new Rect(0,Screen.height*0.27f,width,(0.63f)*(Screen.height*0.95f-GUIShift)));
		foreach(string Entry in Scores.Split(new char[]{'\n'})){
			string[] Score = Entry.Split(new char[]{'\t'});
			// Skips short rows, such as the empty one after a trailing newline; fields past the
			// fourth are ignored.
			if (Score.Length < 4) continue;
				GUILayout.BeginHorizontal();
					GUILayout.Label(Score[0], gs, GUILayout.Width(w1));
					GUILayout.Label(Score[1], gs, GUILayout.Width(w2));
					GUILayout.Label(Score[2], gs, GUILayout.Width(w3));
					GUILayout.Label(Score[3], gs, GUILayout.Width(w4));
				GUILayout.EndHorizontal();
		}
		GUILayout.EndArea();
	}
}
