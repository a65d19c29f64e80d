/*
 * Wraps the Tapjoy Android SDK through Unity's Java bridge. The constructor connects to Tapjoy
 * with an app ID and secret and keeps the SDK's singleton object. Every later method forwards one
 * call to that object by Java method name. Each wrapper first checks that the object exists, so if
 * the connect step yielded null they do nothing and the getters return "NoConnect" or zero. Server
 * responses reach C# code through the static CheckTapPoint event.
 */
using UnityEngine;  // java functions


public class TapJoyPlugIn 
{

    public delegate void CheckPointsEventHandler(string sServerResponse);
    /// <summary>
    /// Static, so subscribers are shared by every TapJoyPlugIn instance and stay subscribed when an
    /// instance is replaced.
    /// </summary>
    public static event CheckPointsEventHandler CheckTapPoint;


    public const string sSuccess = "Success";
    private AndroidJavaClass  tapjoyConnect;
    private AndroidJavaClass  tapjoyLog;
    private AndroidJavaClass  jc;
    private AndroidJavaObject currentActivity;
    private AndroidJavaObject tapjoyConnectInstance;
    private string sError;



    // Use this for initialization
    public TapJoyPlugIn (string sAppID, string sSecret)
    {
        // Called first, ahead of every Java lookup in this constructor.
        JavaVM.AttachCurrentThread ();
        
        // enables debug messages
        tapjoyLog = new AndroidJavaClass ("com.tapjoy.TapjoyLog");
        tapjoyLog.CallStatic ("enableLogging", true);
        
        // get the current activity
        jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
        currentActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
        
        // create the TapjoyConnect static class, and
        // retrive a static instance
        tapjoyConnect = new AndroidJavaClass ("com.tapjoy.TapjoyConnect");
        // The connect request is issued before the singleton is fetched, and every new
        // TapJoyPlugIn repeats it.
        tapjoyConnect.CallStatic ("requestTapjoyConnect", currentActivity, sAppID, sSecret);
        
        // To get the Tapjoy Singleton Object from TapjoyConnect
        tapjoyConnectInstance = tapjoyConnect.CallStatic <AndroidJavaObject> ("getTapjoyConnectInstance");
    }

    public void CheckPoints(string sServerResponse)
    {
        // Does nothing when no handler is subscribed; otherwise the raw response string is passed
        // on unchanged.
        if (CheckTapPoint != null)
        {
            Debug.Log("Got that response");
            CheckTapPoint(sServerResponse);
        }
    }

