/*
 * Base component for NGUI popup dialogs: it animates opening and closing with scale, position and
 * alpha tweens, keeps the popup in the global GUI popup list while it is enabled, and after
 * closing either destroys the root or keeps it. Opening runs through OnEnable into
 * SetPopupStartPosition, which runs Initialize once and tweens the popup from a start point to its
 * show position. Finished tweens invoke "TweenEnd" or "Close" by name on the event receiver. The
 * m_bTweenStart flag is raised while a tween runs and blocks closing. The two static flags are
 * shared by every popup and are consumed by the next SetPopupStartPosition call.
 */
using UnityEngine;
using System.Collections;

public class ZpPopupDialogBase : ZpMoveMenuUI
{
	/// <summary>
	/// When left null, Root and every other use fall back to this component's own GameObject.
	/// </summary>
	protected GameObject m_objRoot;
	protected GameObject m_objEventReceiver;
	public GameObject m_TweenScale;
	public UILabel m_LabelTitle;
	/// <summary>
	/// Initialize fills each label in this array with the localized OK text; the array must not be
	/// null.
	/// </summary>
	public UILabel[] m_LbConfirmation;
	public UILabel[] m_LbCancel;
	
	/// <summary>
	/// When true, IsClosePossible always returns false, so button, ESC and auto-close requests are
	/// refused.
	/// </summary>
	public bool m_bClosePossibleAfterDestroy;

	public bool m_bAddPopupList = true;
	
	/// <summary>
	/// Scale the opening tween grows from and the closing tween shrinks back to, so a closed popup
	/// ends at zero size.
	/// </summary>
	private Vector3 m_vTweenStartScale = Vector3.zero;
	protected float m_fDuration = 0.2f;
	protected float m_fCloseDuration = 0.2f;
	
	protected Vector3 m_vStartPos = Vector3.zero;
	
	// Prepare to close by default after the Dialog component is removed.
	protected bool m_bCloseAfterDestroy = true;
	
	/// <summary>
	/// Every UIPanel under Root, inactive ones included, gathered by AddChildPanel; each fades in
	/// and out with its own TweenAlpha.
	/// </summary>
	private UIPanel[] m_arrayTweenAlphaPanel;
	private bool m_bStart;
	private bool m_bInitialize;
	private bool m_bStartCurrentTransform;
	public static bool m_bForceStartCenter = false;
	private bool m_bStartCenter;
	/// <summary>
	/// Raised when a show or close tween starts and cleared by TweenEnd, CloseEndAction and
	/// OnDisable.
	/// </summary>
	private bool m_bTweenStart;
	public static bool m_bForceStartClickPos;
	/// <summary>
	/// Set after the first successful RepositionPopup, so later calls without _bForced do nothing.
	/// </summary>
	private bool m_bRepositionPopup;
	
	/// <summary>
	/// Object selected in NGUI when Initialize ran; it serves as the anchor the popup flies out of
	/// and back into.
	/// </summary>
	protected GameObject m_objSelected;
	protected Camera m_Cam;
	
	// after close call function...
	protected string m_strCloseCallFunction;
	
	/// <summary>
	/// Root of the popup hierarchy; this GameObject is used when m_objRoot is unset.
	/// </summary>
	public GameObject Root
	{
		get { return m_objRoot == null ? gameObject : m_objRoot; }
	}
	
	/// <summary>
	/// Object that receives the tween-finished callbacks by name; defaults to this GameObject,
	/// which holds TweenEnd and Close.
	/// </summary>
	protected GameObject mEventReceiver
	{
		get { return m_objEventReceiver == null ? gameObject : m_objEventReceiver; }
	}
	
	public bool m_SetIsCloseAfterDestroy
	{
		set { m_bCloseAfterDestroy = value; }
	}
	
	public bool m_SetStartCurrentTransform
	{
		set { m_bStartCurrentTransform = value; }
	}
	
	public bool IsStart
	{
		get { return m_bStart; }
	}
	
