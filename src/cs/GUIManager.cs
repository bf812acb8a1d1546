using UnityEngine;
using System.Collections.Generic;

public class GUIManager : MonoBehaviour {
	private string level;
	
	// Use this for initialization
	void Start () {
	
	}

	private static Dictionary<string, int> values;

	void Awake() {
		level = Application.loadedLevelName;
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnGUI() {
		// The scene name read in Awake picks the branch. Neither branch draws anything.
		switch(level) {
			case "main": //game levels nothing else
			break;
			
			case "htp":
			break;
		}
				
	}
}
