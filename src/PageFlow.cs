using UnityEngine;

public class PageFlow : MonoBehaviour
{
	private const float CLICK_DIST = 0.3f;
	private const float COMIC_SWIPE_DIST = 4.0f;
	
	public CoverFlow CoverFlow;
	public FormQuickMenu FormQuickMenu;
	public FormCoverPopup FormCoverPopup;
	public Touch Touch;
	public bool bAllowScroll;
	
	private Vector3 mTouchPressPos;
	private bool mClickFlag;
	private float mMomentumLast;
	private int nZoomState;
	private Vector3 vPageScrollPosLast;
	private Vector3 vPageScrollScaleLast;
	private ComicMask mComicMask;
	
	// Update is called once per frame
	void Update()
	{
		mMomentumLast = Touch.GetMomentumScalar();
		if (Gui.bInputFrozen == false)
		{
			if (nZoomState != -1 && Touch.GetTouchTransform())
			{
				//Click via keyboard
				if (mClickFlag && Input.GetKeyDown(KeyCode.Space) && CoverFlow.GetCurrentPageGO() != null)
				{
					SetZoomMode(1,true);
				}
				//Scale page up
				if (nZoomState == 1 && Input.GetKey(KeyCode.UpArrow))
				{
					Touch.GetTouchTransform().localScale += new Vector3(1.0f,1.0f,0.0f)*Time.deltaTime;
				}
				//Scale page down
				if (nZoomState == 1 && Input.GetKey(KeyCode.DownArrow))
				{
					Touch.GetTouchTransform().localScale -= new Vector3(1.0f, 1.0f, 0.0f) * Time.deltaTime;
				}
				
				//Check if zoomed
				if (nZoomState == 1)
				{
					//Check translation/scale variance by the touch point
					Vector3 vPositionDelta = Touch.GetTouchTransform().position - vPageScrollPosLast;
					Vector3 vScaleDelta = Touch.GetTouchTransform().localScale - vPageScrollScaleLast;
					vScaleDelta.z = 0.0f;
					
					//Move and scale the page
					if (vPositionDelta != Vector3.zero || vScaleDelta != Vector3.zero)
					{
						CoverFlow.MoveAndScalePage(vPositionDelta,vScaleDelta);
					}
					
					//Check snapping
					int nSnapDir = CoverFlow.CheckForSnapBounds();
					if (nSnapDir != 0)
					{
						nZoomState = -1;
						
						//Update prev positions and snap the page
						vPageScrollPosLast = Touch.GetTouchTransform().position;
						vPageScrollScaleLast = Touch.GetTouchTransform().localScale;
						CoverFlow.SnapToAdjacentPage(nSnapDir);
						return;
					}
				}
				else if (nZoomState == 0)
				{
					//If clicked and NOT in fit scale, reset
					if (mClickFlag && Touch.GetTouchTransform().localScale != Vector3.one)
					{
						SetZoomMode(1,false);
					}
					else if (bAllowScroll)
					{
						float fDelta = Touch.GetTouchTransform().position.x - vPageScrollPosLast.x;
						if (fDelta != 0.0f)
						{
							CoverFlow.MoveAndWrapPages(fDelta);
						}
					}
				}
				
				//Update prev positions/scales
				vPageScrollPosLast = Touch.GetTouchTransform().position;
				vPageScrollScaleLast = Touch.GetTouchTransform().localScale;
			}
			else if (nZoomState == -1 && Touch.GetTouchTransform() == null)
			{
				nZoomState = 0;
			}
		}
	}
	
	void GuiTouchUp()
	{
		//Show or hide quick menu
		if (Touch.GetTouchTransform() && mClickFlag == true && !Gui.bInputFrozen)
		{
			//Ignore click if on top and bottom of screen
			Vector3 vPos = Touch.RayCamera.WorldToViewportPoint(Touch.GetTouchTransform().position);
			if (vPos.y >= 0.2f && vPos.y < 0.8f && CoverFlow.GuiPlayPage(Touch.GetTouchTransform().position))
			{
				//Nuke touch report and return
				Touch.DestroyTouchTransform();
			}
			else
			{
				CoverFlow.coverPopupObject.GuiToggle();
			}
			
			mClickFlag = false;
		}
		
		//Snap to page if not zoomed (must be after PlayPage is checked)
		if (bAllowScroll && Touch.GetTouchTransform() && nZoomState == 0)
		{
			CoverFlow.SnapToNearestPage(true,0);
		}
	}
	
