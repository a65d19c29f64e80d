// Stand-in of the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// coroutines, messages, Instantiate) so the game's scripts run without Unity. Player.cs drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class SerializeField : Attribute { }

	public class Object
	{
		internal bool mDestroyed;
		private string mName = "";

		public virtual string name { get { return mName; } set { mName = value ?? ""; } }

		/// <summary>
		/// Hash codes from RuntimeHelpers can repeat between live objects, so two objects may share
		/// an ID in this stub, unlike Unity, whose instance IDs are unique.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		private static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.mDestroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o) { return o == null ? IsNull(this) : ReferenceEquals(this, o); }

		public override int GetHashCode() { return GetInstanceID(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// At the end of the frame, as in Unity.
		public static void Destroy(Object o)
		{
			if (!IsNull(o)) Player.sDestroyQueue.Add(o);
		}

		public static void DestroyImmediate(Object o) { Player.DestroyNow(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object original) { return Player.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Player.Clone(original, position, rotation); }

		public static Object FindObjectOfType(Type t)
		{
			Object[] all = FindObjectsOfType(t);
			return all.Length > 0 ? all[0] : null;
		}

		public static Object[] FindObjectsOfType(Type t)
		{
			List<Object> found = new List<Object>();
			// Only components are matched, so asking for GameObject gives an empty array in this
			// stub, unlike Unity, which returns the active game objects themselves.
			foreach (GameObject go in Player.SceneObjects())
				if (go.active) foreach (Component c in go.mComponents) if (t.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		internal bool mInScene;
		internal bool mKeep;
		/// <summary>
		/// Any string is taken as a tag in this stub, while Unity throws when a tag is set that is
		/// not defined in its tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			mInScene = !Player.sBuildingAsset;
			Transform t = new Transform();
			t.mGameObject = this;
			mComponents.Add(t);
			if (mInScene) Player.sObjects.Add(this);
			foreach (Type c in components) AddComponent(c);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool active
		{
			get { return mActive; }
			set
			{
				if (mActive == value) return;
				mActive = value;
				foreach (Component c in mComponents.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (!value) mb.StopAllCoroutines();
					Player.Wake(mb);
				}
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform) child.gameObject.SetActiveRecursively(state);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type t)
		{
			// As in Unity, an object holds one renderer and one mesh filter: a second one is refused.
			Type single = typeof(Renderer).IsAssignableFrom(t) ? typeof(Renderer) : t == typeof(MeshFilter) ? t : null;
			if (single != null && GetComponent(single) != null)
			{
				Debug.LogError("Can't add component '" + t.Name + "' to " + name + " because such a component is already added to the game object!");
				return null;
			}
			Component c = (Component)Activator.CreateInstance(t, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour) Player.Wake((MonoBehaviour)c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in mComponents) if (t.IsInstanceOfType(c) && !c.mDestroyed) return c;
			return null;
		}

		public Component[] GetComponents(Type t)
		{
			return mComponents.FindAll(delegate(Component c) { return t.IsInstanceOfType(c) && !c.mDestroyed; }).ToArray();
		}

		public T[] GetComponents<T>() where T : Component { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)c); }

		public Component[] GetComponentsInChildren(Type t) { return GetComponentsInChildren(t, false); }

		public Component[] GetComponentsInChildren(Type t, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (!mActive && !includeInactive) return found.ToArray();
			found.AddRange(GetComponents(t));
			foreach (Transform child in transform) found.AddRange(child.gameObject.GetComponentsInChildren(t, includeInactive));
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return Array.ConvertAll(GetComponentsInChildren(typeof(T)), c => (T)c); }

		public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			if (!Player.Send(this, method, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public void SendMessageUpwards(string method) { SendMessageUpwards(method, null, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, object value) { SendMessageUpwards(method, value, SendMessageOptions.RequireReceiver); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { SendMessageUpwards(method, null, options); }

		public void SendMessageUpwards(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			for (Transform t = transform; t != null; t = t.parent) received |= Player.Send(t.gameObject, method, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Player.SceneObjects())
				if (go.active && (go.name == name || go.transform.GetPath().EndsWith("/" + name.TrimStart('/')))) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Player.SceneObjects().FindAll(delegate(GameObject go) { return go.active && go.tag == tag; }).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Animation animation { get { return mGameObject.animation; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Camera camera { get { return mGameObject.camera; } }

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type t) { return mGameObject.GetComponent(t); }
		public Component[] GetComponents(Type t) { return mGameObject.GetComponents(t); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return mGameObject.GetComponentsInChildren(t); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return mGameObject.GetComponentsInChildren(t, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string method) { mGameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { mGameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { mGameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { mGameObject.SendMessage(method, value, options); }
		public void SendMessageUpwards(string method) { mGameObject.SendMessageUpwards(method); }
		public void SendMessageUpwards(string method, object value) { mGameObject.SendMessageUpwards(method, value); }
		public void SendMessageUpwards(string method, SendMessageOptions options) { mGameObject.SendMessageUpwards(method, options); }
		public void SendMessageUpwards(string method, object value, SendMessageOptions options) { mGameObject.SendMessageUpwards(method, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				mEnabled = value;
				if (this is MonoBehaviour) Player.Wake((MonoBehaviour)this);
			}
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal object mWait;
		internal float mUntil;
		internal int mSteppedFrame = -1;
		internal bool mDone;

		// Runs the routine on to its next yield when what it waits for is over; true once it has ended.
		internal bool Step()
		{
			if (mDone) return true;
			if (mSteppedFrame == Time.frameCount) return false;
			if (mWait is WaitForSeconds && Time.time < mUntil) return false;
			if (mWait is WWW && !((WWW)mWait).isDone) return false;
			if (mWait is Coroutine && !((Coroutine)mWait).mDone) return false;
			if (mWait is AsyncOperation && !((AsyncOperation)mWait).isDone) return false;
			mSteppedFrame = Time.frameCount;
			if (!mRoutine.MoveNext())
			{
				mDone = true;
				return true;
			}
			mWait = mRoutine.Current;
			if (mWait is WaitForSeconds) mUntil = Time.time + ((WaitForSeconds)mWait).mSeconds;
			if (mWait is IEnumerator) mWait = mOwner.StartCoroutine((IEnumerator)mWait);
			return false;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mOn;
		internal bool mStarted;
		internal List<Coroutine> mCoroutines = new List<Coroutine>();
		internal List<Player.Invocation> mInvokes = new List<Player.Invocation>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.mActive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.mRoutine = routine;
			c.mOwner = this;
			mCoroutines.Add(c);
			c.Step();
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in mCoroutines) c.mDone = true;
			mCoroutines.Clear();
		}

		public void Invoke(string method, float time) { InvokeRepeating(method, time, -1f); }

		public void InvokeRepeating(string method, float time, float repeatRate)
		{
			mInvokes.Add(new Player.Invocation { mMethod = method, mAt = Time.time + time, mRepeat = repeatRate });
		}

		public void CancelInvoke() { mInvokes.Clear(); }

		public void CancelInvoke(string method) { mInvokes.RemoveAll(delegate(Player.Invocation i) { return i.mMethod == method; }); }


	}

	public class ScriptableObject : Object { }
}
