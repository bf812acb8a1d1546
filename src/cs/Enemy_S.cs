/*
 * Drives one enemy through a per-frame state machine keyed by mMode, which outside code sets
 * through setState. Reconstruct respawns it with a random size that fixes its health, speed, depth
 * and attack timings, and picks its first walk target. In the level-intro mode it walks once to
 * that target; in the high-noon mode it keeps rolling between walking, standing and firing one hit
 * at the LevelManager_S on the main camera. ApplyDamage lowers health by weapon code, and at zero
 * or below starts a timed death hop with the hat flying off before the kill is reported and the
 * enemy respawns.
 */
using UnityEngine;
using System;

public class Enemy_S : MonoBehaviour {
	
	/// <summary>
	/// Frames 1 to 3 cycle in WalkingAnim, 4 is the forward look, 5 the firing look, and 6 and 7
	/// are the rising and falling halves of the death animation.
	/// </summary>
	public Texture2D mEnemy_1;
	public Texture2D mEnemy_2;
	public Texture2D mEnemy_3;
	public Texture2D mEnemy_4;
	public Texture2D mEnemy_5;
	
	public Texture2D mEnemy_6;
	public Texture2D mEnemy_7;
	
	/// <summary>
	/// Update switches on these values; a mode without a case, such as STATE_PAUSE or
	/// STATE_RESTART, leaves the enemy frozen.
	/// </summary>
	public const int STATE_PAUSE = 2;
	public const int STATE_FIRSTROUND = 10;
	public const int STATE_SHOWLVL = 11;
	
	
	public const int STATE_HIGHNOON = 6;
	public const int STATE_COMPLETE = 4;
	public const int STATE_DIE = 8;
	public const int STATE_RESTART = 13;
	private int mMode;
	
	//enemy movement bounds
	public float xmin;
	public float xmax;
	public float ymin;
	public float ymax;
	
	public bool hasReachedPosition = false;
	
	public Vector3 lastPos;
	
	/// <summary>
	/// Records which texture is on the material (0 to 2 walk, 4 forward, 5 firing, 6 and 7 death),
	/// so each texture is set only when it changes.
	/// </summary>
	public int animState = 0;
	
	/// <summary>
	/// 0 means pick a new action on the next high-noon frame, 1 means walk to a new point, 2 means
	/// stand, then fire.
	/// </summary>
	public int HNTYPE;
	
	public int firePhase = 0;
	
	/// <summary>
	/// Shared timer for the stand and fire phases and for the death animation; it is zeroed when a
	/// new action starts and on death.
	/// </summary>
	public float currentTime;
	public float fireTime;
	public float waitTime;
	
	private bool onFire = false;
	
	private Transform myTransform;
	private LevelManager_S lvlman;
	private MeshRenderer render;
	
	private MeshRenderer hrender;
	private Transform hTransform;
	private Collider myCollider;

	
	
	//====================================================
	//----------NEW AI TIMING CONTROLS-----------//
	public float lastDist;

	
	//For Attack Mode
	public float walkDirection = 1.0f;				//Can be -1 or 1
	public Vector3 enemy_pos = Vector3.zero;
	
	public float	SPEED = 40.0f;						//Moving speed
	
	public bool 	isAlive = true;								//whether or not is alive
	public int 		health = 10;									//Health
	
	private int level = 1;
	private float size = 1.0f;
	
	private bool redraw = true;
	
	//Initializing Enemy
	void Start () {
		
		
		// Needs child objects named "hat" and "EnemyS"; the collider and renderer on "EnemyS" are
		// the ones toggled on death and respawn.
		myTransform = this.transform;
		hTransform = myTransform.Find("hat");
		hrender = hTransform.GetComponent<MeshRenderer>();
		
		myCollider = myTransform.Find("EnemyS").GetComponent<BoxCollider>();
		lvlman = Camera.main.GetComponent<LevelManager_S>();
		
		myTransform.position = Vector3.forward * -1.0f + Vector3.right * 2.0f;
		
		render = myTransform.Find("EnemyS").GetComponent<MeshRenderer>();
		render.enabled = true;
	}
	
	public void setState(int mode)
	{
		mMode = mode;
	}
	
	
	//---------------------------------
	//---------------------------------
	private void GetNewDestination()
	{
		// Picks a random point inside the xmin..xmax and ymin..ymax bounds at the current depth,
		// so walking never changes z.
		enemy_pos = new Vector3( UnityEngine.Random.Range(xmin*10f, xmax*10f) / 10.0f, UnityEngine.Random.Range(ymin*10f, ymax*10f) / 10.0f, myTransform.position.z );
	}
	
