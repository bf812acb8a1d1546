/*
 * Rolls the child named Cube and slides the object along its local x. Whenever the rounded roll
 * angle reaches a multiple of 90 it pauses for waitTime, and the object is destroyed after 20 s.
 */
using UnityEngine;

public class TumbleWeed : MonoBehaviour {

	private float waitTime;
	private bool isWaiting;
	
	private float stopTime;
	
	public int dir = -1;

	private Transform tweed;
	private Transform myTransform;
	
	private int turnSpeed = 60;
	public float moveSpeed = 1.0f;
	// Use this for initialization
	void Start () {
		tweed = transform.FindChild( "Cube" ).transform;
		myTransform = transform;
		
		Destroy( gameObject, 20.0f );
	}
	
	// Update is called once per frame
	void Update () {
		if( !isWaiting )
		{
			// With dir -1 the cube turns positively about z while the object moves toward negative
			// x.
			tweed.Rotate( 0, 0, turnSpeed * dir * Time.deltaTime * -1);
			
			myTransform.Translate( new Vector3( dir * moveSpeed * Time.deltaTime, 0, 0 ) );
			if( Mathf.Round(tweed.eulerAngles.z) % 90 == 0 ) {
				isWaiting = true;
				stopTime = Time.time;
			}
		}
		else
		{
			if( Time.time > stopTime + waitTime )
				isWaiting = false;
		}
	}
}
