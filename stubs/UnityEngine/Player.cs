// Host part of the Unity engine stand-in: the one class that is not Unity API. It does what the
// engine's player does around the scripts: holds the scene, runs frames (Start, Update, coroutines,
// Invoke, rigidbodies, destroys, level loads), builds levels from registered builders (what a scene
// file does), hands out registered resources and feeds the pointer, keys, reachability and location.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Player
	{
		internal class Invocation
		{
			internal string mMethod;
			internal float mAt;
			internal float mRepeat;
		}

		internal static List<GameObject> sObjects = new List<GameObject>();
		internal static List<Object> sDestroyQueue = new List<Object>();
		internal static Dictionary<string, Action> sLevels = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> sResources = new Dictionary<string, Object>();
		internal static bool sBuildingAsset;
		internal static int sLoading;
		internal static List<MonoBehaviour> sPendingWake = new List<MonoBehaviour>();
		internal static List<AsyncOperation> sPendingAsync = new List<AsyncOperation>();
		internal static NetworkReachability? sReachability;

		/// <summary>Every line the stand-in reports: Debug.Log*, URLs opened, movies, Java calls, posts, levels loaded.</summary>
		public static readonly List<string> Log = new List<string>();

		public static NetworkReachability Reachability
		{
			get { return sReachability ?? (Environment.GetEnvironmentVariable("UNITY_OFFLINE") == "1" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork); }
			set { sReachability = value; }
		}

		/// <summary>Starts afresh: no objects, levels or resources, time 0, no input, empty log, prefs read again from disk.</summary>
		public static void Reset()
		{
			foreach (GameObject go in SceneObjects()) DestroyNow(go);
			sDestroyQueue.Clear();
			sLevels.Clear();
			sResources.Clear();
			sPendingWake.Clear();
			sPendingAsync.Clear();
			sLoading = 0;
			sReachability = null;
			Log.Clear();
			Time.Reset();
			Input.Reset();
			Screen.width = 960;
			Screen.height = 640;
			Screen.sleepTimeout = -2f;
			Application.loadedLevelName = "";
			iPhoneInput.lastLocation = new LocationInfo();
			iPhoneSettings.locationServiceStatus = LocationServiceStatus.Stopped;
			PlayerPrefs.Load();
		}

		public static void RegisterLevel(string name, Action build) { sLevels[name] = build; }

		public static void RegisterResource(string path, Object asset) { sResources[path] = asset; }

		/// <summary>Registers a prefab: the objects that build makes under the returned root stay out of the scene, as an asset.</summary>
		public static GameObject RegisterPrefab(string path, Action<GameObject> build)
		{
			sBuildingAsset = true;
			try
			{
				GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
				build(root);
				sResources[path] = root;
				return root;
			}
			finally { sBuildingAsset = false; }
		}

		public static void Press(float x, float y, int finger = 0) { Input.Queue(finger, TouchPhase.Began, new Vector2(x, y)); }
		public static void Move(float x, float y, int finger = 0) { Input.Queue(finger, TouchPhase.Moved, new Vector2(x, y)); }
		public static void Release(int finger = 0) { Input.Queue(finger, TouchPhase.Ended, Vector2.zero); }
		public static void KeyDown(KeyCode key) { Input.QueueKey(key, true); }
		public static void KeyUp(KeyCode key) { Input.QueueKey(key, false); }

		public static void SetLocation(float latitude, float longitude)
		{
			iPhoneInput.lastLocation = new LocationInfo { latitude = latitude, longitude = longitude };
		}

		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) Call(mb, "OnApplicationPause", paused, false);
		}

		/// <summary>
		/// Elapsed time is summed in float steps, so rounding can add one extra Tick beyond the
		/// requested seconds.
		/// </summary>
		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds; t += dt) Tick(dt);
		}

		public static bool RunUntil(Func<bool> done, float maxSeconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < maxSeconds; t += dt)
			{
				if (done()) return true;
				Tick(dt);
			}
			return done();
		}

		/// <summary>One frame, in the engine's order.</summary>
		public static void Tick(float dt = 1f / 30f)
		{
			Time.Advance(dt);
			Input.NextFrame();
			iPhoneSettings.Advance();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.mOn && !mb.mStarted)
				{
					mb.mStarted = true;
					Call(mb, "Start", null, true);
				}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.mOn && mb.mStarted && !mb.mDestroyed) Call(mb, "Update", null, false);
			foreach (MonoBehaviour mb in Behaviours())
			{
				// Coroutines of an inactive object only pause here and go on once it is active
				// again; Unity stops them when the object is deactivated.
				foreach (Coroutine c in mb.mCoroutines.ToArray()) if (!mb.mDestroyed && mb.gameObject.mActive) c.Step();
				mb.mCoroutines.RemoveAll(delegate(Coroutine c) { return c.mDone; });
				foreach (Invocation i in mb.mInvokes.ToArray())
				{
					if (i.mAt > Time.time || mb.mDestroyed) continue;
					if (i.mRepeat < 0f) mb.mInvokes.Remove(i);
					else i.mAt += Mathf.Max(i.mRepeat, 0.0001f);
					Call(mb, i.mMethod, null, true);
				}
			}
			foreach (MonoBehaviour mb in Behaviours()) if (mb.mOn && mb.mStarted && !mb.mDestroyed) Call(mb, "LateUpdate", null, false);
			// Frame hooks run once per frame, after LateUpdate and with that frame's time; Unity
			// steps physics on a fixed timestep ahead of Update.
			foreach (GameObject go in SceneObjects())
				if (go.mActive)
					foreach (Component c in go.mComponents.ToArray()) if (c is IFrameComponent) ((IFrameComponent)c).Frame();
			List<Object> doomed = new List<Object>(sDestroyQueue);
			sDestroyQueue.Clear();
			foreach (Object o in doomed) DestroyNow(o);
			// An asynchronous load ends whole at the end of the first Tick after it is queued,
			// with progress going straight from its start to 1, where Unity loads over several
			// frames.
			foreach (AsyncOperation op in sPendingAsync.ToArray())
			{
				sPendingAsync.Remove(op);
				LoadNow(op.mLevel, false);
				op.isDone = true;
				op.progress = 1f;
			}
		}

		internal interface IFrameComponent { void Frame(); }

		internal static List<GameObject> SceneObjects()
		{
			sObjects.RemoveAll(delegate(GameObject go) { return go.mDestroyed; });
			return new List<GameObject>(sObjects);
		}

		internal static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in SceneObjects())
				foreach (Component c in go.mComponents) if (c is MonoBehaviour && !c.mDestroyed) all.Add((MonoBehaviour)c);
			return all;
		}

		internal static void LoadLevel(string name, bool additive)
		{
			if (!sLevels.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered");
				return;
			}
			LoadNow(name, additive);
		}

		internal static void LoadNow(string name, bool additive)
		{
			Log.Add("Level loaded: " + name);
			Console.WriteLine("Level loaded: " + name);
			if (!additive)
			{
				foreach (GameObject go in SceneObjects()) if (!go.transform.root.gameObject.mKeep) DestroyNow(go);
				Application.loadedLevelName = name;
			}
			sLoading++;
			try { sLevels[name](); }
			finally { sLoading--; }
			if (sLoading == 0)
			{
				List<MonoBehaviour> pending = new List<MonoBehaviour>(sPendingWake);
				sPendingWake.Clear();
				foreach (MonoBehaviour mb in pending) Wake(mb);
			}
		}

		// Calls Awake once, then OnEnable or OnDisable as the behaviour's object and flag now stand.
		internal static void Wake(MonoBehaviour mb)
		{
			GameObject go = mb.mGameObject;
			if (!go.mInScene || mb.mDestroyed) return;
			if (sLoading > 0)
			{
				if (!sPendingWake.Contains(mb)) sPendingWake.Add(mb);
				return;
			}
			if (!mb.mAwoken && go.mActive)
			{
				mb.mAwoken = true;
				Call(mb, "Awake", null, true);
			}
			bool on = mb.mAwoken && go.mActive && mb.mEnabled && !mb.mDestroyed;
			if (on == mb.mOn) return;
			mb.mOn = on;
			Call(mb, on ? "OnEnable" : "OnDisable", null, true);
		}

		private static Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();

		private static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length > found.GetParameters().Length)) found = m;
			sMethods[key] = found;
			return found;
		}

		// Calls a script's method by name, as the engine's messages do; a method that returns an IEnumerator runs as a coroutine.
		internal static object Call(MonoBehaviour mb, string name, object value, bool runCoroutine)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
				args[0] = value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null);
			object result;
			// An exception from a script method reaches the caller of Tick or Send with its own
			// stack trace, so the rest of the frame is skipped; Unity logs such an exception and
			// goes on with the frame.
			try { result = m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (runCoroutine && result is IEnumerator) return mb.StartCoroutine((IEnumerator)result);
			return result;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			if (!go.mActive) return false;
			bool received = false;
			foreach (Component c in go.mComponents.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.mDestroyed || FindMethod(mb.GetType(), name) == null) continue;
				received = true;
				Call(mb, name, value, true);
			}
			return received;
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = o as Component;
				if (c != null)
				{
					if (c is MonoBehaviour) Finish((MonoBehaviour)c);
					c.mDestroyed = true;
					c.mGameObject.mComponents.Remove(c);
				}
				else o.mDestroyed = true;
				return;
			}
			foreach (Transform child in go.transform) DestroyNow(child.gameObject);
			foreach (Component c in go.mComponents.ToArray()) if (c is MonoBehaviour) Finish((MonoBehaviour)c);
			foreach (Component c in go.mComponents) c.mDestroyed = true;
			go.transform.parent = null;
			go.mDestroyed = true;
			sObjects.Remove(go);
		}

		private static void Finish(MonoBehaviour mb)
		{
			mb.StopAllCoroutines();
			mb.CancelInvoke();
			if (mb.mOn)
			{
				mb.mOn = false;
				Call(mb, "OnDisable", null, false);
			}
			if (mb.mAwoken) Call(mb, "OnDestroy", null, false);
			mb.mDestroyed = true;
		}

		// Instantiate: copies a GameObject tree with its components and their field values, pointing references inside the tree at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = original as GameObject ?? (comp != null ? comp.gameObject : null);
			if (src == null)
			{
				// A shallow copy: reference fields of the copy point at the same values as the
				// original's.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool building = sBuildingAsset;
			sBuildingAsset = false;
			GameObject root;
			try { root = CloneTree(src, map); }
			finally { sBuildingAsset = building; }
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			foreach (Object o in map.Values) if (o is MonoBehaviour) Wake((MonoBehaviour)o);
			return comp != null ? map[comp] : root;
		}

		private static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.mActive = src.mActive;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.mLocalPosition = src.transform.mLocalPosition;
			go.transform.mLocalRotation = src.transform.mLocalRotation;
			go.transform.mLocalScale = src.transform.mLocalScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.mGameObject = go;
				if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
				go.mComponents.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform) CloneTree(child.gameObject, map).transform.mParent = go.transform;
			foreach (Transform child in src.transform) go.transform.mChildren.Add((Transform)map[child]);
			return go;
		}

		private static readonly Assembly sEngine = typeof(Object).Assembly;

		private static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == sEngine) f.SetValue(dst, f.GetValue(src));
					else if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly)
					{
						object value;
						if (TryCopyValue(f.GetValue(src), f.FieldType, map, out value)) f.SetValue(dst, value);
					}
				}
		}

		// What Unity serializes of a field: engine objects (remapped into the copy), plain values, arrays and lists of them, [Serializable] classes.
		private static bool TryCopyValue(object value, Type type, Dictionary<Object, Object> map, out object copy)
		{
			copy = value;
			if (typeof(Object).IsAssignableFrom(type))
			{
				Object mapped;
				if (value != null && map.TryGetValue((Object)value, out mapped)) copy = mapped;
				return true;
			}
			if (type.IsValueType || type == typeof(string)) return true;
			// A null array, list or [Serializable] object stays null in the copy, where Unity's
			// serializer would give an empty array or list or a new object.
			if (value == null) return type.IsArray || type.IsDefined(typeof(SerializableAttribute), false);
			if (type.IsArray)
			{
				Array a = (Array)value;
				Array b = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object v;
					if (!TryCopyValue(a.GetValue(i), type.GetElementType(), map, out v)) return false;
					b.SetValue(v, i);
				}
				copy = b;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
				{
					object v;
					if (!TryCopyValue(item, type.GetGenericArguments()[0], map, out v)) return false;
					list.Add(v);
				}
				copy = list;
				return true;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, value.GetType(), map);
				return true;
			}
			return false;
		}
	}
}
