/*
 * Runs one page's captions: a typed caption shown first, and a second caption that cross-fades in
 * and out through the mouse-up handlers. Awake wraps both texts and sets their opening colours.
 * Start bounces the title in and enables only the typed caption's collider, and Update plays
 * typing clicks while the typed text animates. The handlers start fade and darken coroutines, swap
 * the colliders, and set inTransition so taps are ignored until the coroutines end.
 */
using UnityEngine;
using System.Collections;

public class PageContent : MonoBehaviour
{
	public GameObject graphicObject;
	public GameObject titleObject;
	
	public GameObject typeOnGameObject;
	public GameObject fadeOnGameObject;
	public BoxCollider typeOnCollider;
	public BoxCollider fadeOnCollider;
	
	public AnimateText typeOnTextObject;
	public AnimateText typeOnTextShadowObject;
	public AnimateText fadeOnTextObject;
	public AnimateText fadeOnTextShadowObject;
	
	public string typeOnText;
	public string fadeOnText;
	public int typeOnWrapLength = 40;
	public int fadeOnWrapLength = 40;
	
	public Vector2 titleObjectFinalLocation;
	public bool titleObjectIgnoreX = false;
	public bool titleObjectIgnoreY = false;
	
	/// <summary>
	/// Records which caption is showing, so a transition is never repeated in the same direction.
	/// </summary>
	private bool isShowingFadeOn = false;
	/// <summary>
	/// Set when a transition starts and cleared when the coroutines finish. All run at speed 2, so
	/// they end together about 0.5 s later.
	/// </summary>
	private bool inTransition = false;
	private float fSoundDelay = 0.0f;
	
	void Awake()
	{
		string typeText = Wordwrap.Wrap(typeOnText, typeOnWrapLength);
		
		if (typeOnTextObject != null && typeOnTextShadowObject != null) {
			typeOnTextObject.text = typeText;
			typeOnTextShadowObject.text = typeText;
			// The typed caption starts opaque, white over a black shadow, while the fade-on pair
			// below starts at alpha 0.
			typeOnTextObject.style.fontMaterial.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			typeOnTextShadowObject.style.fontMaterial.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		}
		
		string fadeText = Wordwrap.Wrap(fadeOnText, fadeOnWrapLength);
		
		if (fadeOnTextObject != null && fadeOnTextShadowObject != null) {
			fadeOnTextObject.text = fadeText;
			fadeOnTextObject.style.fontMaterial.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			fadeOnTextShadowObject.text = fadeText;
			fadeOnTextShadowObject.style.fontMaterial.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		}
	}
	
	void Start()
	{
		// Registers this page's transform in the Character slot of Gui.Forms.
		Gui.Forms[(int)ePage.Character] = transform;
		
		isShowingFadeOn = false;
		if (titleObject != null) {
			// Bounces the title to its final local position over 2 s. An ignored axis keeps its
			// current coordinate.
			iTween.MoveTo(titleObject,
						  iTween.Hash(
									  "x",
									  (titleObjectIgnoreX == true) ? titleObject.transform.localPosition.x : titleObjectFinalLocation.x,
									  "y",
									  (titleObjectIgnoreY == true) ? titleObject.transform.localPosition.y : titleObjectFinalLocation.y,
									  "time", 2.0f,
									  "easetype", "easeOutBounce",
									  "islocal", true));
		}
		// At first, only the visible caption's collider takes taps.
		if (typeOnCollider != null) {
			typeOnCollider.enabled = true;
		}
		if (fadeOnCollider != null) {
			fadeOnCollider.enabled = false;
		}
	}
	
	void Update()
	{
		if (typeOnTextObject && typeOnTextObject.IsPlaying()) {
			fSoundDelay -= Time.deltaTime;
			// Adding 0.3 instead of resetting keeps the overshoot. On a 0.5 s frame the delay
			// becomes -0.2, so the next frame clicks again.
			if (fSoundDelay <= 0.0f) {
				fSoundDelay += 0.3f;
				switch (Random.Range(0, 4)) {
				case 0:
					Sound.PlayOneShot(eSound.Type1); break;
				case 1:
					Sound.PlayOneShot(eSound.Type2); break;
				case 2:
					Sound.PlayOneShot(eSound.Type3); break;
				case 3:
					Sound.PlayOneShot(eSound.Type4); break;
				}
			}
		}
	}
	
