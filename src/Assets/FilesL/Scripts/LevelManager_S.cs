/*
 * Runs a survival shooter round by round. The state number in mMode decides what OnGUI draws, what
 * Update advances and what a touch or mouse press does. A touch in the first-round or complete
 * state calls NextRound and moves to the show-level state, where Redraw sets the enemy count and
 * rebuilds the enemies; once ShowLevel reports the level shown, play starts. During play each
 * press is gated by the weapon's fire interval, spends ammo, raycasts into the scene, and damages
 * enemies or collects pickups. State changes go through setState, which forwards the mode to each
 * Enemy_S; pause and unpause set it directly instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager_S : MonoBehaviour {
	/// <summary>
	/// State numbers stored in mMode and forwarded unchanged to each Enemy_S by setState, pause and
	/// unpause.
	/// </summary>
	public const int STATE_PAUSE = 2;
	public const int STATE_FIRSTROUND = 10;
	public const int STATE_SHOWLVL    = 11;
	public const int STATE_HIGHNOON   = 6;
	public const int STATE_COMPLETE   = 4;
	public const int STATE_DIE= 8;
	public const int STATE_RESTART    = 13;
	
	private int	lastState; 	//just pausing the game in a level

    private bool audioPlayed = false; //for now
	
	/// <summary>
	/// Minimum seconds between handled presses; HandleTouching compares it with the time since
	/// lastTouch, and the weapon buttons set it to 0.2, 0.1, 0.5 or 1.
	/// </summary>
	private float bulletTime = 0.2f;
	private int health = 100; // Should be between 0 and 100
	private float lastTouch = 0f; // used to gate touches to appropriate fire rate
	
	public GUIStyle gs;
	public Transform shotgunPlane;
	
	int number_of_enemies;
	float currentTime;
    /// <summary>
    /// Update skips state logic and input until Time.time reaches this; Start and unpause set it
    /// 0.1 s ahead.
    /// </summary>
    private float mLastTime = 0f;

    public int enemies_left;
	int level;
	int kills;
	int armor;
    /// <summary>
    /// myScore is the displayed score, which Update counts toward currentScore, the real total
    /// raised by AddScore.
    /// </summary>
    private int myScore;
    private int currentScore;
	float finishTime;

    public List<Enemy_S> mEnemies;

    private SoundManager mSoundManager;

	//Weapon Stuff
	public List<Texture2D> textures;
	/// <summary>
	/// Ammo for weapons 1, 2 and 3 in slots 0, 1 and 2; weapon 0 needs none.
	/// </summary>
	public int[] ammo;
	/// <summary>
	/// Chosen weapon, 0 to 3 from the buttons; TouchDown and TouchHold also accept 4, which fires
	/// without ammo.
	/// </summary>
	int selectedWeapon;
	
    public int mMode;

    private ShowLevel sl;

	// Use this for initialization
	void Start () {

        myScore = currentScore = 0;
        level = 0;
		kills = 0;

        ammo = new int[3];

        mSoundManager = GetComponent<SoundManager>();
        sl = GameObject.Find("ShowLevel").GetComponent<ShowLevel>();
        sl.ResetPositions(0);

        // Enemies are collected only here, so setState, pause and unpause reach just those already
        // in the scene at Start.
        GameObject[] eObjects = GameObject.FindGameObjectsWithTag("Enemy");

        mEnemies = new List<Enemy_S>();
        foreach( GameObject go in eObjects)
        {
           mEnemies.Add(go.GetComponent<Enemy_S>());	
        }
		mLastTime = Time.time + 0.1f;

        setState(STATE_FIRSTROUND);
	}
	
	void OnGUI()
	{
		GUI.Label( new Rect(Screen.width - 80,40, 80, 20), "FPS: " + 1/Time.deltaTime + "", gs );
		GUI.Label( new Rect(Screen.width/2  - 50, 20, 100, 20), "ct: " + currentTime, gs );
        GUI.Label(new Rect(0, 20, 60, 20), "Level: " + level, gs);
		GUI.Label( new Rect(0, 40, 60, 20), "Kills: " + kills, gs );
		GUI.Label( new Rect(0, 60, Screen.width, 20 ), "Score: " + myScore, gs);
		GUI.Label( new Rect(0, 80, 60, 20), "<3: " + health, gs );
		GUI.Label( new Rect(0, 100, 60, 20), "Armor: " + armor, gs );
		
		
		//Weapon Stuff
		GUI.Label( new Rect(Screen.width/2 - 60, Screen.height/4 + 20, 30, 30),"-", gs );
		// Each button acts only when its weapon isn't already chosen, then sets the fire interval
		// used by HandleTouching.
		if( GUI.Button( new Rect(Screen.width/2 - 40, Screen.height/4, 20, 20), textures[0]) && selectedWeapon != 0 )
		{
			selectedWeapon = 0;
			
			bulletTime = 0.2f;
		}
		GUI.Label( new Rect(Screen.width/2 - 30, Screen.height/4 + 20, 30, 30), ammo[0].ToString(), gs );
		if( GUI.Button( new Rect( Screen.width/2 - 20, Screen.height/4, 20, 20), textures[1]) && selectedWeapon != 1)
		{
			selectedWeapon = 1;
			
			bulletTime = 0.1f;
		}
		GUI.Label( new Rect(Screen.width/2, Screen.height/4 + 20, 30, 30), ammo[1].ToString(), gs );
		if( GUI.Button( new Rect( Screen.width/2, Screen.height/4, 20, 20), textures[2]) && selectedWeapon != 2)
		{
			selectedWeapon = 2;				
			
			bulletTime = 0.5f;
		}
		GUI.Label( new Rect(Screen.width/2 +30, Screen.height/4 + 20, 30, 30), ammo[2].ToString(), gs );
		if( GUI.Button( new Rect( Screen.width/2 +20, Screen.height/4, 20, 20), textures[3]) && selectedWeapon != 3)
		{
			selectedWeapon = 3;		
			bulletTime = 1f;
		}
		
		
		
		
		switch( mMode )
		{
		case STATE_FIRSTROUND:					
				GUI.Label( new Rect(Screen.width/2- 60, Screen.height/2, 150, 40), "Welcome to Survival!", gs );
				
			break;
		case STATE_SHOWLVL:
				GUI.DrawTexture( new Rect(Screen.width/2 - 100, 60, 200, 80), textures[3] );

			break;
		case STATE_HIGHNOON:
			break;
		case STATE_COMPLETE:
						
			
			// currentTime restarts at 0 in setState and grows in Update, so the finish time
			// appears about one second after the last kill.
			if( currentTime > 1 )
			{
				GUI.Label( new Rect(Screen.width/2-75, Screen.height/2, 150, 40), "Your Time: " + finishTime.ToString("F2") + " s", gs );
				
				if( !audioPlayed )
				{
					audioPlayed = true;
				}
			}
				
				
				
			break;
		case STATE_DIE:
         		GUI.Label( new Rect(Screen.width/2-75, Screen.height/2, 150, 30), "GAME OVER", gs );
				GUI.Label( new Rect(Screen.width/2-75, Screen.height/2, 150, 40), "You were killed.", gs );
			break;
		case STATE_RESTART:
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {

        // While paused there is no score counting, timing or input, and Time.timeScale is 0.
        if (mMode == STATE_PAUSE) 
        {
			return;	
		}

        // Counts the shown score toward the real one. After the increment myScore is at least 1,
        // so the division never divides by zero, and the integer quotient gives bigger steps for
        // bigger gaps. Example: shown 100, real 250 → 101, 149/101 = 1 → 102; shown 0, real 500 →
        // 1, 499/1 → 500 at once.
        if (myScore < currentScore) 
        {
			myScore ++;
			if( (currentScore - myScore)/myScore > 0 )
			{
				myScore += ((currentScore - myScore)/myScore);
			}
			else if( myScore < currentScore )
			{
				myScore ++;	
			}
		}
		
		float timeNow = Time.time;

		 

        // mLastTime then follows Time.time each frame, so this only blocks the short delay set by
        // Start and unpause.
        if (mLastTime > timeNow) 
        {
			return;		
		}
		
		mLastTime	= timeNow;
		switch( mMode )
		{
		case STATE_FIRSTROUND:
			
			break;
		case STATE_SHOWLVL:
			// Play starts only once ShowLevel reports the level shown; Redraw already ran inside
			// setState.
			if( sl.LevelShown() )
			{
				setState( STATE_HIGHNOON );	
			}
			break;
		case STATE_HIGHNOON:
			currentTime += Time.deltaTime;
   		    break;
		case STATE_COMPLETE:
			currentTime += Time.deltaTime;
			break;
		case STATE_DIE:
		
			if( !audioPlayed )
			{
				
                audioPlayed = true;
			}
			
			break;
		case STATE_RESTART:
			break;
		}
		
		// Every touch and the held mouse button call HandleTouching, but they share lastTouch, so
		// per frame at most one gets past the fire-interval gate.
		if(Input.touchCount >0 )
		{
			foreach( Touch tt in Input.touches)
			{
				HandleTouching( 0, tt );	
			}
		}
		if( Input.GetMouseButton(0) )
		{
			// type 1 makes HandleTouching read the mouse instead of the empty Touch.
			HandleTouching( 1, new Touch() );	
		}


	}
	
	/// <summary>
	/// If the bullet time has passed. Check the current mode, it's an int
	/// For the various states and commands that can happen when touched
	/// </summary>
	/// <param name='type'>
	/// Single Touch = 0
	/// Mouse Press = 1
	/// </param>
	
	
	
	public void HandleTouching( int type, Touch tt )
	{
		// Passes at most once per bulletTime seconds across all touches and the mouse; a blocked
		// call returns before any state handling, so touch-driven state changes are rate-limited
		// too.
		if( Time.time - lastTouch > bulletTime )
		{
			lastTouch = Time.time;	
			
		}
		else
		{
			return;
		}
		switch( mMode )
		{
		// The first touch starts level 1: NextRound raises the level, then setState(STATE_SHOWLVL)
		// runs Redraw for it.
		case STATE_FIRSTROUND:
			NextRound();
			setState(STATE_SHOWLVL);	
			break;
		case STATE_SHOWLVL:
			break;
		case STATE_HIGHNOON:
			// fire becomes true only when a shot was spent: a new press goes to TouchDown, a held
			// or dragged one to TouchHold.
			bool fire = false;
			if( type == 0 )
			{
				// The began phase is read from the first entry of Input.touches, while the hold
				// phases come from tt.
				if( Input.touches[0].phase == TouchPhase.Began )
				{
					fire = TouchDown();	
				}
				else if( tt.phase == TouchPhase.Stationary 
						|| tt.phase == TouchPhase.Moved  )
				{
					fire = TouchHold();	
				}
			}
			else
			{
				if( Input.GetMouseButtonDown(0) )
				{
					fire = TouchDown();	
				}
				else if( Input.GetMouseButton(0) )
				{
					fire = TouchHold();	
				}				
			}
			
			if( fire )
			{
				Ray ray;
				if( type == 0 )
				{
					ray = Camera.main.ScreenPointToRay( tt.position );
				}
				else
				{
					ray = Camera.main.ScreenPointToRay( Input.mousePosition );
				}
			 
			        RaycastHit hit;
			        // Ray length is 200; a miss still costs the shot, since TouchDown or TouchHold
			        // already took the ammo.
			        if(Physics.Raycast(ray, out hit, 200))
					{
							bool destroySelf = false;
                            if (selectedWeapon == 2)
                            {
                                // The shotgun plane is put 10 units back along -Z from the hit
                                // point and activated, so its OnEnable starts the fade and its
                                // trigger damages enemies.
                                shotgunPlane.position = hit.point - Vector3.forward * 10;
                                shotgunPlane.gameObject.active = true;
                            }
                            else if (selectedWeapon == 3)
                            {
                                // The grenade prefab is loaded by name from a Resources folder and
                                // placed at the hit point.
                                GameObject grenade = Instantiate(Resources.Load("grenade")) as GameObject;
                                grenade.transform.position = hit.point;
                            }
					
					
						// The tag on the hit collider's root object decides the effect, so tags
						// must sit on the root.
						switch( hit.collider.transform.root.gameObject.tag )
						{
						case "Enemy":
								// The weapon index is passed as the damage amount.
								hit.collider.transform.root.gameObject.GetComponent<Enemy_S>().ApplyDamage( selectedWeapon );
							break;
						// Pickups add their bonus and are destroyed; destroySelf also leads to the
						// Destroy call below.
						case "Health": destroySelf = true;
								AddHealth( 10 );
								Destroy(hit.collider.transform.root.gameObject);
							break;
						case "Armor": destroySelf = true;
								AddArmor( 10 );
								Destroy(hit.collider.transform.root.gameObject);
							break;                
						case "RAmmo": destroySelf = true;
								AddAmmo(0,20);
								Destroy(hit.collider.transform.root.gameObject);
							break;
						case "SAmmo": destroySelf = true;
								AddAmmo(1,5);
								Destroy(hit.collider.transform.root.gameObject);
							break;	
						case "DAmmo": destroySelf = true;
								AddAmmo(2,3);
								Destroy(hit.collider.transform.root.gameObject);
							break;
						// Beast objects are destroyed with no bonus.
						case "Beast":destroySelf = true;
							break;
						}
						
						if( destroySelf )
						{
							Destroy( hit.collider.transform.root.gameObject );	
						}
					}
				}
			break;
		// A touch after death sets STATE_RESTART, whose setState calls NewGame and lands in
		// STATE_FIRSTROUND.
		case STATE_DIE:
			setState( STATE_RESTART );
			break;
		case STATE_COMPLETE:
			NextRound();
			setState( STATE_SHOWLVL );
			break;
		case STATE_RESTART:
			break;
		}
	}
	/// <summary>
	/// Fires one shot for a fresh press. For weapons 1 to 3 it plays the shot sound and takes one
	/// ammo, or plays the empty-clip sound and returns false when the slot is empty; weapon 0 never
	/// uses ammo.
	/// </summary>
	public bool TouchDown()
	{
		switch( selectedWeapon )
		{
		case 0: 
				mSoundManager.pistolShot();
				return true;
		case 1:
				
				if( ammo[0] > 0 )
				{
					mSoundManager.RifleShot();
					ammo[0]--;
					return true;
				}
				else
				{
					mSoundManager.emptyClip();	
				}
				break;
		case 2:
				if( ammo[1] > 0 )
				{
					mSoundManager.ShotgunShot();
					ammo[1]--;
					return true;
				}
				else
				{
					mSoundManager.emptyClip();	
				}
				
				break;
		case 3:
				if( ammo[2] > 0 )
				{
					mSoundManager.DynaShot();
					ammo[2]--;
					return true;
				}
				else
				{
					mSoundManager.emptyClip();	
				}
				
				break;	
		case 4:
				return true;
		}
		return false;
	}
	/// <summary>
	/// Automatic fire while held: only weapon 1 with ammo in slot 0, and weapon 4, keep shooting,
	/// and no sound is played here.
	/// </summary>
	public bool TouchHold()
	{
		if( selectedWeapon == 1 && ammo[0] >0 )
		{
				ammo[0]--;
				return true;
		}
		
		if( selectedWeapon == 4 )
		{
			return true;	
		}
		return false;
	}
	/// <summary>
	/// Armor takes damage first and any excess goes to health. Example: armor 5, damage 20 → armor
	/// -15 → health loses 15, armor 0. With no armor all of it hits health; at 0 or less health is
	/// clamped to 0 and the player dies.
	/// </summary>
	public void ApplyDamage( int damage )
	{
		if( armor > 0 )
		{
			armor -= damage;
			if( armor < 0 )
			{
				health += armor;
				armor = 0;
			}
		}
		else
		{
			health -= damage;	
		}
		if( health <= 0 )
		{
			health = 0;
			setState( STATE_DIE );
		}
	}
	/// <summary>
	/// Ammo has no upper limit, unlike armor and health, which clamp at 100.
	/// </summary>
	private void AddAmmo( int p, int amm)
	{
		ammo[p] += amm;	
	}
	private void AddArmor( int ar)
	{
		armor += ar;
		if( armor > 100 )
			armor = 100;
	}
	private void AddHealth( int h)
	{
		
		health += h;
		if( health > 100 )
			health = 100;
	}
	public void AddScore( int pts )
	{
		currentScore += pts;	
	}
	/// <summary>
	/// Only raises the level and tells ShowLevel; enemies are rebuilt later, when
	/// setState(STATE_SHOWLVL) calls Redraw.
	/// </summary>
	public void NextRound()
	{
		level++;
        sl.UpdateLevel(level);
	}
	/// <summary>
	/// Resets player and score and returns to the first round; called from setState on
	/// STATE_RESTART, so setState runs again inside itself. selectedWeapon and bulletTime are kept.
	/// </summary>
	public void NewGame()
	{
		level = 0;
		health = 100;
		armor = 0;
		kills = 0;
		ammo = new int[3];
        
		sl.UpdateLevel(level);
		
        myScore = currentScore = 0;
        sl.ResetPositions( 0 );
        setState(STATE_FIRSTROUND);
	}
	
	/// <summary>
	/// Every change resets currentTime and audioPlayed and forwards the mode to all enemies before
	/// the SHOWLVL and RESTART steps run.
	/// </summary>
	public void setState( int mode ) 
	{
		this.mMode = mode;
		
		if( mode == STATE_DIE )
		{
			
		}

        currentTime = 0f;
		audioPlayed = false;

        for( int i = 0; i < mEnemies.Count; i++ )
        {
           mEnemies[i].setState( mMode );	
        }
        if( mode == STATE_SHOWLVL )
        {
            Redraw();
        }
        if( mode == STATE_RESTART )
        {
            NewGame();
        }
	}
	
	/// <summary>
	/// This is called when the level fires up and new round starts
	/// calls the enemies reconsturct
	/// </summary>
	public void Redraw()
	{
        currentTime = 0f;//time is elapsed since the start

        // Kills needed this round: 11 per level, e.g. level 3 → 33.
        enemies_left = level * 11;
		
        for( int i = 0; i < mEnemies.Count; i++ )
        {
            mEnemies[i].Reconstruct( level );	
        }

	}
	
	/// <summary>
	/// When an enemy is killed,
	/// </summary>
	public bool EnemyKilled()
	{
		enemies_left--;
		kills++;
		AddScore( 100 * level );
		
		bool stop = true;
		if( enemies_left < 6 )
		{
			stop = false;	
		}
		
		if( enemies_left == 0 )
		{
			
			this.finishTime = currentTime;
			setState( STATE_COMPLETE );
		}
		return stop;
	}


    /// <summary>
    /// Pause the game.
    /// </summary>
    public void pause()
    {
        // Only acts once, so a second call can't overwrite lastState with STATE_PAUSE.
        if (this.mMode != LevelManager_S.STATE_PAUSE)
        {
            this.lastState = this.mMode;
            this.mMode = LevelManager_S.STATE_PAUSE; // not setState: the round's time and setup stay as they are
            foreach( Enemy_S e in mEnemies ) e.setState( mMode );
            Time.timeScale = 0;
        } 
    }

    /// <summary>
    /// Restores lastState without setState, so currentTime and the round setup are kept; input in
    /// the next 0.1 s is ignored.
    /// </summary>
    public void unpause()
    {
        Time.timeScale = 1f;
        this.mLastTime = Time.time + 0.1f;
        this.mMode = this.lastState;
        foreach( Enemy_S e in mEnemies ) e.setState( mMode );
    }
}
