/*
 * Fades the scene in by thinning fog over tm seconds, thickens it again until 1.5 times tm, then
 * loads "splash" once twice tm has passed.
 */
using UnityEngine;

public class RealSplash : MonoBehaviour {

	float tm= 3.0f;


	
	void Start () {
		RenderSettings.fog = true;
	}
	

	void Update () {
		if(Time.timeSinceLevelLoad < tm && RenderSettings.fogDensity > 0.0f) {
			// The change is per frame, not per second, so fade speed depends on frame rate.
			RenderSettings.fogDensity -= 0.004f / tm;
		} else if(Time.timeSinceLevelLoad < tm && RenderSettings.fogDensity < 0.0f) {
			RenderSettings.fogDensity = 0.0f;
		} else if(Time.timeSinceLevelLoad >= tm && Time.timeSinceLevelLoad < (1.5f * tm)) {
			RenderSettings.fogDensity += 0.006f / tm;

		} else if(Time.timeSinceLevelLoad > (2.0f * tm)) {
			Application.LoadLevel("splash");
		}

	}

}
