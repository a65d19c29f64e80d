/*
 * Hides grayscale at start, and Toggle shows grayscale when colour is on, otherwise colour, hiding
 * the other.
 */
using UnityEngine;

public class ComicBlackWhite : MonoBehaviour
{
	public GameObject ColorGO;
	public GameObject GrayscaleGO;
	
	public void Start()
	{
		GrayscaleGO.active = false;
	}
	
	public void Toggle()
	{
		if (ColorGO.active)
		{
			ColorGO.active = false;
			GrayscaleGO.active = true;
		}
		else
		{
			ColorGO.active = true;
			GrayscaleGO.active = false;
		}
	}
}
