/*
 * Spawns ambient birds and tumbleweeds from Resources prefabs at random while the game is
 * unpaused, setting dir to 1 on clones that start on the left. One roll per frame drives both, so
 * any frame that spawns a tumbleweed also spawns a bird.
 */
using UnityEngine;

public class AmbientManager : MonoBehaviour {
	public bool SpawnTumbleweed = true;
	bool SpawnBird; //bird will always fly through the country
	
	// Update is called once per frame
	void Update () {
		if(Time.timeScale>0){
			// Integer Random.Range gives 0..999, so rand is 0.0..99.9 in steps of 0.1; rand<0.3
			// hits 3 of 1000 values, and 2 of those 3 spawn on the left.
			double rand= Random.Range(0,1000)/10d;
			if(rand<0.3){
				GameObject bird = (Resources.Load("Bird") as GameObject);
				GameObject clone = (GameObject)Instantiate(bird);
				Debug.Log(clone.name);
				float y = Random.Range(0,60)/100f;
				if(rand<0.125){
					//spawn left
					clone.transform.position = new Vector3(-0.82f,0.3f+y,-0.08f);
					clone.GetComponent<Bird>().dir = 1;
				}
				else{
					clone.transform.position = new Vector3(0.82f,0.3f+y,-0.08f);
				} 
			}
			// Only rand 0.0 passes, so this is one frame in 1000.
			if(rand<0.1 && SpawnTumbleweed){
				GameObject tweed = (Resources.Load("tweed") as GameObject);
				GameObject clone = (GameObject)Instantiate(tweed);
				int s = Random.Range(0,100);
				float y = -.02f;
				// s from 56 to 99 spawns on the right; y is used as the z depth here.
				if(s>(50+5)){//flip to rolling the other direction
					y=-1.02f;
				}
				// Size factor runs from 0.75 at s=0 to 1.74 at s=99.
				clone.transform.localScale = new Vector3(clone.transform.localScale.x*(((s-25)/100f)+1),clone.transform.localScale.y*(((s-25)/100f)+1),clone.transform.localScale.z);
				
				if(s>(50+5)){
					clone.transform.position = new Vector3(0.82f,(s/100f) * -0.9f,y); //FLIP
				
				}
				else{
					clone.transform.position = new Vector3(-0.82f,(s/100f) * -0.9f,y);
					clone.GetComponent<TumbleWeed>().dir = 1;
				}
			}
		}
	}
}
