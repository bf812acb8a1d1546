/*
 * Animates one opponent sprite by swapping its material texture, driven by a mode number that
 * setState sets and Update switches on. Setup must run first, as it caches the transform, renderer
 * and "hat" child. Reconstruct then places the enemy and picks its graphics set, speed and draw
 * times, and setState(STATE_NEXTROUND) loads that set and starts the walk. animState remembers the
 * frame shown so each texture is set once, and currentTime times the listen and death sequences.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public Texture2D mEnemy_1; //walk1
	public Texture2D mEnemy_2; //walk 2
	public Texture2D mEnemy_3; //walk 3
	public Texture2D mEnemy_4; //idle
	public Texture2D mEnemy_5; //draw
	public Texture2D mEnemy_6; //shoot
	public Texture2D mEnemy_7;//fall
	public Texture2D mEnemy_8; // fall splat
	public Texture2D mEnemy_9; // hat
	public Texture2D mEnemy_10; //shootEvil
	
    public int mMode;
	/// <summary>
	/// Seconds into STATE_LISTEN at which the draw frame appears; drawTime2 is when the shoot frame
	/// appears.
	/// </summary>
	public float drawTime;
	public float drawTime2;
	
	private bool hasReachedPosition=false;
	private Transform myTransform;
	private MeshRenderer render;
	
	public float walkDirection = 1;
	private float enemy_x = 0f;
	private float enemy_y = 0f;
	public bool hasHat = true;
	
	
	private MeshRenderer hrender;
	private Transform hTransform;
	public bool isAlive =true;
	
	public float SPEED = 40;
	public int animState; //0 = walk1, 1=walk2,2=walk3,3=idle,4=draw,5=shoot,6=fall,7=splat
	private float currentTime;
	private float killTime;
	
	/// <summary>
	/// Values divisible by 3 (3, 6, 9, 15) get a reset in setState; the others only set the mode
	/// and clear currentTime.
	/// </summary>
	public const int STATE_PAUSE = 2;
	public const int STATE_FIRSTROUND = 10;
	public const int STATE_NEXTROUND =3;
	public const int STATE_HIGHNOON = 6;
	public const int STATE_LISTEN = 5;
	public const int STATE_KILL = 9;
	public const int STATE_LOSE = 7;
	public const int STATE_DIE = 8;
	public const int STATE_END = 4;
	public const int STATE_SHOWLVL = 11;
	public const int STATE_FAULT_PAUSE = 14;
	public const int STATE_NEXTROUND2 = 15;
	public const int STATE_UPLOAD = 16;
	public const int STATE_AD = 17;
	public bool isPaused;
	
	public int currentEnemy;
	private SoundManager soundMan;

	/// <summary>
	/// The step sound comes from a SoundManager on the main camera, and the walk in Update needs
	/// it.
	/// </summary>
	void Start(){
		soundMan=Camera.main.GetComponent<SoundManager>();
	}
	
	public void Setup(){
		myTransform = transform;
		hTransform=myTransform.Find("hat");
		hrender=hTransform.GetComponent<MeshRenderer>();
		
		myTransform.position = Vector3.forward*-1+Vector3.right*1.5f;
		render = this.GetComponent<MeshRenderer>();
		render.enabled =true;
		
		UpdateMyAnimations();
	}
	
	public void setState(int mode){
        this.mMode = mode;
		currentTime = 0;
		//reset
		if(mode%3==0){ //Start of DFD, Start/End of First round, Start/End of Round
			animState = 0;
			if(mMode == STATE_NEXTROUND){ //its new first round, reset graphics to normal
				if(currentEnemy==0 || currentEnemy == 2){ //bald and prisoner
					hasHat = false;
				}
				else{
					hasHat = true;
				}
				Debug.Log("UPDATE ANIM");
				// Loads from the currentEnemy set by Reconstruct, so Reconstruct must come before
				// this state.
				UpdateMyAnimations();
				
				render.material.SetTexture("_MainTex",mEnemy_1);//reset to walk
				animState = 0;
			}
			if (mMode == STATE_NEXTROUND2){ //its not 1st round, just reset graphics
				render.material.SetTexture("_MainTex",mEnemy_1);//reset to walk
				animState = 0;
				// Switched to STATE_NEXTROUND so Update runs the walk, without reloading textures
				// or changing the hat.
				mMode = STATE_NEXTROUND;
			}
		}
	}
	
	
	public void UpdateMyAnimations(){
		// Each texture comes from Resources at enemies/<currentEnemy>/<frame>.
		mEnemy_1 = Resources.Load("enemies/"+currentEnemy+"/walk1") as Texture2D;
		mEnemy_2 = Resources.Load("enemies/"+currentEnemy+"/walk2") as Texture2D;
		mEnemy_3 = Resources.Load("enemies/"+currentEnemy+"/walk3") as Texture2D;
		mEnemy_4 = Resources.Load("enemies/"+currentEnemy+"/stand") as Texture2D;
		mEnemy_5 = Resources.Load("enemies/"+currentEnemy+"/draw") as Texture2D;
		mEnemy_6 = Resources.Load("enemies/"+currentEnemy+"/shoot") as Texture2D;
		mEnemy_7 = Resources.Load("enemies/"+currentEnemy+"/fall1") as Texture2D;
		mEnemy_8 = Resources.Load("enemies/"+currentEnemy+"/fall2") as Texture2D;
		mEnemy_9 = Resources.Load("enemies/"+currentEnemy+"/hat") as Texture2D;
		mEnemy_10 = Resources.Load("enemies/"+currentEnemy+"/shootEvil") as Texture2D;
	}
	
	public void Reconstruct(int graphic_num, int walkingDir, float xpos, float ypos, float distance,float dt1, float dt2){
		this.walkDirection = walkingDir;
		// Starts at x = -walkingDir, the side opposite the walk direction; for example, walkingDir
		// 1 starts at x = -1.
		myTransform.position = new Vector3(walkingDir*-1,ypos,distance);
		enemy_x = xpos;
		enemy_y = ypos;
		
		currentTime=0;
		// The sign of the x scale mirrors the sprite to face the walk direction, and z scale is
		// kept near zero.
		if(walkingDir>0){
			myTransform.localScale = new Vector3((Mathf.Abs(myTransform.localScale.x)),myTransform.localScale.y,0.000001f);
		}
		else{
			myTransform.localScale = new Vector3(-1*(Mathf.Abs(myTransform.localScale.x)),myTransform.localScale.y,0.000001f);
		}
		
		currentEnemy = graphic_num;
		
		
		// Speed is the x gap divided by 3 per second; for example, start -1 and target 0.5 give
		// 0.5.
		SPEED = Mathf.Abs(enemy_x-myTransform.position.x)/3;
		hasReachedPosition = false;
		isAlive = true;
		drawTime = dt1;
		drawTime2 = dt2;
	}
	public bool HasReachedPosition(){
		return hasReachedPosition;
	}
	
	void Update () {
		// While paused nothing moves and currentTime stops, so timed sequences resume where they
		// left off.
		if(isPaused){return;}
		switch(mMode){
		case Enemy.STATE_FIRSTROUND: //firstround
			break;
		case Enemy.STATE_NEXTROUND:
			// The hat is hidden and reset to its rest spot on every walking frame, so the death
			// sequence starts it from there.
			hTransform.gameObject.active = false;
			hTransform.localPosition = new Vector3(0,0.5f,-2);
			//its not first round walk to x_pos
			myTransform.Translate(Vector3.left*walkDirection*Time.deltaTime*SPEED);
			// Once past the target in the walk direction, the enemy snaps to (xpos, ypos) and
			// reports that it has arrived.
			if((myTransform.position.x<enemy_x && walkDirection <0) || (myTransform.position.x>enemy_x && walkDirection >0)){
				hasReachedPosition = true;
				myTransform.position = new Vector3(enemy_x,enemy_y,myTransform.position.z);
			}
			else{ // not xpos yet
				//rotate between 3 sprites
				float t = Time.time;
				// The fraction of the current second picks the frame: for example, 0.4 with
				// animState 0 shows walk2, 0.7 then shows walk3, and the next 0.1 shows walk1 and
				// plays a step. Frames only advance in that order.
				double time = t - Mathf.Floor(t);
				if(time > 2/3.0 && animState ==1){
					render.material.SetTexture("_MainTex",mEnemy_3);
					animState = 2;
				}
				else if(time > 1/3.0 && animState ==0){
					render.material.SetTexture("_MainTex",mEnemy_2);
					animState=1;
				}
				else if(time < 1/3.0 && animState==2){
					render.material.SetTexture("_MainTex",mEnemy_1);
					animState=0;
					soundMan.playStep();
				}
			}
			break;
		case Enemy.STATE_HIGHNOON:
			if(animState!=3){
				render.material.SetTexture("_MainTex",mEnemy_4);//idle
				animState = 3;
			}
			break;
		case Enemy.STATE_LISTEN:
			// For example, drawTime 1.0 and drawTime2 1.5 show draw from 1.0 to 1.5 seconds, then
			// shoot; time is added after the check.
			if(currentTime>drawTime && currentTime <= drawTime2 && animState !=4){
				render.material.SetTexture("_MainTex",mEnemy_5); //draw
				animState = 4;
			}
			else if(currentTime>drawTime2 && animState !=5){
				render.material.SetTexture("_MainTex",mEnemy_6);//shoot
				animState = 5;
			}
			
			currentTime +=Time.deltaTime;
			
			break;
		case Enemy.STATE_KILL:
			// Timeline in seconds since setState: up to 0.6 the body rises, slowing as it nears
			// 0.6, while the hat appears and rises. To 1.2 the body drops on the splat frame, then
			// it bounces up until 1.4 and back down until 1.6, and after that the body stays
			// still.
			if(currentTime < 0.6f){ //move in air up when falling
				myTransform.Translate(Vector3.up*Time.deltaTime/2f*(0.6f-currentTime));
				if(animState!=6){
					render.material.SetTexture("_MainTex",mEnemy_7);//fall
					hrender.material.SetTexture("_MainTex",mEnemy_9);//hat
					hTransform.gameObject.active = true;
					
					animState = 6;
				}
				hTransform.Translate(Vector3.up*Time.deltaTime*1/4f); // hat flies up
				hTransform.localScale = new Vector3(0.75f,0.375f,0.000001f);
			}
			else if(currentTime <1.2f){
				myTransform.Translate(Vector3.down*Time.deltaTime/2f); //body falls down
				
				if(animState!=7){
					render.material.SetTexture("_MainTex",mEnemy_8);//fall
					animState = 7;
				}
				// With hasHat, the hat drops, bobs up once and drops again until 1.8 seconds.
				// Without it, the hat drifts slowly down while swinging sideways, flipping its x
				// scale sign between steps, until 4.6 seconds.
				if(hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*5/8f); //hat wiggles down
				}
				else{
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.left*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(-0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <1.4f){
				myTransform.Translate(Vector3.up*Time.deltaTime/2f);//body up
				if(hasHat){
					hTransform.Translate(Vector3.up*Time.deltaTime*1/4f); // hat flies up
				}
				else{
					hTransform.Translate(Vector3.down*Time.deltaTime*5/8f + Vector3.right*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <1.6f){
				myTransform.Translate(Vector3.down*Time.deltaTime/2f); //body down
				if(hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*5/8f); //hat wiggles down
				}
				else{
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.right*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(-0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <1.8f){
				if(hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*5/8f); //hat wiggles down
				}
				else{
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.right*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(0.75f,0.375f,0.000001f);
				}
			}
			
			else if(currentTime <2.4f){//longest waiting.. no hat
				// From 1.8 seconds only a hatless enemy's hat keeps moving, and after 4.6 seconds
				// nothing moves.
				if(!hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.right*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(-0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <3.4f){
				if(!hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.left*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <4.2f){
				if(!hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.right*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(-0.75f,0.375f,0.000001f);
				}
			}
			else if(currentTime <4.6f){
				if(!hasHat){
					hTransform.Translate(Vector3.down*Time.deltaTime*1/8f + Vector3.left*Time.deltaTime*3/8f);
					hTransform.localScale = new Vector3(0.75f,0.375f,0.000001f);
				}
			}
			currentTime+= Time.deltaTime;
			break;
			
		case Enemy.STATE_LOSE:
			// LOSE, DIE and UPLOAD each show the shootEvil frame once, with animState 6 marking it
			// as set.
			if(animState!=6){
				render.material.SetTexture("_MainTex",mEnemy_10);//shootEvil
				animState = 6;
			}
			break;
		case Enemy.STATE_DIE:
			if(animState!=6){
				render.material.SetTexture("_MainTex",mEnemy_10);//shootEvil
				animState = 6;
			}
			break;
		case Enemy.STATE_UPLOAD:
			if(animState!=6){
				render.material.SetTexture("_MainTex",mEnemy_10);//shootEvil
				animState = 6;
			}
			break;
		case Enemy.STATE_END:
			break;
		}
	}
	
	
	/// <summary>
	/// Only clears the flag; the fall itself is played by setState(STATE_KILL).
	/// </summary>
	public void Kill(){
		isAlive = false;
	}
	
	public void Destroy(){
		Destroy(this.gameObject);
	}
}