    /// <summary>
    /// Assigns returned currency awards to the user. https://ws.tapjoyads.com/robots/TJC-SDK/ActionsAndCurrency.html
    /// </summary>
    public void SetUserID(string sInfor)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	// Passes the string to the SDK unchanged; the manager supplies the device's unique
        	// identifier here after every pause or resume.
        	tapjoyConnectInstance.Call ("setUserID", sInfor);
		}
    }

    /// <summary>
    /// Used to display the offerwall https://ws.tapjoyads.com/robots/TJC-SDK/OffersandVG.html
    /// </summary>
    public void ShowOffers()
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	tapjoyConnectInstance.Call ("showOffers");
		}
    }

    /// <summary>
    /// Used to display the TJC Super Offerwall https://ws.tapjoyads.com/robots/TJC-SDK/OffersandVG.html
    /// </summary>
    public void ShowOffersFree(string sCurrencyID)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	tapjoyConnectInstance.Call ("showOffers");
		}
    }

    /// <summary>
    /// Get Featured app from Tapjoy https://ws.tapjoyads.com/robots/TJC-SDK/FeaturedApp.html
    /// </summary>
    public void GetFeaturedApps()
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	// The manager calls this after Instance creates an object and in every Awake.
        	tapjoyConnectInstance.Call ("getFeaturedApp");
		}
    }

    /// <summary>
    /// Used to show a full-screen featured app advertisement from Tapjoy for use with Virtual Goods https://ws.tapjoyads.com/robots/TJC-SDK/FeaturedApp.html
    /// </summary>
    public void ShowFeaturedApp()
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
            tapjoyConnectInstance.Call("showFeaturedAppFullScreenAd");
		}
    }

    /// <summary>
    /// Get the current status of the featured app and its related offer that needs to be installed to get offerwall
    /// points in https://ws.tapjoyads.com/robots/TJC-SDK/FeaturedApp.html > (http://help.tapjoy.com/customer/portal/articles/495365-featured-app)
    /// </summary>
    public int GetFeaturedAppStatus()
    {
        int nValue = 0;
        return nValue;
    }

    /// <summary>
    /// Get Tap Points (points) available to spend in https://ws.tapjoyads.com/robots/TJC-SDK/ActionsAndCurrency.html.
    /// </summary>
    /// <remarks>This method does not work if the Currency API is called.</remarks>
    public void GetTapPoints()
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
			// Returns nothing; GetCurrentPoints is the method that reads a total back
			// synchronously.
			tapjoyConnectInstance.Call("getTapPoints");
		}
    }

    /// <summary>
    /// Spend Tap Points (points) in https://ws.tapjoyads.com/robots/TJC-SDK/ActionsAndCurrency.html.
    /// </summary>
    public void SpendTapPoints(int nTapPoints)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
			// Forwards the amount unchanged, with no check on its sign or on the balance.
			tapjoyConnectInstance.Call("spendTapPoints", nTapPoints);
		}
    }

    /// <summary>
    /// Award Tap Points (points) in https://ws.tapjoyads.com/robots/TJC-SDK/ActionsAndCurrency.html.
    /// </summary>
    /// <remarks>This method does not work if the Currency API is called.</remarks>
    /// <param name="nAwardedTapPoints">Used for testing purpose.</param>
    public void AwardTapPoints(int nAwardedTapPoints)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	tapjoyConnectInstance.Call("awardTapPoints", nAwardedTapPoints);
		}
    }

    /// <summary>
    /// This function is for triggering an action in the application.
    /// </summary>
    /// <param name="sActionID">The action to call</param>
    public void ActionComplete(string sActionID)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	tapjoyConnectInstance.Call("actionComplete", sActionID);
		}
    }

    /// <summary>
    /// Used to show a banner ad https://ws.tapjoyads.com/robots/TJC-SDK/OffersandVG.html
    /// </summary>
    public void SetBannerAd(int nHeight)
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	// The position is set before the ad is requested. The first argument is always 0 and
        	// nHeight is passed as the second.
        	tapjoyConnectInstance.Call("setBannerAdPosition", 0, nHeight);	
        	tapjoyConnectInstance.Call("getDisplayAd");		
		}
    }

    /// <summary>
    /// Used to call the Tapjoy Connect Shoping carts that can be used to sell virtual goods https://ws.tapjoyads.com/robots/TJC-SDK/OffersandVG.html
    /// </summary>
    public void ConnectVirtualGoods()
    {
		if(CanUseTapJoyPlugInOnAndroid())
		{
        	tapjoyConnectInstance.Call("TJCVGConnection");
		}
    }

	public string GetItemsVirtualGoods()
	{		
		if(CanUseTapJoyPlugInOnAndroid())
		{
			// A synchronous Java call whose string result is returned as is; "NoConnect" marks
			// that no SDK object was available.
			return tapjoyConnectInstance.Call<string>("VCStoreItemsFromServer");
		}
		return "NoConnect";
	}
	
	public string GetPurchasedItemsVirtualGoods()
	{		
		if(CanUseTapJoyPlugInOnAndroid())
		{
			return tapjoyConnectInstance.Call<string>("VCPurchasedItemsFromServer");
		}		
		return "NoConnect";
	}
	
	public string BuyVGItem(string theitemID)
	{		 
		if(CanUseTapJoyPlugInOnAndroid())
		{
			// Passes the item ID through unchanged and returns the Java method's string reply, or
			// "NoConnect" when there is no SDK object.
			return tapjoyConnectInstance.Call<string>("buyVGFromServer", theitemID);
		}		
		return "NoConnect";
	}
	
	public int GetCurrentPoints()
	{
		if(CanUseTapJoyPlugInOnAndroid())
		{
	        // Without an SDK object this returns 0, which callers cannot tell apart from a real
	        // balance of zero.
	        return tapjoyConnectInstance.Call<int>("getTapPointsTotal");		
		}		
		return 0;
	}

	private bool CanUseTapJoyPlugInOnAndroid()
	{
		
		// The only readiness test, used by every wrapper: it is true once the constructor obtained
		// a non-null singleton from the SDK.
		return null != tapjoyConnectInstance ? true : false;
	}
        
}
