/*
 * Slides four mask pivots to frame a comic panel, or back toward the centre lines when no panel is
 * given, then tints or fades their first children. By position, pivot 0 goes to the panel's top
 * edge, 1 to its bottom, 2 to its left and 3 to its right. Page touch is disabled while they move
 * and re-enabled by ResetParent, which runs only when pivot 0's tween completes.
 */
using UnityEngine;

public class ComicMask : MonoBehaviour
{
	public Transform[] MaskPivots;	
	public Touch mPageTouch;
	
	public void MaskTo( ComicPt inComicPt, Touch inTouch )
	{
		mPageTouch = inTouch;
		mPageTouch.enabled = false;
		
		// This is Unity's object test: it is false for a null or destroyed panel, which selects
		// the reset branch below.
		if ( inComicPt ) {
			Vector3 theCenter = inComicPt.renderer.bounds.center;
			Vector3 theMin = inComicPt.renderer.bounds.min;
			Vector3 theMax = inComicPt.renderer.bounds.max;
			
			Vector3 _topLeft = MaskPivots[0].position;
			_topLeft.x = theCenter.x;
			_topLeft.y = theMax.y;
			iTween.MoveTo( MaskPivots[0].gameObject, iTween.Hash( "position", _topLeft, "time", 1.0f, "easetype", "easeInOutSine", "oncomplete", "ResetParent", "oncompletetarget", gameObject ) );
			
			Vector3 _botLeft = MaskPivots[1].position;
			_botLeft.x = theCenter.x;
			_botLeft.y = theMin.y;
			iTween.MoveTo( MaskPivots[1].gameObject, iTween.Hash( "position", _botLeft, "time", 1.0f, "easetype", "easeInOutSine" ) );
			
			Vector3 _botRight = MaskPivots[2].position;
			_botRight.x = theMin.x;
			_botRight.y = theCenter.y;
			iTween.MoveTo( MaskPivots[2].gameObject, iTween.Hash( "position", _botRight, "time", 1.0f, "easetype", "easeInOutSine" ) );
			
			Vector3 _topRight = MaskPivots[3].position;
			_topRight.x = theMax.x;
			_topRight.y = theCenter.y;
			iTween.MoveTo( MaskPivots[3].gameObject, iTween.Hash( "position", _topRight, "time", 1.0f, "easetype", "easeInOutSine" ) );
			
			// With CoverEdges, the mask quads take the panel's CoverColor. Otherwise they fade to
			// fully transparent.
			if ( inComicPt.CoverEdges ) {
				for ( int _i=0; _i < MaskPivots.Length; _i++ ) {
					iTween.ColorTo( MaskPivots[_i].GetChild( 0 ).gameObject, inComicPt.CoverColor, 0.5f );
				}
			}
			else {
				for ( int _i=0; _i < MaskPivots.Length; _i++ ) {
					iTween.FadeTo( MaskPivots[_i].GetChild( 0 ).gameObject, 0.0f, 0.5f );
				}
			}
		}
		else {
			Vector3 _topLeft = MaskPivots[0].position;
			Vector3 _botLeft = MaskPivots[1].position;
			Vector3 _botRight = MaskPivots[2].position;
			Vector3 _topRight = MaskPivots[3].position;
			
			// Only one coordinate per pivot changes, pulling each to 0.2 units from a centre line,
			// and the quads fade back to opaque.
			_topLeft.y = -0.2f;
			_botLeft.y = 0.2f;
			_botRight.x = 0.2f;
			_topRight.x = -0.2f;
			
			iTween.MoveTo( MaskPivots[0].gameObject, iTween.Hash( "position", _topLeft, "time", 1.0f, "easetype", "easeInOutSine", "oncomplete", "ResetParent", "oncompletetarget", gameObject ) );
			iTween.MoveTo( MaskPivots[1].gameObject, _botLeft, 1.0f );
			iTween.MoveTo( MaskPivots[2].gameObject, _botRight, 1.0f );
			iTween.MoveTo( MaskPivots[3].gameObject, _topRight, 1.0f );
			
			for ( int _i=0; _i < MaskPivots.Length; _i++ ) {
				iTween.FadeTo( MaskPivots[_i].GetChild( 0 ).gameObject, 1.0f, 0.5f );
			}
		}
	}
	
	/// <summary>
	/// Runs as pivot 0's tween completes, also detaching this object from its parent.
	/// </summary>
	void ResetParent()
	{
		transform.parent = null;
		mPageTouch.enabled = true;
	}
}