	/// <summary>
	/// Runs lazily from the show paths while m_bInitialize is false. The flag is set before the
	/// m_TweenScale check, so Initialize runs only once even when there is no scale target.
	/// </summary>
	protected virtual void Initialize( bool _bIgnoreTimeScale = true )
	{
		m_objSelected = UICamera.selectedObject;
		
		m_bInitialize = false;
		
		// Set timescale option...
		SetIgnoreTimeScale( _bIgnoreTimeScale );
		
		// Search child - panel
		AddChildPanel();
		
		m_bInitialize = true;
		
		if( m_TweenScale == null )
			return;
		
		TweenScale tweenScale = m_TweenScale.GetComponent<TweenScale>();
		if( tweenScale == null )
			tweenScale = m_TweenScale.AddComponent<TweenScale>();
		
		// The curve goes from (0,0) to (1,1). Its tangents start steep and flatten at the end, so
		// the growth slows as the popup reaches full size.
		tweenScale.animationCurve = new AnimationCurve(
			new Keyframe(0f, 0f, 0f, 1f), // start
			new Keyframe(1f, 1f, 1f, 0f)  // end
		);
		
		tweenScale.duration = m_fDuration;
		tweenScale.from = m_vTweenStartScale;
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		
		m_TweenScale.transform.localScale = m_vTweenStartScale;
		
		// These values set up the base class's move tween. Show later moves m_TweenScale back to
		// this captured local position and calls TweenEnd when it finishes.
		m_objMove = m_TweenScale;
		m_ShowPos = m_TweenScale.transform.localPosition;
		m_strShowFinishedCallFunction = "TweenEnd";
		
		//OK, Confirm, Cancel string Set
		if( m_LbConfirmation.Length > 0 )
		{
			for( int i = 0 ; i < m_LbConfirmation.Length ; i++ )
				m_LbConfirmation[i].text = ZpGlobalText.Instance.GetString( "Popup_Btn_OK" );
		}
		
		if( m_LbCancel.Length > 0 )
		{
			for( int i = 0 ; i < m_LbCancel.Length ; i++ )
				m_LbCancel[i].text = ZpGlobalText.Instance.GetString( "Popup_Btn_Cancel" );
		}
	}
	
	protected void OnEnable()
	{
		// Positioning runs before registration, so the entry tween has already started when the
		// popup joins the global list.
		SetPopupStartPosition( m_objSelected );
		
		AddPopupList();
	}
	
	protected void OnDisable()
	{
		// The force flags are cleared on disable so that a forced start option cannot carry over
		// to the next popup that opens.
		m_bForceStartCenter = false;
		m_bForceStartClickPos = false;
		m_bTweenStart = false;
		
		RemovePopupList();
	}
	
	void Start()
	{
		StartActionWithStart();
	}
	
	protected virtual void StartActionWithStart()
	{
		m_bStart = true;
	}
	
	/// <summary>
	/// Only acts on a parentless Root. It moves Root to random integer x and y coordinates with z
	/// at 0. With a parent, it returns without setting m_bRepositionPopup, so a later call can
	/// still try.
	/// </summary>
	public void RepositionPopup( bool _bForced = false )
	{
		if( _bForced || !m_bRepositionPopup )
		{
			if( Root != null )
			{
				if( Root.transform.parent != null )
					return;
				
				Root.transform.localPosition =
					new Vector3( (float)NGUITools.RandomRange( -99999, 100000 ), 
					            (float)NGUITools.RandomRange( -99999, 100000 ), 
					            0 );
				
				m_bRepositionPopup = true;
			}
		}
	}
	
	public Bounds GetBounds()
	{
		return NGUIMath.CalculateAbsoluteWidgetBounds( transform );
	}
	
	public bool CheckBoundsOverlap( Bounds _targetBounds )
	{
		return GetBounds().Intersects( _targetBounds );
	}
	
	protected void AddChildPanel()
	{
		// The true argument includes inactive children, so panels that are hidden now still get a
		// fade tween for when they appear.
		m_arrayTweenAlphaPanel = Root.GetComponentsInChildren<UIPanel>( true );
		
		for( int i = 0 ; i < m_arrayTweenAlphaPanel.Length ; i ++ )
		{
			TweenAlpha _tweenAlpha = m_arrayTweenAlphaPanel[i].gameObject.GetComponent<TweenAlpha>();
			if( _tweenAlpha == null )
				_tweenAlpha = m_arrayTweenAlphaPanel[i].gameObject.AddComponent<TweenAlpha>();
			
			// With m_bStartCurrentTransform set, from is left alone, so the fade starts from
			// whatever alpha the panel already has.
			if( !m_bStartCurrentTransform )
				_tweenAlpha.from = 0;
			
			_tweenAlpha.to = 1;
			_tweenAlpha.duration = m_fDuration;
			_tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
		}
	}
	
