/*
 * Destroys its object after time seconds and blinks its renderer over the last two: every 0.2 s
 * from two seconds left, every 0.1 s in the final one.
 */
using UnityEngine;

public class TimeOut : MonoBehaviour {
	public float time;
	MeshRenderer r;
	float timeSet;
	// Use this for initialization
	void Start () {
		r = GetComponent<MeshRenderer>();
		Destroy(gameObject, time );
		timeSet = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		float timeLeft = time - (Time.time - timeSet);
		
		if( timeLeft < 1 )
		{
			// Odd steps show the renderer, even steps hide it; e.g. 0.35 s left → step 3 →
			// visible.
			int value = (int)(timeLeft/.1f);
			
			if( value % 2 == 1 && r.enabled == false)
			{
				Switch();
			}
			else if( value % 2 == 0 && r.enabled == true)
			{
				Switch();	
			}
		}
		else if( timeLeft < 2 )
		{
			int value = (int)((timeLeft-1)/.2f);
			
			if( value % 2 == 1 && r.enabled == false)
			{
				Switch();
			}
			else if( value % 2 == 0 && r.enabled == true)
			{
				Switch();	
			}
		}
	}
	void Switch()
	{
		r.enabled = !r.enabled;	
	}
}
