/*
 * A touch-driven, NGUI-based camera that the user can pan with one finger, pinch-zoom with two and
 * double-tap to toggle between zoom levels. Each Update reads raw touches in KeyProcess and turns
 * them into Press, Drag, PinchToZoom or OnDoubleClick calls. Size changes run as coroutines that
 * step fullSize and its mirror mCamFullSize, and LateUpdate turns fullSize times the viewport
 * height into orthographicSize. CalculateConstrainOffset keeps the visible area inside the widget
 * bounds under rootForBounds. It also derives the largest useful view size and pushes move limits
 * into the ZpUIDragCameraCenter, whose spring camera is switched off while the finger or a tween
 * moves the camera and switched back on afterwards.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("NGUI Support/ZpDraggableCamera")]
public class ZpDraggableCamera : UIDraggableCamera
{
	/// <summary>
	/// Tween length in seconds for double-tap zooms and for MoveCameraForHideUI moves.
	/// </summary>
	protected const float DOUBLECLICK_CAMSIZE_CHANGEDURATION = 0.25f;
	/// <summary>
	/// Tween length for pinch and bounds-driven size changes; SetCamSizeAndMoveCam also uses it
	/// when it is passed a zero duration.
	/// </summary>
	protected const float DEFAULT_CAMSIZE_CHANGEDURATION = 0.1f;

	public delegate void OnDragFinished();

	/// <summary>
	/// Invoked on finger release when rootForBounds is set; Awake points it at the center
	/// component's Recenter when that component exists.
	/// </summary>
	public OnDragFinished onDragFinished;

	public UnityEngine.Transform m_GetRootForBounds
	{
		get { return rootForBounds; }
	}

	public UnityEngine.Camera m_GetCam
	{
		get { return mCam; }
	}

	/// <summary>
	/// Its enabled flag decides whether Update reads touches at all.
	/// </summary>
	protected UICamera m_UICam;

	/// <summary>
	/// Projects m_TopLeft and m_BottomRight to screen space to build this camera's viewport rect;
	/// Start falls back to Camera.main.
	/// </summary>
	public UnityEngine.Camera sourceCamera;

	public UnityEngine.Transform m_ViewportArea;
	public UnityEngine.Transform m_TopLeft;
	public UnityEngine.Transform m_BottomRight;

	/// <summary>
	/// LateUpdate multiplies this by the viewport height to get orthographicSize, e.g. 4 with a
	/// rect height of 0.75 gives 3.
	/// </summary>
	public float fullSize;
	/// <summary>
	/// The min and max view sizes clamp tweened sizes and are the targets ResizeCamInViewSize
	/// springs back to; CalculateConstrainOffset overwrites the max.
	/// </summary>
	public float m_fMinViewCamSize;
	public float m_fMaxViewCamSize;
	/// <summary>
	/// These clamp SetCamSize, and they are also the field-of-view range in perspective mode.
	/// </summary>
	public float m_fMinCamSize;
	public float m_fMaxCamSize;

	public float perspectiveZoomSpeed;
	public float orthoZoomSpeed;

	protected ZpUIDragCameraCenter m_UICenter;
	/// <summary>
	/// Mirror of fullSize that tweens start from; every write to fullSize updates it as well.
	/// </summary>
	protected float mCamFullSize;

	/// <summary>
	/// Last offset from CalculateConstrainOffset; Drag and Update read its x to decide whether to
	/// stop horizontal momentum, then zero it.
	/// </summary>
	protected Vector3 mOffset = Vector3.zero;
	/// <summary>
	/// m_TouchCurrent keeps the first tap of a possible double-tap, so the second tap can be
	/// checked against its distance.
	/// </summary>
	protected Touch m_TouchCurrent, m_TouchZero, m_TouchOne;
	protected bool m_bZoom, m_bUIClick;
	/// <summary>
	/// Rounded to two decimals so PinchToZoom skips frames where the finger spread did not change.
	/// </summary>
	protected float m_fPrevTouchDistance;
	/// <summary>
	/// Real-time delta stored each Update; both size coroutines step with it.
	/// </summary>
	protected float m_fTimeDelta;
	protected float m_fCamSizeChangeDuration = DEFAULT_CAMSIZE_CHANGEDURATION;
	/// <summary>
	/// Easing curve borrowed from a TweenPosition on the same object, used by
	/// CoroutineSetCamPosAndSize.
	/// </summary>
	protected AnimationCurve m_MoveCamTweenPosCurve;

	[HideInInspector]
	public bool m_bDoubleClick;
	private float m_fDoubleClickTime = 0.3f;
	public float m_fDoubleClickDist = 40f;
	/// <summary>
	/// Time of the first tap. Zeroing it cancels a pending double-tap, since after the first 0.3
	/// seconds of play Time.time minus 0 is past the window.
	/// </summary>
	private float m_fDoubleClickStart;

	/// <summary>
	/// Screen-pixel insets of the constrained area: x left, y bottom, z right, w top, as
	/// CalculateConstrainOffset applies them.
	/// </summary>
	protected Vector4 m_Gap;
	public Vector4 m_GetSetGap
	{
		get { return m_Gap; }
		// Scales from ZpConst reference resolution to the current screen, e.g. a width ratio of 2
		// stores an x of 10 as 20; the getter returns the scaled value.
		set
		{
			Vector2 vRatio = GetScreenSizeRatio();
			value.x *= vRatio.x;
			value.y *= vRatio.y;
			value.z *= vRatio.x;
			value.w *= vRatio.y;
			m_Gap = value;
		}
	}

	/// <summary>
	/// Each single-edge setter applies the same scaling to one inset, with x and z using the width
	/// ratio and y and w using the height ratio.
	/// </summary>
	public float m_SetGapX
	{
		set {
			Vector2 vRatio = GetScreenSizeRatio();
			m_Gap.x = value * vRatio.x;
		}
	}

	public float m_SetGapY
	{
		set {
			Vector2 vRatio = GetScreenSizeRatio();
			m_Gap.y = value * vRatio.y;
		}
	}

	public float m_SetGapZ
	{
		set {
			Vector2 vRatio = GetScreenSizeRatio();
			m_Gap.z = value * vRatio.x;
		}
	}

	public float m_SetGapW
	{
		set {
			Vector2 vRatio = GetScreenSizeRatio();
			m_Gap.w = value * vRatio.y;
		}
	}

	/// <summary>
	/// Cleared by a pinch so the next one-finger move only resyncs mPrevMousePoint instead of
	/// jumping by the whole pinch travel.
	/// </summary>
	private bool m_bEnableDrag = true;
	private Vector2 mPrevMousePoint = Vector2.zero;
	
	protected void Awake()
	{
		// Base setup runs first; mCam and mTrans used below and in Start come from the base class.
		base.Awake();

		// Registration is removed again in OnDestroy.
		ZpEventListener.AddListener("MoveCameraForHideUI", this);

		m_UICenter = GetComponent<ZpUIDragCameraCenter>();
		if( m_UICenter )
			this.onDragFinished = m_UICenter.Recenter;

		m_UICam = GetComponent<UICamera>();

		TweenPosition tween = GetComponent<TweenPosition>();
		if( tween )
		{
			m_MoveCamTweenPosCurve = tween.animationCurve;
			// Only the curve is wanted, so the tween is stopped from moving the camera itself.
			tween.enabled = false;
		}

		ZpSoundControlManager.m_ListenerCam = (mCam != null) ? mCam : camera;

		// calc rect of viewport
		// 1: full-size viewport will be set as fullSize * viewport height
		// 2: if device screen is longer, cutline will be smaller than WIDTH, so it needs to adjust cam size
		m_ViewportArea.localScale = new Vector3( ZpConst.SCREEN_WIDTH, ZpConst.SCREEN_HEIGHT, 1f );

		return;
	}

	protected void Start()
	{
		base.Start();

		if( sourceCamera == null )
			sourceCamera = Camera.main;

		// Start both size values equal so the first tween measures from the inspector size.
		mCamFullSize = fullSize;

		// calculate the rect of cam
		LateUpdate();

		// Bounds must exist before the first constraint below.
		UpdateBounds();

		// _bStart forces the max view size to be computed on both axes, and passing false for
		// scaling avoids starting a size tween at load.
		mOffset = CalculateConstrainOffset( false, m_fMaxCamSize, true );		// first of all set camera position in bounds
		if( mOffset.magnitude > 0.0f )
			mTrans.position -= mOffset;
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}

	private Vector2 GetScreenSizeRatio()
	{
		// Current screen size divided by the ZpConst reference size, per axis.
		return new Vector2( Screen.width / ZpConst.SCREEN_WIDTH, Screen.height / ZpConst.SCREEN_HEIGHT );
	}

	/// <summary>
	/// These spring helpers do nothing when no ZpUIDragCameraCenter is on the object.
	/// </summary>
	public void SetSpringCamEnable( bool _bEnable )
	{
		if( m_UICenter )
			m_UICenter.m_SpringCamera.enabled = _bEnable;
	}

	public void SetSpringCamTarget( Vector3 _vTarget )
	{
		if( m_UICenter )
			m_UICenter.m_SpringCamera.target = _vTarget;
	}

	public void ReSetSpringCamStrength()
	{
		if( m_UICenter )
			m_UICenter.ResetSpringStrength();
	}

	/// <summary>
	/// Toggles the center component itself as well as its spring camera.
	/// </summary>
	public void SetForceEnableSpringCam( bool _bEnable )
	{
		if( m_UICenter )
			m_UICenter.enabled = _bEnable;

		SetSpringCamEnable( _bEnable );
	}

	/// <summary>
	/// Disabling also calls Reset, so no stale press, drag or zoom state survives until input
	/// resumes.
	/// </summary>
	public void SetUICameraEnable( bool _bEnable )
	{
		if( m_UICam == null )
			m_UICam = GetComponent<UICamera>();
		m_UICam.enabled = _bEnable;

		if( !_bEnable )
			Reset();
	}

	/// <summary>
	/// Returns true when the view was outside the bounds. Immediate snaps the camera, otherwise a
	/// world-space SpringPosition of strength 13 eases it back, ignoring time scale. setSize lets
	/// the offset calculation start a size tween.
	/// </summary>
	public bool ConstrainToBounds( bool immediate, bool setSize = true )
	{
		if( mTrans != null && rootForBounds != null )
		{
			mOffset = CalculateConstrainOffset( setSize, mCam.orthographicSize );

			if( mOffset.magnitude > 0f )
			{
				if( immediate )
				{
					mTrans.position -= mOffset;
				}
				else
				{
					SpringPosition sp = SpringPosition.Begin( this.gameObject, mTrans.position - mOffset, 13f );
					sp.ignoreTimeScale = true;
					sp.worldSpace = true;
				}

				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Returns the world offset to subtract from the camera position so the inset viewport lies
	/// inside mBounds, or zero with no root or no children. When not zooming, orthographic and with
	/// a center component, it also recomputes m_fMaxViewCamSize, may start a size tween and writes
	/// move limits into the center component.
	/// </summary>
	protected virtual Vector3 CalculateConstrainOffset( bool _bSetCamScale, float _fCamSize, bool _bStart = false )
	{
		if( rootForBounds == null || rootForBounds.childCount == 0 ) return Vector3.zero;

		Vector4 vGap = m_GetSetGap;
		// Viewport corners in pixels with the gaps applied, e.g. rect xMin 0.1 on a 1000-pixel
		// screen with gap x 20 gives 120.
		Vector3 vScreenMin = new Vector3( mCam.rect.xMin * Screen.width + vGap.x, mCam.rect.yMin * Screen.height + vGap.y, 0f );
		Vector3 vScreenMax = new Vector3( mCam.rect.xMax * Screen.width - vGap.z, mCam.rect.yMax * Screen.height - vGap.w, 0f );
		
		Vector2 vBoundsMin = new Vector2( mBounds.min.x, mBounds.min.y );
		Vector2 vBoundsMax = new Vector2( mBounds.max.x, mBounds.max.y );
		
		Vector3 vCamPosMin = mCam.ScreenToWorldPoint( vScreenMin );
		Vector3 vCamPosMax = mCam.ScreenToWorldPoint( vScreenMax );

		if( !m_bZoom && m_UICenter && mCam.isOrthoGraphic )		// check max view area camsize
		{
			vScreenMax -= vScreenMin;
			vScreenMin = new Vector3( Math.Abs( vScreenMin.x ), Math.Abs( vScreenMin.y ), Math.Abs( vScreenMin.z ) );
			vScreenMin = Vector3.zero;
			Vector3 vMoveScreenSize = Vector3.Lerp( vScreenMin, vScreenMax, _fCamSize );
			
			Vector3 vWorldScreenSize = rootForBounds.InverseTransformPoint( vBoundsMax - vBoundsMin ); // get world size of bounds, calulate normal cam size
			// Doubled because the offset is applied on both sides of the bounds.
			Vector3 vCenterOffset = m_UICenter.m_CenterOffset * 2f;
			Vector3 vScreenSize = vWorldScreenSize - vMoveScreenSize;
			Vector3 v = vWorldScreenSize - vCenterOffset;

			float fCamSize = 0f;
			// find max cam size
			if( _bStart || vCenterOffset.x > vScreenSize.x )	// if x of screen size bigger than x of bounds size, increase max camsize more than (maxcamsize * 2)
				fCamSize = UnityEngine.Mathf.Lerp( 0f, m_fMaxCamSize, v.x / vWorldScreenSize.x );	// calc possible max camsize

			if( _bStart || vCenterOffset.y > vScreenSize.y )
			{
				// Both axes are tried and the smaller candidate wins, so the tighter axis limits
				// the view.
				float fCamSize2 = UnityEngine.Mathf.Lerp( 0f, m_fMaxCamSize, v.y / vWorldScreenSize.y );
				if( fCamSize == 0f || fCamSize2 < fCamSize ) fCamSize = fCamSize2;
			}

			// Zero means neither axis produced a size, and the previous max view size stays.
			if( fCamSize != 0f )
			{
				m_fMaxViewCamSize = fCamSize;
				vMoveScreenSize = Vector3.Lerp( vScreenMin, vScreenMax, m_fMaxViewCamSize );
				vScreenSize = vWorldScreenSize - vMoveScreenSize;
				
				// A running double-tap keeps its longer duration.
				if( !m_bDoubleClick )	m_fCamSizeChangeDuration = DEFAULT_CAMSIZE_CHANGEDURATION;
				if( _bSetCamScale )
				{
					// The argument is a delta from the current full size, as CoroutineSetCamSize
					// expects.
					StopCoroutine( "CoroutineSetCamSize" );
					StartCoroutine( "CoroutineSetCamSize", m_fMaxViewCamSize - mCamFullSize );
				}
			}
	
			// Negative remaining travel is replaced with the center offset on that axis.
			if( vScreenSize.x < 0f )
				vScreenSize.x = m_UICenter.m_CenterOffset.x;

			if( vScreenSize.y < 0f )
				vScreenSize.y = m_UICenter.m_CenterOffset.y;

			// The center component uses these to limit how far it recenters.
			m_UICenter.m_MaxEnableMoveDist = vScreenSize;
			m_UICenter.m_vMinRect = rootForBounds.InverseTransformPoint( mBounds.min );
			m_UICenter.m_vMaxRect = rootForBounds.InverseTransformPoint( mBounds.max );
		}
			
		// NGUI's ConstrainRect gives how far the view rect sticks out of the bounds rect.
		return NGUIMath.ConstrainRect( vBoundsMin, vBoundsMax, vCamPosMin, vCamPosMax );
	}

	protected void UpdateBounds()
	{
		// Must be refreshed after content or camera moves before constraining again.
		if( rootForBounds != null )	mBounds = NGUIMath.CalculateAbsoluteWidgetBounds( rootForBounds );
	}

	protected virtual bool IsPressUI()
	{
		// Any hovered NGUI object counts as touching UI, so the camera leaves that touch alone.
		if( UICamera.hoveredObject != null )
			return true;

		return false;
	}

	public override void Press( bool isPressed )
	{
		// A new press resets drag state so smoothDragStart swallows the first move again.
		if( isPressed )
		{
			mDragStarted = false;
			m_bEnableDrag = true;
		}

		mPressed = isPressed;
		if( m_UICenter )
			m_UICenter.m_bDrag = isPressed;	// start moving actually

		if( rootForBounds != null )
		{
			if( isPressed )
			{
				if( m_UICenter )
				{
					SetSpringCamEnable( false );
					m_UICenter.ResetSpringStrength();
				}

				// On press, momentum, scroll and any SpringPosition are cleared so nothing fights
				// the finger.
				UpdateBounds();
				mMomentum = Vector2.zero;
				mScroll = 0f;
				
				// Remove all spring functionality
				SpringPosition sp = GetComponent<SpringPosition>();
				if( sp != null )
					sp.enabled = false;
			}
			else
			{
				// On release the camera springs back into bounds if MomentumAndSpring is set, the
				// spring camera resumes and onDragFinished fires.
				m_bZoom = false;

				if( dragEffect == UIDragObject.DragEffect.MomentumAndSpring )
					ConstrainToBounds( false );

				SetSpringCamEnable( true );

				if( onDragFinished != null )
					onDragFinished();
			}
		}
	}

	public override void Drag( Vector2 delta )
	{
		// A move of more than 5 units cancels a pending double-tap.
		if( delta.magnitude > 5f )
			m_fDoubleClickStart = 0f;

		if( smoothDragStart && !mDragStarted )
		{
			mDragStarted = true;
			return;
		}

		if( UICamera.currentTouch != null )
		{
			// Clearing these stops NGUI from treating the dragging finger as a click on widgets
			// under it.
			UICamera.currentTouch.current = null;
			UICamera.currentTouch.pressed = null;
		}

		// KeyProcess measures the next delta from this point.
		mPrevMousePoint = m_TouchZero.position;
		m_bZoom = false;

		if( m_UICenter )
		{
			SetSpringCamEnable( false );
			m_UICenter.ResetSpringStrength();
		}

		if( mRoot != null ) delta *= mRoot.pixelSizeAdjustment;

		// Content follows the finger, so the camera moves the opposite way.
		Vector2 offset = Vector2.Scale( delta, -scale );
		mTrans.localPosition += (Vector3)offset;
		// Adds 0.67 of the new impulse, e.g. offset 10 and momentumAmount 35 add 0.67 × 3.5 ≈
		// 2.35.
		mMomentum = Vector2.Lerp( mMomentum, mMomentum + offset * ( 0.01f * momentumAmount ), 0.67f ) ;

		// Without MomentumAndSpring the view is hard-clamped on every drag step, and hitting an
		// edge kills momentum.
		if( dragEffect != UIDragObject.DragEffect.MomentumAndSpring && ConstrainToBounds( true, false ) )
		{			
			if( mOffset.x != 0f )
				mMomentum.x = 0f;	// remove horizontal move velocity in hit the wall

			mMomentum.y = 0f;					// stop move
			mScroll = 0f;

			if( m_UICenter )
				m_UICenter.springStrength = m_UICenter.m_fDefaultSpringStrength * 0.5f;
			mOffset = Vector3.zero;
		}
	}

	protected virtual void PinchToZoom()
	{
		m_bZoom = true;
		// Stops the remaining finger from dragging once the pinch ends.
		m_bEnableDrag = false;
		if( m_UICenter )
		{
			SetSpringCamEnable( false );
			m_UICenter.ResetSpringStrength();
		}

		float fDistance = ( m_TouchZero.position - m_TouchOne.position ).magnitude;
		float fRoundDist = (float)Math.Round( fDistance, 2, MidpointRounding.AwayFromZero ); 
		if( fRoundDist == m_fPrevTouchDistance ) return;
		m_fPrevTouchDistance = fRoundDist;

		Vector2 vTouchZeroPrevPos = m_TouchZero.position - m_TouchZero.deltaPosition;
		Vector2 vTouchOnePrevPos = m_TouchOne.position - m_TouchOne.deltaPosition;
		float fPrevTouchDeltaMag = ( vTouchZeroPrevPos - vTouchOnePrevPos ).magnitude;
		// Positive when the fingers move together, which makes the camera larger, e.g. 200 to 180
		// pixels gives +20.
		float fTouchDeltaMag = fPrevTouchDeltaMag - fDistance;
		if( mCam.isOrthoGraphic )
		{
			// Scaled by zoom speed and NGUI pixel adjustment, then applied as a tween delta.
			float fCamSize = fTouchDeltaMag * orthoZoomSpeed * mRoot.pixelSizeAdjustment;
			m_fCamSizeChangeDuration = DEFAULT_CAMSIZE_CHANGEDURATION;
			StopCoroutine( "CoroutineSetCamSize" );
			StartCoroutine( "CoroutineSetCamSize", fCamSize );
		}
		else
		{
			mCam.fieldOfView += fTouchDeltaMag * perspectiveZoomSpeed;
			mCam.fieldOfView = Mathf.Clamp( mCam.fieldOfView, m_fMinCamSize, m_fMaxCamSize );
		}
	}

	protected virtual void SetCamSize( float _fSize )
	{
		// Clamped to the min and max camera sizes; an unchanged size returns at once.
		_fSize = Mathf.Clamp( _fSize, m_fMinCamSize, m_fMaxCamSize );
		if( _fSize == mCamFullSize ) return;

		float fTempSize = mCamFullSize;
		fullSize = _fSize;
		mCamFullSize = fullSize;

		// The camera is only repositioned when not dragging or while zooming.
		if( !mDragStarted || m_bZoom )
		{
			if( mTrans != null && rootForBounds != null )
			{
				float fAbsCamSize = Mathf.Abs( _fSize - fTempSize );
		
				// if zoom effect recalc cam position between boundery
				Vector4 vGap = m_GetSetGap;
				Vector3 vScreenMin = new Vector3( mCam.rect.xMin * Screen.width + vGap.x, mCam.rect.yMin * Screen.height + vGap.y, 0f );
				Vector3 vScreenMax = new Vector3( mCam.rect.xMax * Screen.width - vGap.z, mCam.rect.yMax * Screen.height - vGap.w, 0f );
				vScreenMin += Vector3.Lerp( Vector3.zero, vScreenMin, fAbsCamSize );
				vScreenMax += Vector3.Lerp( Vector3.zero, vScreenMax, fAbsCamSize );
				vScreenMin = mCam.ScreenToWorldPoint( vScreenMin );
				vScreenMax = mCam.ScreenToWorldPoint( vScreenMax );

				Vector2 vBoundsMin = new Vector2( mBounds.min.x, mBounds.min.y );
				Vector2 vBoundsMax = new Vector2( mBounds.max.x, mBounds.max.y );
		
				// Any overflow is removed at once and momentum is dropped so it does not push back
				// out.
				Vector3 vOffset = NGUIMath.ConstrainRect( vBoundsMin, vBoundsMax, vScreenMin, vScreenMax );
				if( vOffset.magnitude > 0f )
				{
					mMomentum = Vector2.zero;
					mTrans.position -= vOffset;
				}
			}
		}
	}

	protected virtual void OnDoubleClick( Vector2 _vClickPos )
	{
		// Taps on UI never count.
		if( UICamera.hoveredObject != null )
			return;

		// A second tap inside the time window, with no zoom or double-tap already active.
		if( !m_bZoom && !m_bDoubleClick && Time.time - m_fDoubleClickStart < m_fDoubleClickTime )
		{
			if( ( m_TouchCurrent.position - m_TouchZero.position ).magnitude > m_fDoubleClickDist )
				return;

			m_bDoubleClick = true;
			// Picks the opposite zoom state around the midpoint of min view size and max camera
			// size, e.g. min view 2, max 10 gives 6, so size 4 tweens to the max view size.
			float fSize = mCam.orthographicSize < ( m_fMinViewCamSize + ( ( m_fMaxCamSize - m_fMinViewCamSize ) * 0.5f ) ) ? m_fMaxViewCamSize : m_fMinViewCamSize;

			// if zoomout, set pos to touch position
			// if zoomin, set pos to current position
			Vector3 vTargetPos;
			// Only when tweening to the min view size does the camera head for the tapped world
			// point; otherwise it keeps its position.
			if( fSize == m_fMinViewCamSize )
			{
				vTargetPos = mCam.ScreenToWorldPoint( _vClickPos );
			}
			else
			{
				vTargetPos = mTrans.position;
			}
			
			// set cam size and move cam
			SetCamSizeAndMoveCam( vTargetPos, fSize, DOUBLECLICK_CAMSIZE_CHANGEDURATION );
			m_fDoubleClickStart = 0f;
		}
		else
		{
			// Otherwise this tap becomes the first tap, with its position and time kept.
			m_TouchCurrent = m_TouchZero;
			m_fDoubleClickStart = Time.time;
		}
	}

	public void MoveCameraForHideUI()
	{
		// A size of 0 makes SetCamSizeAndMoveCam keep the current size.
		Vector3 vTargetPos = GetMovePosibleWorldPosition( mTrans );
		if( mTrans.position != vTargetPos )
			SetCamSizeAndMoveCam( vTargetPos, 0f, DOUBLECLICK_CAMSIZE_CHANGEDURATION );
	}

	/// <summary>
	/// The base versions return zero distance and the target's own local position; rootForBounds
	/// must be set for the world conversions.
	/// </summary>
	public virtual Vector3 GetMovePosibleLocalDistance()
	{
		return Vector3.zero;
	}

	public Vector3 GetMovePosibleWorldDistance()
	{
		return GetTransformPointFromRoot( GetMovePosibleLocalDistance() );
	}

	public virtual Vector3 GetMovePosibleLocalPosition( Transform _Target )
	{
		return _Target.localPosition;
	}

	public Vector3 GetMovePosibleWorldPosition( Transform _Target )
	{
		return GetTransformPointFromRoot( GetMovePosibleLocalPosition( _Target ) );
	}

	public Vector3 GetTransformPointFromRoot( Vector3 _vLocalPos )
	{
		return rootForBounds.TransformPoint( _vLocalPos );
	}

	public Vector3 GetInverseTransformPointFromRoot( Vector3 _vWorldPos )
	{
		return rootForBounds.InverseTransformPoint( _vWorldPos );
	}

	/// <summary>
	/// Briefly places and sizes the camera at the target to measure the bounds overflow, restores
	/// it, then tweens there with CoroutineSetCamPosAndSize. Returns the corrected target.
	/// </summary>
	public virtual Vector3 SetCamSizeAndMoveCam( Vector3 _vPos, float _fSize = 0f, float _fDuration = DOUBLECLICK_CAMSIZE_CHANGEDURATION, bool _bDoubleClick = true, bool _bCenterOffset = false )
	{
		if( _fSize == 0f ) _fSize = mCam.orthographicSize;
		if( _fDuration == 0f ) _fDuration = DEFAULT_CAMSIZE_CHANGEDURATION;

		Vector3 vMovePos = _vPos;
		Vector3 vOriPos = mTrans.position;
		mTrans.position = vMovePos;
		if( mCam.isOrthoGraphic )
			mCam.orthographicSize = _fSize;

		// A double-tap reuses current bounds; other moves refresh them first.
		if( !_bDoubleClick )	UpdateBounds();

		// calc camera bounary offset
		Vector3 vOffset = CalculateConstrainOffset( false, _fSize );
		if( vOffset.magnitude > 0f )
			vMovePos -= vOffset;

		// The center offset is applied against the move direction on each axis; an axis that does
		// not move is left alone.
		if( _bCenterOffset )
		{
			//calc camera center offset
			Vector3 vWorldCenterOffset = rootForBounds.TransformPoint( m_UICenter.m_CenterOffset );
			if( vWorldCenterOffset.x != 0f )
			{
				if( vMovePos.x > vOriPos.x )
					vMovePos.x -= vWorldCenterOffset.x;
				else if( vMovePos.x < vOriPos.x )
					vMovePos.x += vWorldCenterOffset.x;
			}

			if( vWorldCenterOffset.y != 0f )
			{
				if( vMovePos.y > vOriPos.y )
					vMovePos.y -= vWorldCenterOffset.y;
				else if( vMovePos.y < vOriPos.y )
					vMovePos.y += vWorldCenterOffset.y;
			}
		}

		// Restoring here leaves all visible motion to the coroutine.
		if( mCam.isOrthoGraphic )
			mCam.orthographicSize = mCamFullSize;
		mTrans.position = vOriPos;

		m_fCamSizeChangeDuration = _fDuration;
		StopCoroutine( "CoroutineSetCamSize" );
		StopCoroutine( "CoroutineSetCamPosAndSize" );
		// The size travels as a delta from mCamFullSize, matching what the coroutine adds back.
		StartCoroutine( "CoroutineSetCamPosAndSize", new ZpParameter( vMovePos, _fSize - mCamFullSize, _bDoubleClick ) );

		return vMovePos;
	}

	/// <summary>
	/// Clears every input flag so the next touch starts from scratch.
	/// </summary>
	public virtual void Reset()
	{
		m_bUIClick = false;
		m_bEnableDrag = false;
		mDragStarted = false;
		mPressed = false;
		m_bZoom = false;
		m_fDoubleClickStart = 0f;

		if( m_UICenter )
			m_UICenter.m_bDrag = false;
	}

	protected virtual IEnumerator CoroutineSetCamSize( float _fSize )
	{
		// _fSize is a delta; zero ends at once. It is applied linearly over
		// m_fCamSizeChangeDuration, e.g. delta 1 over 0.1 s at 0.02 s frames adds 0.2 per frame.
		if( _fSize == 0f )
			yield break;

		float fSize = 0f;
		float fDuration = 0f;
		float fOriSize = mCamFullSize;
		
		while( fDuration < m_fCamSizeChangeDuration )
		{
			fDuration += m_fTimeDelta;
			fSize = _fSize * ( fDuration / m_fCamSizeChangeDuration );
			SetCamSize( fOriSize + fSize );

			yield return null;
		}
	}

	protected virtual IEnumerator CoroutineSetCamPosAndSize( ZpParameter _param )
	{
		// Parameter order is target position, size delta, double-tap flag.
		Vector3 vTargetPos = (Vector3)_param[0];
		float fTargetSize = (float)_param[1];
		bool bDoubleClick = (bool)_param[2];

		float fSize = 0f;
		float fOriSize = mCamFullSize;
		float fResultSize = 0f;

		Vector3 vOffset = Vector3.zero;
		Vector3 vOriPos = mTrans.position;
		if( m_UICenter )
			m_UICenter.m_bDrag = ( !bDoubleClick );

		// TweenFactor runs 0 to 1 over the duration and disables itself when done, which ends the
		// loop.
		TweenFactor tweenFactor = TweenFactor.Begin( this.gameObject, m_fCamSizeChangeDuration, 0f, 1f );
		if( m_MoveCamTweenPosCurve != null )
		{
			tweenFactor.animationCurve = m_MoveCamTweenPosCurve;
		}
		else
		{
			tweenFactor.method = UITweener.Method.EaseInOut;
		}

		while( tweenFactor.enabled )
		{
			fSize = fTargetSize * tweenFactor.factor;
			// Sizes during the move stay within the view range.
			fResultSize = Mathf.Clamp( fOriSize + fSize, m_fMinViewCamSize, m_fMaxViewCamSize );
			if( fResultSize != mCamFullSize ) {
				fullSize = fResultSize;
				mCamFullSize = fullSize;
			}
			
			mTrans.position = Vector3.Lerp( vOriPos, vTargetPos, tweenFactor.factor );
			// Repeated each frame so the spring camera cannot pull against the tween.
			SetSpringCamEnable( false );
			
			yield return null;
		}
		mTrans.position = vTargetPos;
		if( m_UICenter && bDoubleClick )
		{
			m_UICenter.m_bDrag = false;
			SetSpringCamEnable( true );
			SetSpringCamTarget( mTrans.position );
			m_UICenter.ResetSpringStrength();
		}

		// A final snap keeps the end position inside the bounds.
		ConstrainToBounds( true, false );

		m_bDoubleClick = false;
	}

	/// <summary>
	/// Starts a tween back to the nearest view limit when the orthographic size is outside the view
	/// range; returns true if one was started.
	/// </summary>
	private bool ResizeCamInViewSize()
	{
		if( mCam.orthographic )
		{
			if( mCam.orthographicSize > m_fMaxViewCamSize )
			{
				StopCoroutine( "CoroutineSetCamSize" );
				StartCoroutine( "CoroutineSetCamSize", m_fMaxViewCamSize - mCam.orthographicSize );
				return true;
			}
			else if( mCam.orthographicSize < m_fMinViewCamSize )
			{
				StopCoroutine( "CoroutineSetCamSize" );
				StartCoroutine( "CoroutineSetCamSize", m_fMinViewCamSize - mCam.orthographicSize );
				return true;
			}
		}

		return false;
	}

	protected virtual void KeyProcess()
	{
		// Input is ignored while a double-tap tween runs.
		if( m_bDoubleClick ) { m_fDoubleClickStart = 0f; return; }

		// Only the first two touches are read.
		var iTouchCheckCount = Mathf.Clamp( Input.touchCount, 0, 2 );
		for( var i = 0; i < iTouchCheckCount; ++i )	// max touch count is two
		{
			if( i == 0 )
			{
				m_TouchZero = Input.GetTouch( i );
				if( m_TouchZero.phase == TouchPhase.Began )
				{
					// A first finger on empty space starts a camera press; on UI it marks the
					// gesture as a UI click.
					if( !IsPressUI() )
					{
						m_bUIClick = false;
						mPrevMousePoint = m_TouchZero.position;
						Press( true );
					}
					else
					{
						m_bUIClick = true;
						m_fDoubleClickStart = 0f;
					}
				}
			}
			else if( i == 1 )
			{
				m_TouchOne = Input.GetTouch( i );
				// A second finger always cancels a pending double-tap.
				m_fDoubleClickStart = 0f;
				
				if( m_TouchOne.phase == TouchPhase.Began )
				{
					if( !m_bUIClick && !IsPressUI() )
					{
						m_bUIClick = false;	
					}
					else
					{
						// A second finger on UI ends any zoom and springs the size back into
						// range.
						m_bZoom = false;
						m_bUIClick = true;
						ResizeCamInViewSize();
					}
				}
			}
		}

		if( Input.touchCount == 0 )
		{
			// With no touches, all state resets and the size snaps back into the view range.
			mPressed = false;
			m_bUIClick = false;
			mDragStarted = false;
			m_bEnableDrag = true;
			m_bZoom = false;

			ResizeCamInViewSize();
		}
		else if( Input.touchCount == 1 && m_TouchZero.phase == TouchPhase.Ended )
		{
			// Releasing a single finger ends the press, then checks for a double-tap.
			Press( false );
			OnDoubleClick( m_TouchZero.position );
		}
		else if( Input.touchCount == 2 && m_TouchOne.phase == TouchPhase.Ended )
		{
			if( !IsPressUI() )
			{
				m_bZoom = false;
				m_bUIClick = false;
				ResizeCamInViewSize();
			}
		}
		else if( Input.touchCount == 1 )
		{
			ResizeCamInViewSize();
		}

		if( mPressed && Input.touchCount == 1 && m_TouchZero.phase == TouchPhase.Moved )
		{
			if( m_bEnableDrag )
			{
				Vector2 vOffset = m_TouchZero.position - mPrevMousePoint;
				// Scaled by mCamFullSize so a larger view pans further per pixel.
				Drag( vOffset * mCamFullSize );
			}
			else
			{
				// First move after a pinch only resyncs the reference point.
				m_bEnableDrag = true;
				mPrevMousePoint = m_TouchZero.position;
			}
		}

		if( Input.touchCount == 2 )
		{
			if( m_TouchZero.phase == TouchPhase.Moved || m_TouchOne.phase == TouchPhase.Moved )
			{
				// Pinch only when not touching UI.
				if( !IsPressUI() )
					PinchToZoom();
			}
		}
	}

	protected void Update()
	{
		// Computed even during a fade so the coroutines see a fresh delta.
		m_fTimeDelta = UpdateRealTimeDelta();

		// No input or momentum until the global GUI has faded in.
		if( !ZpGlobals.GlobalGUI.IsFadeInEnd() ) return;

		if( m_UICam.enabled )
			KeyProcess();

		if( mPressed )
		{
			// Remove all spring functionality
			SpringPosition sp = GetComponent<SpringPosition>();
			
			if( sp != null )
				sp.enabled = false;
			
			mScroll = 0f;
		}
		else
		{
			// Smoothly update the momentum
			mMomentum += scale * ( mScroll * 20f );
			mScroll = NGUIMath.SpringLerp( mScroll, 0f, 20f, m_fTimeDelta );
			
			// Move the scroll view
			if( mMomentum.magnitude > 0.01f )
			{
				// SpringDampen returns this frame's step and decays mMomentum.
				mTrans.localPosition += (Vector3)NGUIMath.SpringDampen( ref mMomentum, 9f, m_fTimeDelta );
				UpdateBounds();
				
				// If we're not supposed to be restrained by the bounds, just leave it
				if( !ConstrainToBounds( ( dragEffect == UIDragObject.DragEffect.MomentumAndSpring ? false : true ), false ) )
				{
					// Remove all spring functionality
					SpringPosition sp = GetComponent<SpringPosition>();
					if( sp != null )
						sp.enabled = false;
				}
				else
				{
					// Hitting an edge stops horizontal momentum only if the overflow was
					// horizontal; vertical momentum always stops.
					if( mOffset.x != 0f )
						mMomentum.x = 0f;	// remove horizontal move velocity in hit the wall
					
					mMomentum.y = 0f;					// stop move
					mScroll = 0f;

					if( m_UICenter )
						m_UICenter.springStrength = m_UICenter.m_fDefaultSpringStrength * 0.5f;
					mOffset = Vector3.zero;
				}
				
				// The final dampen is skipped because this frame already moved.
				return;
			}
		
			mScroll = 0f;
		}
		
		// Dampen the momentum
		NGUIMath.SpringDampen( ref mMomentum, 9f, m_fTimeDelta );
	}

	protected void LateUpdate()
	{
		// adjust camera rect
		if( m_TopLeft != null && m_BottomRight != null )
		{
			// Viewport rect from the two markers, e.g. TL (100,700) and BR (900,100) on 1000×800
			// gives x 0.1, y 0.125, w 0.8, h 0.75.
			Vector3 vTL = sourceCamera.WorldToScreenPoint( m_TopLeft.position );
			Vector3 vBR = sourceCamera.WorldToScreenPoint( m_BottomRight.position );
			Rect rt = new Rect( vTL.x / Screen.width, vBR.y / Screen.height, ( vBR.x - vTL.x ) / Screen.width, ( vTL.y - vBR.y ) / Screen.height );
			// Size follows the rect height, e.g. fullSize 4 with h 0.75 gives 3.
			float fViewSize = fullSize * rt.height;
			if( rt != mCam.rect ) mCam.rect = rt;

			if( mCam.orthographicSize != fViewSize )
			{
				// The mirror is synced before the size changes, so later tweens start from
				// fullSize.
				mCamFullSize = fullSize;

				mCam.orthographicSize = fViewSize;
			}
		}
	}
}
