/*
 * Pointer input for an object with a collider. A press whose ray from RayCamera hits the collider
 * (the nearest Touch under the pointer takes it) creates the touch transform at the hit point and
 * sends CreateMessage to MessageTarget. While held, the touch transform follows the pointer on the
 * plane of the press (two fingers scale it by the pinch ratio), DragMessage is sent, and this
 * object moves by the same amount within BoundPosMin..BoundPosMax per axis (equal bounds keep the
 * axis still). A release sends UpMessage, and a second release soon after near the first also
 * DoubleClickMessage. Then the touch transform drifts with its momentum, and it is destroyed when
 * the momentum runs out (DestroyMessage). A button is a Touch whose UpMessage is the handler.
 */
using UnityEngine;

public class Touch : MonoBehaviour
{
	public GameObject MessageTarget;	// Receiver of the messages; this object when empty.
	public string CreateMessage;
	public string DragMessage;
	public string UpMessage;
	public string DoubleClickMessage;
	public string DestroyMessage;
	
	public Camera RayCamera;
	public Vector3 BoundPosMin;
	public Vector3 BoundPosMax;
	
	public float MomentumDecay = 2.0f;			// The momentum scalar falls from 1 to 0 at this rate per second.
	public float MaxLinMomentum = 50.0f;		// Drift speed of the touch transform, world units per second.
	public float MaxPinchMomentum = 5.0f;		// Scale change per second of the touch transform.
	public float MaxScrollMomentum = 50.0f;		// Drift speed of this object after release.
	public float DoubleClickTime = 0.3f;
	public float DoubleClickDist = 30.0f;		// Screen pixels between the two releases.
	
	// The nearest Touch hit by this frame's press; it starts the touch in LateUpdate.
	private static Touch sPressed;
	private static float sfPressedDist;
	private static float sfPressedTime;
	
	private Transform mTouchTransform;
	private bool bHeld;
	private Vector3 mvPressPoint;
	private Vector3 mvLinVelocity;
	private Vector3 mvScrollVelocity;
	private float mfPinchVelocity;
	private float mfPinchDist;
	private float mfPinchScale;
	private float mfMomentum;
	private float mfUpTimeLast = float.NegativeInfinity;
	private Vector3 mvUpPosLast;
	
	public Transform GetTouchTransform()
	{
		return mTouchTransform;
	}
	
	public void DestroyTouchTransform()
	{
		if (mTouchTransform == null) { return; }
		Destroy(mTouchTransform.gameObject);
		mTouchTransform = null;
		bHeld = false;
		mfMomentum = 0.0f;
		Send(DestroyMessage);
	}
	
	// 0 unless the touch transform is drifting; then from 1 down to 0.
	public float GetMomentumScalar()
	{
		return mfMomentum;
	}
	
	public Vector3 ComputeLinVelocity()
	{
		return bHeld ? mvLinVelocity : mvLinVelocity * mfMomentum;
	}
	
	public void SetMomentumClampValues(float inMaxLin, float inMaxPinch, float inMaxScroll)
	{
		MaxLinMomentum = inMaxLin;
		MaxPinchMomentum = inMaxPinch;
		MaxScrollMomentum = inMaxScroll;
	}
	
	private void Update()
	{
		RaycastHit theHit;
		if (Input.GetMouseButtonDown(0)
			&& collider.Raycast(RayCamera.ScreenPointToRay(Input.mousePosition), out theHit, Mathf.Infinity)
			&& (sPressed == null || sfPressedTime != Time.time || theHit.distance < sfPressedDist))
		{
			sPressed = this;
			sfPressedDist = theHit.distance;
			sfPressedTime = Time.time;
			mvPressPoint = theHit.point;
		}
	}
	
	private void LateUpdate()
	{
		if (sPressed == this)
		{
			sPressed = null;
			DestroyTouchTransform();
			mTouchTransform = new GameObject("TouchTransform").transform;
			mTouchTransform.position = mvPressPoint;
			mvLinVelocity = Vector3.zero;
			mfPinchVelocity = 0.0f;
			mfPinchDist = 0.0f;
			bHeld = true;
			Send(CreateMessage);
		}
		else if (bHeld)
		{
			Hold();
		}
		else if (mTouchTransform)
		{
			Drift();
		}
	}
	
