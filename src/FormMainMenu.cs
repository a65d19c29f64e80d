/*
 * Handles the main menu's buttons. Credits toggles the spawner's credits. Every other button
 * leaves the same way: section buttons first store the section number under "GoingToSection" in
 * PlayerPrefs, then the select sound plays, the target level goes into DelayedLevelLoader's
 * override, and the camera fades out over one second. After the fade, GotoLevel loads LoadingIcon,
 * whose loader then opens the target.
 */
using UnityEngine;

public class FormMainMenu : MonoBehaviour
{
	public IntroductionSpawner introductionSpawner;
	
	public void GuiBttnCredits()
	{
		introductionSpawner.ToggleCredits();
	}
	
	void GuiBttnRockstar()
	{
		GotoSection(QuariLix.Panels.ROCKSTAR);
	}
	
	void GuiBttnLegend()
	{
		GotoSection(QuariLix.Panels.LEGEND);
	}
	
	void GuiBttnSearcher()
	{
		GotoSection(QuariLix.Panels.SEARCHER);
	}
	
	void GuiBttnComics()
	{
		FadeAndLoadLevel("ComicSelection");
	}
	
	void GuiBttnExtras()
	{
		FadeAndLoadLevel("Extras");
	}
	
	void GuiBttnJungleRoom()
	{
		FadeAndLoadLevel("JungleRoom");
	}
	
	void GotoSection(QuariLix.Panels inSection)
	{
		PlayerPrefs.SetInt("GoingToSection", (int)inSection);
		FadeAndLoadLevel("LoadingScreen");
	}
	
	void FadeAndLoadLevel(string inlevel)
	{
		Sound.PlayOneShot(eSound.MainButtonSelect);
		DelayedLevelLoader.OverrideLevelToLoad = inlevel;
	    iTween.CameraFadeAdd();
	    iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1f, "oncomplete", "GotoLevel", "oncompletetarget", gameObject));
	}
	
	void GotoLevel()
	{
		Application.LoadLevel("LoadingIcon");
	}
}
