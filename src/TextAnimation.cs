/*
 * Holds styled text animations that each build their own TextMesh object in Start and then advance
 * one frame per Step call. Step returns false once the effect has finished, and IsPlaying reports
 * the same state without advancing it. The typing effect adds one character per step, the slide
 * moves the text in from a screen edge, and the wipe drives a shader threshold.
 */
using UnityEngine;
using System;

[Serializable]
public class TextStyle
{
	public Font font;
	public Material fontMaterial;
	public TextAlignment align;
	public Vector2 scale = Vector2.one;
	public TextAnchor anchor = TextAnchor.MiddleLeft;
}

[Serializable]
public class ColoredText
{
	public string text;
	public Color color;
}

public class Colorizer
{
	TextMesh textObject;
	TextStyle style;
	
	public Colorizer (GameObject text, TextStyle newStyle)
	{
		textObject = text.GetComponent<TextMesh> ();
		style = newStyle;
	}
	
	public void Colorize ()
	{
		
	}
}

public abstract class TextAnimation
{
	protected TextStyle style;

	public char[] text;

	public GameObject textObject;

	protected int index = 0;

	protected float t = 0;

	/// <summary>
	/// The true, false and ! operators let an animation be tested directly in a condition, where
	/// null counts as false.
	/// </summary>
	public static bool operator true (TextAnimation obj)
	{
		if (obj == null) {
			return false;
		}

		return true;
	}

	public static bool operator false (TextAnimation obj)
	{
		if (obj == null) {
			return true;
		}

		return false;
	}
	
	public static bool operator ! (TextAnimation obj)
	{
		if (obj == null) {
			return true;
		}

		return false;
	}
	
	public abstract void Start ();
	public abstract bool Step ();
	public abstract bool IsPlaying ();
}

public class TypeTextAnimation : TextAnimation
{
	public TypeTextAnimation (string newText, TextStyle newStyle)
	{
		text = newText.ToCharArray ();
		style = newStyle;
	}
	
	public override void Start ()
	{
		textObject = new GameObject ("Typed Text");
		textObject.transform.localScale = style.scale;
		
		TextMesh textMesh = textObject.AddComponent<TextMesh> ();

		textMesh.font = style.font;
		textMesh.anchor = style.anchor;
		textMesh.alignment = style.align;

		MeshRenderer renderer = textObject.AddComponent<MeshRenderer> ();

		renderer.material = style.fontMaterial;
	}
	
	public override bool Step ()
	{
		// Stops once every character has been added; for "Hi", two calls add "H" and then "i", and
		// the third call returns false.
		if (index == text.Length) {
			return false;
		}
		
		textObject.GetComponent<TextMesh> ().text += text [index];
		index++;
		
		return true;
	}
	
	public override bool IsPlaying ()
	{
		// An empty string reports not playing from the start.
		if (index < text.Length) {
			return true;
		}
		
		return false;
	}
}

public class SlideTextAnimation : TextAnimation
{
	public TextDirection direction = TextDirection.left;
	Vector3 velocity = Vector3.zero;
	
	public SlideTextAnimation (string newText, TextStyle newStyle, TextDirection dir)
	{
		text = newText.ToCharArray ();
		style = newStyle;
		direction = dir;
	}
	
	public override void Start ()
	{
		textObject = new GameObject ("Typed Text");
		textObject.transform.localScale = style.scale;

		TextMesh textMesh = textObject.AddComponent<TextMesh> ();
		textMesh.font = style.font;
		textMesh.anchor = style.anchor;
		textMesh.alignment = style.align;
		textMesh.text = new string (text);

		MeshRenderer renderer = textObject.AddComponent<MeshRenderer> ();
		renderer.material = style.fontMaterial;
		// The renderer stays hidden until the first Step has moved the text to its start position.
		renderer.enabled = false;
	}

