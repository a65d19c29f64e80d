/*
 * Runs a touch-driven walk-through of a scene downloaded as an asset bundle. Start shows the
 * loading picture and starts DownloadAndInstantiateAsset, which loads the bundle from cache or
 * network, instantiates its main asset and schedules CheckFPS. Update then averages the frame rate
 * over one second, disables Cookie-tagged lights below 25 fps, swaps the loading picture for the
 * home button and intro, and only afterwards moves the camera. SwipeCreate starts each touch as
 * swipe-look or analog stick, Update applies that mode every frame, and TouchUp turns short taps
 * into raycasts that open popups; GuiHome unloads the bundle before leaving.
 */
using System.Collections;
using UnityEngine;

public class FormJungleRoom : MonoBehaviour
{
	public const float MOUSEWHEEL_SPEED = 10.0f; // Speed of the camera when using the mousewheel
	public const float TOUCH_DIST_FOR_RAY = 0.3f;
	public const float PINCH_MOVE_SPEED = 1.0f;
	public const float MAX_PINCH_MOMENTUM = 0.5f;
	public const float HALLWAY_CENTER_MULT = 1f;
	/// <summary>
	/// Largest distance in world units the analog nob can move from where the press began; also the
	/// hit distance limit for link popups in CreatePopup.
	/// </summary>
	public const float MAX_NOB_OFFSET = 1.5f;
	public const float ANALOG_AREA_PIC_FADE_SPEED = 4f;
	/// <summary>
	/// Tap raycasts reach 5.5 units, the nob radius plus four.
	/// </summary>
	public const float DISTANCE_TO_INTERACT = MAX_NOB_OFFSET+4f;
	
	public const float MAX_PITCH_ANGLE = 60f;
	
	public const string WEBVIEW_URL = "http://www.easteregg.example/";
	
	public enum eMoveStyle
	{
		None,
		DPad,
		Swipe,
		Analog,
	}
	
	public Transform CamController;
	public CharacterController CharController;
	
	/// <summary>
	/// Index 0 holds the touch position at touch start, index 1 the current one; their difference
	/// drives swipe rotation.
	/// </summary>
	private Vector3[] mTouchOffsets = new Vector3[2];
	private Vector3 mTouchRotInit;
	private float mTouchLocalScaleLast;
	
	public Touch SwipeTouch;
	public Camera GuiCamera;
	public Transform AnalogCenter;
	public Transform AnalogCircle;
	public Transform AnalogNob;
	public Transform AnalogRipple;
	public Transform AnalogAreaL;
	public Transform AnalogAreaR;
	private Vector3 mAnalogInitPos;
	private Vector3 mAnalogNobOffset;
	private bool mAnalogPressed;
	private Color mAnalogColor = new Color(1,1,1,0);
	
	public ParticleEmitter AnalogParticleEmitter;
	
	/// <summary>
	/// Starts as None and is set only in SwipeCreate, so Update moves nothing until the first
	/// touch.
	/// </summary>
	private eMoveStyle MoveStyle;
	public float DPadMoveSpeed;
	public float DPadRotateSpeed;
	
	public float SwipeMoveSpeed;
	public float SwipeRotateSpeed;
	
	private AssetBundle mBundle;
	
	public GameObject PicLoading;
	private bool bLoadedFlag = false;
	
	public GameObject BnHome;
	
	public GameObject PopupRoot;
	public TextMesh PopupText;
	
	public GameObject IntroPivot;
	public TextMesh IntroText;
	
	private bool bShowPlants = true;
	private bool bShowCookies = true;

	void Start()
	{
	    SwipeTouch.SetMomentumClampValues(0, MAX_PINCH_MOMENTUM, 0);
		
		if(AnalogParticleEmitter)
		{
			// Raising the render queue draws the particles after other geometry in the material's
			// original queue.
			AnalogParticleEmitter.renderer.material.renderQueue += 2;
		}
		
		if(PicLoading != null)
		{
			PicLoading.SetActiveRecursively(true);
		}
		if(BnHome != null)
		{
			BnHome.SetActiveRecursively(false);
		}
		IntroPivot.SetActiveRecursively(false);
		
		var theURL = string.Format("{0}assets/{1}/misc/{2}","https://s3.amazonaws.com/example_app/prod/", "android", "jungleroom" + ".unity3d");
		StartCoroutine(DownloadAndInstantiateAsset(theURL));
		
		PopupRoot.SetActiveRecursively(false);
	}

