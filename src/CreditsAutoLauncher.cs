/*
 * Fades a set of objects in when the scene starts. On the first click or touch release, it fades
 * them and an audio object out, then destroys the master object once the fade-out ends. Start and
 * Update share the objects array and the coroutine runner, and Update halts the fade-in before
 * starting the fade-out.
 */
using UnityEngine;
using System.Collections;

public class CreditsAutoLauncher : MonoBehaviour
{
	public CreditsSpawner creditsObject;
	public GameObject[] objectsToFade;
	public GameObject audioObjectToFade;
	public string levelToLoad = string.Empty;
	public float fadeInTime = 1.0f;
	public float fadeOutTime = 1.0f;
	public GameObject masterObject;

	delegate void triggerFunction();
    event triggerFunction fpStart;
    event triggerFunction fpComplete;

    /// <summary>
    /// Progress rises by speed per second. With fadeInTime 2, speed is 0.5, so about 2 seconds pass
    /// before progress reaches 1. Lerp clamps the progress, so the last frame lands exactly on
    /// toAlpha.
    /// </summary>
    private IEnumerator DoAlphaFade(float fromAlpha, float toAlpha, float speed, triggerFunction onStart, triggerFunction onComplete, params GameObject[] materials)
    {
		if(onStart != null)
        {
			fpStart = onStart;
			fpStart();
		}

		float alpha = 0.0f;
		while(alpha < 1.0f)
        {
			alpha += Time.deltaTime * speed;
			float alphaValue = Mathf.Clamp01(Mathf.Lerp(fromAlpha, toAlpha, alpha));

			for (int itMat = 0; itMat < materials.Length; itMat++)
            {
                Color myColor = materials[itMat].renderer.material.color;  
                myColor.a = alphaValue;
                materials[itMat].renderer.material.SetColor("_Color", myColor);
			}

			yield return null;
		}

		if (onComplete != null)
        {
			fpComplete = onComplete;
			fpComplete();
		}
	}

    private void Start()
    {
        creditsObject.ToggleCredits ();

        for (int itMat = 0; itMat < objectsToFade.Length; itMat++)
        {
            Color myColor = objectsToFade[itMat].renderer.material.color;  
            // Setting alpha to zero first keeps the objects hidden until the fade-in coroutine
            // raises it.
            myColor.a = 0.0f;
            objectsToFade[itMat].renderer.material.SetColor("_Color", myColor);
        }
        
        StartCoroutine(DoAlphaFade(0f, 1f, 1.0f / fadeInTime, null, null, objectsToFade));
    }

	private void Update ()
    {
        if (UserPressedButton())
        {
            // Disabling the component stops later Update calls, so a second press cannot restart
            // the fade-out. Stopping the coroutines ends any running fade-in.
            enabled = false;
            StopAllCoroutines();
            creditsObject.ToggleCredits ();
            iTween.AudioTo(audioObjectToFade, 0.0f, 1.0f, fadeOutTime);
            StartCoroutine(DoAlphaFade(1f, 0f, 1.0f / fadeOutTime, null, GotoLevel, objectsToFade));
        }
	}

    private bool UserPressedButton()
    {
        return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended);
    }

    private void FadeAndLoadLevel()
    {
	}
	
	private void GotoLevel()
	{
        Destroy(masterObject);
	}
}
