// Shared test helper: a fresh engine stand-in for each test, with a persistent-data folder and a web
// folder of the test's own, and the few calls that lay out a level's objects as a scene would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string Root, Www, Data;

	protected GameTest()
	{
		Root = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Www = Path.Combine(Root, "www");
		Data = Path.Combine(Root, "data");
		Directory.CreateDirectory(Www);
		Directory.CreateDirectory(Data);
		Environment.SetEnvironmentVariable("UNITY_WWW_ROOT", Www);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Data);
		Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
		Player.Reset();
		Gui.bInputFrozen = false;
		DelayedLevelLoader.OverrideLevelToLoad = null;
		FormPurchaseFull.sLevelToLoad = "MainMenu";
	}

	public void Dispose()
	{
		Player.Reset();
		Directory.Delete(Root, true);
	}

	// Puts a file where WWW finds the URL (host/path under the test's web folder).
	protected string Serve(string url, string text)
	{
		Uri uri = new Uri(url);
		string path = Path.Combine(Www, uri.Host + uri.AbsolutePath);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, text);
		return path;
	}

	// Copies the servers' stand-in (stubs/www) into the test's web folder.
	protected void ServeStubs()
	{
		string from = Path.Combine(FindRepo(), "stubs", "www");
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string to = Path.Combine(Www, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(to));
			File.Copy(file, to, true);
		}
	}

	private static string FindRepo([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(file)); d != null; d = d.Parent)
			if (Directory.Exists(Path.Combine(d.FullName, "stubs", "www"))) return d.FullName;
		throw new DirectoryNotFoundException("stubs/www");
	}

	// Registers a level and loads it: build lays out the objects, Awake runs once it returns.
	protected static void Load(string level, Action build)
	{
		Player.RegisterLevel(level, build);
		Application.LoadLevel(level);
	}

	// Registers an empty level under each name, so that loading it can be seen.
	protected static void Levels(params string[] names)
	{
		foreach (string name in names) Player.RegisterLevel(name, delegate { });
	}

	protected static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	protected static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	protected static TextMesh Text(string name, Transform parent = null)
	{
		TextMesh t = Make<TextMesh>(name, parent);
		t.gameObject.AddComponent<MeshRenderer>();
		return t;
	}

	// An orthographic main camera looking down +z from z = -10, 5 units half-height.
	protected static Camera MakeCamera()
	{
		Camera cam = Make<Camera>("Main Camera");
		cam.orthographic = true;
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0f, -10f);
		return cam;
	}

	// A button: a Touch with a box collider at pos whose release sends handler to target.
	protected static Touch Button(string name, GameObject target, string handler, Vector3 pos, Camera cam, string pressHandler = null)
	{
		Touch t = Make<Touch>(name);
		t.gameObject.AddComponent<BoxCollider>();
		t.transform.position = pos;
		t.MessageTarget = target;
		t.UpMessage = handler;
		t.CreateMessage = pressHandler;
		t.RayCamera = cam;
		return t;
	}

	protected static Vector3 ScreenOf(Camera cam, Vector3 world)
	{
		return cam.WorldToScreenPoint(world);
	}

	// Press and release at a world point, a frame each.
	protected static void Tap(Camera cam, Vector3 world)
	{
		Vector3 s = ScreenOf(cam, world);
		Player.Press(s.x, s.y);
		Player.Tick();
		Player.Release();
		Player.Tick();
	}

	protected static bool Logged(string part)
	{
		return Player.Log.Exists(delegate(string line) { return line.Contains(part); });
	}
}
