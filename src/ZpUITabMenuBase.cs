using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base for tab menus. It owns a root object that holds the tab's content, plus an optional check
/// button and icon, and a sorted list of child tabs. Subclasses hook in through the virtual
/// lifecycle methods.
/// </summary>
public class ZpUITabMenuBase : MonoBehaviour
{
	public int m_nTabMenuType;		//탭메뉴 타입. --> 코드내 쓰임은 몰라도 인스펙터상에서는 해당 탭메뉴의 번호로 간주함.
	public GameObject m_root;		//루트 오브젝트.
	public ZpUICheckbox m_checkBtn;	//위젯 자신의 체크 버튼. 필수요소는 아님.
	public UISprite m_spriteTabIcon;		//위젯 왼쪽에 위치한 탭 아이콘.
	public UISprite m_spriteNewNotice;
	public string m_strTabStateChangeListener;	//탭 상태 변경 시 브로드캐스트할 리스너명.
	public string m_strEnableTabIconName, m_strDisableTabIconName;	//탭아이콘의 활성화/비활성화 참조 sprite 네임.
	public ZpUITabMenuBase[] m_arrayChildTab;		//이 탭메뉴의 하위 탭메뉴 리스트.

	private bool m_bInitTabMenu;		//초기화 여부.
	private bool m_bStartTab;			//실행 여부.
	private bool m_bCheckState = false;	//체크 상태.

	private List< ZpUITabMenuBase >	m_childTabList;	//이 탭메뉴의 하위 탭메뉴 리스트.

	#region MONO_BEHAVIOUR
	void Awake()
	{
		InitTabBaseInfoWithAwake();
	}

	void Start()
	{
		SetTabWithStart();
	}

	void OnEnable()
	{
		SetTabWithOnEnable();
	}

	void OnDisable()
	{
		SetTabWithOnDisable();
	}

	void OnDestroy()
	{
		SetTabWithOnDestroy();
	}
	#endregion MONO_BEHAVIOUR

	#region VIRTUAL_FUNCTION.
	protected virtual void InitTabBaseInfoWithAwake()
	{
		// The tab object itself is always switched on here. Showing and hiding the tab goes
		// through m_root instead (see SetActiveTab).
		NGUITools.SetActiveSelf( gameObject, true );

		//인스펙터상에서 root가 셋팅되지 않았으면, Root를 생성함./
		if( m_root == null )
		{
			// With no root assigned, an empty "Root" child is created so SetActiveTab always has
			// an object to toggle.
			m_root = new GameObject( "Root" );
			m_root.transform.parent = transform;
		}

		// Whenever a tab icon is assigned, its sprite at Awake becomes the enabled icon name,
		// replacing any inspector value.
		if( m_spriteTabIcon != null )
			m_strEnableTabIconName = m_spriteTabIcon.spriteName;

		// With no children listed, they are collected from the hierarchy, inactive ones included.
		// This search also returns this component, which is removed just below.
		if (m_arrayChildTab == null || m_arrayChildTab.Length == 0)
			m_arrayChildTab = GetComponentsInChildren<ZpUITabMenuBase>( true );

		if( m_arrayChildTab != null && m_arrayChildTab.Length > 0 )
		{
			m_childTabList = new List<ZpUITabMenuBase>( m_arrayChildTab );
			m_childTabList.Remove( this );
			// Children are ordered by m_nTabMenuType, then by object name. The index used by
			// GetChildTabMenu is therefore a position, not a type value. E.g. types {2, 0, 0}
			// named "c", "b", "a" give the order (0,"a"), (0,"b"), (2,"c"), and index 2 is the
			// type-2 tab.
			if( m_childTabList.Count > 1 )
				m_childTabList.Sort( (lTab, rTab) => { int nCompare = lTab.m_nTabMenuType.CompareTo( rTab.m_nTabMenuType ); if( 0 == nCompare ) nCompare = string.Compare( lTab.name, rTab.name ); return nCompare; } );
		}
	}

