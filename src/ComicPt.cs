/*
 * Marks a panel, and ComicMask reads whether to tint the mask edges and with which colour.
 */
using UnityEngine;

public class ComicPt : MonoBehaviour
{
	public bool CoverEdges = true;
	public Color CoverColor = Color.white;
}
