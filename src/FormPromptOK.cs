/*
 * A single OK prompt driven through static methods. Awake stores the instance and Start hides it.
 * Show wraps the text at nWrapLength, changes the button label only when one is given, and shows
 * the form. GuiOK hides it and passes "OK" to the callback of the latest Show, so Show needs a
 * form that has already run Awake.
 */
using UnityEngine;

public class FormPromptOK : MonoBehaviour
{
	public TextMesh Text;
	public TextMesh OKText;
	public int nWrapLength = 24;
	
	private static Gui.StringEvent EventCallback;
	private static FormPromptOK mInstance = null;
	
	public static bool GetVisible()
	{
		if (mInstance) {
			return mInstance.gameObject.active;
		}
		return false;
	}
	
	public static void Show(string inText, string inOKLabel = null, Gui.StringEvent inCallback = null)
	{
		EventCallback = inCallback;
		mInstance.Text.text = Wordwrap.Wrap(inText, mInstance.nWrapLength);
		if (inOKLabel != null) {
			mInstance.OKText.text = inOKLabel;
		}
		mInstance.gameObject.SetActiveRecursively(true);
	}
	
	void Awake()
	{
		mInstance = this;
	}
	
	void Start()
	{
		gameObject.SetActiveRecursively(false);
	}
	
	void GuiOK()
	{
		gameObject.SetActiveRecursively(false);
		if (EventCallback != null) {
			EventCallback("OK");
		}
	}
}
