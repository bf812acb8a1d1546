/*
 * Animates a thrown grenade that rises for 1 s, falls for 0.5 s, then switches to its explosion
 * texture and damages each enemy within hitDist on the x-z plane, once. The object is destroyed 2
 * s after Start.
 */
using UnityEngine;

public class Grenade : MonoBehaviour {


	private Transform myTransform;
	private float Ttime;
	private bool expl = false;

	public Texture2D expltex;
	public int dmg;

	public float hitDist = 0.5f;


	// Use this for initialization
	void Start () {
		myTransform = transform;
		Destroy(this.gameObject, 2.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(Ttime < 1.0f)
			myTransform.Translate(Vector3.up * Time.deltaTime);
		else if(Ttime < 1.5f)
			myTransform.Translate(Vector3.down * Time.deltaTime);
		else if(!expl) {
			renderer.material.SetTexture("_MainTex", expltex);
			expl = true;

			// do hit test
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject a in enemies) {
				// Height is ignored; dmg is passed as the weapon code that Enemy_S.ApplyDamage
				// switches on, so 3 takes 60 health.
				if(Dist2D(a.transform.root.position, myTransform.position)) {
					a.transform.root.GetComponent<Enemy_S>().ApplyDamage(dmg);
				}
			}
		}

		Ttime += Time.deltaTime;
	}

	bool Dist2D(Vector3 pos1, Vector3 pos2) {
		float dist = Vector2.Distance(new Vector2(pos1.x, pos1.z), new Vector2(pos2.x, pos2.z));
		if(dist < hitDist) {
			return true;
		} else {
			return false;
		}
	}
}
