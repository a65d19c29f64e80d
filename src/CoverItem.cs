/*
 * Loads a cover tile's thumbnail through CachedWWW, writes fresh downloads to the cache, and puts
 * the image on the renderer's material unless it looks like an error image. Start hides the
 * selected-state object. FadeIn tweens the tint from black to white. DownloadBundle starts a WWW
 * request, keeps it in sceneWWW, and runs a coroutine that only waits on it.
 */
using UnityEngine;
using System.Collections;
using System;

public class CoverItem : MonoBehaviour {
	
	public string thumbURI = string.Empty;
	public string bundleURI = string.Empty;
	
	public GameObject selectedObject;
	
	public Material fadeInMaterial;
	public Material fadeOutMaterial;
	public int nVersion;
	
	private WWW sceneWWW;
	 
	void Start() {
		if (selectedObject) {
			selectedObject.SetActiveRecursively (false);
		}
	}
	
	void Update() {	
	}
	
	public void DownloadThumbnail() {
		if (!string.Equals(thumbURI.Trim(), string.Empty)) {					
				StartCoroutine(DownloadThumbnailAsync(thumbURI.Trim()));
		}
	}
	
	public static Boolean GetIsErrorImage(Texture tex) {
    	
        // True only for an unnamed 8x8 bilinear, repeat-wrapped texture with anisoLevel 1 and zero
        // mip bias; a null texture gives false.
        if (tex && tex.name == string.Empty &&
            tex.height  == 8 &&
            tex.width  == 8 &&
            tex.filterMode  == FilterMode.Bilinear &&
            tex.anisoLevel == 1 &&
            tex.wrapMode == TextureWrapMode.Repeat &&
            tex.mipMapBias == 0) {
            return true;
        }
   
        return false;
    }
	
	public IEnumerator DownloadThumbnailAsync(string inURI) {
		CachedWWW theThumbWWW = CachedWWW.LoadFromCacheOrDownload(inURI, nVersion, Application.persistentDataPath);
		yield return theThumbWWW.WWW;
		if (!theThumbWWW.GetIsCached()) {
			theThumbWWW.WriteToCache(true);
		}
		
		// Unity's overloaded null check catches a component that was destroyed while the download
		// was running, so nothing is assigned to a dead renderer.
		if ((this != null) && !GetIsErrorImage(theThumbWWW.WWW.texture)) {					
			renderer.material.mainTexture = theThumbWWW.WWW.texture;	
		}
	}
	
	public void FadeIn() {
		if (this != null) {
			renderer.material.color = Color.black;
			iTween.ColorTo(gameObject, Color.white, 0.5f);		
		}
	}
	
	public void DownloadBundle() {
		if (!string.Equals(bundleURI.Trim(), string.Empty)) {		
				sceneWWW = new WWW(bundleURI.Trim());
				StartCoroutine(DownloadBundleAsync());
		}
	}
	
	private IEnumerator DownloadBundleAsync() {
        yield return sceneWWW;
	}

}