	private void Hold()
	{
		bool bDown = Input.GetMouseButton(0);
		Vector3 vDelta = PointerToPlane(Input.mousePosition) - mTouchTransform.position;
		float fScaleDelta = 0.0f;
		if (Input.touchCount >= 2)
		{
			float fDist = (Input.GetTouch(0).position - Input.GetTouch(1).position).magnitude;
			if (mfPinchDist <= 0.0f)
			{
				mfPinchDist = fDist;
				mfPinchScale = mTouchTransform.localScale.x;
			}
			else
			{
				fScaleDelta = mfPinchScale * fDist / mfPinchDist - mTouchTransform.localScale.x;
			}
		}
		else
		{
			mfPinchDist = 0.0f;
		}
		
		if (vDelta != Vector3.zero || fScaleDelta != 0.0f)
		{
			mTouchTransform.position += vDelta;
			mTouchTransform.localScale += Vector3.one * fScaleDelta;
			MoveSelf(vDelta);
			Send(DragMessage);
		}
		if ((bDown || vDelta != Vector3.zero) && Time.deltaTime > 0.0f)
		{
			mvLinVelocity = Vector3.Lerp(mvLinVelocity, vDelta / Time.deltaTime, 0.5f);
			mfPinchVelocity = Mathf.Lerp(mfPinchVelocity, fScaleDelta / Time.deltaTime, 0.5f);
		}
		if (!bDown && mTouchTransform)
		{
			Release();
		}
	}
	
	private void Release()
	{
		bHeld = false;
		mvScrollVelocity = Vector3.ClampMagnitude(mvLinVelocity, MaxScrollMomentum);
		mvLinVelocity = Vector3.ClampMagnitude(mvLinVelocity, MaxLinMomentum);
		mfPinchVelocity = Mathf.Clamp(mfPinchVelocity, -MaxPinchMomentum, MaxPinchMomentum);
		bool bMoving = mvLinVelocity != Vector3.zero || mvScrollVelocity != Vector3.zero || mfPinchVelocity != 0.0f;
		mfMomentum = bMoving ? 1.0f : 0.0f;
		
		Vector3 vUpPos = Input.mousePosition;
		Send(UpMessage);
		if (Time.time - mfUpTimeLast < DoubleClickTime && (vUpPos - mvUpPosLast).magnitude < DoubleClickDist)
		{
			mfUpTimeLast = float.NegativeInfinity;
			Send(DoubleClickMessage);
		}
		else
		{
			mfUpTimeLast = Time.time;
			mvUpPosLast = vUpPos;
		}
		if (!bMoving)
		{
			DestroyTouchTransform();
		}
	}
	
	private void Drift()
	{
		mfMomentum = Mathf.Max(mfMomentum - MomentumDecay * Time.deltaTime, 0.0f);
		if (mfMomentum <= 0.0f)
		{
			DestroyTouchTransform();
			return;
		}
		float fStep = mfMomentum * Time.deltaTime;
		mTouchTransform.position += mvLinVelocity * fStep;
		mTouchTransform.localScale += Vector3.one * (mfPinchVelocity * fStep);
		MoveSelf(mvScrollVelocity * fStep);
	}
	
	// The world point under inScreenPos on the plane through the press point facing the camera.
	private Vector3 PointerToPlane(Vector3 inScreenPos)
	{
		Ray theRay = RayCamera.ScreenPointToRay(inScreenPos);
		Vector3 vNormal = RayCamera.transform.forward;
		return theRay.origin + theRay.direction * (Vector3.Dot(mvPressPoint - theRay.origin, vNormal) / Vector3.Dot(theRay.direction, vNormal));
	}
	
	private void MoveSelf(Vector3 inDelta)
	{
		if (inDelta == Vector3.zero) { return; }
		Vector3 vOld = transform.localPosition;
		transform.position += inDelta;
		Vector3 vNew = transform.localPosition;
		vNew.x = Bound(vOld.x, vNew.x, BoundPosMin.x, BoundPosMax.x);
		vNew.y = Bound(vOld.y, vNew.y, BoundPosMin.y, BoundPosMax.y);
		vNew.z = Bound(vOld.z, vNew.z, BoundPosMin.z, BoundPosMax.z);
		transform.localPosition = vNew;
	}
	
	private static float Bound(float inOld, float inNew, float inMin, float inMax)
	{
		return (inMin == inMax) ? inOld : Mathf.Clamp(inNew, inMin, inMax);
	}
	
	private void Send(string inMessage)
	{
		if (!string.IsNullOrEmpty(inMessage))
		{
			(MessageTarget ? MessageTarget : gameObject).SendMessage(inMessage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
