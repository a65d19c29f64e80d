/*
 * Finds the user's position, asks a server for fan clubs within a radius of it, and lists them by
 * distance as a scrolling column. Start launches the GetFanClubs coroutine, which waits for
 * location services, falls back to fixed default coordinates on failure or timeout, and sends the
 * request. The HTTP callback LoadedFromServer parses the JSON, computes each club's distance into
 * mFanClubNode, sorts it and creates one row per club under FanClubTouch; LoadError shows a prompt
 * instead. Leaving goes through FadeAndLoadLevel, whose fade completion calls GotoLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FormFanClubRegistry : MonoBehaviour
{
	private const int TIMEOUT_IN_SECONDS = 10;
	private const float DEFAULT_LATITUDE = 42.473370f;
	private const float DEFAULT_LONGITUDE = -83.221870f;
	
	[System.Serializable]
	public class FanClubNode
	{
		public Hashtable mHash;
		public float mDist;
		
		public FanClubNode(Hashtable inHash, float inDist)
		{
			mHash = inHash;
			mDist = inDist;
		}
		
		// Purpose is to sort in ascending order by distance
		public static int SortFunction(FanClubNode inObj1, FanClubNode inObj2)
		{
			// Two clubs at the same distance compare equal, and List.Sort is not stable, so their
			// relative order may vary.
			if(inObj1.mDist < inObj2.mDist)
				return -1;
			else if(inObj1.mDist > inObj2.mDist)
				return 1;
			
			return 0;
		}
	}
	
	public Touch FanClubTouch;
	public GameObject LoadingPic;
	private Vector3 mTouchPressPos;
		
	/// <summary>
	/// Filled and sorted only in LoadedFromServer; entry i is drawn FANCLUB_SPACING * i below
	/// FanClubTouch.
	/// </summary>
	private List<FanClubNode> mFanClubNode = new List<FanClubNode>();
	public float FANCLUB_SPACING = 1.5f;
	
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(GetFanClubs());

		iTween.CameraFadeAdd();
		// The overlay starts fully opaque and clears over one second; DestroyFade then removes it
		// through the oncomplete callback.
		iTween.CameraFadeFrom(1,0);
		iTween.CameraFadeTo(iTween.Hash("amount", 0, "time", 1, "oncomplete", "DestroyFade", "oncompletetarget", gameObject));
	}
	
	void DestroyFade()
	{
		iTween.CameraFadeDestroy();
	}
	
	void GuiBtnGoHome()
	{
		FadeAndLoadLevel("Extras");
	}
	
	IEnumerator GetFanClubs()
	{
		bool theResult = true;
		
		iPhoneSettings.StartLocationServiceUpdates();
		
        // Wait until service initializes
        int theMaxWait = TIMEOUT_IN_SECONDS;
        // Polls once a second, so at most TIMEOUT_IN_SECONDS seconds pass before the status is
        // judged below.
        while (iPhoneSettings.locationServiceStatus == LocationServiceStatus.Initializing && theMaxWait > 0)
        {
            yield return new WaitForSeconds(1);
            theMaxWait--;
        }

        // Service didn't initialize in time
        if (theMaxWait < 1)
        {
            Debug.Log("location services timed out!");
            theResult = false;
            iPhoneSettings.StopLocationServiceUpdates();
        }

        // Connection or authorization has failed
        if (theResult)
        {
	        // theResult stays true only when initialization finished without failing; one reading
	        // is then enough, so updates stop.
	        if (iPhoneSettings.locationServiceStatus == LocationServiceStatus.Failed)
	        {
	            theResult = false;
	        }
	        else
	        {
	            // Stop service if there is no need to query location updates continuously
	            iPhoneSettings.StopLocationServiceUpdates();
	        }
		}
		
		var theServerURL = "https://fanclubs.example/api/GetFanClubs.php";
		
        HttpRequest request  = HttpRequest.Create(theServerURL);
        
		// When the location service fails or times out, ask for the clubs around the default spot
		request.data.Add("lat", theResult ? iPhoneInput.lastLocation.latitude : DEFAULT_LATITUDE);
		request.data.Add("long", theResult ? iPhoneInput.lastLocation.longitude : DEFAULT_LONGITUDE);
		request.data.Add("radius", 100.0f);
        		        
        // Send returns without waiting; the coroutine ends here and the reply arrives later in
        // LoadedFromServer or LoadError.
        request.Send(LoadedFromServer, LoadError);
	}
	
	public void LoadedFromServer(string json)
	{
		ArrayList theData = TryParseJson<ArrayList>(json);
        if(theData != null)
        {
			foreach(Hashtable entity in theData)
			{
				// A zero coordinate is treated as no fix and replaced by the same default the
				// request used.
				float fLat1 = (iPhoneInput.lastLocation.latitude != 0) ? iPhoneInput.lastLocation.latitude : DEFAULT_LATITUDE;
				float fLong1 = (iPhoneInput.lastLocation.longitude != 0) ? iPhoneInput.lastLocation.longitude : DEFAULT_LONGITUDE;
				// Each record needs numeric Latitude and Longitude; otherwise ToString or Parse
				// throws and the list is not built.
				float fLat2 = float.Parse(entity["Latitude"].ToString());
				float fLong2 = float.Parse(entity["Longitude"].ToString());
				
				float fMiles = 3958.76f;
				
				// Spherical law of cosines: the acos term is the angle between the two points in
				// radians, scaled by fMiles to miles. Example: same longitude, latitudes one
				// degree apart gives 0.01745 rad, about 69.1 mi; identical points give acos(1) =
				// 0.
				float fRes = ((Mathf.Acos(Mathf.Sin(fLat1*Mathf.Deg2Rad)*Mathf.Sin(fLat2*Mathf.Deg2Rad) + Mathf.Cos(fLat1*Mathf.Deg2Rad)*Mathf.Cos(fLat2*Mathf.Deg2Rad)*Mathf.Cos((fLong2- fLong1)*Mathf.Deg2Rad)))*fMiles);
				
				mFanClubNode.Add(new FanClubNode(entity, fRes));
			}
			
			// Sort'em!
			mFanClubNode.Sort(FanClubNode.SortFunction);
			bool bLight = false;
			for(int i=0; i<mFanClubNode.Count; ++i)
			{
				Vector3 theCenter = FanClubTouch.transform.position + Vector3.down * FANCLUB_SPACING * i;
				// bLight flips before it is tested, so row 0 uses the Light prefab, row 1 Dark,
				// and so on alternately.
				GameObject obj = (GameObject)Instantiate(Resources.Load("Prefabs/FanClub" + ((bLight=!bLight) ? "Light" : "Dark")),theCenter,Quaternion.identity);
				
				var theName = mFanClubNode[i].mHash["Name"];
				var thePres = mFanClubNode[i].mHash["President"];
				var theCity = mFanClubNode[i].mHash["City"];
				var theState = mFanClubNode[i].mHash["State"];
				var theZip = mFanClubNode[i].mHash["Zip"];
				var theCountry = mFanClubNode[i].mHash["Country"];
				
				// Only non-empty parts are joined; with all four present the text is City, State
				// Zip followed by the country on a new line.
				var theLoc = string.Empty;
				if(theCity != null && theCity.ToString() != string.Empty)
					theLoc += theCity.ToString() + ", ";
				if(theState != null && theState.ToString() != string.Empty)
					theLoc += theState.ToString() + " ";
				if(theZip != null && theZip.ToString() != string.Empty)
					theLoc += theZip.ToString() + " ";
				if(theCountry != null && theCountry.ToString() != string.Empty)
					theLoc += "\n" + theCountry.ToString();
				
				// Name and President are converted without a null check, so both must be present;
				// the name is wrapped to the given width.
				obj.transform.FindChild("Name").GetComponent<TextMesh>().text = Wordwrap.Wrap(theName.ToString(),43);
				obj.transform.FindChild("Pres").GetComponent<TextMesh>().text = thePres.ToString();
				obj.transform.FindChild("Dist").GetComponent<TextMesh>().text = mFanClubNode[i].mDist.ToString("0.0") + " mi";
				obj.transform.FindChild("Loc").GetComponent<TextMesh>().text = theLoc;
				// Parenting to FanClubTouch makes every row scroll with it.
				obj.transform.parent = FanClubTouch.transform;
			}
			
			// Modify box collider for scroll
			BoxCollider theBox = (BoxCollider)FanClubTouch.collider;
			if(theBox != null)
			{
				// Stretches the collider over every row: with 4 clubs and spacing 1.5 it becomes 6
				// tall, centred at -2.25, spanning from 0.75 above row 0 to 0.75 below row 3 at
				// -4.5.
				theBox.size = new Vector3(theBox.size.x,FANCLUB_SPACING*mFanClubNode.Count,theBox.size.z);
				theBox.center = new Vector3(theBox.center.x,theBox.size.y*-0.5f + FANCLUB_SPACING*0.5f,theBox.center.z);
			}
			
			// The scroll limit grows with the list length; Max keeps it at least 0.001 when the
			// subtraction goes negative for a short list.
			FanClubTouch.BoundPosMax.y = Mathf.Max(FANCLUB_SPACING*mFanClubNode.Count-10.563f, 0.001f);
			
			LoadingPic.SetActiveRecursively(false);
        }
        else
        {
            Debug.LogWarning("Unable to parse FanClubs");
        }
	}
	
    void LoadError(HttpError error)
    {
        // Any HTTP error is reported as a missing connection; no rows are built and the loading
        // picture stays visible.
        FormPromptOK.Show("No internet connection is available! As a result the FanClub Connection is unavailable.", "OK");
    }
	
	T TryParseJson<T>(string json)
	{
		try
		{
			// A JSON value that isn't a T raises InvalidCastException and yields default(T), null
			// for ArrayList, which LoadedFromServer reports as unparseable.
			return (T)MiniJSON.JsonDecode(json);
		} 
		catch (InvalidCastException)
		{
			return default(T);
		}
	}


	// Update is called once per frame
	void Update () 
	{
	}
	
	void FadeAndLoadLevel(string inlevel)
	{
		// Set the level that the loading scene should load next
		DelayedLevelLoader.OverrideLevelToLoad = inlevel;
		//Start the fadeout
		iTween.CameraFadeAdd();
		// The scene change waits for this one-second fade to black to finish and call GotoLevel.
		iTween.CameraFadeTo(iTween.Hash("amount", 1, "time", 1, "oncomplete", "GotoLevel", "oncompletetarget", gameObject));
	}
	
	void GotoLevel()
	{
		Application.LoadLevel("LoadingIcon");	
	}
}