	public void Reconstruct(int l)
	{
		level = l;
		
		isAlive = true;
		myCollider.enabled = true;
		
		// Integer Random.Range excludes the top, so n is one of 0.2 to 0.9.
		float n = UnityEngine.Random.Range(2, 10) / 10f;
		
		myTransform.localScale = new Vector3(n, 2.0f * n, 0.0f);
		// Example: level 2 with n = 0.5 gives scale (0.5, 1, 0), health 10 and SPEED 1/1.5, about
		// 0.67; smaller enemies have less health and walk faster.
		health = (int)(level * 10.0f * n);
		SPEED = 1.0f / (3.0f * n);
		
		// Spawns at the left or right edge (x = -3 or 3), up to 0.9 below zero, with z = -n.
		if( UnityEngine.Random.Range(0, 2) == 0 ){
			myTransform.position = new Vector3( -3.0f, -1.0f * UnityEngine.Random.Range(0, 10)/10.0f, -1.0f * n);
		}else{
			myTransform.position = new Vector3( 3.0f, -1.0f * UnityEngine.Random.Range(0, 10)/10.0f, -1.0f * n);
		}
		
		lastPos = myTransform.position;
		GetNewDestination();
		// Each value is 0.5 to 0.99 s at level 1 and shrinks in proportion to level, e.g. 0.25 to
		// 0.495 s at level 2.
		fireTime = (50 + UnityEngine.Random.Range(0, 50)) / (100.0f * level);
		waitTime = (50 + UnityEngine.Random.Range(0, 50)) / (100.0f * level);
		// A large starting distance makes the first frame of a walk count as getting closer.
		lastDist = 10.0f;
		HNTYPE = 1;
		
		//reset hat
		hTransform.gameObject.active = false;
		// The hat stays hidden until the death animation shows it and moves it from this spot.
		hTransform.localPosition = new Vector3(0.0f, 0.5f, -2.0f);
		
		
		myTransform.active = true;
	}
	
	//Application of damage
	//----------------------------------------
	public void ApplyDamage(int weap)
	{
		// Weapon codes: 0 takes 10, 1 takes 6, 2 takes 15, 3 takes 60, and 4 takes 5 and sets
		// onFire; any other code takes nothing but still runs the death check below.
		switch( weap ){
		case 0:
			health -= 10;
		break;
		case 1:
			health -= 6;
		break;
		case 2:
			health -= 15;
		break;
		case 3:
			health -= 60;
		break;
		case 4:
			health -= 5;
			onFire = true;
		break;
		}
		
		//Kill enemy when health is zero
		if (health <= 0){
			isAlive = false;
			
			// Turning off the collider keeps the dead enemy from taking more hits while it
			// animates.
			myCollider.enabled = false;
			
			// Restarts currentTime as the clock for the death animation in Update.
			currentTime = 0.0f;
			
			// Each 10-point band from 0 to 49 drops one item at the enemy's position: health,
			// armor, rifle, shotgun, then dynamite; 50 to 99 drops nothing.
			int drop = UnityEngine.Random.Range(0, 100);
			
			
			// health na
			if(drop < 10) {
				GameObject item = Instantiate(Resources.Load("drops/health")) as GameObject;
				item.transform.position = myTransform.position;
			}
			
			// armor na
			else if(drop < 20) {
				GameObject item = Instantiate(Resources.Load("drops/armor")) as GameObject;
				item.transform.position = myTransform.position;
			}
			else if(drop < 30) {
				GameObject item = Instantiate(Resources.Load("drops/rifle")) as GameObject;
				item.transform.position = myTransform.position;
			}
			else if(drop < 40) {
				GameObject item = Instantiate(Resources.Load("drops/shotgun")) as GameObject;
				item.transform.position = myTransform.position;
			}
			else if(drop < 50) {
				GameObject item = Instantiate(Resources.Load("drops/dynamite")) as GameObject;
				item.transform.position = myTransform.position;
			}
		}
	}
	
