// Stand-in of the Unity engine's built-in components and assets: renderers and materials, text meshes,
// cameras, colliders and raycasts, rigidbodies, animation, audio, lights, particles and meshes. Nothing
// is drawn: each keeps the state that the scripts set and read, and moves or times what Unity would.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Shader : Object
	{
		/// <summary>
		/// Gives a new shader for any name here; Unity returns null when no shader has that name.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public float mipMapBias;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Font : Object
	{
		public Material material;
	}

	public class Material : Object
	{
		private Dictionary<string, object> mProperties = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue;

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			mProperties = new Dictionary<string, object>(source.mProperties);
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string property, Color c) { mProperties[property] = c; }
		public Color GetColor(string property) { object v; return mProperties.TryGetValue(property, out v) ? (Color)v : Color.white; }
		public void SetFloat(string property, float f) { mProperties[property] = f; }
		public void SetTexture(string property, Texture t) { mProperties[property] = t; }
		public Texture GetTexture(string property) { object v; return mProperties.TryGetValue(property, out v) ? (Texture)v : null; }
	}

	public class Renderer : Component
	{
		private Material mShared;
		private Renderer mOwner;
		public bool enabled = true;

		public Material sharedMaterial { get { return mShared; } set { mShared = value; mOwner = null; } }

		// As in Unity, reading material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (mOwner != this)
				{
					mShared = mShared == null ? new Material((Shader)null) : new Material(mShared);
					mOwner = this;
				}
				return mShared;
			}
			set { mShared = value; mOwner = this; }
		}

		public Material[] materials { get { return new Material[] { material }; } set { material = value.Length > 0 ? value[0] : null; } }

		// The object's world position and absolute world scale, a unit quad.
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public float characterSize = 1f, lineSpacing = 1f, offsetZ;
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, depth;
		public Color backgroundColor = Color.black;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.camera;
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		private float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = HalfHeight(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(local.z);
			return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
		}

		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) return new Ray(ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)), transform.forward);
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z); }
		public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
	}

	public class Collider : Component
	{
		public bool enabled = true;

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		// The world box around the collider's corners.
		public Bounds bounds
		{
			get
			{
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = LocalCenter + Vector3.Scale(LocalSize * 0.5f, new Vector3((i & 1) == 0 ? -1f : 1f, (i & 2) == 0 ? -1f : 1f, (i & 4) == 0 ? -1f : 1f));
					Vector3 w = transform.TransformPoint(corner);
					lo = Vector3.Min(lo, w);
					hi = Vector3.Max(hi, w);
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float d;
			// The ray is tested against the axis-aligned box around the collider, so a rotated box
			// is also hit in the gaps around its corners, unlike Unity, which tests the collider's
			// own shape.
			if (!enabled || !gameObject.active || !bounds.IntersectRay(ray, out d) || d > distance) return false;
			hit.distance = d;
			hit.point = ray.GetPoint(d);
			// The normal here faces back along the ray; Unity gives the surface normal at the hit.
			hit.normal = -ray.direction;
			hit.collider = this;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public static class LayerMask
	{
		private static readonly string[] sBuiltIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water" };
		private static readonly List<string> sUser = new List<string>();

		// Built-in layers by their numbers, the project's own from 8 on.
		public static int NameToLayer(string name)
		{
			int i = System.Array.IndexOf(sBuiltIn, name);
			if (i >= 0) return i;
			// An unknown name gets the next number from 8 on here; Unity returns -1 for a layer
			// that is not defined.
			if (!sUser.Contains(name)) sUser.Add(name);
			return 8 + sUser.IndexOf(name);
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { RaycastHit hit; return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, DefaultRaycastLayers); }

		// The nearest enabled collider of an active object on the layers in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = (Collider)o;
				RaycastHit h;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || !c.Raycast(ray, out h, distance)) continue;
				if (!found || h.distance < hit.distance) hit = h;
				found = true;
			}
			return found;
		}
	}

	public class Rigidbody : Component, Player.IFrameComponent
	{
		public Vector3 velocity;

		// No gravity: the object moves by its velocity every frame.
		void Player.IFrameComponent.Frame() { transform.position += velocity * Time.deltaTime; }
	}

	public class CharacterController : Collider
	{
		public CollisionFlags Move(Vector3 motion)
		{
			// Moves by the full motion and reports no collision; Unity's controller stops at
			// colliders and slides along them.
			transform.position += motion;
			return CollisionFlags.None;
		}
	}

	// There are no clips here: a named animation plays for a second, one at a time.
	public class Animation : Behaviour, Player.IFrameComponent
	{
		private string mPlaying;
		private float mTime;

		public bool Play() { return Play("Default"); }

		public bool Play(string name)
		{
			mPlaying = name;
			mTime = 0f;
			Player.Log.Add("Animation " + gameObject.name + " plays " + name);
			// Always reports success; Unity returns false when no clip of that name exists.
			return true;
		}

		public void Stop() { mPlaying = null; }
		public bool isPlaying { get { return mPlaying != null; } }
		public bool IsPlaying(string name) { return mPlaying == name; }

		void Player.IFrameComponent.Frame()
		{
			if (mPlaying != null && enabled && (mTime += Time.deltaTime) >= 1f) mPlaying = null;
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour, Player.IFrameComponent
	{
		private float mPlayedFor = -1f;
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;

		public bool isPlaying { get { return mPlayedFor >= 0f; } }

		public void Play()
		{
			mPlayedFor = 0f;
			Player.Log.Add("AudioSource " + gameObject.name + " plays " + (clip != null ? clip.name : "nothing"));
		}


		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		/// <summary>
		/// Only logs and ignores volumeScale; Unity plays the clip at the scaled volume.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { Player.Log.Add("AudioSource " + gameObject.name + " plays one shot " + (c != null ? c.name : "nothing")); }

		void Player.IFrameComponent.Frame()
		{
			if (mPlayedFor < 0f) return;
			mPlayedFor += Time.deltaTime;
			if (!loop && (clip == null || mPlayedFor >= clip.length)) mPlayedFor = -1f;
		}
	}

	public class Light : Behaviour { }

	public class ParticleEmitter : Component
	{
		public bool emit = true, enabled = true;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
		public int[] triangles = new int[0];
		public Matrix4x4[] bindposes = new Matrix4x4[0];
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh itself; Unity's mesh getter gives the filter its own copy the
		/// first time it is read.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
}