	void GuiTouchCreate()
	{	
		//Store touch transform world position of touch
		mTouchPressPos = Touch.GetTouchTransform().position;
		vPageScrollPosLast = mTouchPressPos;
		vPageScrollScaleLast = Vector3.one;
		
		//Reset click flag
		mClickFlag = true;
		if (mMomentumLast != 0.0f) { mClickFlag = false; }
		
		//Destroy quick menu
		if (FormQuickMenu.GetMenuVisible() == true) 
		{ 
			FormQuickMenu.SetMenuVisible(false);
			mClickFlag = false;
		}
		
		//Reset time
		FormCoverPopup.ResetTime();
	}
	
	void GuiTouchDestroy()
	{
	}
	
	void GuiTouchDrag()
	{
		//Cancel click if dragged too far
		if (mClickFlag == true && Touch.GetTouchTransform())
		{
			float fDiff = (Touch.GetTouchTransform().position - mTouchPressPos).sqrMagnitude;
			float fSwipeDist = (mComicMask?COMIC_SWIPE_DIST*COMIC_SWIPE_DIST:CLICK_DIST*CLICK_DIST);
			if (fDiff > fSwipeDist)
			{
				mClickFlag = false;
				if (FormPromptYesNo.GetVisible())
				{
					FormPromptYesNo.SetVisible(false);
				}
			}
		}
		
		//Hide play if visible
		if (CoverFlow.PlayPic.active == true) { CoverFlow.PlayPic.active = false; }
		if (CoverFlow.PageText) { CoverFlow.SetupPageText(null); }

	}
	
	void GuiDoubleClick()
	{
		if (Gui.bInputFrozen)
			return;
		
		//Toggle zoom
		if (nZoomState == 1)
		{
			SetZoomMode(0,true);
		}
		else if (nZoomState == 0 && CoverFlow.GetCurrentPageGO() != null)
		{
			SetZoomMode(1,true);
		}
	}
	
	public int GetZoomState()
	{
		return nZoomState;
	}
	
	private void SetZoomMode(int inMode, bool inZoom)
	{
		//Check for page
		if (CoverFlow.GetCurrentPageGO() == null) { return; }
		
		if (nZoomState == 0 && inMode == 1)
		{
			CoverFlow.SnapToNearestPage(false,0);
			
			//Pivot and parent to page for zooming
			if (mComicMask)
			{
				CoverFlow.RebuildScalePivot();
				mComicMask.transform.parent = CoverFlow.GetScalePivot();
			}
			
			//Snap pivot and zoom out by default
			if(inZoom)
				CoverFlow.SnapPivot(1);
		}
		else if (nZoomState == 1 && inMode == 0)
		{
			CoverFlow.SnapPivot(-1);
		}
		
		//Apply new state
		nZoomState = inMode;
	}
	
	// Destroys the comic mask before a page is loaded.
	public void PreloadPage()
	{
		if (mComicMask)
		{
			GameObject.Destroy(mComicMask.gameObject);
			mComicMask = null;
		}
	}
	
	public void ResetZoomState()
	{
		nZoomState = 0;
	}
	
	public void CompleteSnapBack()
	{
		if (nZoomState == 0 && mComicMask)
		{
			mComicMask.transform.parent = null;
		}
	}
	
	private void ScrollToAdjacentPage(int inDir)
	{
		if (mComicMask)
		{
			//Unparent from page
			mComicMask.transform.parent = null;
		}
		
		CoverFlow.ScrollToAdjacentPage(inDir);

		//Update rubbing
		UpdateComicMasking(null);
	}
	
	private void UpdateComicMasking(ComicPt inComicPt)
	{
		//Rebuild comic mask if necessary
		if (mComicMask == null)
		{
			//Instantiate mask object and cache ComicMask component
			GameObject mcMask = (GameObject)Instantiate(Resources.Load("Prefabs/ComicMask"), 
					transform.position - Vector3.forward, Quaternion.identity);
					
			mComicMask = mcMask.GetComponent<ComicMask>();
		}
		
		//Set new enabled rect
		mComicMask.MaskTo(inComicPt,Touch);
	}
	
	public void Cleanup()
	{
		//Comic mask too
		if (mComicMask)
		{
			GameObject.Destroy(mComicMask.gameObject);
			mComicMask = null;
		}
	}
}
