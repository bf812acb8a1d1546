/*
 * Runs the level flow for a row of windows, each stepping on a timer through closed, opening,
 * open, gun showing, shooting and closing states. Start builds the per-window lists and copies the
 * player name, ads flag and sound setting from the object tagged GameManager, passing the sound
 * setting on to the attached SoundManager. Update does nothing while paused, counts the shown
 * score up toward the real score, and then advances every window by at most one state per frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManagerNEW : MonoBehaviour {

	//---------------------//
	//----STATES OF GAME----//
	private const int STATE_START = 0;
	private const int STATE_LEVEL = 1;
	private const int STATE_END	= 2;
	private const int STATE_SHOWAD = 3;
	private const int STATE_GAMEOVER = 4;
	private const int STATE_UPLOAD = 5;
	private const int STATE_PAUSE = 6;
	
	//---------DEPRECATED--------//
	private const int STATE_CLOSED = 10;
	private const int STATE_OPENING = 11;
	private const int STATE_OPEN = 12;
	private const int STATE_GUNSHOW = 13;
	private const int STATE_SHOOT = 14;
	private const int STATE_DIE = 14;
	private const int STATE_CLOSING = 15;

	//---------------------//
	
	private List<int> windowStates = new List<int>();
	/// <summary>
	/// Start fills windowStates and windowStartTimes with this many entries, and Update indexes
	/// them with the same bound.
	/// </summary>
	private int numWindows = 5;
	private List<bool> windowCanShoot;
	private List<float> windowStartTimes;
	private List<float> windowKillTimes;
	private List<Texture2D> enemyImageSets;
	private List<int> windowEnemies;
	private int enemiesLeft;
	
	private int hearts;

	private int lastState;
	private float elapsed;
	private float pTime;
	public bool isPaused;
	private bool audioPlayed;
	
	private float lastTouch;

	//game variables
	public int level = 1;
	private int levelStreak = 1;
	private int continues = 3;
	
	//gui styles
	public GUIStyle gs;
	
	public GUIStyle gt;
	public GUIStyle gt2;
	
	private bool negBG;
	
	private float currentTime;
	private float mLastTime;
	
	/// <summary>
	/// myScore is the score on display; currentScore is the target it counts up to.
	/// </summary>
	public int myScore = 0;
	private int currentScore;
	public string nm;

	public bool soundOn = true;
	
	//Sound Manager
	private SoundManager mSoundManager;
	
	//Texture info
	public List<Texture2D> textures;
	
	public int mMode;
	
	private ShowLevel sl;
	
	public bool ADS_ON = false;
	public int GUIShift = 0;
	
	public Texture2D[] levelTexts;
	
	public Texture2D[] scoreTexts;
	public Texture2D[] timerTexts;
	
	private TouchScreenKeyboard keyboard;

	public MeshRenderer bgmr;
	
	void Start () {
		myScore = currentScore = 0;
		level = 1;
		
		windowStartTimes = new List<float>();
		for(int i=0; i<numWindows; i++) {
			windowStates.Add(STATE_CLOSED);
			windowStartTimes.Add(0f);
		}
		
		mSoundManager = GetComponent<SoundManager>();
		
		// set timers
		mLastTime = Time.time + 0.1f;
		sl = GameObject.Find("ShowLevel").GetComponent<ShowLevel>();

		bgmr = GameObject.FindWithTag("BG").renderer as MeshRenderer;

		// Needs an object tagged GameManager in the scene; name, ads and sound settings are read
		// from it once at start.
		nm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().GetName();
		ADS_ON = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().ADS_ON;
		soundOn = GameObject.FindWithTag("GameManager").GetComponent<GameManager>().soundOn;
		mSoundManager.SetSound(soundOn);

		if(ADS_ON) {
			// Reserves a tenth of the screen height for ads, e.g. 108 pixels on a 1080-pixel
			// screen.
			GUIShift = Screen.height / 10;
		}

	}

	/// <summary>
	/// Alternates the background between textures 15 and 16; the first call shows 16.
	/// </summary>
	public void SwapBG()
	{
		if(negBG) {
			bgmr.material.mainTexture = textures[15];
		} else {
			bgmr.material.mainTexture = textures[16];
		}
		
		negBG = !negBG;
	}



	void Update () {

		//Updates Time of game
		if( mMode == STATE_PAUSE || isPaused ){
			// Returning here also freezes the score counter and the window timers.
			return;
		}
		
		//for scribble in the scoreboard...we deal with this visually
		if(myScore < currentScore) {
			// Counts up 2 per frame; an overshoot by one is matched by raising currentScore.
			myScore++;
			myScore++;
			if(myScore > currentScore) {
				currentScore = myScore;
			}
		}


		
		float newTime = Time.time;
		
		// Start set mLastTime 0.1 s ahead, so nothing below runs for the first 0.1 s.
		if(mLastTime > newTime) {
			return;
		}
		
		elapsed = Time.deltaTime;
		
		mLastTime = newTime;
		
		pTime += elapsed;
		currentTime += elapsed;
		
		//update image/window states
		for(int i=0; i<numWindows; i++)
		{
			// Every threshold counts from the one stamp taken when the window began opening: open
			// at 0.3 s, gun at 0.6 s, shoot at 2.0 s, closing at 2.7 s and closed at 3.0 s.
			switch(windowStates[i])
			{
			case STATE_CLOSED:
				//see if this one should open
				if(enemiesLeft > 0) {
					// Integer Random.Range gives 0 to level-1, so windows open only from level 3
					// up; at level 3 a closed window opens with chance 1 in 3 per frame.
					int chance = Random.Range(0, level);
					if(chance > 1) {
						windowStartTimes[i] = Time.time;
						windowStates[i] = STATE_OPENING;
					}
				}
				break;
			case STATE_OPENING:
				//see if this one should light up
				if(Time.time - windowStartTimes[i] > 0.3f)
					windowStates[i] = STATE_OPEN;
				break;
			case STATE_OPEN:
				//after some time passes, change it to the enemy
				if(Time.time - windowStartTimes[i] > 0.6f)
					windowStates[i] = STATE_GUNSHOW;
				
				break;
			case STATE_GUNSHOW:
				
				if(Time.time - windowStartTimes[i] > 2.0f){
					windowStates[i] = STATE_SHOOT;
				}
				
				break;
			case STATE_SHOOT:
				
				if((Time.time - windowStartTimes[i]) > 2.7f){
					windowStates[i] = STATE_CLOSING;	
				}
				
				break;
			case STATE_CLOSING:
				//after some time passes, change it to closed
				if(Time.time - windowStartTimes[i] > 3f)
					windowStates[i] = STATE_CLOSED;
				break;
			}
		}
	}
}
