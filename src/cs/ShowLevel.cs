/*
 * Shows the level number with one or two digit quads that swing from edge-on to face-on, hold for
 * 0.4 s, then swing away. UpdateLevel loads the digit textures and starts the turn; LevelShown
 * reports when it has finished.
 */
using UnityEngine;

public class ShowLevel : MonoBehaviour {

	private Vector3 final = new Vector3(0.0f, 90.0f, 0.0f);
	private int level;

	private Transform t_gui1;
	private Transform t_gui2;

	private MeshRenderer r_gui1;
	private MeshRenderer r_gui2;

	public bool beginturn;
	private bool pause;
	public int euler;
	public float t2;

	// Use this for initialization
	void Start () {
		t_gui1 = transform.Find("Level GUI1");
		t_gui2 = transform.Find("Level GUI2");

		r_gui1 = t_gui1.GetComponent<MeshRenderer>();
		r_gui2 = t_gui2.GetComponent<MeshRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		if(beginturn) {
			t_gui1.localEulerAngles = new Vector3(0.0f, euler, 0.0f);
			t_gui2.localEulerAngles = new Vector3(0.0f, euler, 0.0f);
			// The step is ceil(|euler| / 25), so the swing eases toward zero, e.g. 90 goes to 86
			// and 20 goes to 19.
			euler -= (int) Mathf.Ceil(Mathf.Abs(euler) / 25.0f);

			// At zero the step is also zero, so euler holds there while the 0.4 s pause runs.
			if(euler == 0) {
				pause = true;
				t_gui1.localEulerAngles = Vector3.zero;
				t_gui2.localEulerAngles = Vector3.zero;
			}

			if(pause) {
				t2 += Time.deltaTime;
				if(t2 > 0.4f) {
					pause = false;
					// Setting -1 moves past zero so the swing continues, one degree per frame at
					// first.
					euler = -1;
				}
			}

			// Past -90 the quads are edge-on; they are parked at 90 degrees so they stay hidden.
			if(!pause && euler < -90) {
				beginturn = false;
				t_gui1.localEulerAngles = final;
				t_gui2.localEulerAngles = final;
			}
		}
	}

	public bool LevelShown() {
		return !beginturn;
	}

	public void UpdateLevel(int lv) {
		level = lv;

		// Levels above 9 put the tens digit on the first quad; the switch to side-by-side layout
		// happens once, at level 10.
		if(level > 9) {
			if(level == 10) {
				ResetPositions(1);
			}
			r_gui1.material.SetTexture("_MainTex", Resources.Load("gui/" + (level / 10)) as Texture2D);
		}

		// The ones digit always loads from "gui/" plus the digit, e.g. level 23 loads "gui/2" and
		// "gui/3".
		r_gui2.material.SetTexture("_MainTex", Resources.Load("gui/" + (level % 10)) as Texture2D);

		euler = 90;
		t2 = 0.0f;

		beginturn = true;
	}

	public void ResetPositions(int type) {
		// Type 0 pushes the first quad back and centers the second; any other type places them
		// 0.75 apart on each side.
		if(type == 0) {
			t_gui1.localPosition = Vector3.forward * -2.0f;
			t_gui2.localPosition = Vector3.zero;
		} else {
			t_gui1.localPosition = Vector3.right * 3.0f / 4.0f;
			t_gui2.localPosition = Vector3.right * -3.0f / 4.0f;
		}
	}



}
