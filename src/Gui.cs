/*
 * Shared interface state: the slots that forms register their transforms in, the flag that
 * tweening screens set to hold off input handling, the string callback that prompts answer
 * through, and showing or hiding a whole form.
 */
using UnityEngine;

public enum ePage
{
	Character = 0,
}

public static class Gui
{
	public delegate void StringEvent(string s);
	
	// Slots by index: 2 cover popup, 3 cover flow how-to, 5 comic selection, ePage.Character page content.
	public static Transform[] Forms = new Transform[6];
	// Set while a screen tweens; the handlers check it and ignore taps meanwhile.
	public static bool bInputFrozen = false;
	
	public static void SetVisible(Transform inForm, bool inVisible)
	{
		inForm.gameObject.SetActiveRecursively(inVisible);
	}
}