	public void SetPopupStartPosition( GameObject _selectedObj = null )
	{
		if( !m_bInitialize )
		{
			Initialize();
		}
		
		m_bTweenStart = true;
		
		// The static force flags override the instance setting once and are cleared at once. For
		// example, SetIsStartCenterPosition(true) on any popup makes the next popup to open skip
		// the click-position lookup.
		if( m_bForceStartCenter )
			m_bStartCenter = true;
		else if( m_bForceStartClickPos )
			m_bStartCenter = false;
		
		m_bForceStartCenter = false;
		m_bForceStartClickPos = false;
		
		// Without a scale target there is nothing to move, so the open completes immediately.
		if( m_TweenScale == null )
		{
			TweenEnd();
			return;
		}
		
		// The start point is recomputed only for click-position starts with a selected object and
		// a camera. Otherwise the current m_vStartPos is kept, which is zero or the value given to
		// SetStartCenterPosition.
		if( !m_bStartCenter )
		{
			if( _selectedObj != null )
			{
				SetCamera();
				if( m_Cam != null )
				{
					m_vStartPos = GetStartPositionFromSelectedObj( _selectedObj );
				}
			}
		}
		
		TweenPosition tweenPosition = TweenPosition.Begin( m_TweenScale, m_fDuration, m_ShowPos );
		tweenPosition.from = m_vStartPos;
		tweenPosition.method = UITweener.Method.EaseIn;
		tweenPosition.eventReceiver = mEventReceiver;
		tweenPosition.callWhenFinished = m_strShowFinishedCallFunction;
		tweenPosition.ignoreTimeScale = m_bIgnoreTimeScale;
	}
	
	/// <summary>
	/// Maps the selected object's screen position into Root's local space: world to screen through
	/// the selected object's own camera, screen to world through m_Cam, then world to Root-local.
	/// Returns zero when the object, m_Cam or the object's camera is missing.
	/// </summary>
	public virtual Vector3 GetStartPositionFromSelectedObj( GameObject _SelectedObj )
	{
		if( _SelectedObj == null )
			return Vector3.zero;
		
		if( m_Cam == null )
			SetCamera();
		
		if( m_Cam == null )
			return Vector3.zero;
		
		Vector3 vPos = Vector3.zero;
		
		Camera _SelfCamera = null;
		
		// For this context, find object's camera. this camera is find object's camera's child [EX : CameraGUI...]
		_SelfCamera = _SelectedObj.camera;
		
		if( _SelfCamera == null )
		{
			// Climbs to the topmost ancestor and then searches its children for a UICamera. A
			// selected object without a parent leaves _trParent null, and the search is skipped.
			Transform _trParent = _SelectedObj.transform.parent;
			while( _trParent != null )
			{
				if( _trParent.parent == null )
					break;
				_trParent = _trParent.parent;
			}
			
			if( _trParent != null )
			{
				UICamera _uiCamera = _trParent.GetComponentInChildren<UICamera>();
				if( _uiCamera != null )
					_SelfCamera = _uiCamera.GetComponent<Camera>();
			}
		}
		
		if( _SelfCamera != null )
		{
			Vector3 v = _SelfCamera.WorldToScreenPoint( _SelectedObj.transform.position );
			vPos = Root.transform.InverseTransformPoint( m_Cam.ScreenToWorldPoint( v ) );
		}
		
		return vPos;
	}
	
	/// <summary>
	/// Keeps an existing camera. Otherwise it takes the first Camera under this object and then one
	/// in Root's parents.
	/// </summary>
	private void SetCamera()
	{
		if( m_Cam == null )
		{
			m_Cam = GetComponentInChildren<Camera>();
			if( m_Cam == null )
			{
				m_Cam = NGUITools.FindInParents<Camera>( Root );
			}
		}
	}
	
	private void PopCloaseStack()
	{
		CloseEndAction();
		
		if( m_bCloseAfterDestroy )
			Destroy( Root );
		else
			OnDestroy();
	}
	
	/// <summary>
	/// Named "Close" so it can be the default callWhenFinished of the closing tweens.
	/// CloseEndAction runs before the root is destroyed or kept.
	/// </summary>
	protected virtual void Close()
	{
		CloseEndAction();
		if( m_bCloseAfterDestroy )
			Destroy( Root );
		else
			OnDestroy();
	}
	
	/// <summary>
	/// Finish callback of the opening tweens. Clearing m_bTweenStart is what lets IsClosePossible
	/// succeed afterwards.
	/// </summary>
	protected virtual void TweenEnd()
	{
		m_bTweenStart = false;
		
		ZpGlobals.GlobalGUI.CheckOverlapPopup( this );
		
		// Tween was finished. Please to check!!
		ShowEndAction();
	}
	