	IEnumerator DownloadAndInstantiateAsset(string inURL)
	{
		// Version 0 of the bundle is looked up under persistentDataPath; a fresh download is
		// written there so later runs can skip the network.
		var theAssetWWW = CachedWWW.LoadFromCacheOrDownload(inURL, 0, Application.persistentDataPath);
		yield return theAssetWWW.WWW;
        if (!theAssetWWW.GetIsCached())
        {
            theAssetWWW.WriteToCache(true);
        }
		
		// With no bundle nothing is instantiated, but CheckFPS is still scheduled, so the loading
		// screen still clears and controls still enable.
		if(theAssetWWW.WWW.assetBundle != null)
		{
			mBundle = theAssetWWW.WWW.assetBundle;
			Instantiate(theAssetWWW.WWW.assetBundle.mainAsset, Vector3.zero, Quaternion.identity);
		}
		
		// Frame timing starts 0.1 s later, when CheckFPS sets the flag Update polls.
		Invoke("CheckFPS", 0.1f);
	}
	
	bool bCheckFPS = false;
	void CheckFPS()
	{
		bCheckFPS = true;
	}
	
    /// <summary>
    /// accum sums per-frame rates, frames counts them and timeleft counts down the one-second
    /// window; none are reset, so the measurement runs once.
    /// </summary>
    private float accum = 0.0f;
    private int frames = 0;
    public float fps = 0.0f;
    float timeleft = 1f;
	
	void OnEnable()
	{
		// Start out a fresh, tabula raza!
		
		// Kludgery, unneeded touch transform that is in the scene!
    	SwipeTouch.DestroyTouchTransform();
		
		// Stick visuals start fully transparent and unpressed; SwipeCreate makes them opaque on a
		// press.
		mAnalogColor = new Color(1,1,1,0);
		AnalogCircle.renderer.material.color = mAnalogColor;
		AnalogNob.renderer.material.color = mAnalogColor;
		
		if(AnalogRipple) AnalogRipple.gameObject.active = false;
		
		if(AnalogParticleEmitter) AnalogParticleEmitter.emit = false;
		
		mAnalogInitPos = Vector3.zero;
		mAnalogNobOffset = Vector3.zero;
		mAnalogPressed = false;
		
		// Multitouch is on only while this component is enabled; OnDisable turns it off again.
		Input.multiTouchEnabled = true;
	}
	
	void OnDisable()
	{
		Input.multiTouchEnabled = false;
	}
    
	// Update is called once per frame
	void Update ()
	{
	    if (bCheckFPS)
	    {
        	timeleft -= Time.deltaTime;
            // timeScale / deltaTime is the instantaneous frame rate. Example: 30 frames of 1/30 s
            // each add 30, averaging 30, above 25, so lights stay on; a steady 20 fps disables
            // them.
            accum += Time.timeScale / Time.deltaTime;
            ++frames;
        
            // Interval ended - check the frame rate
            if( timeleft <= 0.0 ) {
            fps = (accum / frames);
            Debug.Log("Checking FPS... " + fps);
            
            if(fps < 25)
            {
            	Debug.Log("Hiding Light Cookies...");
            	
            	var theLights = GameObject.FindGameObjectsWithTag("Cookie");
            	
            	for(int i=0; i<theLights.Length; ++i)
            	{
            		// Each Cookie-tagged object must carry a Light, or GetComponent returns null
            		// and this line throws.
            		theLights[i].GetComponent<Light>().enabled = false;
            	}
            	
            }
            
            // Clearing the flag ends measurement; the rest of this block runs once and marks the
            // scene loaded.
            bCheckFPS = false;
            
            if(PicLoading  != null)
			{
				PicLoading.SetActiveRecursively(false);
			}
			if(BnHome  != null)
			{
				BnHome.SetActiveRecursively(true);
			}
			
			bLoadedFlag = true;
				
			IntroPivot.SetActiveRecursively(true);
			iTween.ScaleFrom(IntroPivot, new Vector3(1, 0, 1), 0);
			iTween.ScaleTo(IntroPivot, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.75f));
			
			iTween.FadeFrom(IntroText.gameObject, 0, 0);
			iTween.FadeTo(IntroText.gameObject, 1, 0.75f);
			}
	    }
		
