/*
 * A Yes/No prompt with one instance, set in Awake and hidden in Start. Show stores the callback,
 * sets the text and both labels, and shows the form. Either button hides the form first and then
 * passes "Yes" or "No" to the latest callback, so a callback that opens a new prompt is not hidden
 * again.
 */
using UnityEngine;

public class FormPromptYesNo : MonoBehaviour
{
	public TextMesh Text;
	public TextMesh YesText;
	public TextMesh NoText;
	
	private static Gui.StringEvent EventCallback;
	private static FormPromptYesNo mInstance = null;
	
	public static bool GetVisible()
	{
		if (mInstance) {
			return mInstance.gameObject.active;
		}
		return false;
	}
	
	public static void SetVisible(bool inVisible)
	{
		if (mInstance) {
			mInstance.gameObject.SetActiveRecursively(inVisible);
		}
	}
	
	public static void Show(string inText, string inYesLabel, string inNoLabel, Gui.StringEvent inCallback)
	{
		EventCallback = inCallback;
		mInstance.Text.text = inText;
		mInstance.YesText.text = inYesLabel;
		mInstance.NoText.text = inNoLabel;
		SetVisible(true);
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void Start()
	{
		SetVisible(false);
	}
	
	void GuiYes()
	{
		Answer("Yes");
	}
	
	void GuiNo()
	{
		Answer("No");
	}
	
	void Answer(string inResponse)
	{
		SetVisible(false);
		if (EventCallback != null) {
			EventCallback(inResponse);
		}
	}
}
