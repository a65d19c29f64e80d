/*
 * An in-level menu. SetMenuVisible plays the open or close sound only when visibility really
 * changes. Home leaves through CoverFlow.CleanupAndLoadLevel; each section button hides the menu,
 * stores its section under "GoingToSection" in PlayerPrefs and calls CoverFlow.ChangeChapter.
 */
using UnityEngine;

public class FormQuickMenu : MonoBehaviour
{
	public CoverFlow CoverFlow;
	
	public bool GetMenuVisible()
	{
		return gameObject.active;
	}
	
	public void SetMenuVisible(bool inVisible)
	{
		if (inVisible != gameObject.active) {
			Sound.PlayOneShot(inVisible ? eSound.MainMenuOpen : eSound.MainMenuClose);
			gameObject.SetActiveRecursively(inVisible);
		}
	}
	
	void GuiBtnHome()
	{
		CoverFlow.CleanupAndLoadLevel("MainMenu");
	}
	
	void GuiBtnRockstar()
	{
		GotoSection(QuariLix.Panels.ROCKSTAR);
	}
	
	void GuiBtnLegend()
	{
		GotoSection(QuariLix.Panels.LEGEND);
	}
	
	void GuiBtnSearcher()
	{
		GotoSection(QuariLix.Panels.SEARCHER);
	}
	
	void GuiBtnVideos()
	{
		GotoSection(QuariLix.Panels.VIDEOS);
	}
	
	void GotoSection(QuariLix.Panels inSection)
	{
		SetMenuVisible(false);
		PlayerPrefs.SetInt("GoingToSection", (int)inSection);
		CoverFlow.ChangeChapter();
	}
}
