// The start: does the engine's part for the first run. It registers the first run's levels, laid out
// from the game's own components as the scenes would, loads the cache prompt, presses Download (or
// Cancel: `dotnet run -- cancel`) and runs frames until the main menu is up, printing the log.
using System;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Set by MakeCamera when a level is built; Button copies it into each Touch, and Main uses it
	/// to aim the press.
	/// </summary>
	static Camera sCamera;

	public static int Main(string[] args)
	{
		Player.Reset();
		Player.RegisterLevel("CachePrompt", CachePrompt);
		// LoadingIcon holds only a DelayedLevelLoader, which after 0.5 s loads the override level
		// set by the form that left, or MainMenu.
		Player.RegisterLevel("LoadingIcon", delegate { new GameObject("DelayedLevelLoader").AddComponent<DelayedLevelLoader>(); });
		Player.RegisterLevel("1 - ObderexAndLiquidSplash", Splash);
		Player.RegisterLevel("MainMenu", MainMenu);
		Application.LoadLevel("CachePrompt");
		Player.Run(1.5f);
		// The press is made only while the prompt level is still loaded; otherwise Main goes
		// straight to waiting for MainMenu.
		if (Application.loadedLevelName == "CachePrompt")
		{
			Vector3 button = GameObject.Find(args.Length > 0 && args[0] == "cancel" ? "Cancel" : "Download").transform.position;
			// The camera is orthographic at z -10 with size 5, so the Download button's y of -2
			// gives viewport 0.3 (-2 / 5 / 2 + 0.5), 30% up the screen, which is where its
			// collider lies.
			Vector3 screen = sCamera.WorldToScreenPoint(button);
			Player.Press(screen.x, screen.y);
			// Touch sends UpMessage only when a frame after the press finds the button up, so the
			// press needs a frame of its own before Release.
			Player.Tick();
			Player.Release();
		}
		// Waits up to 60 seconds; the result picks the printed message and the exit code, 0 when
		// MainMenu was reached and 1 otherwise.
		bool done = Player.RunUntil(delegate { return Application.loadedLevelName == "MainMenu"; }, 60f);
		Player.Run(1f);
		Console.WriteLine(done ? "Reached MainMenu" : "Stopped in " + Application.loadedLevelName);
		return done ? 0 : 1;
	}

	/// <summary>
	/// Builders call this before making buttons, since Button reads sCamera. The MainCamera tag
	/// lets Camera.main find it, and z -10 puts it in front of the forms at z 0 to -2.
	/// </summary>
	static Camera MakeCamera()
	{
		sCamera = new GameObject("Main Camera").AddComponent<Camera>();
		sCamera.orthographic = true;
		sCamera.tag = "MainCamera";
		sCamera.transform.position = new Vector3(0f, 0f, -10f);
		return sCamera;
	}

	static GameObject Child(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = position;
		return go;
	}

	static TextMesh Text(string name, Transform parent, Vector3 position)
	{
		GameObject go = Child(name, parent, position);
		go.AddComponent<MeshRenderer>();
		return go.AddComponent<TextMesh>();
	}

	/// <summary>
	/// Releasing over the collider makes Touch send the handler name to target by SendMessage,
	/// which is how the forms' Gui methods get called.
	/// </summary>
	static void Button(string name, Transform parent, Vector3 position, GameObject target, string handler)
	{
		GameObject go = Child(name, parent, position);
		go.AddComponent<BoxCollider>();
		Touch touch = go.AddComponent<Touch>();
		touch.MessageTarget = target;
		touch.UpMessage = handler;
		touch.RayCamera = sCamera;
	}

	static void CachePrompt()
	{
		MakeCamera();
		GameObject prompt = new GameObject("FormCachePrompt");
		prompt.AddComponent<FormCachePrompt>();
		Button("Download", prompt.transform, new Vector3(-2f, -2f, 0f), prompt, "GuiDownload");
		Button("Cancel", prompt.transform, new Vector3(2f, -2f, 0f), prompt, "GuiCancel");

		GameObject downloading = new GameObject("FormCacheDownloading");
		downloading.transform.position = new Vector3(0f, 0f, -1f);
		FormCacheDownloading form = downloading.AddComponent<FormCacheDownloading>();
		form.currentProgressBar = Child("CurrentBar", downloading.transform, new Vector3(0f, 1f, 0f));
		form.overallProgressBar = Child("OverallBar", downloading.transform, new Vector3(0f, 0f, 0f));
		form.currentProgressText = Text("CurrentText", downloading.transform, new Vector3(0f, 1.5f, 0f));
		form.overallProgressText = Text("OverallText", downloading.transform, new Vector3(0f, 0.5f, 0f));
		form.progressBarEndScale = new Vector3(4f, 0.2f, 1f);
		form.scaleX = true;
		Button("CancelDownload", downloading.transform, new Vector3(0f, -3f, 0f), downloading, "GuiDownloadCancel");

		GameObject ok = new GameObject("FormPromptOK");
		ok.transform.position = new Vector3(0f, 0f, -2f);
		FormPromptOK okForm = ok.AddComponent<FormPromptOK>();
		okForm.Text = Text("Text", ok.transform, Vector3.zero);
		okForm.OKText = Text("OKText", ok.transform, new Vector3(0f, -2f, 0f));
		Button("OK", ok.transform, new Vector3(0f, -2f, 0f), ok, "GuiOK");
	}

	static void Splash()
	{
		MakeCamera();
		GameObject image = new GameObject("Splash");
		image.AddComponent<MeshRenderer>();
		SplashScreenStaticImage splash = image.AddComponent<SplashScreenStaticImage>();
		splash.fadeInTime = 0.5f;
		splash.displayTime = 1f;
		splash.fadeOutTime = 0.5f;
		splash.isLastSplashScreen = true;
		splash.levelToLoad = "MainMenu";
	}

	static void MainMenu()
	{
		MakeCamera();
		GameObject menu = new GameObject("FormMainMenu");
		FormMainMenu form = menu.AddComponent<FormMainMenu>();
		IntroductionSpawner intro = new GameObject("IntroductionSpawner").AddComponent<IntroductionSpawner>();
		intro.Version = Text("Version", menu.transform, new Vector3(4f, -4f, 0f)).gameObject;
		// The menu's credits button calls introductionSpawner.ToggleCredits, so the form needs
		// this link.
		intro.mainMenuBackTalk = form;
		form.introductionSpawner = intro;
	}
}