	protected virtual void SetTabWithStart()
	{
		m_bStartTab = true;

		// Start takes its state from the check button. Without a button the tab starts unchecked.
		CheckTab( m_checkBtn != null ? m_checkBtn.isChecked : false );
	}

	protected virtual void SetTabWithOnEnable()
	{

	}

	protected virtual void SetTabWithOnDisable()
	{

	}

	protected virtual void SetTabWithOnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}
	
	public virtual void Release()
	{
		m_bInitTabMenu = false;

		SetActiveTab( false );
	}
	#endregion VIRTUAL_FUNCTION.

	#region PROTECTED_FUNCTION.
	/// <summary>
	/// Determines whether this instance is start tab.
	/// </summary>
	/// <returns><c>true</c> if this instance is start tab; otherwise, <c>false</c>.</returns>
	protected bool IsStartTab()
	{
		return m_bStartTab;
	}

	/// <summary>
	/// Determines whether this instance is initialize tab.
	/// </summary>
	/// <returns><c>true</c> if this instance is initialize tab; otherwise, <c>false</c>.</returns>
	public	bool IsInitializeTab()
	{
		return m_bInitTabMenu;
	}

	/// <summary>
	/// Determines whether this instance is start and initialize tab.
	/// </summary>
	/// <returns><c>true</c> if this instance is start and initialize tab; otherwise, <c>false</c>.</returns>
	public	bool IsStartAndInitializeTab()
	{
		bool bTemp = true;
		// True only after Start has run and SetTabMenuBaseInInitialize was called, and until
		// Release clears the init flag.
		return IsStartTab() && IsInitializeTab() == bTemp;
	}

	/// <summary>
	/// Sets the tab menu base in initialize.
	/// </summary>
	protected void SetTabMenuBaseInInitialize()
	{
		// The root is shown before the flags are set. The check state is forced to true without
		// touching the button or icon.
		SetActiveTab( true );

		m_bInitTabMenu	= true;
		m_bCheckState	= true;
	}
	#endregion PROTECTED_FUNCTION.

	#region PUBLIC_FUNCTION.
	/// <summary>
	/// Initializes the tab menu.
	/// 탭의 데이터 초기화 함수.
	/// </summary>
	public virtual void InitializeTabMenu()
	{

	}

	/// <summary>
	/// 탭 바 활성화.
	/// </summary>
	/// <param name="_bCheck">true.</param>
	public virtual void CheckTab( bool _bCheck )
	{
		m_bCheckState = _bCheck;

		if( m_checkBtn != null )
			m_checkBtn.isChecked = _bCheck;
		
		// The icon swaps only when both sprite names are set. Otherwise the sprite is left
		// unchanged.
		if( m_spriteTabIcon != null && !string.IsNullOrEmpty( m_strEnableTabIconName ) && !string.IsNullOrEmpty( m_strDisableTabIconName ) )
			m_spriteTabIcon.spriteName = _bCheck ? m_strEnableTabIconName : m_strDisableTabIconName;
	}

	/// <summary>
	/// 탭 메뉴 활성화.
	/// </summary>
	/// <param name="_bActive">If set to <c>true</c> b active.</param>
	public void SetActiveTab( bool _bActive )
	{
		NGUITools.SetActiveSelf( m_root, _bActive );
	}
	
	/// <summary>
	/// Actives the check button.
	/// </summary>
	/// <param name="_bActive">If set to <c>true</c> _b active.</param>
	public void ActiveCheckBtn( bool _bActive )
	{
		if( m_checkBtn != null )
			NGUITools.SetActiveSelf( m_checkBtn.gameObject, _bActive );
	}

	/// <summary>
	/// 현재 UI의 체크박스를 활성화.
	/// </summary>
	/// <param name="_bEnable">If set to <c>true</c> _b enable.</param>
	public void EnableCheckBtn( bool _bEnable )
	{
		//체크 상태에 따라 탭에 대한 ICON 상태를 변화해줌.
		CheckTab( _bEnable );

		if( m_checkBtn != null )
			m_checkBtn.isEnabled = _bEnable;
	}

	/// <summary>
	/// Sets the tab menu title.
	/// </summary>
	/// <param name="_strName">String name.</param>
	protected void SetTabMenuTitle( string _strName )
	{
		if( m_checkBtn != null )
			SetLabelText( m_checkBtn.nameLabel, _strName );
	}

	/// <summary>
	/// 지정한 라벨 세팅.
	/// </summary>
	/// <param name="_label">Label.</param>
	/// <param name="_strText">String text.</param>
	protected void SetLabelText( UILabel _label, string _strText )
	{
		ZpUIHelper.AutoUILabelResize( _label, _strText, true );
	}

	/// <summary>
	/// Sets the string to the label.
	/// </summary>
	/// <param name="_label">Label.</param>
	/// <param name="_strKey">String key.</param>
	protected void SetLabelTextWithKey( UILabel _label, string _strKey )
	{
		SetLabelText( _label, ZpGlobals.s_ScriptCSVGlobalText.GetString(_strKey) );
	}

	/// <summary>
	/// Gets the child tab menu.
	/// </summary>
	/// <returns>The child tab menu.</returns>
	/// <param name="_nTabType">Tab type.</param>
	protected ZpUITabMenuBase GetChildTabMenu( int _nTabType )
	{
		// A missing list or an out-of-range index yields null instead of throwing.
		return m_childTabList != null && _nTabType >= 0 && _nTabType < m_childTabList.Count ? m_childTabList[ _nTabType ] : null;
	}

	/// <summary>
	/// Gets the child tab menu check button.
	/// </summary>
	/// <returns>The child tab menu check button.</returns>
	/// <param name="_nTabType">Tab type.</param>
	protected ZpUICheckbox GetChildTabMenuCheckBtn( int _nTabType )
	{
		ZpUITabMenuBase	tabMenu = GetChildTabMenu( _nTabType );
		if( tabMenu != null )
			return tabMenu.m_checkBtn;
		return null;
	}

	/// <summary>
	/// Gets the index of the checked child tab menu.
	/// </summary>
	/// <returns>The checked child tab menu index.</returns>
	protected int GetCurrentCheckedChildTabMenu()
	{
		if( m_childTabList != null )
		{
			int nCount = m_childTabList.Count;
			for( int index = 0; index < nCount; ++index )
			{
				ZpUICheckbox checkBtn = GetChildTabMenuCheckBtn( index );
				if( checkBtn != null && checkBtn.isChecked == true )
					return index;
			}
		}
		// Returns 0 both when nothing is checked and when there are no children, so callers can't
		// tell this apart from "first child checked".
		return 0;
	}

	/// <summary>
	/// Sets the child tab menu title with key.
	/// </summary>
	/// <param name="_nTabType">Tab type.</param>
	/// <param name="_strKey">String key.</param>
	protected void SetChildTabMenuTitleWithKey( int _nTabType, string _strKey )
	{
		ZpUICheckbox checkBtn = GetChildTabMenuCheckBtn( _nTabType );
		if( checkBtn != null )
			SetLabelTextWithKey( checkBtn.nameLabel, _strKey );
	}
	#endregion PUBLIC_FUNCTION.
	/// <summary>
	/// Checks the tab and wait for Start().
	/// </summary>
	/// <returns>The check tab.</returns>
	/// <param name="_bCheck">If set to <c>true</c> _b check.</param>
	IEnumerator CoroutineCheckTab( bool _bCheck )
	{
		// Waits frame by frame until Start has run, then re-applies the state to the button and
		// broadcasts. The broadcast never fires before Start.
		while( IsStartTab() == false )
			yield return null;

		if( m_checkBtn != null )
			m_checkBtn.isChecked =_bCheck;

		ZpEventListener.Broadcast( m_strTabStateChangeListener, _bCheck, m_nTabMenuType );
	}

	/// <summary>
	/// Determines whether this instance is new notice.
	/// </summary>
	/// <returns><c>true</c> if this instance is new notice; otherwise, <c>false</c>.</returns>
	protected virtual bool NewNoticeCheck( bool _bDelay )
	{
		return false;
	}

	/// <summary>
	/// Shows the new notice.
	/// </summary>
	/// <param name="_nNoticeType">Notice type.</param>
	protected virtual void ShowNewNotice( int _nNoticeType )
	{
	}

	public float ShowNewNoticeIconEffect(UISprite _spriteTarget,  bool _bShow, bool _bDelay = false )
	{
		// Returns 0 when there is no notice sprite, so a caller waiting on the duration doesn't
		// wait.
		if( m_spriteNewNotice == null )	return 0.0f;

		if( _bShow )
			NGUITools.SetActiveSelf( m_spriteNewNotice.gameObject, true );

		// Showing scales to the sprite's inner size over 0.3s with a bounce. Hiding scales to zero
		// over 0.1s and leaves the object active. Activation applies to m_spriteNewNotice even
		// when another target is passed.
		TweenScale	twScale	= TweenScale.Begin(	_spriteTarget.gameObject, _bShow ? 0.3f : 0.1f, _bShow ? new Vector3( _spriteTarget.GetAtlasSprite().inner.width, _spriteTarget.GetAtlasSprite().inner.height, 1.0f ) : Vector3.zero );
		twScale.delay	= _bDelay ? 0.4f : 0.0f;
		twScale.method	= _bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;

		// Only the tween duration is returned; the optional 0.4s delay is not included.
		return twScale.duration;
	}

	public float ShowNewNoticeIconEffectUseDefaultSprite( bool _bShow, bool _bDelay = false )
	{
		return ShowNewNoticeIconEffect( m_spriteNewNotice, _bShow, _bDelay );
	}

	protected void ShowAndHideNewNoticeIconEffect( UISprite _spriteTarget )
	{
		// Stopping by name first keeps a single show-and-hide cycle running. Stopping by string
		// only affects coroutines started by string.
		StopCoroutine("CoroutineShowNewNoticeIconEffect");
		StartCoroutine( "CoroutineShowNewNoticeIconEffect", _spriteTarget );
	}
	
	protected	IEnumerator CoroutineShowNewNoticeIconEffect( UISprite _spriteTarget )
	{
		yield return new WaitForSeconds( ShowNewNoticeIconEffect( _spriteTarget, true ) );

		ShowNewNoticeIconEffect( _spriteTarget, false );
	}

	#region PRESS_EVENT.
	/// <summary>
	/// Presses the check button_ tab.
	/// </summary>
	/// <param name="_bCheck">If set to <c>true</c> _b check.</param>
	protected virtual void PressCheckButton_Tab( bool _bCheck )
	{
		// Cancels any pending deferred broadcast so only the latest state gets reported.
		StopCoroutine("CoroutineCheckTab");

		CheckTab( _bCheck );

		if( IsStartTab() == true )
			ZpEventListener.Broadcast( m_strTabStateChangeListener, _bCheck, m_nTabMenuType );
		else
			StartCoroutine( "CoroutineCheckTab", _bCheck );
	}

	/// <summary>
	/// Presses the button_ tab.
	/// </summary>
	protected virtual void PressButton_Tab()
	{
		// Presses before Start are ignored. The broadcast always sends true, whatever the new
		// check state is.
		if( IsStartTab() == true )
		{
			StopCoroutine("CoroutineCheckTab");

			CheckTab( !m_bCheckState );
			ZpEventListener.Broadcast( m_strTabStateChangeListener, true, m_nTabMenuType );
		}
	}
	#endregion PRESS_EVENT.
}