	void Update ()
	{
		switch ( mMode )
		{
			case STATE_FIRSTROUND:
				//nothing
			break;
			case STATE_SHOWLVL:
				
				if(!hasReachedPosition) {
					// The step is a fixed fraction of the start-to-target vector, so at factor 5
					// the walk takes about 0.2 s whatever its length.
					myTransform.Translate( ( enemy_pos - lastPos ) * Time.deltaTime * 5.0f );
					WalkingAnim();
					
					float dist = Vector3.Distance(myTransform.position, enemy_pos);
					
					// Arrival is detected by overshoot: the first frame the distance grows, the
					// enemy has passed its target.
					if(dist > lastDist) {
						hasReachedPosition = true;
					}
					
					lastDist = dist;

				} else {
					if(animState != 4) {
						//forward eyes
						render.material.SetTexture("_MainTex", mEnemy_4);
						animState = 4;
						
						//set to on platform
						HNTYPE = 0;
						
					}
				}
			break;
			
			case STATE_HIGHNOON:
			if(isAlive){
				
				//This intitializes the enemy
				if( HNTYPE == 0 ){
					//Determines what kind of LEVEL -1 enemy is
					HNTYPE = UnityEngine.Random.Range (0, 3);
					
					// Integer Random.Range(0, 3) gives 0, 1 or 2; a 0 just rolls again on the next
					// frame.
					firePhase = 0;
					currentTime = 0.0f;
					
					lastDist = 10.0f;
					
				}
				
				//This mode is for walking across the field
				else if( HNTYPE == 1 )
				{
					if( firePhase == 0 ) {
						lastPos = myTransform.position;
						GetNewDestination();
						
						firePhase = 1; // Walking Across the Field
						
						lastDist = 10.0f;
					}
					
					if( firePhase == 1 ){
						//Translate / Do Walk Cycle
						myTransform.Translate( ( enemy_pos - lastPos ) * Time.deltaTime * SPEED );
						WalkingAnim();
						
						float mDist = Vector3.Distance(myTransform.position, enemy_pos);
						
						// Overshooting the target ends the walk and sends the enemy back to pick a
						// new action.
						if(mDist > lastDist) {
							HNTYPE = 0;
							
							// Action Complete --> RESET
						}
						
						lastDist = mDist;

					}
					
				}
				
				// this is the fireing enemy
				else if( HNTYPE == 2 ){
					
					currentTime += Time.deltaTime;
					
					if( firePhase == 0 ){

						if(animState != 4) {
							//forward eyes
							render.material.SetTexture("_MainTex", mEnemy_4);
							animState = 4;
						}

						// The enemy stands facing forward for waitTime, then moves to the firing
						// phase.
						if( currentTime > waitTime ) {
							currentTime = 0.0f;
							firePhase ++;
						}
						
					}else if ( firePhase == 1 ){

						if(animState != 5) {
							//firing eyes
							render.material.SetTexture("_MainTex", mEnemy_5);
							animState = 5;
							
							// Guarded by the texture change, so each firing phase damages the
							// player exactly once.
							lvlman.ApplyDamage(1);
						}

						
						//do fire
						if( currentTime > fireTime ){
							// After fireTime in the firing pose the enemy picks a new action;
							// returning to 0 also resets firePhase and currentTime.
							HNTYPE = 0;
						}
					}
				}				
			} else {

				if(currentTime < 0.6f) {
					// Upward speed is (0.6 - t) / 2 units per second, so the body rises fast at
					// first and stops at 0.6 s.
					myTransform.Translate(Vector3.up * Time.deltaTime / 2.0f * (0.6f - currentTime));
					if(animState != 6) {
						render.material.SetTexture("_MainTex", mEnemy_6);
						hTransform.gameObject.active = true;
						animState = 6;
					}
					
					hTransform.Translate(Vector3.up * Time.deltaTime * 1.0f / 4.0f );

				} else if(currentTime < 1.2f){
					myTransform.Translate(Vector3.down * Time.deltaTime / 2.0f);
					
					if(animState != 7) {
						render.material.SetTexture("_MainTex", mEnemy_7);
						animState = 7;
					}
					
					hTransform.Translate(Vector3.down * Time.deltaTime * 5.0f / 8.0f );
				} else if(currentTime < 1.4f) {
					myTransform.Translate(Vector3.up * Time.deltaTime / 2.0f);
					hTransform.Translate(Vector3.up * Time.deltaTime * 1.0f / 4.0f );
				} else if(currentTime < 1.6f) {
					myTransform.Translate(Vector3.down * Time.deltaTime / 2.0f);
					hTransform.Translate(Vector3.down * Time.deltaTime * 5.0f / 8.0f );
				} else {
					
					
					// When EnemyKilled returns false this enemy goes to STATE_COMPLETE, but it
					// still respawns at the same level.
					if( !lvlman.EnemyKilled() ){
						setState( STATE_COMPLETE );	
					}
					
					//for next level
					Reconstruct( level );
				}
				
				currentTime += Time.deltaTime;
			}
			break;
			case STATE_COMPLETE:
				//do nuthin
				
				
			break;
			case STATE_DIE:
				// In STATE_DIE the enemy only holds the firing pose.
				if(animState != 5){
					render.material.SetTexture( "_MainTex", mEnemy_5 );
					animState = 5;
				}
			break;
		}
	}
	
	private void WalkingAnim()
	{
		float fTime = Time.time;
		// Only the fractional part of game time is used, so the three walk frames repeat once per
		// second, each for a third of it.
		double mod = fTime - Mathf.Floor(fTime);
		
		// The animState checks make the frames step in order 1, 2, 3 and then back to 1, and set
		// each texture once per cycle.
		if( mod > 2.0/3.0 && animState == 1 )
		{
			render.material.SetTexture( "_MainTex", mEnemy_3 );
			animState = 2;
		}
		else if( mod > 1.0/3.0 && animState == 0 )
		{
			render.material.SetTexture( "_MainTex", mEnemy_2 );
			animState = 1;
		}
		else if( mod < 1.0/3.0 && animState != 0 )
		{
			render.material.SetTexture( "_MainTex", mEnemy_1 );					
			animState = 0;
		}
		
	}
}
