/*
 * Loads a level fDelay seconds after Start: the static OverrideLevelToLoad if it is set, clearing
 * it for the next loader, else sLevelToLoad.
 */
using UnityEngine;

public class DelayedLevelLoader : MonoBehaviour
{
	public static string OverrideLevelToLoad = null;
	public string sLevelToLoad = "MainMenu";
	public float fDelay = 0.5f;
	
	void Start()
	{
		Invoke("LoadLevel", fDelay);
	}
	
	void LoadLevel()
	{
		string theLevel = string.IsNullOrEmpty(OverrideLevelToLoad) ? sLevelToLoad : OverrideLevelToLoad;
		OverrideLevelToLoad = null;
		Application.LoadLevel(theLevel);
	}
}
