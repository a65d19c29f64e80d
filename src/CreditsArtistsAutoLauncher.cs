/*
 * Start makes every object in objectsToFade fully transparent, toggles the credits spawner and
 * fades the objects in with the DoAlphaFade coroutine. The first click or ended touch disables
 * Update so the exit runs once. The exit stops the fade-in, toggles the spawner again, tweens the
 * audio volume to zero and starts a fade-out whose completion callback destroys masterObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Credits artists auto launcher.
/// 
/// This script fades in the credits objects and, once the user clicks or touches,
/// fades them and the audio out and then destroys the master object.
/// 
/// </summary>
public class CreditsArtistsAutoLauncher : MonoBehaviour {
	
	public GameObject[] objectsToFade;
	
	public GameObject audioObjectToFade;
	
	public string levelToLoad = string.Empty;
	
	public float fadeInTime = 1.0f;
	public float fadeOutTime = 1.0f;	
	
	public GameObject masterObject;
	
	private delegate void triggerFunction();

	public CreditsArtistsSpawner creditsObject;
	
	private event triggerFunction fpStart;
    private event triggerFunction fpComplete;

	/// <summary>
	/// The alpha variable is progress from 0 to 1, advanced each frame by deltaTime times speed.
	/// With speed 1/fadeInTime and fadeInTime 1, the loop runs for about one second. Each frame the
	/// lerped value is clamped and written into every object's _Color alpha.
	/// </summary>
	private IEnumerator DoAlphaFade(float fromAlpha, float toAlpha, float speed, triggerFunction onStart, triggerFunction onComplete, params GameObject[] materials) {
		if (onStart != null) {
	    	fpStart = onStart;
			fpStart();
		}
		
		float alpha = 0.0f;
        while (alpha < 1.0f) {
			alpha += Time.deltaTime * speed;
			float alphaValue = Mathf.Clamp01(Mathf.Lerp(fromAlpha, toAlpha, alpha));

			for (int itMat = 0; itMat < materials.Length; itMat++) {
				Color myColor = materials[itMat].renderer.material.color;		
				myColor.a = alphaValue;
				materials[itMat].renderer.material.SetColor ("_Color", myColor);			
			}
            yield return null;
		}
		
		if (onComplete != null) {
	    	fpComplete = onComplete;
			fpComplete();
		}	
    }
	
	void Start() {
		creditsObject.ToggleCredits();

		for (int a = 0; a < objectsToFade.Length; ++a) {								
			Color myColor = objectsToFade[a].renderer.material.color;		
			myColor.a = 0;
			objectsToFade[a].renderer.material.SetColor ("_Color", myColor);
		}
		StartCoroutine(DoAlphaFade(0.0f, 1.0f, 1 / fadeInTime, null, null, objectsToFade));
	}
	
	void Update() {
		if (UserPressedButton()) {
			enabled = false;
			// The fade-in is stopped first so it does not fight the fade-out over the same alpha
			// values.
			StopAllCoroutines();
			creditsObject.ToggleCredits();
			iTween.AudioTo(audioObjectToFade, 0, 1.0f, fadeOutTime);			
			StartCoroutine(DoAlphaFade(1.0f, 0.0f, 1 / fadeOutTime, null, GotoLevel, objectsToFade));
		}
	}

	private bool UserPressedButton() {
		return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended);
	}

	private void FadeAndLoadLevel() {
    }

	private void GotoLevel() {
		Destroy(masterObject);
    }
}
