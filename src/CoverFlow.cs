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

	private const float SYNC_SNAP_SPEED = 5f;

	private const float SYNC_DIFF_CLAMP = 5f;

	private const float MOMEMTUM_SNAP_SCALAR = 2f;

	private const float PAGE_DIST = 16f;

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

	public float touchDeadzone = 0.3f;

	private GameObject mLastSelectedGO;

	private CachedWWW mAssetWWW;

	private Vector3 touchBeginPoint;

	private bool bSyncCoverFlow;

	private float fSyncCoverScalar;

	private ComicBlackWhite mComicBlackWhite;

	private Transform PageScalePivot;

	private bool bSnapMomentum;

	private int maxCovers;

	private bool bInternetWarningShown;

	private string sLevelToLoad;

	private List<GameObject> mCoverGOs = new List<GameObject>();

	private List<GameObject> mLowResGOs = new List<GameObject>();

	private List<GameObject> mPageGOs = new List<GameObject>();

	private List<AssetBundle> mPageBundles = new List<AssetBundle>();

	private List<int> mPageStates = new List<int>();

	private List<PageData> mPages = new List<PageData>();

	private float fCoverScrollPosXLast;

	private float fCoverWrapBounds;

	private float fPageWrapBounds;

	private int delayedLoaderPageNum = -1;

	private float delayedLoaderTimeElapsed = 3f;

	private int nCenterPageIndex = -1;

	private int nLoadingIndex = -1;

	private int currentChapter = -1;

	private int nPageSnapPageIndex = -1;

	private float fPageSnapLast;

	private void Start()
	{
		PlayerPrefs.SetInt("ComicScrollDir", 1);
		currentChapter = PlayerPrefs.GetInt("GoingToSection");
		SetChapterOptions();
		AppControllerFlurryBinding.Flurry_trackEvent("Coverflow-OpenCh-" + currentChapter);
		delayedLoaderTimeElapsed = 3f;
		bSnapMomentum = false;
		touch.RayCamera.backgroundColor = Color.black;
		new PageLoader(PagesLoaded, PagesLoadedError);
		LoadingPic.active = false;
		PlayPic.active = false;
		InvokeRepeating("CheckInternet", 3f, 3f);
		iTween.CameraFadeAdd();
		iTween.CameraFadeFrom(1f, 0f);
		iTween.CameraFadeTo(iTween.Hash("amount", 0f, "time", 1f, "oncomplete", "DestroyFade", "oncompletetarget", base.gameObject));
	}

	private void DestroyFade()
	{
		iTween.CameraFadeDestroy();
	}

	private void Update()
	{
		if (mAssetWWW != null && !mAssetWWW.WWW.isDone)
		{
			LoadingProgressText.text = mAssetWWW.WWW.progress.ToString("P1");
		}
		if ((bool)touch.GetTouchTransform())
		{
			float num = touch.GetTouchTransform().position.x - fCoverScrollPosXLast;
			if (num != 0f)
			{
				MoveAndWrapCovers(num);
			}
			fCoverScrollPosXLast = touch.GetTouchTransform().position.x;
		}
		UpdatePageFlow();
	}

	public GameObject GetCurrentPageGO()
	{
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

	public void RebuildScalePivot()
	{
		Vector3 position = PageScalePivot.position;
		Vector3 position2 = Camera.main.transform.position;
		position.x = position2.x;
		position.y = position2.y;
		Transform transform = new GameObject("ScalePivot").transform;
		transform.position = position;
		transform.parent = PageScalePivot.parent;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < PageScalePivot.GetChildCount(); i++)
		{
			list.Add(PageScalePivot.GetChild(i));
		}
		for (int j = 0; j < list.Count; j++)
		{
			list[j].parent = transform;
		}
		UnityEngine.Object.Destroy(PageScalePivot.gameObject);
		PageScalePivot = transform;
	}

	private void MoveAndWrapCovers(float inDiffX)
	{
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			Vector3 position = mCoverGOs[i].transform.position;
			position.x += inDiffX;
			if (position.x > fCoverWrapBounds)
			{
				position.x -= fCoverWrapBounds * 2f;
			}
			else if (position.x < 0f - fCoverWrapBounds)
			{
				position.x += fCoverWrapBounds * 2f;
			}
			mCoverGOs[i].transform.position = position;
		}
	}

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
			else if (position.x < 0f - fPageWrapBounds)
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
			Vector3 position2 = mPageGOs[j].transform.position;
			position2.x += inDiffX;
			if (position2.x > fPageWrapBounds)
			{
				position2.x -= fPageWrapBounds * 2f;
			}
			else if (position2.x < 0f - fPageWrapBounds)
			{
				position2.x += fPageWrapBounds * 2f;
			}
			mPageGOs[j].transform.position = position2;
		}
	}

	public void MoveAndScalePage(Vector3 inDiffPos, Vector3 inDiffScale)
	{
		if (PageScalePivot == null)
		{
			return;
		}
		float num = 0.5f;
		if (PageScalePivot.GetChild(0).GetComponent<AnimTrigger>() != null)
		{
			num = 1f;
		}
		PageScalePivot.position += inDiffPos;
		PageScalePivot.localScale += inDiffScale;
		if (PageScalePivot.localScale.x < num)
		{
			PageScalePivot.localScale = new Vector3(num, num, 1f);
		}
		else if (PageScalePivot.localScale.x > 2f)
		{
			PageScalePivot.localScale = new Vector3(2f, 2f, 1f);
		}
	}

	public int CheckForSnapBounds()
	{
		if ((bool)PageScalePivot && Mathf.Abs(PageScalePivot.position.x) > 8f * Mathf.Max(PageScalePivot.localScale.x, 1f))
		{
			if (!(PageScalePivot.position.x < 0f))
			{
				return -1;
			}
			return 1;
		}
		if ((bool)PageScalePivot && Mathf.Abs(PageScalePivot.position.y) > 8f * Mathf.Max(PageScalePivot.localScale.y, 1f))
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
		if (inDir == -1)
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", PageScalePivot.localPosition, "to", Vector3.zero, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackPos"));
			iTween.ValueTo(base.gameObject, iTween.Hash("from", PageScalePivot.localScale, "to", Vector3.one, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackScale", "oncomplete", "CompleteSnapPageBack", "oncompletetarget", base.gameObject));
			Gui.bInputFrozen = true;
		}
		else
		{
			iTween.ValueTo(base.gameObject, iTween.Hash("from", PageScalePivot.localScale, "to", new Vector3(1.25f, 1.25f, 1.25f), "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdateSnapPageBackScale", "oncomplete", "CompleteSnapPageBack", "oncompletetarget", base.gameObject));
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

	public void LoadPageAfterRest()
	{
		Gui.bInputFrozen = false;
		PageFlow.Touch.enabled = true;
		StartCoroutine(LoadPageAsset(nPageSnapPageIndex));
	}

	private void UpdatePageFlow()
	{
		if (!Gui.bInputFrozen)
		{
			int num = -1;
			float num2 = float.PositiveInfinity;
			for (int i = 0; i < mLowResGOs.Count; i++)
			{
				float num3 = Mathf.Abs(mLowResGOs[i].transform.position.x);
				if (num3 < num2)
				{
					num = i;
					num2 = num3;
				}
			}
			int num4 = num;
			if (num4 != nCenterPageIndex)
			{
				nCenterPageIndex = num4;
			}
		}
		if ((bool)PageFlow.Touch.GetTouchTransform())
		{
			bSyncCoverFlow = true;
		}
		if ((bool)touch.GetTouchTransform())
		{
			bSyncCoverFlow = false;
			fSyncCoverScalar = 0f;
		}
		if (bSyncCoverFlow && nCenterPageIndex >= 0 && nCenterPageIndex < mCoverGOs.Count)
		{
			fSyncCoverScalar = Mathf.Min(fSyncCoverScalar + Time.deltaTime, 1f);
			float num5 = (0f - mCoverGOs[nCenterPageIndex].transform.position.x + mLowResGOs[nCenterPageIndex].transform.position.x * 0.125f) * Time.deltaTime * fSyncCoverScalar * 5f;
			MoveAndWrapCovers(num5);
		}
		if ((bool)TickerText)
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
		Vector3 vector = touch.GetTouchTransform().position;
		float x = vector.x;
		float x2 = touch.ComputeLinVelocity().x;
		float num = float.PositiveInfinity;
		int num2 = -1;
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			float num3 = Mathf.Abs(mCoverGOs[i].transform.position.x + x2 * 2f);
			if (num3 < num)
			{
				num2 = i;
				num = num3;
				delayedLoaderPageNum = num2;
				delayedLoaderTimeElapsed = 3f;
			}
		}
		float sqrMagnitude = (vector - touchBeginPoint).sqrMagnitude;
		if (Gui.bInputFrozen || !(sqrMagnitude < touchDeadzone * touchDeadzone))
		{
			return;
		}
		int num4 = -1;
		for (int j = 0; j < mCoverGOs.Count; j++)
		{
			if (x >= mCoverGOs[j].renderer.bounds.min.x && x <= mCoverGOs[j].renderer.bounds.max.x)
			{
				num4 = j;
				break;
			}
		}
		if (num4 >= 0 && num4 != nCenterPageIndex)
		{
			GameObject pageRoot = GetPageRoot(mPageGOs[nCenterPageIndex]);
			ComicNav comicNav = (pageRoot ? pageRoot.GetComponent<ComicNav>() : null);
			if ((bool)comicNav)
			{
				PlayerPrefs.SetInt("ComicScrollDir", 1);
				comicNav.ChangePage(num4 - nCenterPageIndex);
			}
			else
			{
				ScrollToPageAndLoad(num4);
			}
			Sound.PlayOneShot(eSound.Select);
			delayedLoaderPageNum = -1;
			delayedLoaderTimeElapsed = 3f;
		}
	}

	private void OnTouchDrag()
	{
		coverPopupObject.ResetTime();
	}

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
		float num = 0f - mLowResGOs[inPageIndex].transform.position.x;
		PageFlow.Touch.DestroyTouchTransform();
		PageFlow.Touch.enabled = false;
		PageFlow.ResetZoomState();
		iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", num, "time", 1f, "easetype", "easeInOutSine", "onupdate", "UpdatePageSnapping", "oncomplete", "LoadPageAfterRest", "oncompletetarget", base.gameObject));
		Gui.bInputFrozen = true;
	}

	public void ScrollToAdjacentPage(int inDir)
	{
		int num = nCenterPageIndex + inDir;
		if (num >= mLowResGOs.Count)
		{
			num -= mLowResGOs.Count;
		}
		else if (num < 0)
		{
			num += mLowResGOs.Count;
		}
		ScrollToPageAndLoad(num);
	}

	private void UpdatePageSnapping(float inValue)
	{
		MoveAndWrapPages(inValue - fPageSnapLast);
		fPageSnapLast = inValue;
	}

	public void SnapToAdjacentPage(int inDir)
	{
		GameObject pageRoot = GetPageRoot(GetCurrentPageGO());
		ComicNav comicNav = (pageRoot ? pageRoot.GetComponent<ComicNav>() : null);
		if ((bool)comicNav)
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
		int num = nCenterPageIndex + inSnapOffset;
		if (inSnapOffset == 0 && nCenterPageIndex == nLoadingIndex)
		{
			num += Mathf.RoundToInt(Mathf.Clamp(0f - PageFlow.Touch.ComputeLinVelocity().x, -1f, 1f));
		}
		if (num >= mLowResGOs.Count)
		{
			num -= mLowResGOs.Count;
		}
		else if (num < 0)
		{
			num += mLowResGOs.Count;
		}
		fPageSnapLast = 0f;
		nPageSnapPageIndex = num;
		float num2 = 0f - mLowResGOs[nPageSnapPageIndex].transform.position.x;
		if (!(Math.Abs(num2) <= 0.01f))
		{
			if (inLoadPageOnComplete)
			{
				iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", num2, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdatePageSnapping", "oncomplete", "LoadPageAfterRest", "oncompletetarget", base.gameObject));
				PageFlow.Touch.enabled = false;
				Gui.bInputFrozen = true;
				PageFlow.Touch.DestroyTouchTransform();
			}
			else
			{
				iTween.ValueTo(base.gameObject, iTween.Hash("from", 0f, "to", num2, "time", 0.5f, "easetype", "easeOutSine", "onupdate", "UpdatePageSnapping"));
			}
		}
	}

	private void AddCover(bool inFullVersion, string inThumbURL, string inLowResURL, string inBundleURL, string inName, int inVersion)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/CoverItem"), new Vector3((float)maxCovers++ * 2f + base.transform.position.x, base.transform.position.y, base.transform.position.z), Quaternion.identity);
		gameObject.transform.parent = base.transform;
		gameObject.name = inName;
		CoverItem component = gameObject.GetComponent<CoverItem>();
		component.thumbURI = inThumbURL;
		component.bundleURI = (inFullVersion ? inBundleURL : string.Empty);
		component.nVersion = inVersion;
		GameObject gameObject2 = null;
		gameObject2 = (inFullVersion ? ((GameObject)UnityEngine.Object.Instantiate(Resources.Load((currentChapter < 5) ? "Prefabs/LowResItem" : "Prefabs/LowResComic"), PageFlow.transform.position + new Vector3(((float)maxCovers - 1f) * 16f, (currentChapter < 5) ? 0f : 0f, 0f), Quaternion.identity)) : ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/LowResLocked"), PageFlow.transform.position + new Vector3(((float)maxCovers - 1f) * 16f, 0f, 0f), Quaternion.identity)));
		gameObject2.transform.parent = PageFlow.transform;
		gameObject2.name = inName;
		CoverItem component2 = gameObject2.GetComponent<CoverItem>();
		component2.thumbURI = ((!inFullVersion) ? string.Empty : inLowResURL);
		component2.nVersion = inVersion;
		mCoverGOs.Add(gameObject);
		mLowResGOs.Add(gameObject2);
		mPageGOs.Add(null);
		mPageBundles.Add(null);
		mPageStates.Add(0);
	}

	private IEnumerator LoadPageAsset(int inIndex)
	{
		if (inIndex >= mCoverGOs.Count)
		{
			yield break;
		}
		if (nLoadingIndex != inIndex)
		{
			nLoadingIndex = inIndex;
			Transform theSelectedPic = mCoverGOs[inIndex].transform.FindChild("Selected");
			if ((bool)theSelectedPic)
			{
				if ((bool)mLastSelectedGO && mLastSelectedGO != theSelectedPic.gameObject)
				{
					iTween.ScaleTo(mLastSelectedGO.gameObject, new Vector3(1f, 0f, 1f), 0.5f);
				}
				theSelectedPic.gameObject.SetActiveRecursively(true);
				theSelectedPic.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(theSelectedPic.gameObject, Vector3.one, 0.5f);
				mLastSelectedGO = theSelectedPic.gameObject;
			}
			CleanupOtherPages(nLoadingIndex);
			if (mPageGOs[inIndex] == null && mPageStates[inIndex] == 0)
			{
				LoadingPic.SetActiveRecursively(true);
				mPageStates[inIndex] = 1;
				CoverItem theCoverItem = mCoverGOs[inIndex].GetComponent<CoverItem>();
				if (theCoverItem.bundleURI.Length > 0)
				{
					CachedWWW theCachedWWW = CachedWWW.LoadFromCacheOrDownload(theCoverItem.bundleURI, theCoverItem.nVersion, Application.persistentDataPath);
					mAssetWWW = theCachedWWW;
					yield return theCachedWWW.WWW;
					if (!theCachedWWW.GetIsCached())
					{
						theCachedWWW.WriteToCache(true);
					}
					mPageBundles[inIndex] = theCachedWWW.WWW.assetBundle;
					if ((bool)mPageBundles[inIndex])
					{
						PageFlow.PreloadPage();
						Vector3 thePagePos = mLowResGOs[inIndex].transform.position + new Vector3(0f, 0f, 5f);
						mPageGOs[inIndex] = (GameObject)UnityEngine.Object.Instantiate(mPageBundles[inIndex].mainAsset, thePagePos, Quaternion.identity);
						mPageGOs[inIndex].transform.parent = PageFlow.transform;
						mPageGOs[inIndex].name = "PrefabRoot";
					}
				}
				mPageStates[inIndex] = 0;
			}
			if (nLoadingIndex == inIndex)
			{
				if ((bool)mPageGOs[inIndex] && nCenterPageIndex == inIndex)
				{
					mLowResGOs[inIndex].renderer.material.color = Color.white;
					iTween.FadeTo(mLowResGOs[inIndex], iTween.Hash("alpha", 0f, "time", 0.5f, "easetype", "easeInOutSine"));
					if (mPageGOs[inIndex].GetComponent<AnimTrigger>() != null || mPageGOs[inIndex].GetComponent<VideoURL>() != null)
					{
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
			Gui.bInputFrozen = false;
			yield break;
		}
		GameObject thePageRoot2 = GetPageRoot(mPageGOs[inIndex]);
		AnimTrigger theAnimTrigger = (bool)thePageRoot2 ? thePageRoot2.GetComponent<AnimTrigger>() : null;
		if (theAnimTrigger != null && !theAnimTrigger.GetIsPlaying())
		{
			PlayPic.active = true;
		}
		VideoURL theVideoTrigger = (bool)thePageRoot2 ? thePageRoot2.GetComponent<VideoURL>() : null;
		if (theVideoTrigger != null)
		{
			PlayPic.active = true;
		}
		if ((bool)thePageRoot2)
		{
			SetupPageText(thePageRoot2.GetComponent<PageText>());
			ComicNav theComicNav = thePageRoot2.GetComponent<ComicNav>();
			if ((bool)theComicNav)
			{
				theComicNav.WrapReset();
			}
		}
	}

	public void SetupPageText(PageText inPageText)
	{
		if ((bool)PageText && PageText == inPageText)
		{
			return;
		}
		PageText = inPageText;
		if ((bool)inPageText)
		{
			if (inPageText.HeaderText.Length > 0)
			{
				TickerText.text = inPageText.HeaderText;
				TickerBg.SetActiveRecursively(true);
				TickerBg.transform.localScale = new Vector3(1f, 0f, 1f);
				iTween.ScaleTo(TickerBg.gameObject, Vector3.one, 0.5f);
				if ((bool)TickerText)
				{
					Vector3 localPosition = TickerText.transform.localPosition;
					localPosition.x = 8f;
					TickerText.transform.localPosition = localPosition;
				}
			}
			else if (TickerBg.active)
			{
				TickerBg.transform.localScale = Vector3.one;
				iTween.ScaleTo(TickerBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", TickerBg));
			}
			if (inPageText.QuoteText.Length > 0)
			{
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
				iTween.ScaleTo(QuoteBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", QuoteBg));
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
				iTween.ScaleTo(ArtworkBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", ArtworkBg));
				iTween.FadeTo(ArtworkText.gameObject, 0f, 0.5f);
			}
			return;
		}
		if (TickerBg.active)
		{
			TickerBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(TickerBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", TickerBg));
		}
		if (QuoteBg.active)
		{
			QuoteBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(QuoteBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", QuoteBg));
			iTween.FadeTo(QuoteText.gameObject, 0f, 0.5f);
			iTween.FadeTo(QuoteAuthor.gameObject, 0f, 0.5f);
		}
		if (ArtworkBg.active)
		{
			ArtworkBg.transform.localScale = Vector3.one;
			iTween.ScaleTo(ArtworkBg.gameObject, iTween.Hash("scale", new Vector3(1f, 0f, 1f), "time", 0.5f, "oncomplete", "DeactivateGO", "oncompletetarget", base.gameObject, "oncompleteparams", ArtworkBg));
			iTween.FadeTo(ArtworkText.gameObject, 0f, 0.5f);
		}
	}

	private void DeactivateGO(GameObject inGO)
	{
		inGO.SetActiveRecursively(false);
	}

	private void CleanupOtherPages(int inSelIndex)
	{
		int num = inSelIndex;
		for (int i = 0; i < mPageGOs.Count; i++)
		{
			if (i == num || mPageGOs[i] == null)
			{
				continue;
			}
			if (mPageStates[i] == 0)
			{
				if ((bool)mPageGOs[i])
				{
					UnityEngine.Object.Destroy(mPageGOs[i]);
					mPageGOs[i] = null;
				}
				if ((bool)mPageBundles[i])
				{
					mPageBundles[i].Unload(false);
					UnityEngine.Object.Destroy(mPageBundles[i]);
					mPageBundles[i] = null;
				}
			}
			if ((bool)mLowResGOs[i])
			{
				mLowResGOs[i].renderer.material.color = Color.white;
				iTween component = mLowResGOs[i].GetComponent<iTween>();
				if ((bool)component)
				{
					UnityEngine.Object.Destroy(component);
				}
			}
		}
		Resources.UnloadUnusedAssets();
	}

	public void CleanupAndLoadLevel(string inLevel)
	{
		Cleanup();
		DelayedLevelLoader.OverrideLevelToLoad = inLevel;
		Application.LoadLevel("LoadingIcon");
	}

	private void Cleanup()
	{
		for (int i = 0; i < mPageGOs.Count; i++)
		{
			if ((bool)mPageGOs[i])
			{
				UnityEngine.Object.Destroy(mPageGOs[i]);
				mPageGOs[i] = null;
			}
		}
		for (int j = 0; j < mLowResGOs.Count; j++)
		{
			if ((bool)mLowResGOs[j])
			{
				UnityEngine.Object.Destroy(mLowResGOs[j]);
				mLowResGOs[j] = null;
			}
		}
		for (int k = 0; k < mPageBundles.Count; k++)
		{
			if ((bool)mPageBundles[k])
			{
				mPageBundles[k].Unload(true);
				UnityEngine.Object.Destroy(mPageBundles[k]);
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
		if (PlayerPrefs.GetInt("fullversion", 0) != 0)
		{
			flag = true;
		}
		mPages = pages;
		currentChapter = PlayerPrefs.GetInt("GoingToSection");
		int num = 0;
		for (int i = 0; i < mPages.Count; i++)
		{
			if (currentChapter == 4)
			{
				if (mPages[i].name.StartsWith("Vid"))
				{
					bool inFullVersion = flag || mPages[i].lite != 0;
					AddCover(inFullVersion, mPages[i].thumbnailUrl, mPages[i].lowresUrl, mPages[i].pageBundleUrl, mPages[i].name, mPages[i].version);
					num++;
				}
			}
			else if (mPages[i].chapter == currentChapter)
			{
				bool inFullVersion2 = flag || mPages[i].lite != 0;
				AddCover(inFullVersion2, mPages[i].thumbnailUrl, mPages[i].lowresUrl, mPages[i].pageBundleUrl, mPages[i].name, mPages[i].version);
				num++;
			}
		}
		for (int j = 0; j < TitlePics.Length; j++)
		{
			TitlePics[j].active = false;
		}
		if (currentChapter - 1 >= 0 && currentChapter - 1 < TitlePics.Length)
		{
			TitlePics[currentChapter - 1].active = true;
		}
		if (num > 0)
		{
			StartCoroutine(LoadPageAsset(0));
		}
		StartCoroutine(LoadThumbsAssetInOrder());
		PageFlow.transform.position = new Vector3(0f, PageFlow.transform.position.y, PageFlow.transform.position.z);
		coverPopupObject.DoShow();
		fCoverWrapBounds = 2f * (float)mCoverGOs.Count * 0.5f;
		fPageWrapBounds = (float)mPageGOs.Count * 16f * 0.5f;
		MoveAndWrapCovers(0f);
		MoveAndWrapPages(0f);
	}

	private IEnumerator LoadThumbsAssetInOrder()
	{
		for (int i = 0; i < mCoverGOs.Count; i++)
		{
			CoverItem theScreenThumb = mLowResGOs[i].GetComponent<CoverItem>();
			if ((bool)theScreenThumb && !theScreenThumb.thumbURI.Trim().Equals(string.Empty))
			{
				yield return StartCoroutine(theScreenThumb.DownloadThumbnailAsync(theScreenThumb.thumbURI.Trim()));
				if (mPageGOs[i] == null)
				{
					theScreenThumb.FadeIn();
				}
			}
			CoverItem theCoverThumb = mCoverGOs[i].GetComponent<CoverItem>();
			if ((bool)theCoverThumb && !theCoverThumb.thumbURI.Trim().Equals(string.Empty))
			{
				yield return StartCoroutine(theCoverThumb.DownloadThumbnailAsync(theCoverThumb.thumbURI.Trim()));
				theCoverThumb.selectedObject.SetActiveRecursively(false);
				theCoverThumb.FadeIn();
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

	private GameObject GetPageRoot(GameObject inGO)
	{
		if ((bool)inGO && inGO.transform.childCount > 0)
		{
			Transform child = inGO.transform.GetChild(0);
			if (child.childCount > 0)
			{
				Transform transform = child.FindChild("PrefabRoot");
				if ((bool)transform)
				{
					return transform.gameObject;
				}
			}
		}
		return null;
	}

	public bool GuiPlayPage(Vector3 theTouchPosition)
	{
		if (PageFlow.GetZoomState() != 0)
		{
			return false;
		}
		GameObject gameObject = GetPageRoot((nCenterPageIndex >= 0 && nCenterPageIndex < mPageGOs.Count) ? mPageGOs[nCenterPageIndex] : null);
		if ((bool)gameObject)
		{
			AnimTrigger component = gameObject.GetComponent<AnimTrigger>();
			if ((bool)component && component.GuiPlay())
			{
				PlayPic.active = false;
				return true;
			}
			VideoURL component2 = gameObject.GetComponent<VideoURL>();
			if ((bool)component2 && component2.GuiPlayVideo())
			{
				return true;
			}
			ComicNav component3 = gameObject.GetComponent<ComicNav>();
			if ((bool)component3 && component3.GuiNav(theTouchPosition))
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
		if (inResponse == "Yes")
		{
			FormPurchaseFull.sLevelToLoad = "CoverFlow";
			FadeAndLoadLevel("Upgrade");
		}
	}

	public void ChangeChapter()
	{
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
		delayedLoaderTimeElapsed = 3f;
		while (base.transform.childCount > 0)
		{
			GameObject gameObject = base.transform.GetChild(0).gameObject;
			gameObject.transform.parent = base.transform.root;
			UnityEngine.Object.Destroy(gameObject);
		}
		Vector3 localPosition = touch.transform.localPosition;
		localPosition.x = 0f;
		touch.transform.localPosition = localPosition;
		PagesLoaded(mPages);
	}

	private void SetChapterOptions()
	{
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
		sLevelToLoad = inlevel;
		iTween.CameraFadeAdd();
		iTween.CameraFadeTo(iTween.Hash("amount", 1f, "time", 1f, "oncomplete", "GotoLevel", "oncompletetarget", base.gameObject));
	}

	private void GotoLevel()
	{
		DelayedLevelLoader.OverrideLevelToLoad = sLevelToLoad;
		Application.LoadLevel("LoadingIcon");
	}

	public void FreezeTouch(float inDuration)
	{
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
			if (!FormPromptOK.GetVisible() && !bInternetWarningShown)
			{
				ShowNoInternet();
			}
		}
	}

	private void ShowNoInternet()
	{
		bInternetWarningShown = true;
		FormPromptOK.Show("No internet connection is available! As a result some pages might be incomplete or missing.", "OK", null);
	}
}
