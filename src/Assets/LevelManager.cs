/*
 * Runs a sequence of timed shooting rounds as an integer state machine held in mMode, and draws
 * its HUD and menus with immediate-mode GUI. Update advances timers and changes state on timeouts
 * and on enemy progress. HandleTouching reacts to a tap or click according to the current state,
 * and OnGUI draws that state's screen and handles its buttons. Most state changes go through
 * setState, which resets the shared timer currentTime and the audioPlayed flag, passes the state
 * on to the enemy, and rolls a new round through Redraw when entering STATE_SHOWLVL. Score, level,
 * streak, faults and continues carry over from round to round within the scene.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class LevelManager : MonoBehaviour {
	/// <summary>
	/// State codes held in mMode. The same numbers are passed to en.setState, so the enemy works
	/// from the same codes.
	/// </summary>
	public const int STATE_PAUSE = 2;
	public const int STATE_FIRSTROUND = 10;
	public const int STATE_NEXTROUND = 3;
	public const int STATE_HIGHNOON = 6;
	public const int STATE_LISTEN = 5;
    public const int STATE_KILL = 9, STATE_LOSE = 7, STATE_DIE=8, STATE_END = 4, STATE_SHOWLVL=11, STATE_RESTART=13, STATE_FAULT_PAUSE=14, STATE_NEXTROUND2=15, STATE_UPLOAD=16, STATE_AD=17;
    private GameManager gm;

	/// <summary>
	/// A value of 0 or more forces Redraw to use that enemy index; a negative value picks one at
	/// random from number_of_enemies.
	/// </summary>
	public int setEnemy = -1;
	private int number_of_enemies = 9;
	
	
	/// <summary>
	/// Holds the mode that pause() replaced, so that unpause() can restore it.
	/// </summary>
	private int lastState;
	public int level = 1;
	/// <summary>
	/// Multiplier on the time bonus in STATE_LISTEN scoring. NextRound raises it with each level
	/// won, and a lost round puts it back to 1.
	/// </summary>
	private int levelStreak = 1;
	/// <summary>
	/// Lives shown as a digit in the HUD. Each timeout or third fault takes one, and reaching 0
	/// leads to STATE_DIE instead of STATE_LOSE.
	/// </summary>
	private int continues = 3;
	
	private float elapsed;
	/// <summary>
	/// Unpaused play time. While it is 1 second or less, Escape and Menu are ignored, and PauseGame
	/// sets it back to 0 on resume.
	/// </summary>
	private float pTime;
	
	public bool isPaused;
	/// <summary>
	/// Makes a state's one-off sound play only once. setState clears it on every state change.
	/// </summary>
	private bool audioPlayed;
	
	
	private float lastTouch;
	public bool soundOn = true;
	
	
	/// <summary>
	/// True while the alternate background texture is shown. SwapBG flips it together with the
	/// texture, so the two always match.
	/// </summary>
	private bool negBG;
	
	public GUIStyle gs;
	public GUIStyle gt;
	public GUIStyle gt2;
	
	/// <summary>
	/// Seconds spent in STATE_HIGHNOON before the fire signal, rolled in Redraw.
	/// </summary>
	public float waitTime;
	
	
	/// <summary>
	/// The reaction window in STATE_LISTEN. If currentTime passes it before the enemy dies, the
	/// round is lost.
	/// </summary>
	public float fireTimeTotal;
	
	/// <summary>
	/// Timer for the current state. setState resets it to 0, and Update adds the frame delta to it
	/// only in the states that need it.
	/// </summary>
	private float currentTime;
	
	
	
	/// <summary>
	/// KILLTM holds the value of currentTime when the enemy was hit. It is used for the score and
	/// for the timer digits in STATE_KILL.
	/// </summary>
	private float killTime, KILLTM;
	
	/// <summary>
	/// Update skips its state logic until Time.time reaches this value. Start and unpause set it
	/// 0.1 s ahead.
	/// </summary>
	private float mLastTime;
	
	private int faults;
	
	public int myScore;
	/// <summary>
	/// The score being counted toward. myScore is the displayed value and rises toward this by 2
	/// each frame.
	/// </summary>
	private int currentScore;
	public Enemy en;
	
	private int screenWidth;
	private int screenHeight;
	
	public string nm;
	private SoundManager mSoundManager;
	
	//GUI Textures
	public List<Texture2D> textures;
	public int mMode;
	
    private ShowLevel sl;
    
    public bool ADS_ON = false;
    
    /// <summary>
    /// Vertical lift in pixels for the bottom HUD elements. It is a tenth of the screen height when
    /// ads are on, and 0 otherwise.
    /// </summary>
    public int GUIShift = 0;
    
	void Start () {
		myScore = currentScore = 0;
		level = 1;
		
		faults = 0;

		
		// The font size scales with the screen diagonal. For example, 1920x1080 gives a diagonal
		// of 2202 and a fontSize of 45.
		int s = (int)Mathf.Sqrt (Mathf.Pow (Screen.height, 2) + Mathf.Pow (Screen.width, 2));
		Debug.Log (s);
		gs.fontSize = s / 48;
		
		mSoundManager = GetComponent<SoundManager>();
		
		sl = GameObject.Find("ShowLevel").GetComponent<ShowLevel>();
		
		
		
		en.Setup();
		mLastTime = Time.time + 0.1f;
		
		// This runs before gm and bgmr are looked up. STATE_FIRSTROUND only touches en and sl, so
		// the order works.
		setState(STATE_FIRSTROUND);
		bgmr = GameObject.FindWithTag("BG").GetComponent<MeshRenderer>();
        gm = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        nm = gm.GetName();
        ADS_ON = gm.ADS_ON;
        
        soundOn = gm.soundOn;
        mSoundManager.SetSound(soundOn);
        
        if (ADS_ON)
        {
            GUIShift = Screen.height / 10;
            
        }
	}
	
	/// <summary>
	/// Toggles the background between textures 15 and 16. Callers check negBG first when they need
	/// a particular texture rather than a flip.
	/// </summary>
	public void SwapBG()
	{
		if(negBG)
		{
			
			bgmr.material.mainTexture = textures[15];
		}
		else
		{
			
			bgmr.material.mainTexture = textures[16];
		}
		
		negBG = !negBG;
	}
	
	
	
	public MeshRenderer bgmr;
	
	TouchScreenKeyboard keyboard;
	void OnGUI()
	{
	
		// While the touch keyboard opened by STATE_UPLOAD exists, its text replaces nm on every
		// GUI pass.
		if(keyboard != null)
		{
			nm = keyboard.text;
		}
		
		// Up to three fault markers are drawn side by side, 0.045 of the screen height apart, one
		// for each fault so far.
		if(faults > 0)
		{
			GUI.DrawTexture(new Rect(Screen.width - (Screen.height/8)-10, (Screen.height*7/8) -GUIShift-20-(Screen.height*0.03f), Screen.height*0.03f, Screen.height*0.03f),textures[0]);
			
		
		}
		if(faults > 1)
		{
			GUI.DrawTexture(new Rect(Screen.width - (Screen.height/8)-10+(Screen.height*0.045f), (Screen.height*7/8) -GUIShift-20-(Screen.height*0.03f), Screen.height*0.03f, Screen.height*0.03f),textures[0]);
			
		
		}
		if(faults > 2)
		{
			GUI.DrawTexture(new Rect(Screen.width - (Screen.height/8)-10+(Screen.height*0.09f), (Screen.height*7/8)-GUIShift-20-(Screen.height*0.03f), Screen.height*0.03f, Screen.height*0.03f),textures[0]);
			
		
		}
		
		GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10, Screen.height*7/8-GUIShift-10, Screen.height /8 , Screen.height /8 ), timerTexts[10], gt);
		
		
		
		// The two timer digits are the tenths and hundredths of a second. For 1.25 s, (12.5 % 10)
		// gives 2 and (125 % 10) gives 5, so "25" is shown and whole seconds are dropped.
		if(mMode == STATE_LISTEN)
		{
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .008333334f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((currentTime*10)%10)], gt);
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .06666667f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((currentTime*100)%10)], gt);
		}
		else if(mMode == STATE_KILL)
		{
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .008333334f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((KILLTM*10)%10)], gt);
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .06666667f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((KILLTM*100)%10)], gt);
		}
		else if(mMode == STATE_DIE || mMode == STATE_LOSE)
		{
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .008333334f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((fireTimeTotal*10)%10)], gt);
			GUI.Label (new Rect (Screen.width - (Screen.height/8 ) - 10 + .06666667f*Screen.height , Screen.height*7/8-GUIShift-10+Screen.height*0.0375f, Screen.height/20 , Screen.height/20), timerTexts[(int)((fireTimeTotal*100)%10)], gt);
		}
		
		// "LEVEL"
		GUI.DrawTexture (new Rect (0, 7, Screen.height*0.25f, Screen.height*0.07f), levelTexts[10], ScaleMode.StretchToFill);
		//Level number
		if(level > 9)
		{
			
			GUI.DrawTexture (new Rect (Screen.height*0.25f+5, 10, Screen.height*0.06f, Screen.height*0.06f), levelTexts[level/10], ScaleMode.StretchToFill);
			GUI.DrawTexture (new Rect (Screen.height*0.25f+5+Screen.height*0.06f, 10, Screen.height*0.06f, Screen.height*0.06f), levelTexts[level%10], ScaleMode.StretchToFill);
		}
		else
		{
			GUI.DrawTexture (new Rect (Screen.height*0.25f+5, 10, Screen.height*0.06f, Screen.height*0.06f), levelTexts[level%10], ScaleMode.StretchToFill);
		}
		
		GUI.Label (new Rect (Screen.width - (Screen.height*0.185f), 10, Screen.height*0.07f, Screen.height*0.07f), textures[3],gt);
		
		GUI.Label (new Rect (Screen.width - (Screen.height*0.115f), 20, Screen.height*0.035f, Screen.height*0.035f), textures[5],gt);
		
		
		GUI.Label (new Rect (Screen.width - (Screen.height*0.07f), 10, Screen.height*0.07f, Screen.height*0.07f), levelTexts[continues],gt);
		
		
		GUI.DrawTexture  (new Rect (0, Screen.height - (Screen.height * 0.07f)-GUIShift,Screen.height*0.25f,Screen.height*0.07f), scoreTexts[10], ScaleMode.StretchToFill);
		// The score is drawn as five fixed digits. For example, 1234 shows as 0, 1, 2, 3, 4
		// through the /10000, /1000, /100 and /10 steps and the remainder.
		GUI.DrawTexture  (new Rect (0, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[myScore/10000], ScaleMode.StretchToFill);
		GUI.DrawTexture  (new Rect (Screen.height*0.05f, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/1000)%10], ScaleMode.StretchToFill);
		GUI.DrawTexture  (new Rect (Screen.height*0.10f, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/100)%10], ScaleMode.StretchToFill);
		GUI.DrawTexture  (new Rect (Screen.height*0.15f, Screen.height - (Screen.height * 0.11f)-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/10%10)], ScaleMode.StretchToFill);
		GUI.DrawTexture  (new Rect (Screen.height*0.20f, Screen.height - (Screen.height * 0.11f)-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore%10)], ScaleMode.StretchToFill);
			
		
		
		
		
		
		// Specialized screens
		switch(mMode)
		{
		case STATE_FIRSTROUND:
			// Draw ready!
			if(Time.timeSinceLevelLoad%1.5f < 0.75f)
			{
				GUI.DrawTexture (new Rect (Screen.width/2 - ((Screen.width*0.625f)/2), (Screen.height/2), Screen.width*0.625f, Screen.width*0.09f), textures[20], ScaleMode.StretchToFill);
			}
			break;
		
		case STATE_SHOWLVL:
			break;
		
		case STATE_AD:
		GUI.DrawTexture(new Rect (Screen.width*0.2f, Screen.height*0.3f, Screen.width*0.6f, Screen.height*0.4f), textures[23], ScaleMode.StretchToFill);
		
		GUI.Label (new Rect (Screen.width*0.23f, Screen.height*0.3f, Screen.width*0.54f, Screen.height*0.4f), "In order to remove in-game ads, please purchase the full version of Western Gun!\n\n"+
		"Touch the \"X\" to continue.", gs);
		
				// currentTime is counted in Update's STATE_AD case. The close button appears only
				// after 3 seconds.
				if(currentTime > 3)
				{
					GUI.DrawTexture(new Rect(Screen.width*0.74f, Screen.height*0.27f, Screen.width*0.1f, Screen.width*0.1f), textures[21], ScaleMode.StretchToFill);
					if (GUI.Button(new Rect(Screen.width*0.7f, Screen.height*0.23f, Screen.width*0.18f, Screen.width*0.18f),string.Empty, gt)) 
					{
						setState(STATE_SHOWLVL);
					}
				}
		break;
		
		case STATE_NEXTROUND:
			break;
			
		case STATE_HIGHNOON:
			break;
			
		case STATE_FAULT_PAUSE:
			GUI.DrawTexture(new Rect (Screen.width/2-((Screen.width*0.55f)/2), Screen.height*0.09f, Screen.width*0.55f, Screen.width*0.24f), textures[2], ScaleMode.StretchToFill);
			
			
			
			
			
			
			if(Time.timeSinceLevelLoad%1.5f < 0.75f)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.1f, Screen.height*0.48f, Screen.width*0.8f, Screen.height*0.075f),textures[6], ScaleMode.StretchToFill);
			}
			
			
			
			
			
			
			
			break;
			
		case STATE_UPLOAD:
			GUI.DrawTexture (new Rect (Screen.width*0.05f, Screen.height*0.2f, Screen.width*0.9f, Screen.width*0.12f), textures[14], ScaleMode.StretchToFill);
		
			// Textures 12 and 14 from the DIE screen are redrawn here, and the score is drawn
			// again on top of the overlay using labels.
			GUI.DrawTexture(new Rect(0, 0, Screen.height, Screen.height), textures[12]);
			GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.5f, Screen.width*0.4f, Screen.width*0.17f),textures[18], ScaleMode.StretchToFill);
			GUI.DrawTexture(new Rect(Screen.width*0.55f, Screen.height*0.5f, Screen.width*0.4f, Screen.width*0.17f),textures[19], ScaleMode.StretchToFill);
			
			
			GUI.DrawTexture  (new Rect (0, Screen.height - (Screen.height * 0.07f)-GUIShift,Screen.height*0.25f,Screen.height*0.07f), scoreTexts[10], ScaleMode.StretchToFill);
			GUI.Label (new Rect (0, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[myScore/10000], gt);
			GUI.Label (new Rect (Screen.height*0.05f, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/1000)%10], gt);
			GUI.Label (new Rect (Screen.height*0.10f, Screen.height - (Screen.height * 0.11f)-GUIShift, Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/100)%10], gt);
			GUI.Label (new Rect (Screen.height*0.15f, Screen.height - (Screen.height * 0.11f)-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore/10%10)], gt);
			GUI.Label (new Rect (Screen.height*0.20f, Screen.height - (Screen.height * 0.11f)-GUIShift,Screen.height*0.05f,Screen.height*0.05f), scoreTexts[(myScore%10)], gt);
			
			
			GUI.DrawTexture(new Rect (Screen.width*0.3f, Screen.height*0.1f, Screen.width*0.4f, Screen.height*0.06f), textures[17], ScaleMode.StretchToFill);
			
			
			GUI.DrawTexture(new Rect (Screen.width*0.12f, Screen.height*0.25f, Screen.width*0.76f, Screen.height*0.06f), textures[22], ScaleMode.StretchToFill);
			nm = GUI.TextField(new Rect(Screen.width*0.12f, Screen.height*0.25f, Screen.width*0.76f, Screen.height*0.06f), nm, gt);
			// Keeps the entered name to at most 20 characters.
			if(nm.Length > 20)
			{
			   nm = nm.Substring(0, 20);
			}
			
			if(GUI.Button(new Rect (0, (Screen.height*0.50f)+0, Screen.width/2, Screen.width*0.17f), string.Empty, gt )) 
			{
        		LoadLevel("splash");
		    }
		    
		    if(GUI.Button(new Rect (Screen.width/2, (Screen.height*0.50f)+0, Screen.width/2, Screen.width*0.17f), string.Empty, gt )) 
			{
				// Hands score, level and name to the GameManager before the "hs" scene loads.
				gm.SetInfo(myScore, level, nm);
        		LoadLevel("hs");
		    }
			break;
			
		case STATE_LISTEN:
          GUI.DrawTexture (new Rect ((Screen.width/2) - ((Screen.width*0.55f)/2), Screen.height*0.09f, Screen.width*0.55f, Screen.width*0.24f), textures[1], ScaleMode.StretchToFill);
			
			break;
			
		case STATE_KILL:
			// Alternates the background every 0.075 s for the first 0.6 s of STATE_KILL: the
			// alternate texture in the 1st, 3rd, 5th and 7th slots. Each branch swaps only if
			// negBG is wrong for its slot, so it works however many frames land in a slot. From
			// 0.6 s on, the normal background stays.
			if(currentTime < 0.075f)
			{
				if(!negBG )
				{
					SwapBG();
				}
			}
			else if(currentTime < 0.15f)
			{
				if(negBG)
				{
					SwapBG();				
				}
			}
			else if(currentTime < 0.225f)
			{
				if(!negBG)
				{
					SwapBG();
				}
			}
			else if(currentTime < 0.3f)
			{
				if(negBG)
				{
					SwapBG();				
				}
			}
			else if(currentTime < 0.375f)
			{
				if(!negBG)
				{
					SwapBG();
				}
			}
			else if(currentTime < 0.45f)
			{
				if(negBG)
				{
					SwapBG();							
				}
			}
			else if(currentTime < 0.525f)
			{
				if(!negBG)
				{
					SwapBG();
				}
			}
			else if(currentTime < 0.6f)
			{
				if(negBG)
				{
					SwapBG();							
				}
			}
			else
			{
				if(negBG)
				{
					SwapBG();
				}
			}
			
			GUI.DrawTexture(new Rect (Screen.width*0.1f, Screen.height*0.2f, Screen.width*0.8f, Screen.width*0.13f), textures[13], ScaleMode.StretchToFill);
			
			
			
			
			// The continue prompt starts blinking only after 0.5 s, the point from which a tap is
			// first accepted is 2 s, in HandleTouching.
			if(currentTime > 0.5f)
			{
				if(Time.timeSinceLevelLoad%1.5f < 0.75f)
				{
					GUI.DrawTexture(new Rect(Screen.width*0.1f, Screen.height*0.48f, Screen.width*0.8f, Screen.height*0.075f),textures[6], ScaleMode.StretchToFill);
				}
			}
			break;
			
		case STATE_LOSE:
			
			GUI.DrawTexture (new Rect (Screen.width*0.1f, Screen.height*0.2f, Screen.width*0.8f, Screen.width*0.12f), textures[4], ScaleMode.StretchToFill);
			
			
			
			if(Time.timeSinceLevelLoad%1.5f < 0.75f)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.1f, Screen.height*0.48f, Screen.width*0.8f, Screen.height*0.075f),textures[6], ScaleMode.StretchToFill);
			}
			
			break;
			
		case STATE_DIE:
		
		
			GUI.DrawTexture (new Rect (Screen.width*0.05f, Screen.height*0.2f, Screen.width*0.9f, Screen.width*0.12f), textures[14], ScaleMode.StretchToFill);
			
			
			// For the first second only the banner shows, and no buttons.
			if(currentTime > 1)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.05f, Screen.height*0.5f, Screen.width*0.4f, Screen.width*0.17f),textures[18], ScaleMode.StretchToFill);
				if(GUI.Button(new Rect (0, (Screen.height*0.50f)+0, Screen.width/2, Screen.width*0.17f), string.Empty, gt )) 
				{
        			LoadLevel("splash");
		    	}
		    
		    	// Uploading is offered only for a positive score.
		    	if(myScore > 0)
		    	{
		    	GUI.DrawTexture(new Rect(Screen.width*0.55f, Screen.height*0.5f, Screen.width*0.4f, Screen.width*0.17f),textures[19], ScaleMode.StretchToFill);
		    		if(GUI.Button(new Rect (Screen.width/2, (Screen.height*0.50f)+0, Screen.width/2, Screen.width*0.17f), string.Empty, gt )) 
					{
        				setState(STATE_UPLOAD);
		    		}
		    	}
			}
			
			break;
		case STATE_END:
			GUI.Label (new Rect (Screen.width/2-10, Screen.height/2, 150, 40), "GAME OVER", gs);
			break;
		}
		
		// GameMenu + sound button
		if(isPaused || mMode == STATE_PAUSE)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), textures[12]);
			
			
			if(soundOn)
			{	
				if (GUI.Button(new Rect(Screen.width - 10 - Screen.width/8, 10, Screen.width/8, Screen.width/8), textures[10], gt)) 
				{
        			soundOn = !soundOn;
        			mSoundManager.SetSound(soundOn);
		    	}
			}
			else
			{
				if (GUI.Button(new Rect(Screen.width - 10 - Screen.width/8, 10, Screen.width/8, Screen.width/8), textures[11], gt)) 
				{
        			soundOn = !soundOn;
        			mSoundManager.SetSound(soundOn);
		    	}
			}
			
			
			GUI.DrawTexture (new Rect (Screen.width * 0.25f, Screen.height*0.3f, Screen.width*0.50f, Screen.width*0.15f), textures[7], ScaleMode.StretchToFill);
			if (GUI.Button(new Rect (Screen.width*0.25f, Screen.height*0.3f, Screen.width*0.50f, Screen.width*0.15f), string.Empty, gt)) 
			{
        		PauseGame();
		    } 
			

			
			GUI.DrawTexture (new Rect (Screen.width * 0.25f, Screen.height*0.6f, Screen.width*0.50f, Screen.width*0.15f), textures[9], ScaleMode.StretchToFill);
			if (GUI.Button(new Rect (Screen.width*0.25f ,Screen.height *0.6f, Screen.width*.50f, Screen.width*0.15f), string.Empty, gt)) 
			{
        		PauseGame(); LoadLevel("splash");
		    }			
		
		}
	}

	public void LoadLevel(string lvl)
	{
		// Copies the sound setting to the GameManager so it is available after the scene change.
		gm.soundOn = soundOn;
		if (ADS_ON)
		{
		    
		}
		Application.LoadLevel(lvl);
	}
	
	void Update()
	{
	  // The back or menu key toggles pause even while paused, because this check comes before the
	  // paused early return below.
	  if(pTime > 1)
	  {
	    if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu))
		{
		   PauseGame();
		}
	  }
	
		if(mMode == STATE_PAUSE ||isPaused) return;
		
		
		// Counts the displayed score up by 2 per frame and clamps it so it never overshoots
		// currentScore.
		if(myScore < currentScore)
		{
		  myScore++;
		  myScore++;
		  
		  if(myScore > currentScore)
		  {
		    myScore = currentScore;
		  }
		}
		
		
		float timeNow = Time.time;
		// Holds off state logic for the 0.1 s grace period set by Start and unpause.
		if(mLastTime > timeNow) return;
		
		// Calculate time since last call
		elapsed = Time.deltaTime;
		
		// Reset time.
		mLastTime = timeNow;
		pTime += elapsed;
		
		switch(mMode)
		{
		case STATE_FIRSTROUND:
		break;
		
		case STATE_AD:
		currentTime += elapsed;
		break;
		
		case STATE_SHOWLVL:
		
		
			// STATE_SHOWLVL lasts one Update. The new round has already been rolled by setState's
			// call to Redraw.
			setState(STATE_NEXTROUND);
			break;
	
		case STATE_NEXTROUND:
			if(!audioPlayed) 
			{
				mSoundManager.PlayAmbient();
				audioPlayed = true;
			}
			// Waits for the enemy to finish moving in before the waiting phase starts.
			if(en.HasReachedPosition())
			{
				setState(STATE_HIGHNOON);
				break;
			}
			
			break;
		
		case STATE_HIGHNOON:
			currentTime += elapsed;
			
			// When the wait ends, the game moves to STATE_LISTEN and the fire sound plays. From
			// then on, a tap is a shot rather than a fault.
			if(currentTime > waitTime)
			{
				currentTime = 0;
				setState(STATE_LISTEN);
				mSoundManager.PlayFireSound();
			}
			break;
			
		case STATE_LISTEN:
			if(!audioPlayed)
			{
				
				
				audioPlayed = true;
			}
			
			// The hit itself is handled in HandleTouching's STATE_LISTEN case; scoring waits until
			// en.isAlive reads false. Score = 100 × level + (hundredths of fireTimeTotal −
			// hundredths of KILLTM) × levelStreak. For example, level 2, window 0.5, hit at 0.25
			// and streak 2 give 200 + (50 − 25) × 2 = 250.
			if(!en.isAlive)
			{
				Debug.Log("ADDING POINTS: ("+(100*level)+" + "+Mathf.Floor(fireTimeTotal*100)+" - "+Mathf.Floor(KILLTM*100)+" ) * "+levelStreak+" = "+((int)(Mathf.Floor(fireTimeTotal*100)-Mathf.Floor(KILLTM*100))*levelStreak));
				currentScore += (100*level)+((int)(Mathf.Floor(fireTimeTotal*100)-Mathf.Floor(KILLTM*100))*levelStreak);
				
				
				setState(STATE_KILL);
			}
			else if(currentTime > fireTimeTotal)
			{
				currentTime = 0;
				
				// Running out of time costs one continue.
				continues--;
				if(continues>0)
				{
					setState(STATE_LOSE);
					
				}
				else
				{
					setState(STATE_DIE);
				
				}
			}
			
			// This runs after any state change above. The next state's timer therefore starts at
			// one frame's delta rather than 0.
			currentTime += elapsed;
			break;
		
		case STATE_FAULT_PAUSE:
			currentTime += elapsed;
			
			break;
		case STATE_KILL:
			currentTime += elapsed;
			

			break;
		case STATE_LOSE:
		
			currentTime += elapsed;
			if(!audioPlayed)
			{
				
				
				audioPlayed = true;
			}
			
			break;
		case STATE_DIE:
			currentTime += elapsed;
			if(!audioPlayed)
			{
				
				
				audioPlayed = true;
			}
			
			break;
		}
		
		// Only the first touch that has just begun counts. Mouse button 0 is checked separately,
		// with type 1 choosing the mouse position for the raycast.
		if(Input.touchCount > 0)
		{
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				HandleTouching(0);
			}
		}
		if(Input.GetMouseButtonDown(0))
		{
			HandleTouching(1);
		}
	}
	
	
	
	
	public void HandleTouching(int type)
	{
		if(mMode == STATE_PAUSE || isPaused) return;
		
	
		switch(mMode)
		{
		// The first tap starts the game. NextRound(0) clears faults without changing the level,
		// and STATE_SHOWLVL rolls the first round.
		case STATE_FIRSTROUND:
		NextRound(0);
			
			setState(STATE_SHOWLVL);
			break;
		case STATE_NEXTROUND:
		break;
		
		// Firing before the signal counts as a fault.
		case STATE_HIGHNOON:
			mSoundManager.pistolShot();
			
			AddFault();
		
			
			break;
			
		case STATE_FAULT_PAUSE:
		
			// After 0.5 s, the round restarts with the same enemy and draw times. The enemy is
			// given STATE_NEXTROUND2 through setState, but mMode is then set straight to
			// STATE_NEXTROUND. This manager then waits for en.HasReachedPosition again, while the
			// enemy's state stays at STATE_NEXTROUND2.
			if(currentTime > 0.5f)
			{
				currentTime = 0;
				mSoundManager.StopSound();
				setState(STATE_NEXTROUND2);
				Redraw_fault();
				mMode = STATE_NEXTROUND;
			}
			break;
		
		case STATE_LOSE:
		
			// Retrying after a loss rolls a new round at the same level. The streak goes back to
			// 1, and the second SwapBG undoes the one made when entering STATE_LOSE.
			if(currentTime > 1 && !isPaused && mMode != STATE_PAUSE)
			{
				
				faults = 0;
				setState(STATE_SHOWLVL);
				
				levelStreak = 1;
				SwapBG();
			}
			
			break;
		
		case STATE_LISTEN:
			
			mSoundManager.pistolShot();
			
			Ray ray;
			// type 0 takes the position of the first touch, and any other value takes the mouse
			// position.
			if(type == 0)
			{
				ray = Camera.main.ScreenPointToRay (Input.touches[0].position);
			}
			else
			{
				ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			}
			RaycastHit hit;
		
		
       		// The ray reaches 200 units. Only a collider tagged "Enemy" counts as a hit; any other
       		// tap in this state is a missed shot.
       		if (Physics.Raycast (ray, out hit, 200)) {
				if (hit.collider.gameObject.tag == "Enemy") {
					KILLTM = currentTime;
					en.Kill();
				}
			}
		
			break;
			
		case STATE_KILL:
			// After 2 s the level and streak go up by one. With ads on, every level that is a
			// multiple of 3 goes through STATE_AD first.
			if(currentTime > 2)
			{
				NextRound(1);
				if(ADS_ON && level % 3 == 0)
				setState(STATE_AD);
				else
				setState(STATE_SHOWLVL);
			}
			
			
			break;
		}
	}
	
	/// <summary>
	/// The first two faults only pause the round in STATE_FAULT_PAUSE. The third costs a continue.
	/// Because faults is then 3, setState skips the pistol sound for that loss.
	/// </summary>
	public void AddFault()
	{
		faults++;
		currentTime = 0;
		if(faults > 2)
		{
			continues--;
			if(continues>0)
			{
				setState(STATE_LOSE);
				
			}
			else
			{
				setState(STATE_DIE);
			
			}
			
		}
		else
		{
			setState(STATE_FAULT_PAUSE);
			mSoundManager.PlayFault();
		}
	}
	
	/// <summary>
	/// Toggles pause for both this manager and the enemy. Time.timeScale 0 also stops
	/// Time.deltaTime, so the timers stop too. Resuming clears pTime, so the back key is ignored
	/// for the next second of play.
	/// </summary>
	public void PauseGame()
	{	
		isPaused = !isPaused;
		en.isPaused = !en.isPaused;
		
		
		mSoundManager.Pause(isPaused);
		
		if(isPaused)
		{
		    Time.timeScale = 0;
		}
		else
		{
			Time.timeScale = 1;
			pTime = 0;
		}
	}
	
	/// <summary>
	/// Adds addlv to both level and levelStreak and clears the faults. An argument of 1 advances
	/// the level, 0 only resets faults, and a negative value moves level down.
	/// </summary>
	public void NextRound(int addlv)
	{
		level += addlv;
		levelStreak += addlv;
		faults = 0;
		
	}
	
	public void setState(int mode)
	{
		
		if(mMode == STATE_AD)
		{
		}
		
		mMode = mode;
		
		// Entering a lost state flips the background, and plays a shot only when the loss did not
		// come from three faults.
		if(mode == STATE_DIE || mode == STATE_LOSE)
		{
			SwapBG();
			if(faults < 3)
			mSoundManager.pistolShot();
		}

		if(mode == STATE_AD)
		{
		}
		currentTime = 0;
		
		audioPlayed = false;
		// The enemy is told the new mode on every setState call.
		en.setState(mMode);
		
		if(mode == STATE_SHOWLVL)
		{
			Redraw(mode);
		}
		
		// addlv is 1 − level, which brings level back to 1, for example from 5 by −4. levelStreak
		// moves by the same amount. The recursive call then starts over at STATE_FIRSTROUND.
		if(mode == STATE_RESTART)
		{
		    NextRound((level*-1) + 1);
		    myScore = 0;
			currentScore = 0;
		   
		   
			setState(STATE_FIRSTROUND);
		}
		
		if(mode == STATE_FIRSTROUND)
		{
			sl.ResetPositions(0);
		}
		
		
		
		if(mode == STATE_UPLOAD)
		{
		   
		   // Opens the on-screen keyboard with the current name. OnGUI copies the keyboard's text
		   // into nm on each pass.
		   keyboard = TouchScreenKeyboard.Open(nm);
		}
	}
	
	
	public Texture2D[] levelTexts;
	public Texture2D[] scoreTexts;
	public Texture2D[] timerTexts;
	
	/// <summary>
	/// Rolls a new round's timings. fireTimeTotal lies between 0.91^level and 0.91^(level−1)
	/// seconds. For level 1 that is 0.91 to 1.0, and for level 3 about 0.754 to 0.828. tt1 and tt2
	/// are whole hundredths with 0 ≤ tt1 ≤ tt2 &lt; fireTimeTotal, and both are passed to the
	/// enemy.
	/// </summary>
	public void Redraw(int mode)
	{
		currentTime = 0;
	
		float low = 1 * (Mathf.Pow(0.91f,(level-1)));
		float high = 1 * Mathf.Pow(0.91f, (level));
		
		fireTimeTotal = Random.Range(low*10, high*10)/10.0f;
		Debug.Log((int)(fireTimeTotal*100));
		float tt1 = Random.Range(0, (int)(fireTimeTotal*100))/100.0f; 
		float tt2 = Random.Range((int)(tt1*100), (int)(fireTimeTotal*100))/100.0f;
		
		// waitTime is 0.5 to 4.99 s below level 6. Levels 6 to 10 use (level/2)*50 to level*100
		// hundredths, for example level 7 gives 1.5 to 6.99 s. Level 11 and up give 3 to 9.99 s.
		if(level < 6)
		{
			waitTime = Random.Range(50, 500)/100.0f;	
		}
		else if(level < 11)
		{
			waitTime = Random.Range(((level/2)*50), (level*100))/100.0f;
		}
		else
		{
			waitTime = Random.Range(300, 1000)/100.0f;
		}
		
		// The integer Range excludes 2, giving 0 or 1. Mapping 0 to −1 leaves s as −1 or 1.
		int s = Random.Range(0,2);
		if(s==0) s--;
		
		int x = setEnemy;
		
		if(x < 0)  x= Random.Range(0, number_of_enemies);
		
		
		en.Reconstruct(x, s,0,0,-1, tt1, tt2);
		
		
		
		
		
	}
	
	
	/// <summary>
	/// Rebuilds the current enemy after a fault. It keeps the enemy index and both draw times and
	/// re-rolls only the ±1 value.
	/// </summary>
	public void Redraw_fault()
	{
		currentTime = 0;
		
		
	
		
		int s = Random.Range(0,2);
		if(s==0) s--;
		
		en.Reconstruct(en.currentEnemy, s,0,0,-1, en.drawTime, en.drawTime2);
	}

	/// <summary>
	/// Calling this again while already paused does nothing, so lastState is not overwritten with
	/// STATE_PAUSE.
	/// </summary>
	public void pause()
	{
			if(mMode != STATE_PAUSE)
			{
				
				lastState = mMode;
				mMode = STATE_PAUSE; // not setState: the round's time and setup stay as they are
				en.mMode = mMode;
				Time.timeScale = 0;
			}
		
	}
	
	/// <summary>
	/// Restores the saved mode without setState, so currentTime and the round setup carry on. The
	/// 0.1 s delay in mLastTime holds off state logic just after resuming.
	/// </summary>
	public void unpause() 
	{
			
			Time.timeScale = 1;
			mLastTime = Time.time + 0.1f;
			
			mMode = lastState;
			en.mMode = mMode;
	}
}