	public override bool Step ()
	{
		// Turn on the text renderer
		textObject.GetComponent<MeshRenderer> ().enabled = true;

		// If this is the first iteration, set the start position
		if (t == 0) {
			// Store the start position
			Vector3 start = Camera.main.ScreenToWorldPoint (new Vector3 ((int)direction * Screen.width, 0, textObject.transform.position.z));
			textObject.transform.position = new Vector3 (start.x, textObject.transform.position.y, textObject.transform.position.z);
		}

		// The text eases toward its parent's position, so the text object needs a parent before
		// Step is called.
		textObject.transform.position = Vector3.SmoothDamp (textObject.transform.position, textObject.transform.parent.position, ref velocity, 0.07f);

		t += Time.deltaTime;
		// The slide ends after just over one second of accumulated frame time.
		if (t > 1.0f) {
			return false;
		}
		
		return true;
	}
	
	public override bool IsPlaying ()
	{
		if (t <= 1.0f) {
			return true;
		}
		return false;
	}
}

public class WipeTextAnimation : TextAnimation
{
	float y = 0;

	public WipeTextAnimation (string newText, TextStyle newStyle)
	{
		text = newText.ToCharArray ();
		style = newStyle;
	}

	public override void Start ()
	{
		textObject = new GameObject ("Typed Text");
		textObject.transform.localScale = style.scale;

		TextMesh textMesh = textObject.AddComponent<TextMesh> ();
		textMesh.font = style.font;
		textMesh.anchor = style.anchor;
		textMesh.alignment = style.align;
		textMesh.text = new string (text);

		MeshRenderer renderer = textObject.AddComponent<MeshRenderer> ();
		// The wipe uses its own shader and borrows the font's texture, so style.fontMaterial is
		// ignored here.
		renderer.material = new Material (Shader.Find ("Custom/WipeTransition"));
		renderer.material.mainTexture = style.font.material.mainTexture;

		t = 0.0f;
	}

	public override bool Step ()
	{
		// Each full sweep of the threshold takes about two seconds; then it restarts with the
		// height lowered by 0.1.
		if (t >= 1.0f) {
			t = 0.0f;
			y -= 0.1f;
		}
		textObject.renderer.material.SetFloat ("_Threshold", t);
		textObject.renderer.material.SetFloat ("_Height", Camera.main.WorldToViewportPoint (textObject.transform.position).y + y);
		t += Time.deltaTime * 0.5f;
		// The animation ends once the height offset has dropped to -1.
		if (y <= -1.0f) {
			return false;
		}

		return true;
	}

	public override bool IsPlaying ()
	{
		if (y > -1.0f) {
			return true;
		}
		return false;
	}
	
}

public class ZoomTextAnimation : TextAnimation
{
	public ZoomTextAnimation (string newText, TextStyle newStyle)
	{
		text = newText.ToCharArray ();
		style = newStyle;
	}

	public override void Start ()
	{
	}

	public override bool Step ()
	{
		return false;
	}

	public override bool IsPlaying ()
	{
		return false;
	}
	
}

public class NoTextAnimation : TextAnimation
{
	public NoTextAnimation (string newText, TextStyle newStyle)
	{
		text = newText.ToCharArray ();
		style = newStyle;
	}
	
	public override void Start ()
	{
		textObject = new GameObject ("Typed Text");
		textObject.transform.localScale = style.scale;

		TextMesh textMesh = textObject.AddComponent<TextMesh> ();

		textMesh.font = style.font;
		textMesh.anchor = style.anchor;
		textMesh.alignment = style.align;
		// The full text is shown at once, and Step and IsPlaying both return false, so callers
		// treat it as finished immediately.
		textMesh.text = new string (text);

		MeshRenderer renderer = textObject.AddComponent<MeshRenderer> ();
		renderer.material = style.fontMaterial;
	}
	
	public override bool Step ()
	{
		return false;
	}
	
	public override bool IsPlaying ()
	{
		return false;
	}
}
