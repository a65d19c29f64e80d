/*
 * Fades a splash image in, holds it, fades it out, then loads the next level. Start hides the
 * image and reads the first-run flag, then starts the DoFade coroutine, which drives the
 * material's alpha every frame. A tap or click can cut the sequence short only when
 * isInterruptable is set and the first run has already been completed.
 */
using UnityEngine;
using System.Collections;

public class SplashScreenStaticImage : MonoBehaviour
{
	public float fadeInTime;
	public float displayTime;
	public float fadeOutTime;
	public bool isLastSplashScreen = false;
	public string levelToLoad = string.Empty;
	public bool isInterruptable = true;
	bool isFirstRun = true;

	void Start ()
	{
		// Alpha starts at 0 so the image stays hidden until the first fade step.
		renderer.material.color = new Color (1, 1, 1, 0);

		// The flag is written only by the last splash screen, so every splash on the first launch
		// is unskippable.
		isFirstRun = PlayerPrefs.GetInt ("first_run_completed", 0) != 1;

		// Zero times are replaced with float.Epsilon before DoFade computes speeds from them.
		if (fadeInTime == 0) {
			Debug.LogWarning ("fadeInTime is zero! adding epsilon");
			fadeInTime = float.Epsilon;
		}

		if (fadeOutTime == 0) {
			Debug.LogWarning ("fadeOutTime is zero! adding epsilon");
			fadeOutTime = float.Epsilon;
		}
		
		StartCoroutine(DoFade (renderer.material));
	}

	/// <summary>
	/// timeBucket doubles as the alpha value; for example, fadeInTime 2 gives speed 0.5, so alpha
	/// climbs about 0.5 per second.
	/// </summary>
	IEnumerator DoFade (params Material[] materials)
	{
		float timeBucket = 0;
		float fadeInSpeed = 1 / fadeInTime;
		float fadeOutSpeed = 1 / fadeOutTime;
		bool bailEarly = false;

		while (timeBucket < 1) {

			if(UserPressedButton() && !isFirstRun && isInterruptable)
			{
				// Skipping during the fade-in leaves timeBucket at its partial alpha, so the
				// fade-out starts from there instead of from 1.
				bailEarly = true;
				break;
			}

			timeBucket += Time.deltaTime * fadeInSpeed;

			for(int itMat = 0; itMat < materials.Length; itMat++)
			{
				Color myColor = materials[itMat].color;
				myColor.a = timeBucket;
				materials [itMat].SetColor ("_Color", myColor);
			}

			yield return null;
		}

		if (!bailEarly) {
			timeBucket = 0;	
			while (timeBucket < displayTime) {

				if(UserPressedButton() && !isFirstRun && isInterruptable)
					break;

				timeBucket += Time.deltaTime;
				yield return null;
			}
			
			// After the hold, timeBucket becomes the alpha again, so the fade-out starts fully
			// opaque.
			timeBucket = 1;
		}

		while (timeBucket > 0) {
			timeBucket -= Time.deltaTime * fadeOutSpeed;


			for(int itMat = 0; itMat < materials.Length; itMat++)
			{
				Color myColor = materials[itMat].color;
				myColor.a = timeBucket;
				materials [itMat].SetColor ("_Color", myColor);
			}
			yield return null;
		}

		if (isLastSplashScreen && isFirstRun) {
			PlayerPrefs.SetInt("first_run_completed", 1);
			PlayerPrefs.Save();
		}

		Application.LoadLevel(levelToLoad);
	}

	bool UserPressedButton ()
	{
		// True on a mouse press this frame, or when the first touch has just ended.
		return Input.GetMouseButtonDown (0) || 
		(Input.touchCount > 0 && Input.touches [0].phase == TouchPhase.Ended);
	}
}
