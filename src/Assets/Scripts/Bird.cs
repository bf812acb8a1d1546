/*
 * Moves a bird across the screen with a random size and speed, flaps it by turning its child
 * "Cube" half a turn on a timer, and destroys it after 20 seconds.
 */
using UnityEngine;

public class Bird : MonoBehaviour {
	
	public float scaleModifier;
	public int dir=-1;
	
	public float flipSpeed =1;
	public float moveSpeedX = 1;
	public float moveSpeedY = 1;
	public float flipTime=0.5f;
	private float lastFlipTime;

	private Transform bird;
	private Transform myTransform;
	// Use this for initialization
	void Start () {
		bird = transform.FindChild("Cube");
		myTransform = transform;
		Destroy(this.gameObject,20); //fly into the horizon
		
		// Range is 0 to 0.89; it also multiplies both speeds in Update, so smaller birds move
		// slower.
		scaleModifier = Random.Range(0,90)/100f;
		bird.localScale = new Vector3(bird.localScale.x*scaleModifier,bird.localScale.y*scaleModifier,bird.localScale.z*scaleModifier);
		moveSpeedX = Random.Range(25,75)/100f;
		moveSpeedY = Random.Range(5,75)/100f;
		
		flipSpeed = Random.Range(15,100)/100f;
	}
	
	// Update is called once per frame
	void Update () {
		// With flipTime 0.5, the flip period is 0.075 to 0.495 seconds.
		if(Time.time > lastFlipTime+(flipTime*flipSpeed)){
			bird.Rotate(0,0,180);
			lastFlipTime = Time.time;
		}
		// dir is -1 unless AmbientManager sets 1 for a bird spawned on the left.
		myTransform.Translate( new Vector3(dir*moveSpeedX*scaleModifier*Time.deltaTime*2,moveSpeedY*scaleModifier*Time.deltaTime,0));
	}
}
