/*
 * The back button plays the select sound, puts the static sLevelToLoad in DelayedLevelLoader's
 * override and fades the camera out over a second, then loads LoadingIcon, which goes on to that
 * level.
 */
using UnityEngine;

public class FormPurchaseFull : MonoBehaviour
{
	public static string sLevelToLoad = "MainMenu";
	
	void GuiBtnBack()
	{
		Sound.PlayOneShot(eSound.Select);
		DelayedLevelLoader.OverrideLevelToLoad = sLevelToLoad;
	    iTween.CameraFadeAdd();
	    iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1f, "oncomplete", "GotoLevel", "oncompletetarget", gameObject));
	}
	
	void GotoLevel()
	{
		Application.LoadLevel("LoadingIcon");
	}
}
