/*
 * Keeps the player name, last score and level, and the ad and sound flags in one object that
 * survives scene loads, and drives the AdMob banner. A score and level of -1 mean nothing is
 * waiting to be uploaded, and both are reset on returning to "splash".
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public string pl_name = string.Empty;
	public int score = -1;
	public int lvl = -1;
	public bool ADS_ON = true;
	public bool soundOn = true;
	private bool realgm=false;
	
	void Start () {
		pl_name = PlayerPrefs.GetString("Player Name"); //set username
		DontDestroyOnLoad(this.gameObject);
		// A copy started while another tagged manager exists is destroyed, so the first instance
		// is the one that persists.
		if((GameObject.FindGameObjectsWithTag("GameManager").Length > 1) && !realgm){
			Destroy(this.gameObject);
		}
		realgm = true;
		
		if(ADS_ON){//SHOW AdMob banner on start
			SetBanner("SMART_BANNER","middle","bottom");
		}
		else{
			HideAds();
		}
	}

	void OnLevelWasLoaded(int level) {
		if(Application.loadedLevelName =="splash"){
			score =-1;lvl=-1;
		}
	
	}
	
	
	
	void Update () {
		
	}
	public void SetInfo(int s, int l, string nm){
		score = s; lvl = l; pl_name = nm;
		PlayerPrefs.SetString("Player Name",pl_name); //store username in PlayerPrefs
	}
	
	public string GetName(){
		return pl_name;
	}
	
	public int GetScore(){
		return score;
	}
	public int GetLevel(){
		return lvl;
	}
	public void UpdateInfo(string name){ //allow to change name
		// The name arrives URL-escaped, so "a%20b" becomes "a b" before it is compared with the
		// stored name.
		name = System.Uri.UnescapeDataString(name);
	
		if(name != pl_name){ // name changed
			//Change PrefName
			PlayerPrefs.SetString("Player Name",name);
		}
		pl_name = name;
		score = -1; //HighScore is only uploaded once.. anything will go to PlayerPref
		lvl = -1;
	}
	
	public void setSound(bool sound){
		soundOn = sound;
	}
	
	//AdMobPlugin
	void OnGUI(){
		if (Application.loadedLevelName == "main"){
		}
	}
	public void HideAds(){
		AdMobUnityPlugin.HideAds();
	}
	
	/// <summary>
	/// A null size or x position skips that setting, but the banner is shown either way.
	/// </summary>
	public void SetBanner(string sz, string xpos, string ypos){
		if(sz!= null){
			AdMobUnityPlugin.SetBanner(sz); //AdSize.SmartBanner
		}
		if(xpos!=null){
			
			AdMobUnityPlugin.SetPosition(xpos,ypos);
		}
		AdMobUnityPlugin.ShowAds();
	}
	
}