		// Abort update if we aren't loaded so we don't waste update time initializing values and xforms
		if(!bLoadedFlag)
	    	return;
	
		// Mobile code
		if(MoveStyle == eMoveStyle.Swipe && SwipeTouch.GetTouchTransform())
		{
		    mTouchOffsets[1] = SwipeTouch.GetTouchTransform().localPosition;
		    Vector3 theTransDelta = mTouchOffsets[1] - mTouchOffsets[0];
		    
		    float fPinch = SwipeTouch.GetTouchTransform().localScale.x - mTouchLocalScaleLast;
		    // mTouchLocalScaleLast is reset to 1 only in SwipeCreate, so once a pinch changes the
		    // scale the rest of that gesture stays in this branch, even on frames with no change,
		    // and swipe rotation stops.
		    if(fPinch != 0 || mTouchLocalScaleLast != 1)
		    {
		    	Vector3 theCamMove = CamController.forward*fPinch*PINCH_MOVE_SPEED;
		    	// Zeroing y keeps the move horizontal whatever the camera pitch.
		    	theCamMove.y = 0;
	            CharController.Move(theCamMove);
		    	
	            // Pinching also levels the camera, more strongly the faster the scale changes.
	            Vector3 theEuler = CamController.rotation.eulerAngles;
	            
	            // change the pitch
	            DecayPitch(ref theEuler, Mathf.Abs(fPinch) * Time.deltaTime * 5f);
	            CamController.rotation = Quaternion.Euler(theEuler);

		   	}
		   	else
		   	{
		    	// Rotation is absolute from the orientation at touch start: vertical drag sets
		    	// pitch, horizontal drag sets yaw with its sign flipped. mTouchRotInit was wrapped
		    	// to -180..180, so the ±60 clamp also works upward; a start pitch of 350 is -10.
		    	Vector3 theRotationDelta = mTouchRotInit + new Vector3(theTransDelta.y * SwipeRotateSpeed, -theTransDelta.x * SwipeRotateSpeed, 0);
		    	theRotationDelta.x = Mathf.Clamp(theRotationDelta.x,-MAX_PITCH_ANGLE,MAX_PITCH_ANGLE);
		    	CamController.rotation = Quaternion.Euler(theRotationDelta);
		    }
		    
		    mTouchLocalScaleLast = SwipeTouch.GetTouchTransform().localScale.x;
		}
		if(MoveStyle == eMoveStyle.Analog)
		{
			if(SwipeTouch.GetTouchTransform() && mAnalogPressed)
			{
				Vector3 theTouchWorld = SwipeTouch.GetTouchTransform().position;
				
				// The nob follows the touch relative to where the press began, clamped to radius
				// MAX_NOB_OFFSET; an offset of (3,0) becomes (1.5,0).
				mAnalogNobOffset = theTouchWorld - mAnalogInitPos;
				
				if(mAnalogNobOffset.magnitude > MAX_NOB_OFFSET)
				{
					mAnalogNobOffset = mAnalogNobOffset.normalized * MAX_NOB_OFFSET;
				}
			}
			else
			{
				// After release the nob eases back, losing a tenth of its offset each frame, and
				// keeps driving movement meanwhile because MoveStyle stays Analog until the next
				// press.
				mAnalogNobOffset *= 0.9f;
			}
			
			AnalogNob.position = mAnalogInitPos + mAnalogNobOffset;
				
			// Vertical offset sets forward speed and horizontal offset sets turn rate, each as a
			// fraction of full deflection: an offset of (0, 0.75) moves at half DPadMoveSpeed and
			// does not turn.
			float fDPadMoveZ = mAnalogNobOffset.y / MAX_NOB_OFFSET * DPadMoveSpeed * Time.deltaTime;
			float fDPadRotY = mAnalogNobOffset.x / MAX_NOB_OFFSET * DPadRotateSpeed * Time.deltaTime;
			
			if(fDPadMoveZ != 0)
			{
				Vector3 theCamMove = CamController.forward*fDPadMoveZ;
		    	theCamMove.y = 0;
	            CharController.Move(theCamMove);
	            
			}
			if(fDPadRotY != 0)
			{
	            Vector3 theEulerDir = (CamController.rotation.eulerAngles + Vector3.up * fDPadRotY);
	            
	            // Pitch levels out only while turning, faster the further the nob is pushed.
	            DecayPitch(ref theEulerDir, mAnalogNobOffset.magnitude * Time.deltaTime * 1f);
	            
	            CamController.rotation = Quaternion.Euler(theEulerDir);
			}
		}

