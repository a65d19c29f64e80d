/*
 * Keeps one shared TapJoyPlugIn for the app. It is created lazily by Instance or in Awake, and
 * rebuilt on every pause and resume with the device's unique identifier set as the Tapjoy user ID.
 * The component persists across scenes and forwards CheckPoints messages to its static event.
 */
using UnityEngine;

public class TapJoyPlugInManager : MonoBehaviour 
{
	public delegate void CheckPointsEventHandler(string sServerResponse);
    public static event CheckPointsEventHandler evnt_CheckTapPoints;


    public const string sIntroVideo = "YOUR_TAPJOY_INTRO_VIDEO_ACTION_ID";
    private const string sAppID = "YOUR_TAPJOY_APP_ID";
    private const string sSecretKey = "YOUR_TAPJOY_SECRET_KEY";
    private static TapJoyPlugIn theInstance = null;




    /// <summary>
    /// Singleton public static get only TapJoy function can be called anywhere
    /// </summary>
    public static TapJoyPlugIn Instance
    {
        get
        {
            Debug.Log("THe Keys: set");
            if(theInstance == null)
            {
                theInstance = new TapJoyPlugIn(sAppID, sSecretKey);
                theInstance.GetFeaturedApps();
            }
            return theInstance;
        }
    }


    public void CheckPoints(string sServerResponse)
    {
        if (evnt_CheckTapPoints != null)
        {

            evnt_CheckTapPoints(sServerResponse);
        }
    }


    void Awake()
    {
        DontDestroyOnLoad(this);
        if (theInstance == null)
        {
            theInstance = new TapJoyPlugIn(sAppID, sSecretKey);
        }
        theInstance.GetFeaturedApps();
    }


    void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable. The removal works because a new
        // delegate for the same method and target compares equal to the one added.
        evnt_CheckTapPoints += new CheckPointsEventHandler(CheckTapPoints);
    }

    void OnDisable()
    {
        evnt_CheckTapPoints -= new CheckPointsEventHandler(CheckTapPoints);
    }

    void OnApplicationPause(bool inPaused)
    {
        // Runs for both pause (true) and resume (false). Callers still holding an earlier object
        // from Instance keep using that old one.
        theInstance = new TapJoyPlugIn(sAppID, sSecretKey);
        theInstance.SetUserID(DeviceTokenHolder.GetUUID());
    }

    private void CheckTapPoints(string sServerMessage)
    {
    }
}
