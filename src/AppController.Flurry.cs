/*
 * Forwards analytics calls from C# to the Android Flurry agent through Unity's Java bridge.
 * CheckFlurryStatus looks up and caches the Unity player class, its current activity and the
 * FlurryAgent class the first time it runs. Each public method then calls one static Java method
 * on the cached class. Sessions pass the cached activity as context, and timed events are opened
 * with a flag and closed by name.
 */
using UnityEngine;

public class AppControllerFlurryBinding
{
	// Cached
	static AndroidJavaClass theUnityPlayer = null;
	static AndroidJavaObject theUnityContext = null;
	static AndroidJavaClass theFlurryClass = null;
	
	//*********************1. FlurryAPIKey***********************//
	private static string theAPIKey = "YOUR_FLURRY_API_KEY";
	//***********************************************************//
	
	//*********************2. Check Status***********************//
	public static void CheckFlurryStatus()
	{
		// Each lookup happens only once, and later calls reuse the cached handles.
		if (theUnityPlayer == null) {
        	theUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    	}

    	if (theUnityContext == null) {
        	theUnityContext = theUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
    	}

    	if (theFlurryClass == null) {
        	theFlurryClass = new AndroidJavaClass("com.flurry.android.FlurryAgent");
    	}
	}
	
	//*********************3. EventOperations***********************//
	
	//0.Track events
	public static void Flurry_trackEvent(string eventNameIN)
	{
		CheckFlurryStatus();
		theFlurryClass.CallStatic("logEvent", eventNameIN);
	}
	
	//1.Track events with timing
	public static void Flurry_trackEventTimed(string eventNameIN, bool bTimed)
	{
		CheckFlurryStatus();
		// When bTimed is true, the event stays open until endTimedEvent is called with the same
		// name.
		theFlurryClass.CallStatic("logEvent", eventNameIN, bTimed);
	}
	
	//2.End Track events with timing
	public static void Flurry_endTrackEventTimed(string eventNameIN)
	{
		theFlurryClass.CallStatic("endTimedEvent", eventNameIN);
	}
	
	
	//Start Session
	public static void StartSession()
	{
		CheckFlurryStatus();
		theFlurryClass.CallStatic("onStartSession", theUnityContext, theAPIKey);
	}
	
	//End Session
	public static void EndSession()
	{
		CheckFlurryStatus();
		theFlurryClass.CallStatic("onEndSession", theUnityContext);
	}
}