		// Fade out the analog stick once released
		if(mAnalogColor.a > 0 && !mAnalogPressed)
		{
			// Alpha drops by deltaTime per frame, so a fully visible stick disappears over one
			// second.
			mAnalogColor.a = Mathf.Clamp(mAnalogColor.a - Time.deltaTime, 0, 1);
			
			AnalogCircle.renderer.material.color = mAnalogColor;
			AnalogNob.renderer.material.color = mAnalogColor;
		}
	}
	
	/// <summary>
	/// Called when a touch begins: records the start point, orientation and pinch scale that Update
	/// measures from, then decides whether this touch is the analog stick.
	/// </summary>
	void SwipeCreate()
	{
		MoveStyle = eMoveStyle.Swipe;
	    mTouchOffsets[0] = SwipeTouch.GetTouchTransform().localPosition;
	    mTouchOffsets[1] = mTouchOffsets[0];
	    mTouchRotInit = CamController.rotation.eulerAngles;
	    
	    mTouchRotInit.x = ClampAngle(mTouchRotInit.x);
	    mTouchRotInit.y = ClampAngle(mTouchRotInit.y);
	    
	    mTouchLocalScaleLast = 1;
		
		// The touch lives in GUI camera space; going through viewport coordinates gives a ray from
		// that camera to test against the stick areas.
		Vector3 theScreenPos = GuiCamera.WorldToViewportPoint(SwipeTouch.GetTouchTransform().position);
		Ray theRay = GuiCamera.ViewportPointToRay(theScreenPos);
		RaycastHit theHit;

		// Analog composite touched!
		if(AnalogAreaL.collider.Raycast(theRay, out theHit, 100f) || AnalogAreaR.collider.Raycast(theRay, out theHit, 100f))
		{
			mAnalogInitPos = SwipeTouch.GetTouchTransform().position;
			mAnalogNobOffset = Vector3.zero;
			mAnalogColor = Color.white;
			mAnalogPressed = true;
			
			AnalogNob.renderer.material.color = mAnalogColor;
			AnalogCircle.renderer.material.color = mAnalogColor;
			
			if (AnalogCircle.animation)
			{
				AnalogCircle.animation.Play();
			}
			
			if(AnalogRipple)
			{
				// Deactivating and then reactivating the ripple re-enables it on every press, even
				// if it was already active.
				AnalogRipple.gameObject.active = false;
				AnalogRipple.gameObject.active = true;
			}
			
			if(AnalogParticleEmitter) AnalogParticleEmitter.emit = true;
			
			AnalogCenter.position = mAnalogInitPos;
			
			MoveStyle = eMoveStyle.Analog;
		}
	}
	
    /// <summary>
    /// Wraps an angle into -180..180 by whole turns: 350 becomes -10, -190 becomes 170.
    /// </summary>
    float ClampAngle (float inAngle)
    {
        while (inAngle < -180)
            inAngle += 360;
        while (inAngle > 180)
            inAngle -= 360;
        return inAngle;
    }
    
	/// <summary>
	/// Moves pitch toward level by the given fraction. Euler x lies in 0..360, so values below 180
	/// shrink toward 0 and values above grow toward 360: with 0.1, 30 becomes 27 and 330 becomes
	/// 333. Exactly 180 is left unchanged.
	/// </summary>
	void DecayPitch(ref Vector3 inEuler, float inDecayAmount)
	{
		if(inEuler.x < 180)
		{
			inEuler.x = Mathf.Max(inEuler.x - (inEuler.x * inDecayAmount), 0);
		}
		else if(inEuler.x > 180)
		{
			inEuler.x = Mathf.Min(inEuler.x + ((360-inEuler.x) * inDecayAmount), 360);
		}
	}
	
	void TouchUp()
	{
		// A touch counts as a tap only if it ended within TOUCH_DIST_FOR_RAY of its start, in the
		// touch transform's local space.
		if(MoveStyle == eMoveStyle.Swipe && SwipeTouch.GetTouchTransform())
		{
		    Vector3 theTouchOffset = SwipeTouch.GetTouchTransform().localPosition;
		    float fDist = (theTouchOffset - mTouchOffsets[0]).magnitude;
		    
		    if(fDist <= TOUCH_DIST_FOR_RAY)
		    {
		    	// The tap's viewport position is cast from the main camera into the scene, limited
		    	// to the RayPopup layer and DISTANCE_TO_INTERACT.
		    	var theRay = UnityEngine.Camera.main.ViewportPointToRay(GuiCamera.WorldToViewportPoint(SwipeTouch.GetTouchTransform().position));
		    	RaycastHit theHit;
		    	
		    	int theLayer = 1 << LayerMask.NameToLayer("RayPopup");
		    	
		        if(Physics.Raycast(theRay, out theHit, DISTANCE_TO_INTERACT, theLayer))
		        {
		        	var theRayPop = theHit.collider.gameObject.GetComponent<RayPopup>();
		        	if(theRayPop != null)
		        	{
		        		// The hit distance from the main camera is passed on; CreatePopup uses it
		        		// only for link popups.
		        		CreatePopup(theRayPop, (theHit.point - Camera.main.transform.position).magnitude);
		        	}
		        }
		    }
	    }
	    
	    // Runs on every touch end, in any mode, so the stick starts fading and its particles stop.
	    mAnalogPressed = false;
	    if(AnalogParticleEmitter) AnalogParticleEmitter.emit = false;
	}
	
	void CreatePopup(RayPopup inPopup, float inDist)
	{
		// Text starting with http offers the yes/no prompt only when hit within MAX_NOB_OFFSET;
		// farther hits do nothing. Other text fills the popup panel, which grows from flat over
		// half a second while the text fades in.
		if (inPopup.PopupText.StartsWith("http"))
		{
			if (inDist <= MAX_NOB_OFFSET)
			{
				FormPromptYesNo.Show("CONGRATULATIONS!  Click here to see what you found.", "Yes","No", GuiWebPrompt);
			}
		}
		else
		{
			PopupText.text = Wordwrap.Wrap(inPopup.PopupText, inPopup.WordWrapLen);
			PopupRoot.SetActiveRecursively(true);
			iTween.ScaleFrom(PopupRoot, new Vector3(1, 0, 1), 0);
			iTween.ScaleTo(PopupRoot, iTween.Hash("scale", new Vector3(1, 1, 1), "time", 0.5f));
			
			
			iTween.FadeFrom(PopupText.gameObject, 0, 0);
			iTween.FadeTo(PopupText.gameObject, 1, 0.5f);
		}
		
	}
	
	void GuiWebPrompt(string inResponse)
	{
		// Only the exact answer Yes opens the page.
		if(inResponse == "Yes")
		{
			GuiGotoURL();
		}		
	}
	
	void GuiHidePopup()
	{
		// Flattens the popup over 0.75 s and deactivates PopupRoot through DeactivateGO when done;
		// the text fades out sooner.
		iTween.ScaleTo(PopupRoot, iTween.Hash("scale", new Vector3(1, 0, 1), "time", 0.75f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", PopupRoot));
		iTween.FadeTo(PopupText.gameObject, 0, 0.25f);
	}
	
	void GuiHome()
	{
		// Unload the bundle!
	    if(mBundle)
	    {
	        Debug.Log("Unloading bundle...");
	        // Unload(true) also unloads objects loaded from the bundle; the field is cleared
	        // afterwards.
	        mBundle.Unload(true);
	    	Destroy(mBundle);
			mBundle = null;
	    }
	    
			DelayedLevelLoader.OverrideLevelToLoad = "MainMenu";
			Application.LoadLevel("LoadingIcon");	
	}
	
	void GuiIntroHide()
	{
		// Same collapse-then-deactivate sequence as GuiHidePopup, applied to the intro panel.
		iTween.ScaleTo(IntroPivot, iTween.Hash("scale", new Vector3(1, 0, 1), "time", 0.75f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", IntroPivot));
		iTween.FadeTo(IntroText.gameObject, 0, 0.25f);
	}
	
	void GuiGotoURL()
	{
		// Tracks the event before opening WEBVIEW_URL outside the app.
		AppControllerFlurryBinding.Flurry_trackEvent("Jungle Room Easter Egg");
		Application.OpenURL(WEBVIEW_URL);
	}
	
	/// <summary>
	/// Target of iTween oncomplete callbacks; the panel arrives through oncompleteparams.
	/// </summary>
	void DeactivateGO(GameObject inGO)
	{
		inGO.SetActiveRecursively(false);
	}
}
