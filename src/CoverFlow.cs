/*
 * Runs a browser with two linked horizontal rows: a strip of cover thumbnails dragged through
 * `touch`, and a row of low-res page placeholders under PageFlow that the covers follow.
 * PagesLoaded adds one cover, one placeholder, one page slot, one bundle slot and one state entry
 * for each page of the chosen chapter, so the five lists stay index-aligned. Snapping the page row
 * ends in LoadPageAsset, which downloads the centred page's asset bundle, puts the page over its
 * placeholder inside PageRoot/ScalePivot wrappers for zooming, and frees other pages.
 * Gui.bInputFrozen is shared: snap tweens set it, and their completion callbacks or the loader
 * clear it. iTween calls methods back by name string, so renaming those methods breaks the tweens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoverFlow : MonoBehaviour
{
	private const float COVER_WIDTH = 1f;

	private const float COVER_SPACING = 1f;

	private const int CENTER_INDEX = 4;

	private const float SWIPE_SPEED = 0.2f;

	private const float SNAP_SPEED = 1f;

	/// <summary>
	/// Multiplier on the per-frame correction in UpdatePageFlow that pulls the centred cover toward
	/// its page's matching position.
	/// </summary>
	private const float SYNC_SNAP_SPEED = 5f;

	private const float SYNC_DIFF_CLAMP = 5f;

	/// <summary>
	/// On touch release, the horizontal velocity is scaled by this and added to each cover's x to
	/// predict where the strip would come to rest; the cover whose prediction is nearest zero wins.
	/// </summary>
	private const float MOMENTUM_SNAP_SCALAR = 2f;

	/// <summary>
	/// Spacing along x between low-res page placeholders; it also sets the page wrap bounds.
	/// </summary>
	private const float PAGE_DIST = 16f;

	/// <summary>
	/// Value that delayedLoaderTimeElapsed is reset to whenever delayedLoaderPageNum is set or
	/// cleared.
	/// </summary>
	private const float DELAYED_LOADER_TIME = 3f;

	public Touch touch;

	public PageFlow PageFlow;

	public Renderer currentChapterCover;

	public BoxCollider boxCollider;

	public FormCoverPopup coverPopupObject;

	public FormQuickMenu FormQuickMenu;

	public GameObject LoadingPic;

	public GameObject PlayPic;

	public TextMesh LoadingProgressText;

	public GameObject TickerBg;

	public TextMesh TickerText;

	public GameObject QuoteBg;

	public TextMesh QuoteText;

	public TextMesh QuoteAuthor;

	public GameObject ArtworkBg;

	public TextMesh ArtworkText;

	public GameObject[] TitlePics;

	public GameObject ToggleBlackWhite;

	public PageText PageText;

	/// <summary>
	/// A release within this world distance of the touch start counts as a tap; OnTouchUp compares
	/// squared distances.
	/// </summary>
	public float touchDeadzone = 0.3f;

	/// <summary>
	/// The "Selected" highlight currently shown, kept so it can be shrunk away when a different
	/// cover starts loading.
	/// </summary>
	private GameObject mLastSelectedGO;

	/// <summary>
	/// Latest bundle download; Update shows its progress while it is not done.
	/// </summary>
	private CachedWWW mAssetWWW;

	private Vector3 touchBeginPoint;

	/// <summary>
	/// Set while the page row is being dragged and cleared as soon as the cover strip is touched;
	/// while set, the covers ease toward the centred page.
	/// </summary>
	private bool bSyncCoverFlow;

	/// <summary>
	/// Ramps from 0 to 1 over one second of syncing, so the pull on the covers starts gently.
	/// </summary>
	private float fSyncCoverScalar;

	private ComicBlackWhite mComicBlackWhite;

	/// <summary>
	/// Wrapper transform the loaded page is parented under; moving and scaling it pans and zooms
	/// the page.
	/// </summary>
	private Transform PageScalePivot;

	private bool bSnapMomentum;

	/// <summary>
	/// Count of covers added so far, which is also the slot index used to place the next cover and
	/// placeholder; ChangeChapter resets it to 0.
	/// </summary>
	private int maxCovers;

	private bool bInternetWarningShown;

	private string sLevelToLoad;

	private List<GameObject> mCoverGOs = new List<GameObject>();

	private List<GameObject> mLowResGOs = new List<GameObject>();

	private List<GameObject> mPageGOs = new List<GameObject>();

	private List<AssetBundle> mPageBundles = new List<AssetBundle>();

	/// <summary>
	/// 1 while a bundle download for that index is in flight, 0 otherwise; CleanupOtherPages does
	/// not destroy entries in state 1.
	/// </summary>
	private List<int> mPageStates = new List<int>();

	private List<PageData> mPages = new List<PageData>();

	private float fCoverScrollPosXLast;

	/// <summary>
	/// Half the cover strip length; a cover pushed past plus or minus this value jumps by the full
	/// length.
	/// </summary>
	private float fCoverWrapBounds;

	private float fPageWrapBounds;

	private int delayedLoaderPageNum = -1;

	private float delayedLoaderTimeElapsed = DELAYED_LOADER_TIME;

	/// <summary>
	/// Index of the placeholder closest to x = 0, recomputed each frame while input is not frozen;
	/// -1 until the first computation.
	/// </summary>
	private int nCenterPageIndex = -1;

	/// <summary>
	/// Index most recently passed to LoadPageAsset as a new load; a repeat call with the same index
	/// takes the short path at the end of that method.
	/// </summary>
	private int nLoadingIndex = -1;

	private int currentChapter = -1;

	/// <summary>
	/// Target index of the current page snap; LoadPageAfterRest loads this page.
	/// </summary>
	private int nPageSnapPageIndex = -1;

	/// <summary>
	/// Last value reported by the snap tween, so UpdatePageSnapping can move pages by the
	/// difference only.
	/// </summary>
	private float fPageSnapLast;

	private void Start()
	{
		PlayerPrefs.SetInt("ComicScrollDir", 1);
		// The chapter comes from a preference set elsewhere before this scene loads.
		currentChapter = PlayerPrefs.GetInt("GoingToSection");
		SetChapterOptions();
		AppControllerFlurryBinding.Flurry_trackEvent("Coverflow-OpenCh-" + currentChapter);
		delayedLoaderTimeElapsed = DELAYED_LOADER_TIME;
		bSnapMomentum = false;
		touch.RayCamera.backgroundColor = Color.black;
		// The only start of the cover build: the strip stays empty until PagesLoaded runs with a
		// page list, or PagesLoadedError shows the connection warning.
		new PageLoader(PagesLoaded, PagesLoadedError);
		LoadingPic.active = false;
		PlayPic.active = false;
		// Polls reachability every 3 seconds, starting 3 seconds after start.
		InvokeRepeating("CheckInternet", 3f, 3f);
		// Fades in from black over one second; DestroyFade removes the fade object when it
		// finishes.
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(1f, 0f);
		iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 1f, "oncomplete", "DestroyFade", "oncompletetarget", gameObject));
	}

	private void DestroyFade()
	{
		iTween.CameraFadeDestroy();
	}

	private void Update()
	{
		if (mAssetWWW != null && !mAssetWWW.WWW.isDone)
		{
			// Format "P1" gives a percentage with one decimal, e.g. 0.4567 shows as about 45.7 %.
			LoadingProgressText.text = mAssetWWW.WWW.progress.ToString("P1");
		}
		// Cover dragging: covers move by the touch transform's x change since the last frame;
		// OnTransformCreate seeds fCoverScrollPosXLast so the first frame's delta is zero.
		if (touch.GetTouchTransform())
		{
			float fDelta = touch.GetTouchTransform().position.x - fCoverScrollPosXLast;
			if (fDelta != 0f)
			{
				MoveAndWrapCovers(fDelta);
			}
			fCoverScrollPosXLast = touch.GetTouchTransform().position.x;
		}
		UpdatePageFlow();
	}

	public GameObject GetCurrentPageGO()
	{
		// Returns null before any page is centred; after a load the slot holds the PageRoot
		// wrapper, not the raw page.
		if (nCenterPageIndex < 0 || nCenterPageIndex >= mPageGOs.Count)
		{
			return null;
		}
		return mPageGOs[nCenterPageIndex];
	}

	public Transform GetScalePivot()
	{
		return PageScalePivot;
	}

	/// <summary>
	/// Replaces the pivot with one at the camera's x and y (keeping the old z), so later scaling
	/// zooms about the screen centre. Setting Transform.parent keeps world positions, so the page
	/// does not jump. Children are collected into a list first because reparenting shrinks the
	/// child list being iterated.
	/// </summary>
	public void RebuildScalePivot()
	{
		Vector3 position = PageScalePivot.position;
		Vector3 theCameraPos = Camera.main.transform.position;
		position.x = theCameraPos.x;
		position.y = theCameraPos.y;
		Transform theScalePivot = new GameObject("ScalePivot").transform;
		theScalePivot.position = position;
		theScalePivot.parent = PageScalePivot.parent;
		List<Transform> theChildren = new List<Transform>();
		for (int i = 0; i < PageScalePivot.GetChildCount(); i++)
		{
			theChildren.Add(PageScalePivot.GetChild(i));
		}
		for (int j = 0; j < theChildren.Count; j++)
		{
			theChildren[j].parent = theScalePivot;
		}
		Destroy(PageScalePivot.gameObject);
		PageScalePivot = theScalePivot;
	}

	private void MoveAndWrapCovers(float inDiffX)
	{
		// Wraps once per call into the range -bounds..bounds. Example with 5 covers (bounds 5): a
		// cover at 4.5 moved by +1 reaches 5.5 and wraps to -4.5.
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			Vector3 position = mCoverGOs[i].transform.position;
			position.x += inDiffX;
			if (position.x > fCoverWrapBounds)
			{
				position.x -= fCoverWrapBounds * 2f;
			}
			else if (position.x < -fCoverWrapBounds)
			{
				position.x += fCoverWrapBounds * 2f;
			}
			mCoverGOs[i].transform.position = position;
		}
	}

	/// <summary>
	/// Moves placeholders and loaded pages by the same amount with the same wrap so each page stays
	/// over its placeholder. Example with 3 pages (bounds 24): x 16 moved by +10 gives 26, which
	/// wraps to -22. Empty page slots are skipped.
	/// </summary>
	public void MoveAndWrapPages(float inDiffX)
	{
		for (int i = 0; i < mLowResGOs.Count; i++)
		{
			Vector3 position = mLowResGOs[i].transform.position;
			position.x += inDiffX;
			if (position.x > fPageWrapBounds)
			{
				position.x -= fPageWrapBounds * 2f;
			}
			else if (position.x < -fPageWrapBounds)
			{
				position.x += fPageWrapBounds * 2f;
			}
			mLowResGOs[i].transform.position = position;
		}
		for (int j = 0; j < mPageGOs.Count; j++)
		{
			if (!mPageGOs[j])
			{
				continue;
			}
			Vector3 position = mPageGOs[j].transform.position;
			position.x += inDiffX;
			if (position.x > fPageWrapBounds)
			{
				position.x -= fPageWrapBounds * 2f;
			}
			else if (position.x < -fPageWrapBounds)
			{
				position.x += fPageWrapBounds * 2f;
			}
			mPageGOs[j].transform.position = position;
		}
	}

	public void MoveAndScalePage(Vector3 inDiffPos, Vector3 inDiffScale)
	{
		if (PageScalePivot == null)
		{
			return;
		}
		// Animated pages cannot shrink below their natural size; other pages can shrink to half.
		// Every page is capped at twice its size.
		float fMinScale = 0.5f;
		// Child 0 of the pivot is the page prefab that LoadPageAsset placed there.
		if (PageScalePivot.GetChild(0).GetComponent<AnimTrigger>() != null)
		{
			fMinScale = 1f;
		}
		PageScalePivot.position += inDiffPos;
		PageScalePivot.localScale += inDiffScale;
		// Only x is tested, and the clamp writes x and y alike and resets z to 1.
		if (PageScalePivot.localScale.x < fMinScale)
		{
			PageScalePivot.localScale = new Vector3(fMinScale, fMinScale, 1f);
		}
		else if (PageScalePivot.localScale.x > 2f)
		{
			PageScalePivot.localScale = new Vector3(2f, 2f, 1f);
		}
	}

	public int CheckForSnapBounds()
	{
		// The limit grows with zoom: at scale 1.5 the pivot must be more than 12 units off centre.
		// Horizontal is tested first: it returns -1 when pushed right and 1 when pushed left;
		// vertically it returns 1 when pushed up and -1 when pushed down; 0 means within bounds.
		if (PageScalePivot && Mathf.Abs(PageScalePivot.position.x) > 8f * Mathf.Max(PageScalePivot.localScale.x, 1f))
		{
			if (!(PageScalePivot.position.x < 0f))
			{
				return -1;
			}
			return 1;
		}
		if (PageScalePivot && Mathf.Abs(PageScalePivot.position.y) > 8f * Mathf.Max(PageScalePivot.localScale.y, 1f))
		{
			if (!(PageScalePivot.position.y > 0f))
			{
				return -1;
			}
			return 1;
		}
		return 0;
	}

	public void SnapPivot(int inDir)
	{
		if (PageScalePivot == null)
		{
			return;
		}
		// Direction -1 tweens position back to zero and scale to 1; any other value leaves
		// position alone and tweens scale to 1.25. Input stays frozen until CompleteSnapPageBack,
		// which is hooked only to the scale tween; both tweens last 0.5 s.
		if (inDir == -1)
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", PageScalePivot.localPosition, "to", Vector3.zero, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackPos"));
			iTween.ValueTo(gameObject, iTween.Hash("from", PageScalePivot.localScale, "to", Vector3.one, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackScale", "oncomplete", "CompleteSnapPageBack", "oncompletetarget", gameObject));
			Gui.bInputFrozen = true;
		}
		else
		{
			iTween.ValueTo(gameObject, iTween.Hash("from", PageScalePivot.localScale, "to", new Vector3(1.25f, 1.25f, 1.25f), "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackScale", "oncomplete", "CompleteSnapPageBack", "oncompletetarget", gameObject));
			Gui.bInputFrozen = true;
		}
	}

	private void UpdateSnapPageBackPos(Vector3 inValue)
	{
		PageScalePivot.localPosition = inValue;
	}

	private void UpdateSnapPageBackScale(Vector3 inValue)
	{
		PageScalePivot.localScale = inValue;
	}

	private void CompleteSnapPageBack()
	{
		Gui.bInputFrozen = false;
		PageFlow.CompleteSnapBack();
	}

	/// <summary>
	/// Completion callback of the page-snap tweens; it re-enables PageFlow touch, which the snap
	/// turned off, and loads the page the snap targeted.
	/// </summary>
	public void LoadPageAfterRest()
	{
		Gui.bInputFrozen = false;
		PageFlow.Touch.enabled = true;
		StartCoroutine(LoadPageAsset(nPageSnapPageIndex));
	}

	private void UpdatePageFlow()
	{
		// Skipped while frozen so the centre index does not shift during a snap or load.
		if (!Gui.bInputFrozen)
		{
			int nNearestIndex = -1;
			float fNearestDist = float.PositiveInfinity;
			for (int i = 0; i < mLowResGOs.Count; i++)
			{
				float fDist = Mathf.Abs(mLowResGOs[i].transform.position.x);
				if (fDist < fNearestDist)
				{
					nNearestIndex = i;
					fNearestDist = fDist;
				}
			}
			if (nNearestIndex != nCenterPageIndex)
			{
				nCenterPageIndex = nNearestIndex;
			}
		}
		if (PageFlow.Touch.GetTouchTransform())
		{
			bSyncCoverFlow = true;
		}
		if (touch.GetTouchTransform())
		{
			bSyncCoverFlow = false;
			fSyncCoverScalar = 0f;
		}
		// A cover's resting x is one eighth of its page's x (cover spacing 2 against page spacing
		// 16). Example: page at 8 means the cover should sit at 1; with the cover at 3, the move
		// is (-3 + 1) × 0.016 × 1 × 5 = -0.16 for a 16 ms frame at full scalar.
		if (bSyncCoverFlow && nCenterPageIndex >= 0 && nCenterPageIndex < mCoverGOs.Count)
		{
			fSyncCoverScalar = Mathf.Min(fSyncCoverScalar + Time.deltaTime, 1f);
			MoveAndWrapCovers((-mCoverGOs[nCenterPageIndex].transform.position.x + mLowResGOs[nCenterPageIndex].transform.position.x * 0.125f) * Time.deltaTime * fSyncCoverScalar * SYNC_SNAP_SPEED);
		}
		// Header ticker slides left at 2 units per second until past -6.5, then eases toward -7.5;
		// SetupPageText resets it to 8 so it enters from the right.
		if (TickerText)
		{
			Vector3 localPosition = TickerText.transform.localPosition;
			if (localPosition.x > -6.5f)
			{
				localPosition.x -= Time.deltaTime * 2f;
			}
			else
			{
				localPosition.x += (-7.5f - localPosition.x) * Time.deltaTime * 2f;
			}
			TickerText.transform.localPosition = localPosition;
		}
	}

	private void OnTransformCreate()
	{
		// Start of a cover-strip touch: record it for the tap test and for frame-to-frame deltas,
		// and stop any momentum snapping.
		touchBeginPoint = touch.GetTouchTransform().position;
		fCoverScrollPosXLast = touchBeginPoint.x;
		bSnapMomentum = false;
		if (FormQuickMenu.GetMenuVisible())
		{
			FormQuickMenu.SetMenuVisible(false);
		}
	}

	private void OnTouchUp()
	{
		coverPopupObject.ResetTime();
		if (touch.GetTouchTransform() == null)
		{
			return;
		}
		Vector3 theTouchPos = touch.GetTouchTransform().position;
		float fVelocityX = touch.ComputeLinVelocity().x;
		float fNearestDist = float.PositiveInfinity;
		// Picks the cover predicted to land nearest the centre. Example: velocity -1.5 gives an
		// offset of -3, so a cover at x 3 scores 0 and is chosen.
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			float fDist = Mathf.Abs(mCoverGOs[i].transform.position.x + fVelocityX * MOMENTUM_SNAP_SCALAR);
			if (fDist < fNearestDist)
			{
				fNearestDist = fDist;
				delayedLoaderPageNum = i;
				delayedLoaderTimeElapsed = DELAYED_LOADER_TIME;
			}
		}
		// A frozen release, or one that moved beyond the deadzone, is treated as a swipe, not a
		// tap.
		if (Gui.bInputFrozen || !((theTouchPos - touchBeginPoint).sqrMagnitude < touchDeadzone * touchDeadzone))
		{
			return;
		}
		int nTappedIndex = -1;
		for (int j = 0; j < mCoverGOs.Count; j++)
		{
			// Only x is tested against each cover's renderer bounds; the first cover that spans
			// the touch x is taken.
			if (theTouchPos.x >= mCoverGOs[j].renderer.bounds.min.x && theTouchPos.x <= mCoverGOs[j].renderer.bounds.max.x)
			{
				nTappedIndex = j;
				break;
			}
		}
		// A comic page navigates within itself by the index offset; other pages scroll the page
		// row to the tapped index. The pending delayed load is then cleared.
		if (nTappedIndex >= 0 && nTappedIndex != nCenterPageIndex)
		{
			GameObject pageRoot = GetPageRoot(mPageGOs[nCenterPageIndex]);
			ComicNav comicNav = (pageRoot ? pageRoot.GetComponent<ComicNav>() : null);
			if (comicNav)
			{
				PlayerPrefs.SetInt("ComicScrollDir", 1);
				comicNav.ChangePage(nTappedIndex - nCenterPageIndex);
			}
			else
			{
				ScrollToPageAndLoad(nTappedIndex);
			}
			Sound.PlayOneShot(eSound.Select);
			delayedLoaderPageNum = -1;
			delayedLoaderTimeElapsed = DELAYED_LOADER_TIME;
		}
	}

	private void OnTouchDrag()
	{
		coverPopupObject.ResetTime();
	}

	/// <summary>
	/// Hides the play icon, page text and any yes/no prompt, then scrolls the whole row so the
	/// target placeholder reaches x = 0 over one second. Touch and input stay off until
	/// LoadPageAfterRest runs.
	/// </summary>
	private void ScrollToPageAndLoad(int inPageIndex)
	{
		if (PlayPic.active)
		{
			PlayPic.active = false;
		}
		SetupPageText(null);
		if (FormPromptYesNo.GetVisible())
		{
			FormPromptYesNo.SetVisible(false);
		}
		fPageSnapLast = 0f;
		nPageSnapPageIndex = inPageIndex;
		float fScrollDist = -mLowResGOs[inPageIndex].transform.position.x;
		PageFlow.Touch.DestroyTouchTransform();
		PageFlow.Touch.enabled = false;
		PageFlow.ResetZoomState();
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", fScrollDist, "time", 1f, "easetype", "easeInOutSine", "onupdate", "UpdatePageSnapping", "oncomplete", "LoadPageAfterRest", "oncompletetarget", gameObject));
		Gui.bInputFrozen = true;
	}

	public void ScrollToAdjacentPage(int inDir)
	{
		// Wraps around the row: with 5 pages, centre 4 and direction +1, index 5 becomes 0.
		int nPageIndex = nCenterPageIndex + inDir;
		if (nPageIndex >= mLowResGOs.Count)
		{
			nPageIndex -= mLowResGOs.Count;
		}
		else if (nPageIndex < 0)
		{
			nPageIndex += mLowResGOs.Count;
		}
		ScrollToPageAndLoad(nPageIndex);
	}

	/// <summary>
	/// Applies only the change since the last tween step, so wrapping pages mid-tween does not
	/// disturb the motion. Example: values 0, -5, -12, -16 move by -5, -7, then -4.
	/// </summary>
	private void UpdatePageSnapping(float inValue)
	{
		MoveAndWrapPages(inValue - fPageSnapLast);
		fPageSnapLast = inValue;
	}

	public void SnapToAdjacentPage(int inDir)
	{
		GameObject pageRoot = GetPageRoot(GetCurrentPageGO());
		ComicNav comicNav = (pageRoot ? pageRoot.GetComponent<ComicNav>() : null);
		// Comic pages handle prev/next through their navigator; other pages snap the row and reset
		// the pivot to its rest position.
		if (comicNav)
		{
			if (inDir == -1)
			{
				comicNav.NavPrev();
			}
			else if (inDir == 1)
			{
				comicNav.NavNext();
			}
		}
		else
		{
			SnapToNearestPage(true, inDir);
			SnapPivot(-1);
		}
	}

	public void SnapToNearestPage(bool inLoadPageOnComplete, int inSnapOffset)
	{
		int nPageIndex = nCenterPageIndex + inSnapOffset;
		// When releasing on the page already loaded, a fling moves one page against the drag
		// velocity: velocity -0.7 clamps to 0.7 and rounds to +1, while -0.4 rounds to 0.
		if (inSnapOffset == 0 && nCenterPageIndex == nLoadingIndex)
		{
			nPageIndex += Mathf.RoundToInt(Mathf.Clamp(-PageFlow.Touch.ComputeLinVelocity().x, -1f, 1f));
		}
		if (nPageIndex >= mLowResGOs.Count)
		{
			nPageIndex -= mLowResGOs.Count;
		}
		else if (nPageIndex < 0)
		{
			nPageIndex += mLowResGOs.Count;
		}
		fPageSnapLast = 0f;
		nPageSnapPageIndex = nPageIndex;
		float fScrollDist = -mLowResGOs[nPageSnapPageIndex].transform.position.x;
		// If the target is already within 0.01 of centre, no tween runs, so LoadPageAfterRest is
		// not called and input is not frozen.
		if (!(Math.Abs(fScrollDist) <= 0.01f))
		{
			if (inLoadPageOnComplete)
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", fScrollDist, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdatePageSnapping", "oncomplete", "LoadPageAfterRest", "oncompletetarget", gameObject));
				PageFlow.Touch.enabled = false;
				Gui.bInputFrozen = true;
				PageFlow.Touch.DestroyTouchTransform();
			}
			else
			{
				iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", fScrollDist, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdatePageSnapping"));
			}
		}
	}

	private void AddCover(bool inFullVersion, string inThumbURL, string inLowResURL, string inBundleURL, string inName, int inVersion)
	{
		// maxCovers is post-incremented here, so (maxCovers - 1) below gives the same index for
		// the placeholder. Covers sit 2 units apart; placeholders sit PAGE_DIST apart.
		GameObject theCover = (GameObject)Instantiate(Resources.Load("Prefabs/CoverItem"), new Vector3(maxCovers++ * 2f + transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
		theCover.transform.parent = transform;
		theCover.name = inName;
		CoverItem theCoverItem = theCover.GetComponent<CoverItem>();
		theCoverItem.thumbURI = inThumbURL;
		// A locked page gets an empty bundle URI, so LoadPageAsset skips the download and
		// GuiPlayPage offers the unlock prompt instead.
		theCoverItem.bundleURI = (inFullVersion ? inBundleURL : string.Empty);
		theCoverItem.nVersion = inVersion;
		// Chapters below 5 use the item placeholder, later chapters use the comic placeholder, and
		// locked pages use the locked placeholder.
		GameObject theLowRes = (inFullVersion ? (GameObject)Instantiate(Resources.Load((currentChapter < 5) ? "Prefabs/LowResItem" : "Prefabs/LowResComic"), PageFlow.transform.position + new Vector3((maxCovers - 1f) * PAGE_DIST, 0f, 0f), Quaternion.identity) : (GameObject)Instantiate(Resources.Load("Prefabs/LowResLocked"), PageFlow.transform.position + new Vector3((maxCovers - 1f) * PAGE_DIST, 0f, 0f), Quaternion.identity));
		theLowRes.transform.parent = PageFlow.transform;
		theLowRes.name = inName;
		CoverItem theLowResItem = theLowRes.GetComponent<CoverItem>();
		theLowResItem.thumbURI = ((!inFullVersion) ? string.Empty : inLowResURL);
		theLowResItem.nVersion = inVersion;
		// Appends to all five lists together; every index-based method depends on them staying
		// aligned.
		mCoverGOs.Add(theCover);
		mLowResGOs.Add(theLowRes);
		mPageGOs.Add(null);
		mPageBundles.Add(null);
		mPageStates.Add(0);
	}

	private IEnumerator LoadPageAsset(int inIndex)
	{
		// An index past the end ends the coroutine at once.
		if (inIndex >= mCoverGOs.Count)
		{
			yield break;
		}
		// First call for this index: show the highlight, free the other pages, download if needed,
		// then wrap the page. A repeat call for the same index skips to the play icon and text
		// refresh at the end.
		if (nLoadingIndex != inIndex)
		{
			nLoadingIndex = inIndex;
			Transform theSelectedPic = mCoverGOs[inIndex].transform.FindChild("Selected");
			if (theSelectedPic)
			{
				if (mLastSelectedGO && mLastSelectedGO != theSelectedPic.gameObject)
				{
					iTween.ScaleTo(mLastSelectedGO.gameObject, new Vector3(1f, 0f, 1f), 0.5f);
				}
				theSelectedPic.gameObject.SetActiveRecursively(true);
				theSelectedPic.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(theSelectedPic.gameObject, Vector3.one, 0.5f);
				mLastSelectedGO = theSelectedPic.gameObject;
			}
			// Runs before the download so that only the previous pages' memory is released while
			// the new bundle loads.
			CleanupOtherPages(nLoadingIndex);
			// A slot that is already filled or already downloading is not fetched again.
			if (mPageGOs[inIndex] == null && mPageStates[inIndex] == 0)
			{
				LoadingPic.SetActiveRecursively(true);
				mPageStates[inIndex] = 1;
				CoverItem theCoverItem = mCoverGOs[inIndex].GetComponent<CoverItem>();
				if (theCoverItem.bundleURI.Length > 0)
				{
					CachedWWW theCachedWWW = CachedWWW.LoadFromCacheOrDownload(theCoverItem.bundleURI, theCoverItem.nVersion, Application.persistentDataPath);
					mAssetWWW = theCachedWWW;
					// Execution resumes here after the download; nLoadingIndex may have changed
					// meanwhile if another load started.
					yield return theCachedWWW.WWW;
					if (!theCachedWWW.GetIsCached())
					{
						theCachedWWW.WriteToCache(true);
					}
					mPageBundles[inIndex] = theCachedWWW.WWW.assetBundle;
					if (mPageBundles[inIndex])
					{
						PageFlow.PreloadPage();
						// The page is placed over its placeholder and offset 5 units along z.
						Vector3 thePagePos = mLowResGOs[inIndex].transform.position + new Vector3(0f, 0f, 5f);
						mPageGOs[inIndex] = (GameObject)Instantiate(mPageBundles[inIndex].mainAsset, thePagePos, Quaternion.identity);
						mPageGOs[inIndex].transform.parent = PageFlow.transform;
						mPageGOs[inIndex].name = "PrefabRoot";
					}
				}
				// Cleared whether or not the bundle held an asset, so a later call may retry an
				// empty slot.
				mPageStates[inIndex] = 0;
			}
			// Only the most recent load finishes; a superseded one leaves its page for
			// CleanupOtherPages.
			if (nLoadingIndex == inIndex)
			{
				// Wrapping happens only if the page is still centred: the placeholder fades out
				// and the page is nested PageRoot, then ScalePivot, then the page. The slot then
				// holds PageRoot, the shape GetPageRoot expects.
				if (mPageGOs[inIndex] && nCenterPageIndex == inIndex)
				{
					mLowResGOs[inIndex].renderer.material.color = Color.white;
					iTween.FadeTo(mLowResGOs[inIndex], iTween.Hash("alpha", 0f, "time", 0.5f, "easetype", "easeInOutSine"));
					if (mPageGOs[inIndex].GetComponent<AnimTrigger>() != null || mPageGOs[inIndex].GetComponent<VideoURL>() != null)
					{
						// The play icon is not shown while the page row is being dragged or still
						// tweening.
						if (PageFlow.Touch.GetTouchTransform() == null && PageFlow.GetComponent<iTween>() == null)
						{
							PlayPic.active = true;
						}
					}
					mComicBlackWhite = mPageGOs[inIndex].GetComponent<ComicBlackWhite>();
					ToggleBlackWhite.active = mComicBlackWhite != null;
					SetupPageText(mPageGOs[inIndex].GetComponent<PageText>());
					Transform thePageRoot = new GameObject("PageRoot").transform;
					thePageRoot.position = mPageGOs[inIndex].transform.position;
					thePageRoot.parent = PageFlow.transform;
					PageScalePivot = new GameObject("ScalePivot").transform;
					PageScalePivot.position = mPageGOs[inIndex].transform.position;
					PageScalePivot.parent = thePageRoot;
					mPageGOs[inIndex].transform.parent = PageScalePivot;
					mPageGOs[inIndex] = thePageRoot.gameObject;
				}
				LoadingPic.SetActiveRecursively(false);
			}
			// Cleared on every path of the first-call branch, including a failed or skipped
			// download, so a snap that froze input always ends unfrozen.
			Gui.bInputFrozen = false;
			yield break;
		}
		GameObject thePrefabRoot = GetPageRoot(mPageGOs[inIndex]);
		AnimTrigger theAnimTrigger = thePrefabRoot ? thePrefabRoot.GetComponent<AnimTrigger>() : null;
		if (theAnimTrigger != null && !theAnimTrigger.GetIsPlaying())
		{
			PlayPic.active = true;
		}
		VideoURL theVideoTrigger = thePrefabRoot ? thePrefabRoot.GetComponent<VideoURL>() : null;
		if (theVideoTrigger != null)
		{
			PlayPic.active = true;
		}
		if (thePrefabRoot)
		{
			SetupPageText(thePrefabRoot.GetComponent<PageText>());
			ComicNav theComicNav = thePrefabRoot.GetComponent<ComicNav>();
			if (theComicNav)
			{
				theComicNav.WrapReset();
			}
		}
	}

	public void SetupPageText(PageText inPageText)
	{
		// The same PageText again leaves the panels alone, so they do not replay their open
		// animation.
		if (PageText && PageText == inPageText)
		{
			return;
		}
		PageText = inPageText;
		if (inPageText)
		{
			// Each panel opens by scaling y from 0 to 1 and fading its text in, or closes by
			// scaling y to 0 and is then deactivated by DeactivateGO.
			if (inPageText.HeaderText.Length > 0)
			{
				TickerText.text = inPageText.HeaderText;
				TickerBg.SetActiveRecursively(true);
				TickerBg.transform.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(TickerBg.gameObject, Vector3.one, 0.5f);
				if (TickerText)
				{
					Vector3 localPosition = TickerText.transform.localPosition;
					localPosition.x = 8f;
					TickerText.transform.localPosition = localPosition;
				}
			}
			else if (TickerBg.active)
			{
				TickerBg.transform.localScale = Vector3.one;
				iTween.ScaleTo(TickerBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", TickerBg));
			}
			if (inPageText.QuoteText.Length > 0)
			{
				// The quote is wrapped at the page's own WrapLength.
				QuoteText.text = Wordwrap.Wrap(inPageText.QuoteText, inPageText.WrapLength);
				QuoteAuthor.text = inPageText.QuoteAuthor;
				QuoteBg.SetActiveRecursively(true);
				QuoteBg.transform.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(QuoteBg.gameObject, Vector3.one, 0.5f);
				iTween.FadeFrom(QuoteText.gameObject, 0f, 0f);
				iTween.FadeFrom(QuoteAuthor.gameObject, 0f, 0f);
				iTween.FadeTo(QuoteText.gameObject, 1f, 0.5f);
				iTween.FadeTo(QuoteAuthor.gameObject, 1f, 0.5f);
			}
			else if (QuoteBg.active)
			{
				QuoteBg.transform.localScale = Vector3.one;
				iTween.ScaleTo(QuoteBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", QuoteBg));
				iTween.FadeTo(QuoteText.gameObject, 0f, 0.5f);
				iTween.FadeTo(QuoteAuthor.gameObject, 0f, 0.5f);
			}
			if (inPageText.ArtistText.Length > 0)
			{
				ArtworkText.text = inPageText.ArtistText;
				ArtworkBg.SetActiveRecursively(true);
				ArtworkBg.transform.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(ArtworkBg.gameObject, Vector3.one, 0.5f);
				iTween.FadeFrom(ArtworkText.gameObject, 0f, 0f);
				iTween.FadeTo(ArtworkText.gameObject, 1f, 0.5f);
			}
			else if (ArtworkText.gameObject.active && ArtworkBg.active)
			{
				ArtworkBg.transform.localScale = Vector3.one;
				iTween.ScaleTo(ArtworkBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", ArtworkBg));
				iTween.FadeTo(ArtworkText.gameObject, 0f, 0.5f);
			}
			return;
		}
		// A null PageText closes every panel that is open.
		if (TickerBg.active)
		{
			TickerBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(TickerBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", TickerBg));
		}
		if (QuoteBg.active)
		{
			QuoteBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(QuoteBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", QuoteBg));
			iTween.FadeTo(QuoteText.gameObject, 0f, 0.5f);
			iTween.FadeTo(QuoteAuthor.gameObject, 0f, 0.5f);
		}
		if (ArtworkBg.active)
		{
			ArtworkBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(ArtworkBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", gameObject, "oncompleteparams", ArtworkBg));
			iTween.FadeTo(ArtworkText.gameObject, 0f, 0.5f);
		}
	}

	/// <summary>
	/// iTween completion target; oncompleteparams supplies the object to switch off.
	/// </summary>
	private void DeactivateGO(GameObject inGO)
	{
		inGO.SetActiveRecursively(false);
	}

	private void CleanupOtherPages(int inSelIndex)
	{
		for (int i = 0; i < mPageGOs.Count; i++)
		{
			// Skips the selected page, empty slots, and slots still downloading (state 1), which
			// LoadPageAsset still fills later.
			if (i == inSelIndex || mPageGOs[i] == null)
			{
				continue;
			}
			if (mPageStates[i] == 0)
			{
				if (mPageGOs[i])
				{
					Destroy(mPageGOs[i]);
					mPageGOs[i] = null;
				}
				if (mPageBundles[i])
				{
					// Unload(false) frees the bundle but leaves objects already taken from it; the
					// page instance is destroyed separately above.
					mPageBundles[i].Unload(false);
					Destroy(mPageBundles[i]);
					mPageBundles[i] = null;
				}
			}
			// Restores full opacity and stops any running fade, so the placeholder shows again for
			// pages that are no longer loaded.
			if (mLowResGOs[i])
			{
				mLowResGOs[i].renderer.material.color = Color.white;
				iTween theTween = mLowResGOs[i].GetComponent<iTween>();
				if (theTween)
				{
					Destroy(theTween);
				}
			}
		}
		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The target scene is passed through a static field, and the loading scene reads it.
	/// </summary>
	public void CleanupAndLoadLevel(string inLevel)
	{
		Cleanup();
		DelayedLevelLoader.OverrideLevelToLoad = inLevel;
		Application.LoadLevel("LoadingIcon");
	}

	/// <summary>
	/// Unload(true) also destroys objects taken from the bundles, since everything in this browser
	/// is going away. Covers are not destroyed here; the lists are only cleared, and ChangeChapter
	/// destroys the cover objects.
	/// </summary>
	private void Cleanup()
	{
		for (int i = 0; i < mPageGOs.Count; i++)
		{
			if (mPageGOs[i])
			{
				Destroy(mPageGOs[i]);
				mPageGOs[i] = null;
			}
		}
		for (int j = 0; j < mLowResGOs.Count; j++)
		{
			if (mLowResGOs[j])
			{
				Destroy(mLowResGOs[j]);
				mLowResGOs[j] = null;
			}
		}
		for (int k = 0; k < mPageBundles.Count; k++)
		{
			if (mPageBundles[k])
			{
				mPageBundles[k].Unload(true);
				Destroy(mPageBundles[k]);
				mPageBundles[k] = null;
			}
		}
		mCoverGOs.Clear();
		mLowResGOs.Clear();
		mPageGOs.Clear();
		mPageBundles.Clear();
		mPageStates.Clear();
		PageFlow.Cleanup();
	}

	public void PagesLoaded(List<PageData> pages)
	{
		bool flag = false;
		// A nonzero "fullversion" preference unlocks every page; otherwise only pages with a
		// nonzero lite flag are unlocked.
		if (PlayerPrefs.GetInt("fullversion", 0) != 0)
		{
			flag = true;
		}
		mPages = pages;
		currentChapter = PlayerPrefs.GetInt("GoingToSection");
		int nCoverCount = 0;
		for (int i = 0; i < mPages.Count; i++)
		{
			// Chapter 4 gathers pages by a "Vid" name prefix, whatever chapter field they have.
			if (currentChapter == 4)
			{
				if (mPages[i].name.StartsWith("Vid"))
				{
					bool inFullVersion = flag || mPages[i].lite != 0;
					AddCover(inFullVersion, mPages[i].thumbnailUrl, mPages[i].lowresUrl, mPages[i].pageBundleUrl, mPages[i].name, mPages[i].version);
					nCoverCount++;
				}
			}
			else if (mPages[i].chapter == currentChapter)
			{
				bool inFullVersion2 = flag || mPages[i].lite != 0;
				AddCover(inFullVersion2, mPages[i].thumbnailUrl, mPages[i].lowresUrl, mPages[i].pageBundleUrl, mPages[i].name, mPages[i].version);
				nCoverCount++;
			}
		}
		for (int j = 0; j < TitlePics.Length; j++)
		{
			TitlePics[j].active = false;
		}
		// Chapter n shows TitlePics[n - 1]; out-of-range chapters show no title.
		if (currentChapter - 1 >= 0 && currentChapter - 1 < TitlePics.Length)
		{
			TitlePics[currentChapter - 1].active = true;
		}
		if (nCoverCount > 0)
		{
			StartCoroutine(LoadPageAsset(0));
		}
		StartCoroutine(LoadThumbsAssetInOrder());
		PageFlow.transform.position = new Vector3(0f, PageFlow.transform.position.y, PageFlow.transform.position.z);
		coverPopupObject.DoShow();
		// Cover bounds equal the cover count, since spacing is 2. Example with 6 covers at x 0 to
		// 10: bounds 6, and the zero move below wraps 8 to -4 and 10 to -2. Pages use count × 16 /
		// 2, e.g. 48 for 6 pages.
		fCoverWrapBounds = 2f * mCoverGOs.Count * 0.5f;
		fPageWrapBounds = mPageGOs.Count * PAGE_DIST * 0.5f;
		MoveAndWrapCovers(0f);
		MoveAndWrapPages(0f);
	}

	private IEnumerator LoadThumbsAssetInOrder()
	{
		// Downloads run one after another, placeholder then cover for each index, so early pages
		// appear first.
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			CoverItem theScreenThumb = mLowResGOs[i].GetComponent<CoverItem>();
			if (theScreenThumb && !theScreenThumb.thumbURI.Trim().Equals(string.Empty))
			{
				yield return StartCoroutine(theScreenThumb.DownloadThumbnailAsync(theScreenThumb.thumbURI.Trim()));
				// A placeholder is faded in only while its full page is not loaded, because a
				// loaded page has already faded the placeholder out.
				if (mPageGOs[i] == null)
				{
					theScreenThumb.FadeIn();
				}
			}
			CoverItem theCoverThumb = mCoverGOs[i].GetComponent<CoverItem>();
			if (theCoverThumb && !theCoverThumb.thumbURI.Trim().Equals(string.Empty))
			{
				yield return StartCoroutine(theCoverThumb.DownloadThumbnailAsync(theCoverThumb.thumbURI.Trim()));
				theCoverThumb.selectedObject.SetActiveRecursively(false);
				theCoverThumb.FadeIn();
				// Only the centred cover gets its highlight, which grows open from zero height.
				if (i == nCenterPageIndex)
				{
					theCoverThumb.selectedObject.SetActiveRecursively(true);
					theCoverThumb.selectedObject.transform.localScale = new Vector3(1f, 0f, 1f);
					iTween.ScaleTo(theCoverThumb.selectedObject, new Vector3(1f, 1f, 1f), 0.5f);
				}
			}
		}
	}

	public void PagesLoadedError()
	{
		ShowNoInternet();
	}

	/// <summary>
	/// Expects PageRoot, then ScalePivot, then a child named "PrefabRoot", and returns null for any
	/// other shape, including an empty slot.
	/// </summary>
	private GameObject GetPageRoot(GameObject inGO)
	{
		if (inGO && inGO.transform.childCount > 0)
		{
			Transform child = inGO.transform.GetChild(0);
			if (child.childCount > 0)
			{
				Transform thePrefabRoot = child.FindChild("PrefabRoot");
				if (thePrefabRoot)
				{
					return thePrefabRoot.gameObject;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Returns true when the touch was used. Nothing happens while zoomed. A loaded page tries its
	/// animation, then its video, then comic navigation. An unloaded, locked page in the lite
	/// version asks about unlocking, once per visible prompt.
	/// </summary>
	public bool GuiPlayPage(Vector3 theTouchPosition)
	{
		if (PageFlow.GetZoomState() != 0)
		{
			return false;
		}
		GameObject thePrefabRoot = GetPageRoot((nCenterPageIndex >= 0 && nCenterPageIndex < mPageGOs.Count) ? mPageGOs[nCenterPageIndex] : null);
		if (thePrefabRoot)
		{
			AnimTrigger theAnimTrigger = thePrefabRoot.GetComponent<AnimTrigger>();
			if (theAnimTrigger && theAnimTrigger.GuiPlay())
			{
				PlayPic.active = false;
				return true;
			}
			VideoURL theVideoTrigger = thePrefabRoot.GetComponent<VideoURL>();
			if (theVideoTrigger && theVideoTrigger.GuiPlayVideo())
			{
				return true;
			}
			ComicNav theComicNav = thePrefabRoot.GetComponent<ComicNav>();
			if (theComicNav && theComicNav.GuiNav(theTouchPosition))
			{
				return true;
			}
		}
		else if (nCenterPageIndex >= 0 && nCenterPageIndex < mCoverGOs.Count && mCoverGOs[nCenterPageIndex].GetComponent<CoverItem>().bundleURI == string.Empty && PlayerPrefs.GetInt("fullversion", 0) == 0 && !FormPromptYesNo.GetVisible())
		{
			FormPromptYesNo.Show(Wordwrap.Wrap("Would you like to unlock the full version?", 24), "Yes", "No", CallbackUnlockResponse);
			return true;
		}
		return false;
	}

	private void GuiToggleBW()
	{
		mComicBlackWhite.Toggle();
	}

	private void CallbackUnlockResponse(string inResponse)
	{
		// Only the exact string "Yes" acts; it records this scene as the place to return to after
		// the upgrade scene.
		if (inResponse == "Yes")
		{
			FormPurchaseFull.sLevelToLoad = "CoverFlow";
			FadeAndLoadLevel("Upgrade");
		}
	}

	public void ChangeChapter()
	{
		// Stops pending downloads and thumbnail loads first so they do not write into the lists
		// that Cleanup clears.
		StopAllCoroutines();
		currentChapter = PlayerPrefs.GetInt("GoingToSection");
		SetChapterOptions();
		AppControllerFlurryBinding.Flurry_trackEvent("Coverflow-ChangeCh-" + currentChapter);
		Cleanup();
		PlayPic.active = false;
		nCenterPageIndex = -1;
		nLoadingIndex = -1;
		bInternetWarningShown = false;
		maxCovers = 0;
		delayedLoaderPageNum = -1;
		delayedLoaderTimeElapsed = DELAYED_LOADER_TIME;
		// Each child is detached before Destroy because Destroy takes effect only at the end of
		// the frame; without the detach, childCount would never drop and the loop would not end.
		while (transform.childCount > 0)
		{
			GameObject theChild = transform.GetChild(0).gameObject;
			theChild.transform.parent = transform.root;
			Destroy(theChild);
		}
		Vector3 localPosition = touch.transform.localPosition;
		localPosition.x = 0f;
		touch.transform.localPosition = localPosition;
		// Rebuilds from the page list already held, without fetching it again.
		PagesLoaded(mPages);
	}

	private void SetChapterOptions()
	{
		// Non-comic panels let the page row scroll; comic panels lock it. Any other value leaves
		// the setting unchanged.
		switch ((QuariLix.Panels)currentChapter)
		{
		case QuariLix.Panels.ROCKSTAR:
		case QuariLix.Panels.LEGEND:
		case QuariLix.Panels.SEARCHER:
		case QuariLix.Panels.VIDEOS:
			PageFlow.bAllowScroll = true;
			break;
		case QuariLix.Panels.COMIC_LILELVIS:
		case QuariLix.Panels.COMIC_GALTEREN:
		case QuariLix.Panels.COMIC_COMINGBACK:
		case QuariLix.Panels.COMIC_SHOWBIZSPY:
		case QuariLix.Panels.COMIC_THEELVICORPS:
		case QuariLix.Panels.COMIC_THATNEWSTYLE:
		case QuariLix.Panels.COMIC_ELVISTHELOVEGOD:
			PageFlow.bAllowScroll = false;
			break;
		}
		PageFlow.transform.position = new Vector3(PageFlow.transform.position.x, 0f, PageFlow.transform.position.z);
	}

	private void FadeAndLoadLevel(string inlevel)
	{
		// Fades to black over one second, then GotoLevel loads the stored scene through the
		// loading scene.
		sLevelToLoad = inlevel;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1f, "oncomplete", "GotoLevel", "oncompletetarget", gameObject));
	}

	private void GotoLevel()
	{
		DelayedLevelLoader.OverrideLevelToLoad = sLevelToLoad;
		Application.LoadLevel("LoadingIcon");
	}

	public void FreezeTouch(float inDuration)
	{
		// Cancelling the pending unfreeze makes the latest call win: freezing for 2 s and then,
		// one second later, for 0.5 s unfreezes at 1.5 s.
		touch.enabled = false;
		CancelInvoke("UnfreezeTouch");
		Invoke("UnfreezeTouch", inDuration);
	}

	private void UnfreezeTouch()
	{
		touch.enabled = true;
	}

	private void CheckInternet()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			// Warns only once until ChangeChapter resets the flag, and never over an OK prompt
			// that is already showing.
			if (!FormPromptOK.GetVisible() && !bInternetWarningShown)
			{
				ShowNoInternet();
			}
		}
	}

	private void ShowNoInternet()
	{
		// Also used when the page list fails to load; the flag stops the reachability poll from
		// showing the warning again.
		bInternetWarningShown = true;
		FormPromptOK.Show("No internet connection is available! As a result some pages might be incomplete or missing.", "OK", null);
	}
}
