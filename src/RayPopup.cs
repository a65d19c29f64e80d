/*
 * Holds the popup's text and its wrap length, 30 unless set.
 */
using UnityEngine;

public class RayPopup : MonoBehaviour
{
	public string PopupText = string.Empty;
	public int WordWrapLen = 30;
}
