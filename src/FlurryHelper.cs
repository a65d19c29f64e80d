/*
 * Keeps one object alive across scenes that starts an analytics session at launch and on resume,
 * and ends it on pause.
 */
using UnityEngine;

public class FlurryHelper : MonoBehaviour {
	void Start() {
		DontDestroyOnLoad(gameObject);
		
		AppControllerFlurryBinding.StartSession(); //Start Flurry
	}
	
	void OnApplicationPause(bool inPaused) {
		if ( inPaused ) {
			AppControllerFlurryBinding.EndSession(); //End Flurry
		}
		else {
			AppControllerFlurryBinding.StartSession(); //Start Flurry
		}
	}
}