	protected virtual void ShowEndAction()
	{
	}
	
	protected virtual void CloseEndAction()
	{
		// The stored event name is broadcast only when it is set. An empty or null name skips the
		// broadcast.
		if( !string.IsNullOrEmpty( m_strCloseCallFunction ) )
			ZpEventListener.Broadcast( m_strCloseCallFunction );
		
		m_bTweenStart = false;
		
		RemovePopupList();
		
		OnDestroy();
	}
	
	protected virtual void CloseStartAction()
	{
		// Stopping the auto-close coroutine here keeps a manual close from being followed by a
		// second, delayed close.
		StopCoroutine("CoroutineAutoCloseAfterDelayTime");
		
		ZpEventListener.Broadcast( "CloseTweetBoxInPopup" );
	}
	
	public void SetCloseCallFunction( string _strCloseCallFunction )
	{
		m_strCloseCallFunction = _strCloseCallFunction;
	}
	
	/// <summary>
	/// With a scale target, closing is refused only while a tween runs and the scale is not exactly
	/// one. For example, a popup at scale 0.6 mid-open is refused, and the same popup at scale one
	/// is allowed. Without a scale target, any running tween refuses.
	/// </summary>
	public virtual bool IsClosePossible()
	{
		if( m_bClosePossibleAfterDestroy )
			return false;
		
		if( m_TweenScale != null )
		{
			if( m_bTweenStart && m_TweenScale.transform.localScale != Vector3.one )
			{
				return false;
			}
		}
		else if( m_bTweenStart )
		{
			return false;
		}
		
		return true;
	}
	
	private bool IsSelectedObjEmpty()
	{
		return m_objSelected == null || !ZpUtility.GetActive( m_objSelected );
	}
	
	public override bool IsPossibleActive()
	{
		return IsClosePossible();
	}
	
	/// <summary>
	/// The popup shrinks back toward its start point only while the selected object still exists
	/// and is active. Otherwise it shrinks toward the local origin.
	/// </summary>
	protected virtual Vector3 GetHidePos()
	{
		return IsSelectedObjEmpty() ? Vector3.zero : m_vStartPos; 
	}
	
