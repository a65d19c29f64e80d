/*
 * Plays a splash movie and then loads the next level; on the first launch the movie controls are
 * hidden so it can't be skipped, otherwise touch cancels it when isInterruptable is set. Only the
 * last splash screen marks the first run as completed.
 */
using UnityEngine;

public class SplashScreenVideo : MonoBehaviour
{
	public bool isLastSplashScreen = false;
	public string videoFile = string.Empty;
	public string levelToLoad = string.Empty;
	public bool isInterruptable = true;
	bool isFirstRun = true;

	void Start ()
	{
		isFirstRun = PlayerPrefs.GetInt ("first_run_completed", 0) != 1;
		iPhoneUtils.PlayMovie(videoFile, Color.black, isFirstRun ? iPhoneMovieControlMode.Hidden : isInterruptable ? iPhoneMovieControlMode.CancelOnTouch : iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.AspectFit);

		if (isLastSplashScreen && isFirstRun) {
			PlayerPrefs.SetInt("first_run_completed", 1);
			PlayerPrefs.Save();
		}
		
		Application.LoadLevel(levelToLoad);
	}
}