	void OnMouseUpOnTypeOn()
	{
		if (inTransition == false && fadeOnTextObject != null && fadeOnTextShadowObject != null) {
			DoShowFadeOn();
		}
	}
	
	void OnMouseUpOnFadeOn()
	{
		if (inTransition == false && typeOnTextObject != null && typeOnTextShadowObject != null) {
			DoHideFadeOn();
		}
	}
	
	private void DoShowFadeOn()
	{
		if (isShowingFadeOn == false) {
			inTransition = true;
			Sound.PlayOneShot(eSound.Select);
			StartCoroutine(DoFade(0.0f, 1.0f, 2.0f, new Material[]{fadeOnTextObject.style.fontMaterial, fadeOnTextShadowObject.style.fontMaterial}));
			StartCoroutine(DoFade(1.0f, 0.0f, 2.0f, new Material[]{typeOnTextObject.style.fontMaterial, typeOnTextShadowObject.style.fontMaterial}));
			StartCoroutine(DoFade(0.8f, 0.0f, 2.0f, new Material[]{typeOnGameObject.renderer.material}));
			if (graphicObject) {
				StartCoroutine(DoDarken(1.0f, 0.15f, 2.0f, new Material[]{graphicObject.renderer.material}));
			}
			if (titleObject) {
				StartCoroutine(DoDarken(1.0f, 0.15f, 2.0f, new Material[]{titleObject.renderer.material}));
			}
			// Swapping colliders makes the fade-on caption, not the typed one, the tap target.
			typeOnCollider.enabled = false;
			fadeOnCollider.enabled = true;
			isShowingFadeOn = true;
		}
	}
	
	private void DoHideFadeOn()
	{	
		if (isShowingFadeOn == true) {
			inTransition = true;
			Sound.PlayOneShot(eSound.Select);
			StartCoroutine(DoFade(1.0f, 0.0f, 2.0f, new Material[]{fadeOnTextObject.style.fontMaterial, fadeOnTextShadowObject.style.fontMaterial}));
			StartCoroutine(DoFade(0.0f, 1.0f, 2.0f, new Material[]{typeOnTextObject.style.fontMaterial, typeOnTextShadowObject.style.fontMaterial}));
			StartCoroutine(DoFade(0.0f, 0.8f, 2.0f, new Material[]{typeOnGameObject.renderer.material}));
			if (graphicObject) {
				StartCoroutine(DoDarken(0.15f, 1.0f, 2.0f, new Material[]{graphicObject.renderer.material}));
			}
			if (titleObject) {
				StartCoroutine(DoDarken(0.15f, 1.0f, 2.0f, new Material[]{titleObject.renderer.material}));
			}
			typeOnCollider.enabled = true;
			fadeOnCollider.enabled = false;
			isShowingFadeOn = false;
		}
	}
	
	IEnumerator DoFade(float fromAlpha, float toAlpha, float speed, params Material[] materials)
	{
		// Here alpha is progress from 0 to 1, not the output. At speed 2 the loop lasts about 0.5
		// s.
		float alpha = 0.0f;

		for (; alpha < 1.0f; ) {
			alpha += Time.deltaTime * speed;
			
			// Lerp clamps progress, so an overshooting last frame still lands on toAlpha. For
			// example, 0.8 to 0 at progress 0.25 gives 0.6.
			float alphaValue = Mathf.Clamp01(Mathf.Lerp(fromAlpha, toAlpha, alpha));
			
			for (int itMat = 0; itMat < materials.Length; itMat++) {
				// Only alpha changes, so each material keeps its RGB.
				Color myColor = materials[itMat].color;
				myColor.a = alphaValue;
				materials[itMat].SetColor("_Color", myColor);
			}
			
			yield return null;
		}
		
		inTransition = false;
	}
	
	IEnumerator DoDarken(float fromBlackLevel, float toBlackLevel, float speed, params Material[] materials)
	{
		float alpha = 0.0f;

		for (; alpha < 1.0f; ) {
			alpha += Time.deltaTime * speed;
			
			float blValue = Mathf.Clamp01(Mathf.Lerp(fromBlackLevel, toBlackLevel, alpha));
			
			for (int itMat = 0; itMat < materials.Length; itMat++) {
				// Writes a grey level with alpha 1, replacing any earlier tint. Going from 1 to
				// 0.15, progress 0.5 gives 0.575.
				materials[itMat].SetColor("_Color", new Color(blValue, blValue, blValue, 1.0f));
			}
			
			yield return null;
		}
		
		inTransition = false;
	}
}
