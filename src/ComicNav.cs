/*
 * Steps through a page's panels, zooming and panning the parent transform so the current panel
 * fills the screen, and turns the page when stepping past either end. NavToComicPt briefly poses
 * the parent at its target so UpdateComicMasking sees the final bounds, then restores it and
 * tweens there. During the tween, Gui.bInputFrozen stays set until Unfreeze runs. ComicScrollDir
 * is saved so the next page knows whether to open at its first or last panel.
 */
using UnityEngine;

public class ComicNav : MonoBehaviour
{
	const float CELL_SIZE_SCALAR = 0.066667f;
	public ComicPt[] ComicPoints;

	int nComicCurIndex;
	ComicPt mFullscreenComicPt;

    void Start()
    {
		// This needs at least one panel. A clone of the first, scaled 16 by 16 and hidden, serves
		// as the whole-page view.
		GameObject _go = GameObject.Instantiate( ComicPoints[0].gameObject ) as GameObject;
		_go.transform.parent = ComicPoints[0].transform.parent;
		_go.transform.localScale = new Vector3( 16,16,1 );
		_go.transform.localPosition = new Vector3( 0,-1.75f,0 );
		mFullscreenComicPt = _go.GetComponent<ComicPt>();
		_go.active = false;
		
		for ( int _i=0; _i < ComicPoints.Length; _i++ ) {
			ComicPoints[_i].gameObject.active = false;
		}
		
		if ( ComicPoints.Length > 0 ) {
			// Both -1 and Length lie outside the array, so the page always opens on the whole-page
			// view. The next NavNext or NavPrev then lands on panel 0 or Length-1.
			if ( PlayerPrefs.GetInt( "ComicScrollDir", 1 ) == 1 )
				nComicCurIndex = -1;
			else nComicCurIndex = ComicPoints.Length;
			
			if ( nComicCurIndex >= 0 && nComicCurIndex < ComicPoints.Length )
				NavToComicPt( ComicPoints[nComicCurIndex], 0.0f );
			else NavToComicPt( mFullscreenComicPt, 0.1f );
		}
    }

    void Update()
    {
		if ( Input.GetKeyDown( KeyCode.LeftArrow ) ) {
			NavPrev();	
		}
		
		if ( Input.GetKeyDown( KeyCode.RightArrow ) ) {
			NavNext();	
		}
    }

	public void NavPrev()
	{
		nComicCurIndex--;	
		if ( nComicCurIndex >= 0 && nComicCurIndex < ComicPoints.Length )
			NavToComicPt( ComicPoints[nComicCurIndex], 1.0f );
		else {
			PlayerPrefs.SetInt( "ComicScrollDir", -1 );
			ChangePage(-1);
		}
	}
	
	public void NavNext()
	{
		nComicCurIndex++;
		if ( nComicCurIndex >= 0 && nComicCurIndex < ComicPoints.Length )
			NavToComicPt( ComicPoints[nComicCurIndex], 1.0f );
		else {
			PlayerPrefs.SetInt( "ComicScrollDir", 1 );
			ChangePage(1);
		}
	}

	void NavToComicPt( ComicPt inComicPt, float inTime )
	{
		Transform _newParent = transform.parent;
		Vector3 _oldScale = _newParent.localScale;
		Vector3 _oldPosition = _newParent.localPosition;
		// Bounds are measured at unit scale and zero offset, so the zoom depends only on the
		// panel's own size.
		_newParent.localScale = Vector3.one;
		_newParent.localPosition = Vector3.zero;
		
		float _newOrthoSize = ComputeOrthoSize( inComicPt );
		_newParent.localPosition = _oldPosition;
		_newParent.localScale = new Vector3( _newOrthoSize,_newOrthoSize,1 );
		
		// The pan is the negative of the panel's position, taken with the new zoom applied.
		Vector3 _panTarget = -( inComicPt.transform.position );
		_panTarget.z = 0;
		_newParent.localPosition += _panTarget;
		
		//do masking
		SendMessageUpwards( "UpdateComicMasking", inComicPt );
		//reset position and scale
		_newParent.localPosition = _oldPosition;
		_newParent.localScale = _oldScale;
		
		// Input stays frozen until the pan tween's oncomplete calls Unfreeze.
		Gui.bInputFrozen = true;
		iTween.ScaleTo( _newParent.gameObject, iTween.Hash( "scale", new Vector3( _newOrthoSize,_newOrthoSize,1 ), "time", inTime, "easetype", "easeInOutSine" ) );
		iTween.MoveAdd( _newParent.gameObject, iTween.Hash( "amount", _panTarget, "time", inTime, "easetype", "easeInOutSine", "oncomplete", "Unfreeze", "oncompletetarget", gameObject ) );
	}
	
	float ComputeOrthoSize( ComicPt inComicPt )
	{
		float _ret = 1.0f;
				
		Vector3 _panelBounds = inComicPt.renderer.bounds.size;
		
		// Example: on a 960x640 screen (aspect 1.5), a 6x2 panel is wider than the screen, so
		// width 6 gives 1/(6*0.066667) ≈ 2.5. A 2x4 panel uses 4*1.5 = 6, which also gives 2.5.
		float _screenAspect = (float)Screen.width / Screen.height;
		float _panelAspect = _panelBounds.x / _panelBounds.y;
		
		if ( _panelAspect > _screenAspect ) {
			_ret = _panelBounds.x;
		}
		else {
			_ret = _panelBounds.y * _screenAspect;
		}
		
		return 1.0f / ( _ret * CELL_SIZE_SCALAR );
	}
	
	public void ChangePage( int inDir )
	{
		//do parent unscaling
		Transform _newParent = transform.parent;
		Vector3 _oldScale = _newParent.localScale;
		_newParent.localScale = Vector3.one;
		
		Vector3 _panTarget = -_newParent.position;
		_panTarget.z = 0;
		_newParent.localScale = _oldScale;
		
		iTween.MoveAdd( _newParent.gameObject, iTween.Hash( "amount", Vector3.right * 16 * inDir, "time", 1.0f, "easetype", "easeInOutSine" ) );
		SendMessageUpwards( "ScrollToAdjacentPage", inDir );
	}
	
	public bool GuiNav( Vector3 inTouchPosition )
	{
		Vector3 _touchPos = Camera.main.WorldToViewportPoint( inTouchPosition );
		
		// A touch in the left third goes back and one in the right third goes forward. A middle
		// touch, such as viewport x 0.5, returns false.
		if ( _touchPos.x < 0.33f ) {
			NavPrev();
			return true;
		}
		else if ( _touchPos.x > 0.66f ) {
			NavNext();
			return true;
		}
		return false;
	}
	
	public void WrapReset()
	{
		// Jumps with no animation to the first panel after a forward turn, otherwise to the last.
		if ( PlayerPrefs.GetInt( "ComicScrollDir", 1 ) > 0 ) {
			nComicCurIndex = 0;	
			NavToComicPt( ComicPoints[nComicCurIndex], 0.0f );
		}
		else {
			nComicCurIndex = ( ComicPoints.Length - 1 );	
			NavToComicPt( ComicPoints[nComicCurIndex], 0.0f );
		}
	}
	
	void Unfreeze()
	{
		Gui.bInputFrozen = false;	
	}
}
