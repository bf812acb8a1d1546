/*
 * Shows a brief shotgun blast: each time the object is enabled it sets its alpha to 1 and fades
 * out, damaging any enemy whose root enters its trigger, then deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class ShotgunPlane : MonoBehaviour {
	private Transform myTransform;
	
	float Ttime;
	
	public int dmg;
	
	private Color color;
	private Vector3 lastPos = Vector3.zero;
	public float hitDist = 0.5f;
	// Use this for initialization, each time the plane is shown
	void OnEnable () {
			myTransform = transform;
			lastPos = myTransform.position;
			
			color = GetComponent<MeshRenderer>().material.color;
			color.a = 1;
			StartCoroutine( FadeOut() );
	}
	
	void OnTriggerEnter( Collider c)
	{
		Debug.Log("in");
		if( c.transform.root.gameObject.tag == "Enemy" )
		{
			c.transform.root.GetComponent<Enemy_S>().ApplyDamage(dmg);
		}
	}
	
	/// <summary>
	/// Lowers alpha by 0.1 every 0.1 s, about ten steps or one second, then turns the object off,
	/// which ends the coroutine until the next OnEnable.
	/// </summary>
	IEnumerator FadeOut() {
		
		while( color.a > 0)
		{
			color.a -= 0.1f;
			GetComponent<MeshRenderer>().material.color = color;
			yield return new WaitForSeconds( 0.1f );
		}
		gameObject.active = false;
		
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Measures distance on the XZ plane only, ignoring height, against hitDist.
	/// </summary>
	bool Dist2D( Vector3 pos1, Vector3 pos2 )
	{
		float dist = Vector2.Distance( new Vector2( pos1.x, pos1.z ), new Vector2( pos2.x, pos2.z ) );
	
		if( dist < hitDist )
			return true;
		return false;
	}
}
