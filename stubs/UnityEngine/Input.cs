// Stand-in of the Unity engine's Time, Screen and Input. The host (Player) queues pointer and key
// events; each frame takes at most one change per finger or key, so a press and a release queued
// between two frames are seen on two frames, as on a device.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>
	/// Only some of Unity's key codes are declared here, each with the same number Unity gives it.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Time
	{
		public static float deltaTime, time, smoothDeltaTime;
		public static float timeScale = 1f;
		public static int frameCount;

		internal static void Reset()
		{
			deltaTime = time = smoothDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}

		internal static void Advance(float dt)
		{
			deltaTime = dt * timeScale;
			// smoothDeltaTime only copies deltaTime in this stub, unlike Unity, which smooths it
			// over recent frames.
			smoothDeltaTime = deltaTime;
			time += deltaTime;
			frameCount++;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed in this stub, while Unity reports the real screen or window size.
		/// </summary>
		public static int width = 960, height = 640;
		public static float sleepTimeout = -2f;
	}

	public static class Input
	{
		private struct Event
		{
			internal int finger;
			internal TouchPhase phase;
			internal Vector2 position;
			internal KeyCode key;
		}

		private static readonly List<Event> sQueue = new List<Event>();
		private static readonly SortedDictionary<int, Touch> sTouches = new SortedDictionary<int, Touch>();
		private static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		private static Vector2 sLastMouse;
		public static bool multiTouchEnabled = true;

		internal static void Reset()
		{
			sQueue.Clear();
			sTouches.Clear();
			sHeld.Clear();
			sDown.Clear();
			sUp.Clear();
			sLastMouse = Vector2.zero;
		}

		internal static void Queue(int finger, TouchPhase phase, Vector2 position) { sQueue.Add(new Event { finger = finger, phase = phase, position = position }); }

		internal static void QueueKey(KeyCode key, bool down) { sQueue.Add(new Event { finger = -1, key = key, phase = down ? TouchPhase.Began : TouchPhase.Ended }); }

		internal static void NextFrame()
		{
			sDown.Clear();
			sUp.Clear();
			foreach (int id in new List<int>(sTouches.Keys))
			{
				Touch t = sTouches[id];
				if (t.phase == TouchPhase.Ended) sTouches.Remove(id);
				else
				{
					t.phase = TouchPhase.Stationary;
					sTouches[id] = t;
				}
			}
			Dictionary<int, TouchPhase> changed = new Dictionary<int, TouchPhase>();
			HashSet<KeyCode> keys = new HashSet<KeyCode>();
			while (sQueue.Count > 0)
			{
				Event e = sQueue[0];
				if (e.finger < 0)
				{
					if (!keys.Add(e.key)) break;
					if (e.phase == TouchPhase.Began) { sHeld.Add(e.key); sDown.Add(e.key); }
					else { sHeld.Remove(e.key); sUp.Add(e.key); }
				}
				else if (!Apply(e, changed)) break;
				sQueue.RemoveAt(0);
			}
			if (sTouches.ContainsKey(0)) sLastMouse = sTouches[0].position;
		}

		// A finger takes one press, release or run of moves a frame.
		private static bool Apply(Event e, Dictionary<int, TouchPhase> changed)
		{
			TouchPhase last;
			if (changed.TryGetValue(e.finger, out last) && !(last == TouchPhase.Moved && e.phase == TouchPhase.Moved)) return false;
			Touch t;
			bool held = sTouches.TryGetValue(e.finger, out t);
			if (e.phase == TouchPhase.Began) t = new Touch { fingerId = e.finger, position = e.position };
			else if (!held) return true;
			else if (e.phase == TouchPhase.Moved) t.position = e.position;
			t.phase = e.phase;
			sTouches[e.finger] = t;
			changed[e.finger] = e.phase;
			return true;
		}

		public static Vector3 mousePosition { get { return sLastMouse; } }

		/// <summary>
		/// Any button other than 0 gives false here, unlike Unity, which also reports the right and
		/// middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && sTouches.ContainsKey(0) && sTouches[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sTouches.ContainsKey(0) && sTouches[0].phase == TouchPhase.Began; }

		public static int touchCount { get { return sTouches.Count; } }
		public static Touch[] touches { get { return new List<Touch>(sTouches.Values).ToArray(); } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return sHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
	}
}