	public virtual bool PressButton_Close()
	{
		if( IsClosePossible() )
		{
			m_bTweenStart = true;
			CloseStartAction();
			CloseTweenAlphaScale( GetHidePos() );
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Same as PressButton_Close but skips IsClosePossible, so it also interrupts a running tween.
	/// </summary>
	public void ForceClose()
	{
		m_bTweenStart = true;
		CloseStartAction();
		CloseTweenAlphaScale(GetHidePos());
	}
	
	public virtual void PressESCkey_Close()
	{	
		if( IsClosePossible() )
		{
			m_bTweenStart = true;
			
			// A popup nested under another popup takes that parent popup's start position as its
			// hide target. GetHidePos still returns zero if the selected object is gone.
			Transform _ParentTransform = Root.transform.parent;
			if( _ParentTransform )
			{
				ZpPopupDialogBase _Popup = NGUITools.FindInParents<ZpPopupDialogBase>( _ParentTransform.gameObject );
				if( _Popup )
				{
					m_vStartPos = _Popup.GetStartPosition();
				}
			}
			
			CloseStartAction();
			
			CloseTweenAlphaScale( GetHidePos() );
		}
	}
	
	public void SetCamera( Camera _Cam )
	{
		m_Cam = _Cam;
	}
	
	/// <summary>
	/// With _bForcedSet true, the choice is also written to a static flag. The next
	/// SetPopupStartPosition on any popup consumes that flag.
	/// </summary>
	public void SetIsStartCenterPosition( bool _bCenter, bool _bForcedSet = true )
	{
		m_bStartCenter = _bCenter;
		if( _bForcedSet )
		{
			if( _bCenter )
				m_bForceStartCenter = true;
			else
				m_bForceStartClickPos = true;
		}
	}
	
	public void SetStartCenterPosition( Vector3 _vPos )
	{
		m_vStartPos = _vPos;
	}
	
	public Vector3 GetStartPosition()
	{
		return m_vStartPos;
	}
	
	protected void AddPopupList()
	{
		// The popup registers only if m_bAddPopupList is set and the global GUI exists. Removal
		// ignores m_bAddPopupList.
		if( m_bAddPopupList && ZpGlobals.GlobalGUI )
			ZpGlobals.GlobalGUI.AddPopupList( this );
	}
	
	protected virtual void RemovePopupList()
	{
		if( ZpGlobals.GlobalGUI )
			ZpGlobals.GlobalGUI.RemovePopupList( this );
	}
	
	private void SetActive( bool _bActive )
	{
		// The active state is changed only when it differs, so repeated calls do not toggle Root
		// again.
		if( NGUITools.GetActive( Root ) != _bActive )
		{
			NGUITools.SetActiveSelf( Root, _bActive );
		}
	}
	
	/// <summary>
	/// Fades every cached panel from 0 to 1. When there is a scale target, it also grows
	/// m_TweenScale from m_vTweenStartScale to one and moves it through the base Show. The finish
	/// callback goes on the Show call, or on the last panel's fade when there is no scale target.
	/// </summary>
	public virtual void ShowTweenAlphaScale( Vector3 _vStartPos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		if( !m_bInitialize )
		{
			Initialize();
		}
		
		m_bTweenStart = true;
		
		AddPopupList();
		SetActive( true );
		SetButtonEnable( true );
		
		if( m_arrayTweenAlphaPanel == null )
		{
			TweenEnd();	
			return;
		}
		
		TweenAlpha tweenAlpha;
		
		for( int i = 0 ; i < m_arrayTweenAlphaPanel.Length ; i ++ )
		{
			if( m_arrayTweenAlphaPanel[i] == null )
				continue;
			
			tweenAlpha = TweenAlpha.Begin( m_arrayTweenAlphaPanel[i].gameObject, m_fDuration, 1 );
			if( !m_bStartCurrentTransform )
				tweenAlpha.from = 0;
			
			tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			tweenAlpha.method = UITweener.Method.EaseIn;
			if( m_TweenScale == null && i == m_arrayTweenAlphaPanel.Length - 1 )
			{
				tweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
				
				tweenAlpha.callWhenFinished = ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction;
			}
		}
		
		// With no scale target and no panels, no tween would ever report completion, so TweenEnd
		// is called directly.
		if( m_TweenScale == null )
		{
			if( m_arrayTweenAlphaPanel.Length == 0 )
				TweenEnd();	
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( m_TweenScale, m_fDuration, Vector3.one );
		if( !m_bStartCurrentTransform )
			tweenScale.from = m_vTweenStartScale;
		
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		
		// With m_bStartCurrentTransform, the move starts from where the popup already is instead
		// of _vStartPos.
		Show( true, m_fDuration, 0,
			  m_TweenScale, !m_bStartCurrentTransform ? _vStartPos : m_TweenScale.transform.localPosition, UITweener.Method.EaseIn,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction );
		ShowHideMaterial( true, m_fDuration );
	}
	
	/// <summary>
	/// Mirrors the show path with EaseOut and m_fCloseDuration. Buttons are disabled first, and the
	/// default finish callback is "Close", so the popup is closed when the tweens end.
	/// </summary>
	public virtual void CloseTweenAlphaScale( Vector3 _vHidePos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		m_bTweenStart = true;
		
		SetActive( true );
		SetButtonEnable( false );
		
		if( m_arrayTweenAlphaPanel == null )
		{
			Close();
			return;
		}
		
		TweenAlpha tweenAlpha;
		for( int i = 0 ; i < m_arrayTweenAlphaPanel.Length ; i ++ )
		{
			if( m_arrayTweenAlphaPanel[i] == null )
				continue;
			
			tweenAlpha = TweenAlpha.Begin( m_arrayTweenAlphaPanel[i].gameObject, m_fCloseDuration, 0 );
			tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			tweenAlpha.method = UITweener.Method.EaseOut;
			
			// Without a scale target, the last panel's fade carries the close callback, and the
			// method returns before the scale and move steps, which would need m_TweenScale.
			if( m_TweenScale == null && i == m_arrayTweenAlphaPanel.Length - 1 )
			{
				tweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
				tweenAlpha.callWhenFinished = ( _CallFunction == null ) ? "Close" : _CallFunction;
				return;
			}
		}
		
		if( m_TweenScale == null && m_arrayTweenAlphaPanel.Length == 0 )
		{
			Close();
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( m_TweenScale, m_fCloseDuration, m_vTweenStartScale );
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenScale.method = UITweener.Method.EaseOut;
		
		// The hide target is stored before Show(false, ...) is called. The move starts from the
		// popup's current local position.
		m_HidePos = _vHidePos;
		
		Show( false, m_fCloseDuration, 0,
			  m_TweenScale, m_TweenScale.transform.localPosition, UITweener.Method.EaseOut,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? "Close" : _CallFunction );
		ShowHideMaterial( false, m_fCloseDuration );
	}
	
	/// <summary>
	/// Same show sequence as ShowTweenAlphaScale, but on caller-given objects: a single fade on
	/// _TweenAlpha and the scale and move on _TweenScale. A null _TweenAlpha ends the show at once
	/// through TweenEnd.
	/// </summary>
	public virtual void ShowTweenAlphaScale( ref GameObject _TweenAlpha, ref GameObject _TweenScale, Vector3 _vStartPos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		if( !m_bInitialize )
		{
			Initialize();
		}
		
		m_bTweenStart = true;
		
		AddPopupList();
		SetActive( true );
		SetButtonEnable( true );
		
		if( _TweenAlpha == null )
		{
			TweenEnd();	
			return;
		}
		
		TweenAlpha tweenAlpha = TweenAlpha.Begin( _TweenAlpha, m_fDuration, 1 );
		if( !m_bStartCurrentTransform )
			tweenAlpha.from = 0;
		
		tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenAlpha.method = UITweener.Method.EaseIn;
		
		if( _TweenScale == null )
		{
			tweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
			
			tweenAlpha.callWhenFinished = ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction;
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( _TweenScale, m_fDuration, Vector3.one );
		tweenScale.method = UITweener.Method.EaseIn;
		if( !m_bStartCurrentTransform )
			tweenScale.from = m_vTweenStartScale;
		
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		
		Show( true, m_fDuration, 0,
			  _TweenScale, !m_bStartCurrentTransform ? _vStartPos : _TweenScale.transform.localPosition, UITweener.Method.EaseIn,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction );
		ShowHideMaterial( true, m_fDuration );
	}
	
	
	/// <summary>
	/// Hides the caller-given objects. A null _TweenAlpha closes immediately. Without _TweenScale,
	/// only the fade runs, and it invokes the close callback.
	/// </summary>
	public virtual void CloseTweenAlphaScale( ref GameObject _TweenAlpha, ref GameObject _TweenScale, Vector3 _vHidePos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		m_bTweenStart = true;
		
		SetActive( true );
		SetButtonEnable( false );
		
		if( _TweenAlpha == null )
		{
			Close();
			return;
		}
		
		TweenAlpha tweenAlpha = TweenAlpha.Begin( _TweenAlpha, m_fCloseDuration, 0f );
		tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenAlpha.method = UITweener.Method.EaseOut;
		
		if( _TweenScale == null )
		{
			tweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
			tweenAlpha.callWhenFinished = ( _CallFunction == null ) ? "Close" : _CallFunction;
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( _TweenScale, m_fCloseDuration, m_vTweenStartScale );
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenScale.method = UITweener.Method.EaseOut;
		
		m_HidePos = _vHidePos;
		
		Show( false, m_fCloseDuration, 0,
			  _TweenScale, _TweenScale.transform.localPosition, UITweener.Method.EaseOut,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? "Close" : _CallFunction );
		ShowHideMaterial( false, m_fCloseDuration );
	}
	
	public virtual void ShowPopupTweenAlphaScale( ref GameObject _TweenAlpha, ref GameObject _TweenScale, Vector3 _vStartPos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		if( !m_bInitialize )
		{
			Initialize();
		}
		
		m_bTweenStart = true;
		
		AddPopupList();
		SetActive( true );
		SetButtonEnable( true );
		
		if( _TweenAlpha == null )
		{
			TweenEnd();	
			return;
		}
		
		// Only TweenAlpha components already present under active children are affected. Each one
		// is replaced by a fresh component configured from scratch, so earlier settings do not
		// carry over.
		TweenAlpha[] arrayTweenAlpha = _TweenAlpha.GetComponentsInChildren<TweenAlpha>();
		for( int i = 0 ; i < arrayTweenAlpha.Length ; i ++ )
		{
			GameObject _dummyTweenAlphaObj = arrayTweenAlpha[i].gameObject;
			Destroy( arrayTweenAlpha[i] );
			
			TweenAlpha _dummyTweenAlpha = _dummyTweenAlphaObj.AddComponent<TweenAlpha>();
			_dummyTweenAlpha.to = 1;
			if( !m_bStartCurrentTransform )
				_dummyTweenAlpha.from = 0;
			
			_dummyTweenAlpha.duration = m_fDuration;
			
			_dummyTweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			_dummyTweenAlpha.method = UITweener.Method.EaseIn;
			
			if( _TweenScale == null && i == arrayTweenAlpha.Length - 1 )
			{
				_dummyTweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
				
				_dummyTweenAlpha.callWhenFinished = ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction;
			}
		}
		
		if( _TweenScale == null )
		{
			if( arrayTweenAlpha.Length == 0 )
				TweenEnd();	
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( _TweenScale, m_fDuration, Vector3.one );
		tweenScale.method = UITweener.Method.EaseIn;
		if( !m_bStartCurrentTransform )
			tweenScale.from = m_vTweenStartScale;
		
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		
		Show( true, m_fDuration, 0,
			  _TweenScale, !m_bStartCurrentTransform ? _vStartPos : _TweenScale.transform.localPosition, UITweener.Method.EaseIn,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? m_strShowFinishedCallFunction : _CallFunction );
		ShowHideMaterial( true, m_fDuration );
	}
	
	/// <summary>
	/// Restarts each existing TweenAlpha under _TweenAlpha toward zero. The last one carries the
	/// close callback when there is no scale target. With neither fades nor a scale target, it
	/// closes at once.
	/// </summary>
	public virtual void ClosePopupTweenAlphaScale( ref GameObject _TweenAlpha, ref GameObject _TweenScale, Vector3 _vHidePos, GameObject _EventReceiver = null, string _CallFunction = null )
	{
		m_bTweenStart = true;
		
		SetActive( true );
		SetButtonEnable( false );
		
		if( _TweenAlpha == null )
		{
			Close();
			return;
		}
		
		TweenAlpha[] arrayTweenAlpha = _TweenAlpha.GetComponentsInChildren<TweenAlpha>();
		for( int i = 0 ; i < arrayTweenAlpha.Length ; i ++ )
		{
			TweenAlpha tweenAlpha = TweenAlpha.Begin( arrayTweenAlpha[i].gameObject, m_fCloseDuration, 0 );
			tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			tweenAlpha.method = UITweener.Method.EaseOut;
			
			if( _TweenScale == null && i == arrayTweenAlpha.Length - 1 )
			{
				tweenAlpha.eventReceiver = ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver;
				
				tweenAlpha.callWhenFinished = ( _CallFunction == null ) ? "Close" : _CallFunction;
			}
		}
		
		if( _TweenScale == null )
		{
			if( arrayTweenAlpha.Length == 0 )
				Close();
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( _TweenScale, m_fCloseDuration, m_vTweenStartScale );
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenScale.method = UITweener.Method.EaseOut;
		
		m_HidePos = _vHidePos;
		
		Show( false, m_fCloseDuration, 0,			  
			  _TweenScale, _TweenScale.transform.localPosition, UITweener.Method.EaseOut,
			 ( _EventReceiver == null ) ? mEventReceiver : _EventReceiver, ( _CallFunction == null ) ? "Close" : _CallFunction );
		ShowHideMaterial( false, m_fCloseDuration );
	}
	
	/// <summary>
	/// Plays the open animation again without touching the popup list, active state or buttons. The
	/// from values are not reset, so the fades and scale start from their current values, and
	/// completion always calls TweenEnd.
	/// </summary>
	public virtual void RestoreTweenAlphaScale( Vector3 _vStartPos )
	{
		if( !m_bInitialize )
		{
			Initialize();
		}
		
		m_bTweenStart = true;
		
		TweenAlpha tweenAlpha;
		// This loop reads m_arrayTweenAlphaPanel directly; it is filled by the Initialize call
		// above.
		for( int i = 0 ; i < m_arrayTweenAlphaPanel.Length ; i ++ )
		{
			if( m_arrayTweenAlphaPanel[i] == null )
				continue;
			
			tweenAlpha = TweenAlpha.Begin( m_arrayTweenAlphaPanel[i].gameObject, m_fDuration, 1 );
			tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			tweenAlpha.method = UITweener.Method.EaseIn;
			
			if( m_TweenScale == null && i == m_arrayTweenAlphaPanel.Length - 1 )
			{
				tweenAlpha.eventReceiver = mEventReceiver;
				tweenAlpha.callWhenFinished = "TweenEnd";
			}
		}
		
		if( m_TweenScale == null )
		{
			if( m_arrayTweenAlphaPanel.Length == 0 )
				TweenEnd();	
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( m_TweenScale, m_fDuration, Vector3.one );
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		
		Show( true, m_fDuration, 0,
			  m_TweenScale, m_TweenScale.transform.localPosition, UITweener.Method.EaseIn,
			 mEventReceiver, "TweenEnd" );
		ShowHideMaterial( true, m_fDuration );
	}
	
	/// <summary>
	/// Plays the close animation but finishes with TweenEnd instead of Close, so the popup stays
	/// alive and can be brought back with RestoreTweenAlphaScale. Initialize must already have run.
	/// </summary>
	public virtual void HideTweenAlphaScale( Vector3 _vHidePos )
	{
		TweenAlpha tweenAlpha;
		for( int i = 0 ; i < m_arrayTweenAlphaPanel.Length ; i ++ )
		{
			if( m_arrayTweenAlphaPanel[i] == null )
				continue;
			
			tweenAlpha = TweenAlpha.Begin( m_arrayTweenAlphaPanel[i].gameObject, m_fCloseDuration, 0 );
			tweenAlpha.ignoreTimeScale = m_bIgnoreTimeScale;
			tweenAlpha.method = UITweener.Method.EaseOut;
			
			if( m_TweenScale == null && i == m_arrayTweenAlphaPanel.Length - 1 )
			{
				tweenAlpha.eventReceiver = mEventReceiver;
				tweenAlpha.callWhenFinished = "TweenEnd";
			}
		}
		
		if( m_TweenScale == null )
		{
			if( m_arrayTweenAlphaPanel.Length == 0 )
				TweenEnd();	
			return;
		}
		
		TweenScale tweenScale = TweenScale.Begin( m_TweenScale, m_fCloseDuration, m_vTweenStartScale );
		tweenScale.ignoreTimeScale = m_bIgnoreTimeScale;
		tweenScale.method = UITweener.Method.EaseOut;
		
		m_HidePos = _vHidePos;
		
		Show( false, m_fCloseDuration, 0,
			  m_TweenScale, m_TweenScale.transform.localPosition, UITweener.Method.EaseOut,
			 mEventReceiver, "TweenEnd" );
		ShowHideMaterial( false, m_fCloseDuration );
	}
	
	/// <summary>
	/// Runs the child-TweenAlpha variant on the whole root and then stores _vStartPos, so a later
	/// close returns the popup to the point it came from.
	/// </summary>
	public virtual void ShowPopup( Vector3 _vStartPos )
	{
		NGUITools.SetActive( Root, true );
		
		GameObject _Main = Root;
		
		ShowPopupTweenAlphaScale( ref _Main, ref m_TweenScale, _vStartPos );
		
		SetStartCenterPosition( _vStartPos );
	}
	
	private void ShowHideMaterial( bool _bShow, float _fDuration )
	{
		// The coroutine is restarted by name, so a new show or hide replaces a pending renderer
		// update.
		StopCoroutine("CoroutineRendererAnimation");
		StartCoroutine("CoroutineRendererAnimation", new ZpParameter( _bShow, _fDuration ) );
	}
	
	private IEnumerator CoroutineRendererAnimation( ZpParameter _param )
	{
		// Every child Renderer is disabled first. Only a show enables them again, in the same
		// frame, so after a hide they stay off. Only the first parameter is read.
		Renderer[] arrayRenderer = GetComponentsInChildren<Renderer>();
		if( arrayRenderer != null && arrayRenderer.Length > 0 )
		{
			bool bShow = (bool)_param[0];
			
			for( int i = 0 ; i < arrayRenderer.Length ; i ++ )
				arrayRenderer[i].enabled = false;
			
			if( !bShow )
				yield break;
			
			for( int i = 0 ; i < arrayRenderer.Length ; i ++ )
				arrayRenderer[i].enabled = true;
		}
	}
	
	public void StartAutoCloseAfterDelayTime( float _fTime )
	{
		StopCoroutine("CoroutineAutoCloseAfterDelayTime");
		StartCoroutine("CoroutineAutoCloseAfterDelayTime", _fTime);
	}
	
	/// <summary>
	/// Waits until the base class reports the show state and then for _fTime seconds of scaled
	/// time. It then tries a normal close. If IsClosePossible refuses at that moment, the coroutine
	/// ends without retrying.
	/// </summary>
	private IEnumerator CoroutineAutoCloseAfterDelayTime( float _fTime )
	{
		while( !IsShowState() )
			yield return null;
		
		yield return new WaitForSeconds( _fTime );
		
		PressButton_Close();
	}
}
