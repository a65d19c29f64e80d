// Stand-in for the iTween tween library: only the calls the game's scripts make, written from them.
// Each tween is an iTween component on the tweened object, stepped in Update by Time.deltaTime; at its
// end it sends oncomplete (with oncompleteparams) to oncompletetarget and destroys itself. A new tween
// of the same kind on an object stops the older one there (value tweens run side by side).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private static GameObject sCameraFade;

	private string mKind;
	private string mEase;
	private float mTime;
	private float mElapsed;
	private Action<float> mStep;
	private string mOnComplete;
	private GameObject mOnCompleteTarget;
	private object mOnCompleteParams;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject go, Vector3 position, float time)
	{
		MoveTo(go, Hash("position", position, "time", time));
	}

	// "position", or "x"/"y"/"z" alone; "islocal" tweens localPosition.
	public static void MoveTo(GameObject go, Hashtable args)
	{
		Transform t = go.transform;
		bool local = args.Contains("islocal") && (bool)args["islocal"];
		Vector3 a = local ? t.localPosition : t.position;
		Vector3 b = args.Contains("position") ? (Vector3)args["position"] : a;
		b.x = Num(args, "x", b.x);
		b.y = Num(args, "y", b.y);
		b.z = Num(args, "z", b.z);
		Launch(go, args, "move", f => { if (local) t.localPosition = Lerp(a, b, f); else t.position = Lerp(a, b, f); });
	}

	// Moves by "amount", taken along the object's own axes (world units).
	public static void MoveAdd(GameObject go, Hashtable args)
	{
		Transform t = go.transform;
		Vector3 a = t.position;
		Vector3 b = a + t.rotation * (Vector3)args["amount"];
		Launch(go, args, "move", f => t.position = Lerp(a, b, f));
	}

	public static void ScaleTo(GameObject go, Vector3 scale, float time)
	{
		ScaleTo(go, Hash("scale", scale, "time", time));
	}

	public static void ScaleTo(GameObject go, Hashtable args)
	{
		Transform t = go.transform;
		Vector3 a = t.localScale;
		Vector3 b = (Vector3)args["scale"];
		Launch(go, args, "scale", f => t.localScale = Lerp(a, b, f));
	}

	// Jumps to scale now and tweens back to the current scale.
	public static void ScaleFrom(GameObject go, Vector3 scale, float time)
	{
		Transform t = go.transform;
		Vector3 b = t.localScale;
		t.localScale = scale;
		Launch(go, Hash("time", time), "scale", f => t.localScale = Lerp(scale, b, f));
	}

	// Shakes the scale by up to amount, dying away back to the start scale.
	public static void PunchScale(GameObject go, Vector3 amount, float time)
	{
		Transform t = go.transform;
		Vector3 a = t.localScale;
		Launch(go, Hash("time", time, "easetype", "punch"), "scale", f => t.localScale = a + amount * f);
	}

	public static void ColorTo(GameObject go, Color color, float time)
	{
		Colors(go, Hash("time", time), c => c, c => color);
	}

	public static void FadeTo(GameObject go, float alpha, float time)
	{
		FadeTo(go, Hash("alpha", alpha, "time", time));
	}

	public static void FadeTo(GameObject go, Hashtable args)
	{
		float alpha = Num(args, "alpha", 0f);
		Colors(go, args, c => c, c => { c.a = alpha; return c; });
	}

	// Jumps to alpha now and tweens back to the current alpha.
	public static void FadeFrom(GameObject go, float alpha, float time)
	{
		Colors(go, Hash("time", time), c => { c.a = alpha; return c; }, c => c);
	}

	// "from"/"to" floats or Vector3s; each step sends the value to "onupdate" on "onupdatetarget".
	public static void ValueTo(GameObject go, Hashtable args)
	{
		bool isFloat = !(args["from"] is Vector3);
		Vector3 a = isFloat ? new Vector3(Num(args, "from", 0f), 0f, 0f) : (Vector3)args["from"];
		Vector3 b = isFloat ? new Vector3(Num(args, "to", 0f), 0f, 0f) : (Vector3)args["to"];
		string onUpdate = (string)args["onupdate"];
		GameObject target = args.Contains("onupdatetarget") ? (GameObject)args["onupdatetarget"] : go;
		Launch(go, args, "value", f =>
		{
			Vector3 v = Lerp(a, b, f);
			if (onUpdate != null)
				target.SendMessage(onUpdate, isFloat ? (object)v.x : v, SendMessageOptions.DontRequireReceiver);
		});
	}

	// Tweens the volume and pitch of the object's AudioSource.
	public static void AudioTo(GameObject go, float volume, float pitch, float time)
	{
		AudioSource s = go.audio;
		float v0 = s.volume, p0 = s.pitch;
		Launch(go, Hash("time", time), "audio", f => { s.volume = Lerp(v0, volume, f); s.pitch = Lerp(p0, pitch, f); });
	}

	// The full-screen fade: one black object whose renderer's alpha is the fade amount (0 at first).
	public static GameObject CameraFadeAdd()
	{
		if (sCameraFade == null)
		{
			sCameraFade = new GameObject("iTween Camera Fade");
			sCameraFade.AddComponent<MeshRenderer>().material.color = new Color(0f, 0f, 0f, 0f);
		}
		return sCameraFade;
	}

	public static void CameraFadeFrom(float amount, float time)
	{
		FadeFrom(CameraFadeAdd(), amount, time);
	}

	public static void CameraFadeTo(float amount, float time)
	{
		CameraFadeTo(Hash("amount", amount, "time", time));
	}

	public static void CameraFadeTo(Hashtable args)
	{
		args["alpha"] = args["amount"];
		FadeTo(CameraFadeAdd(), args);
	}

	public static void CameraFadeDestroy()
	{
		if (sCameraFade != null)
			Destroy(sCameraFade);
	}

	// Tweens the material colour of the object's renderer and its children's, from from(c) to to(c)
	// where c is each one's colour now; the start colours apply at once.
	private static void Colors(GameObject go, Hashtable args, Func<Color, Color> from, Func<Color, Color> to)
	{
		Renderer[] rs = go.GetComponentsInChildren<Renderer>();
		Color[] a = new Color[rs.Length], b = new Color[rs.Length];
		for (int i = 0; i < rs.Length; i++)
		{
			b[i] = to(rs[i].material.color);
			a[i] = from(rs[i].material.color);
			rs[i].material.color = a[i];
		}
		Launch(go, args, "color", f =>
		{
			for (int i = 0; i < rs.Length; i++)
				rs[i].material.color = Lerp(a[i], b[i], f);
		});
	}

	// The one tween machinery: step(eased fraction) each frame for "time" seconds (default 1).
	private static void Launch(GameObject go, Hashtable args, string kind, Action<float> step)
	{
		if (kind != "value")
		{
			foreach (iTween old in go.GetComponents<iTween>())
			{
				if (old.mKind == kind)
				{
					old.enabled = false;
					Destroy(old);
				}
			}
		}
		iTween tw = go.AddComponent<iTween>();
		tw.mKind = kind;
		tw.mStep = step;
		tw.mTime = Num(args, "time", 1f);
		tw.mEase = (string)args["easetype"];
		tw.mOnComplete = (string)args["oncomplete"];
		tw.mOnCompleteTarget = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : go;
		tw.mOnCompleteParams = args["oncompleteparams"];
	}

	private void Update()
	{
		mElapsed += Time.deltaTime;
		float p = mTime > 0f ? Mathf.Clamp01(mElapsed / mTime) : 1f;
		mStep(Ease(mEase, p));
		if (p < 1f)
			return;
		enabled = false;
		Destroy(this);
		if (mOnComplete != null)
			mOnCompleteTarget.SendMessage(mOnComplete, mOnCompleteParams, SendMessageOptions.DontRequireReceiver);
	}

	// Eased fraction of the way for time fraction t; unknown names ease out exponentially.
	private static float Ease(string ease, float t)
	{
		if (t >= 1f)
			return ease == "punch" ? 0f : 1f;
		switch (ease)
		{
			case "linear":
				return t;
			case "easeInOutSine":
				return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t);
			case "easeOutSine":
				return Mathf.Sin(0.5f * Mathf.PI * t);
			case "easeOutBounce":
				if (t < 1f / 2.75f)
					return 7.5625f * t * t;
				if (t < 2f / 2.75f)
					return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
				if (t < 2.5f / 2.75f)
					return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
				return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
			case "punch":
				return Mathf.Sin(6f * Mathf.PI * t) * (1f - t);
			default:
				return 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	private static float Num(Hashtable args, string key, float fallback)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	private static float Lerp(float a, float b, float f) { return f == 1f ? b : a + (b - a) * f; }
	private static Vector3 Lerp(Vector3 a, Vector3 b, float f) { return f == 1f ? b : a + (b - a) * f; }
	private static Color Lerp(Color a, Color b, float f) { return f == 1f ? b : a + (b - a) * f; }
}
