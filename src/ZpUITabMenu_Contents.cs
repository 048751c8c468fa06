/*
 * Drives a scrollable contents list through a ZpContentsListInDraggablePanelEx_Controller, and
 * most methods pass a content slot index straight to it, falling back to false, null or 0 when no
 * controller is found. Awake runs the base setup and then finds and initializes the controller.
 * InitializeTabMenu<T> announces the switch, marks the tab initialized, registers for panel
 * updates, syncs the sort buttons, clears slot 0 and loads the new list. Remove and clear calls do
 * nothing until both Start has run and initialization is done. A sort section keeps one ascending
 * flag per sort checkbox plus current and default indexes, updated from checkbox state-change
 * events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Contents list tab.
/// </summary>
public class ZpUITabMenu_Contents : ZpUITabMenuBase
{
	/// <summary>
	/// Composite format string whose {0} is filled through string.Format to build a per-standard
	/// text key.
	/// </summary>
	public const string		SORT_BTN_STRING_KEY = "SORT_STANDARD_{0}";

	public	ZpContentsListInDraggablePanelEx_Controller			m_dpeContentsList_Controller;
	public	ZpUICheckbox[]										m_arrayCheckBoxSortStandard;

	/// <summary>
	/// Entries are appended in SetSortStandardList only for non-null checkboxes that have a
	/// matching info entry, so its Count can be smaller than the checkbox array.
	/// </summary>
	private	List< bool >										m_sortStandardIsAscendingList;

	/// <summary>
	/// Set only through CurrentSortStandard and DefaultSortStandard, so both are never negative;
	/// there is no upper bound.
	/// </summary>
	private	int													m_nCurrentSortStandard;
	private int													m_nDefaultSortStandard;

	#region GETTER_SETTER_FUNCTION.
	protected int CurrentSortStandard
	{ 
		get { return m_nCurrentSortStandard; }
		// Clamps negatives only: -3 is stored as 0, while 7 stays 7 even when there are fewer sort
		// checkboxes.
		set	{ m_nCurrentSortStandard = GetSortStandardValidIndex( value ); }
	}

	protected int DefaultSortStandard
	{ 
		get { return m_nDefaultSortStandard; }
		set	{ m_nDefaultSortStandard = GetSortStandardValidIndex( value ); }
	}
	#endregion GETTER_SETTER_FUNCTION.

	#region OVERRIDE_MONO_BEHAVIOUR
	/// <summary>
	/// Base setup runs first so the child tab list and root exist before the controller is looked
	/// up.
	/// </summary>
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();

		// GetComponentInChildren without includeInactive only finds components on active objects.
		if( m_dpeContentsList_Controller == null )
			m_dpeContentsList_Controller = GetComponentInChildren< ZpContentsListInDraggablePanelEx_Controller >();

		if( m_dpeContentsList_Controller != null )
			m_dpeContentsList_Controller.InitializeContentsListInDraggablePanelExController();
	}
	
	protected override void SetTabWithStart()
	{
		base.SetTabWithStart();

		// Called with true after Start; the base version only returns false, so subclasses decide
		// what the flag does.
		NewNoticeCheck(true);
	}
	#endregion OVERRIDE_MONO_BEHAVIOUR

	/// <summary>
	/// 최대 갯수를 넘어간 정보가 요청되었을 때에는 추가적인 데이터를 요청하지 않음.
	/// </summary>
	/// <returns>The max count contents list.</returns>
	protected	virtual	int	GetMaxCountContentsList()
	{
		// int.MaxValue means no limit; GetDraggablePanelExFocus and SetCountInLabel both read this
		// value.
		return int.MaxValue;
	}

	/// <summary>
	/// Like the accessors below, this forwards to the controller and returns null when none was
	/// found.
	/// </summary>
	protected ZpContentsListInDraggablePanelEx GetContentsListInDraggablePanelEx(int _nContentsIndex = 0 )
	{
		return m_dpeContentsList_Controller != null ? m_dpeContentsList_Controller.GetContentsListInDraggablePanelEx( _nContentsIndex ) : null;
	}

	/// <summary>
	/// Gets the drag panel ex.
	/// </summary>
	/// <returns>The drag panel ex.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	public	ZpUIDraggablePanelEx GetDragPanelEx( int _nContentsIndex = 0 )
	{
		return m_dpeContentsList_Controller != null ? m_dpeContentsList_Controller.GetDragPanelEx( _nContentsIndex ) : null;
	}

	/// <summary>
	/// Gets the contents list.
	/// </summary>
	/// <returns>The contents list.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected Dictionary< object, ZpParameter> GetContentsList( int _nContentsIndex = 0 )
	{
		return m_dpeContentsList_Controller != null ? m_dpeContentsList_Controller.GetContentsList( _nContentsIndex ) : null;
	}

	/// <summary>
	/// Gets the original contents list.
	/// </summary>
	/// <returns>The original contents list.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected List< T > GetOriginalContentsList<T>( int _nContentsIndex = 0 )
	{
		return m_dpeContentsList_Controller != null ? m_dpeContentsList_Controller.GetOriginalContentsList<T>( _nContentsIndex ) : null;
	}

	/// <summary>
	/// Gets the contents.
	/// </summary>
	/// <returns><c>true</c>, if contents was gotten, <c>false</c> otherwise.</returns>
	/// <param name="_key">Key.</param>
	/// <param name="_param">Parameter.</param>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected bool GetContents( object _key, out ZpParameter _param , int _nContentsIndex = 0 )
	{
		// The out parameter must be assigned on every path, so it is set to null when there is no
		// controller.
		if( m_dpeContentsList_Controller != null )
			return m_dpeContentsList_Controller.GetContents( _key, out _param, _nContentsIndex );

		_param = null;
		return false;
	}

	/// <summary>
	/// Gets the contents count.
	/// </summary>
	/// <returns>The contents count.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	public int GetContentsCount( int _nContentsIndex = 0 )
	{
		Dictionary< object, ZpParameter >	contentsList = GetContentsList( _nContentsIndex );
		// 0 both when the controller is missing and when the slot has no list.
		return contentsList != null ? contentsList.Count : 0;
	}

	/// <summary>
	/// Gets the sort list.
	/// </summary>
	/// <returns>The sort list.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected	List< KeyValuePair< object, object > > GetSortList( int _nContentsIndex = 0 )
	{
		return m_dpeContentsList_Controller != null ? m_dpeContentsList_Controller.GetSortList( _nContentsIndex ) : null;
	}

	/// <summary>
	/// Gets the delegate AddContentsList.
	/// </summary>
	/// <returns>The delegate add list.</returns>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected virtual	DelegateAddContentsList	GetDelegateAddContentsList( int _nContentsIndex )
	{
		// Returns null here; SetContentsList wraps this method in a delegate so the controller can
		// ask a subclass for the add delegate of each slot.
		return null;
	}

	protected	virtual	int	GetDraggablePanelExFocus( int _nContentsIndex = 0 )
	{
		int	nCurrentDragFocus = 0;
		if( null != m_dpeContentsList_Controller )
		{
			int	nDPExFocus	= m_dpeContentsList_Controller.GetDraggablePanelExFocus( _nContentsIndex );
			// Adds one to the controller focus when the count is an exact multiple of the max:
			// with max 20, count 40 gives 40 % 20 = 0, so +1; count 45 gives 5, so +0. With the
			// default int.MaxValue only a count of 0 adds 1.
			int	nIsLast		= 0 == GetContentsCount( _nContentsIndex ) % GetMaxCountContentsList() ? 1 : 0;
			nCurrentDragFocus = nDPExFocus + nIsLast;
		}
		return nCurrentDragFocus;
	}

	/// <summary>
	/// Sets the contents prefab / script name.
	/// </summary>
	/// <param name="_strContentsPrefabName">String contents prefab name.</param>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected	void SetDragPanelContentsPrefabName( string _strContentsPrefabName, int _nContentsIndex = 0 )
	{
		if( m_dpeContentsList_Controller != null )
			m_dpeContentsList_Controller.SetDragPanelContentsPrefabName( _strContentsPrefabName, _nContentsIndex );
	}

	/// <summary>
	/// Sets the delegate that sets the contents.
	/// </summary>
	/// <param name="_delegateSetContents">Delegate set contents.</param>
	/// <param name="_nContentsIndex">Contents Index => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT).</param>
	protected void SetDragPanelContentsDelegate( ZpUIDraggablePanelEx.delegateSetContents _delegateSetContents, int _nContentsIndex = 0 )
	{
		if( m_dpeContentsList_Controller != null )
			m_dpeContentsList_Controller.SetDragPanelContentsDelegate( _delegateSetContents, _nContentsIndex );
	}

	#region OVERRIDE_FUNCTION.
	/// <summary>
	/// Release this instance.
	/// </summary>
	public override void Release()
	{
		// Runs before base.Release, because base.Release clears the initialized flag and
		// ClearAllContents is skipped once that flag is false.
		ClearContentsWithRelease();

		// Pairs with the registration in InitializeTabMenu<T>.
		SetUpdateDraggablePanelExListener( false );

		base.Release();
	}

	protected virtual void ClearContentsWithRelease()
	{
		ClearAllContents( true );
	}
	#endregion OVERRIDE_FUNCTION.

	#region OVERRIDE_PUBLIC_FUNCTION.
	/// <summary>
	/// 각 컨텐츠별 탭메뉴의 초기화 함수.
	/// </summary>
	public virtual bool InitializeTabMenu<T>( List< T > _contentsList )
	{
		// Broadcast before this tab marks itself initialized, so it goes out while the new tab is
		// still uninitialized.
		ZpEventListener.Broadcast( "ReleasePrevTabMenu" );
		
		// Shows the root and sets the initialized and check flags; it must come before
		// ClearContents, whose guard needs the initialized flag. If Start has not run yet, the
		// clear below is still skipped.
		SetTabMenuBaseInInitialize();

		// Registers this tab under "UpdateDraggablePanelEx"; the base OnDestroy also removes all
		// listeners for this object.
		SetUpdateDraggablePanelExListener( true );
		UpdateAllSortStandardCheckBtn();

		NewNoticeCheck( false );

		// Only slot 0 is cleared, and the list below is loaded into slot 0 with focus 0.
		ClearContents( true, 0 );

		SetContentsList( _contentsList );

		return true;
	}

	/// <summary>
	/// The given delegate, including the default null, replaces the slot's delegate before the
	/// refresh; -1 is passed through as the focus.
	/// </summary>
	protected virtual bool RefreshDraggablePanelEx( ZpUIDraggablePanelEx.delegateSetContents _delegateSetContents = null, int _nContentsIndex = 0, int _nFocus = -1 )
	{
		if( m_dpeContentsList_Controller != null )
		{
			m_dpeContentsList_Controller.SetDragPanelContentsDelegate( _delegateSetContents, _nContentsIndex );
			return m_dpeContentsList_Controller.RefreshDraggablePanelEx( _nContentsIndex, _nFocus );
		}
		return false;
	}

	protected	virtual bool SetContentsList< T >( List< T > _contentsList, int _nContentsIndex = 0, int _nFocus = 0 )
	{
		if( m_dpeContentsList_Controller != null )
			return m_dpeContentsList_Controller.SetContentsList<T>( new DelegateGetDelegateAddContentsList( GetDelegateAddContentsList ), _contentsList, _nContentsIndex, _nFocus );
		return false;
	}

	protected	virtual	bool AddContents( object _key, object[] _arrayValue, KeyValuePair< object, object > _sortData, Comparison<KeyValuePair<object, object>> _compare, int _nContentsIndex = 0)
	{
		if( m_dpeContentsList_Controller != null )
			return m_dpeContentsList_Controller.AddContents( _key, _arrayValue, _sortData, _compare, _nContentsIndex );
		return false;
	}

	protected	virtual	bool AddContentsAndUpdateDraggablePanelEx( object _key, object[] _arrayValue, KeyValuePair< object, object > _sortData, Comparison<KeyValuePair<object, object>> _compare, int _nContentsIndex = 0, int _nFocus = -1 )
	{
		if( m_dpeContentsList_Controller != null )
			return m_dpeContentsList_Controller.AddContentsAndUpdateDraggablePanelEx( _key, _arrayValue, _sortData, _compare, _nContentsIndex, _nFocus );
		return false;
	}

	/// <summary>
	/// Treats every pair as equal; subclasses override this to give a real order.
	/// </summary>
	protected virtual int CompareItem( KeyValuePair<object, object> _lValue, KeyValuePair<object, object> _rValue )
	{
		return 0;
	}


	#endregion OVERRIDE_PUBLIC_FUNCTION.

	#region EVENT.
	/// <summary>
	/// Adds or removes this tab for the "UpdateDraggablePanelEx" event name, matching the calls in
	/// InitializeTabMenu&lt;T&gt; and Release.
	/// </summary>
	private	void	SetUpdateDraggablePanelExListener( bool _bSet )
	{
		if( _bSet == true )		ZpEventListener.AddListener( "UpdateDraggablePanelEx", this );
		else					ZpEventListener.RemoveListener( "UpdateDraggablePanelEx", this );
	}

	protected	void	UpdateDraggablePanelEx( int _nContentsIndex )
	{
		// Passes the index of the first checked child tab; this is 0 when there are no children or
		// none is checked, the same as when the first child is checked.
		UpdateTabInfo( _nContentsIndex, GetCurrentCheckedChildTabMenu() );
	}

	protected	virtual	void	UpdateTabInfo(	int _nContentsIndex = 0, int _nCheckedChildTabIndex = 0 )
	{
	}
	#endregion EVENT.

	#region FUNCTION.
	/// <summary>
	/// Removes the contents in contents list.
	/// </summary>
	/// <returns><c>true</c>, if contents in contents list was removed, <c>false</c> otherwise.</returns>
	/// <param name="_key">Key.</param>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected	bool	RemoveContentsInContentsList( object _key, int _nContentsIndex = 0 )
	{
		// Like the other remove and clear methods, this returns false before Start has run or
		// before InitializeTabMenu<T> has set the initialized flag.
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			return m_dpeContentsList_Controller.RemoveContentsInContentsList( _key, _nContentsIndex );
		return false;
	}

	/// <summary>
	/// Removes the contents in sort list.
	/// </summary>
	/// <returns><c>true</c>, if contents in sort list was removed, <c>false</c> otherwise.</returns>
	/// <param name="_key">Key.</param>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected	bool	RemoveContentsInSortList( object _key, int _nContentsIndex = 0 )
	{
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			return m_dpeContentsList_Controller.RemoveContentsInSortList( _key, _nContentsIndex );
		return false;
	}

	/// <summary>
	/// Removes the contents.
	/// </summary>
	/// <returns><c>true</c>, if contents was removed, <c>false</c> otherwise.</returns>
	/// <param name="_key">Key.</param>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected	bool	RemoveContents( object _key, int _nContentsIndex = 0 )
	{
		// Removes from the contents list first and touches the sort list only when that succeeded;
		// the result is the sort-list removal.
		if( true == IsStartAndInitializeTab() && RemoveContentsInContentsList( _key, _nContentsIndex ) )
			return RemoveContentsInSortList( _key, _nContentsIndex );
		return false;
	}

	protected	virtual	bool	RemoveContentsAndRefreshDragPanelGridContents( object _key, int _nContentsIndex = 0, int _nFocus = -1 )
	{
		// A single controller call removes the entry and refreshes the grid with the given focus.
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			return m_dpeContentsList_Controller.RemoveContentsAndRefreshDragPanelGridContents( _key, _nContentsIndex, _nFocus );
		return false;
	}

	/// <summary>
	/// Clears the contents.
	/// </summary>
	/// <param name="_bDragPanelClear">If set to <c>true</c> _b drag panel clear.</param>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected void ClearContents( bool _bDragPanelClear, int _nContentsIndex = 0 )
	{
		// Only this slot is cleared; _bDragPanelClear is passed through to the controller.
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			m_dpeContentsList_Controller.ClearContents( _bDragPanelClear, _nContentsIndex );
	}

	/// <summary>
	/// Clears all contents.
	/// </summary>
	/// <param name="_bDragPanelClear">If set to <c>true</c> _b drag panel clear.</param>
	protected void ClearAllContents( bool _bDragPanelClear )
	{
		// Used by ClearContentsWithRelease with true, so Release clears every slot and its panel.
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			m_dpeContentsList_Controller.ClearAllContents( _bDragPanelClear );
	}

	/// <summary>
	/// Clears the drag panel ex grid contents.
	/// </summary>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected void ClearDraggablePanelExGridContents( int _nContentsIndex = 0 )
	{
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			m_dpeContentsList_Controller.ClearDraggablePanelExGridContents( _nContentsIndex );
	}

	/// <summary>
	/// Clears all drag panel ex grid contents.
	/// </summary>
	protected void ClearAllDraggablePanelExGridContents()
	{
		if( true == IsStartAndInitializeTab() && null != m_dpeContentsList_Controller )
			m_dpeContentsList_Controller.ClearAllDraggablePanelExGridContents();
	}

	/// <summary>
	/// Determines of get next contents start.
	/// </summary>
	/// <param name="_nContentsIndex">Content index. => [0, ZpContentsListInDraggablePanelEx.MAX_DPE_DRAG_PANEL_COUNT)</param>
	protected void SetDragFinished(int _nContentsIndex)
	{
		// Unlike the clear methods, this is not guarded by the Start and initialization flags.
		if( null != m_dpeContentsList_Controller )
			m_dpeContentsList_Controller.SetDragFinished( _nContentsIndex );
	}

	protected	void	SetDelegateSendContentsListPacket( ZpContentsListInDraggablePanelEx.SendContentsListPacket _delegateSendContentsListPacket, int _nContentsIndex = 0 )
	{
		// Stores the packet-sending delegate for the slot in the controller; nothing is sent here.
		if( m_dpeContentsList_Controller != null )
			m_dpeContentsList_Controller.SetDelegateSendContentsListPacket( _delegateSendContentsListPacket, _nContentsIndex );
	}

	/// <summary>
	/// Sets the count to count label.
	/// </summary>
	/// <param name="_nCount">Count.</param>
	/// <param name="_label">Label.</param>
	public	virtual	void	SetCountInLabel( int _nCount, int _nMaxCount = -1, UILabel _label = null )
	{
		// Nothing is written when the label is null. A negative max, such as the default -1, uses
		// GetMaxCountContentsList(), so a count of 5 shows as 5 over that max.
		if( _label != null )
			ZpUIHelper.AutoUILabelResize(_label, ZpUIHelper.GetValueToCommaNumber( (long)_nCount ) + " / " + ZpUIHelper.GetValueToCommaNumber( _nMaxCount < 0 ? (long)GetMaxCountContentsList() : (long)_nMaxCount ), true);
	}

	#endregion FUNCTION.

	#region SORT_STANDARD_FUNCTION.
	private int GetSortStandardValidIndex(int _nSortStandard)
	{
		// Lower clamp only, for example -1 becomes 0.
		return Mathf.Max( 0, _nSortStandard );
	}

	private bool IsValidSortStandardIndex( int _nSortStandard, int _nMax )
	{
		return _nSortStandard >= 0 && _nSortStandard < _nMax;
	}

	protected void SetSortStandardList( KeyValuePair<bool, string>[] _arraySortCheckBtnInfo, int _nDefaultSortStandard = 0 )
	{
		// Does nothing for a null or empty info array. Otherwise it replaces the flag list, and
		// both indexes start at the clamped default.
		if( null != _arraySortCheckBtnInfo && _arraySortCheckBtnInfo.Length > 0 )
		{
			m_sortStandardIsAscendingList	= new List<bool>();
			DefaultSortStandard				= _nDefaultSortStandard;
			CurrentSortStandard				= DefaultSortStandard;

			if( null != m_arrayCheckBoxSortStandard )
			{
				for( int i = 0; i < m_arrayCheckBoxSortStandard.Length; ++i )
				{
					ZpUICheckbox sortStandard = m_arrayCheckBoxSortStandard[ i ];
					if( sortStandard != null )
					{
						// Every non-null checkbox gets the handler, even beyond the info length,
						// and each call adds it again.
						sortStandard.onStateChange += OnSortStandardStateChange;

						if( i < _arraySortCheckBtnInfo.Length )
						{
							KeyValuePair<bool, string>	kvpair = _arraySortCheckBtnInfo[ i ];
							// Value is a text key for the label and Key is the initial ascending
							// flag.
							SetLabelTextWithKey( sortStandard.nameLabel, kvpair.Value );
							m_sortStandardIsAscendingList.Add( kvpair.Key );
						}
					}
				}
			}
		}
	}

	protected void SetSortStandardIsAscending( int _nSortStandard, bool _bAscending, bool _bSetCheckBtn = false )
	{
		// The index must be below the flag count, and a negative index is then clamped to 0, so -1
		// updates entry 0.
		if( m_sortStandardIsAscendingList != null && m_sortStandardIsAscendingList.Count > 0 && _nSortStandard < m_sortStandardIsAscendingList.Count )
		{
			_nSortStandard = GetSortStandardValidIndex( _nSortStandard );
			if( IsValidSortStandardIndex( _nSortStandard, m_sortStandardIsAscendingList.Count ) == true )
			{
				m_sortStandardIsAscendingList[ _nSortStandard ] = _bAscending;
				// The checkbox is changed only on request, so a plain update keeps the flag and
				// the UI apart until UpdateSortStandardCheckBtn runs.
				if( _bSetCheckBtn == true )
					SetSortStandardCheckBtn( _nSortStandard, _bAscending );
			}
			else
			{
				for (int index = 0; index < m_sortStandardIsAscendingList.Count; ++index)
				{
					m_sortStandardIsAscendingList[ index ] = false;
					if( _bSetCheckBtn == true )
						SetSortStandardCheckBtn( index, false );
				}
			}
		}
	}

	protected bool GetSortStandardIsAscending( int _nSortStandard = -1 )
	{
		if( m_sortStandardIsAscendingList != null && m_sortStandardIsAscendingList.Count > 0 && _nSortStandard < m_sortStandardIsAscendingList.Count )
		{
			// The default -1 means CurrentSortStandard. The result is true when the list is
			// missing or empty or the index is not below its Count, so with 3 entries index 5
			// gives true.
			_nSortStandard = GetSortStandardValidIndex( _nSortStandard < 0 ? CurrentSortStandard : _nSortStandard );
			if( IsValidSortStandardIndex( _nSortStandard, m_sortStandardIsAscendingList.Count ) == true )
				return m_sortStandardIsAscendingList[ _nSortStandard ];
		}
		return true;
	}

	protected void UpdateSortStandardCheckBtn( int _nSortStandard )
	{
		if( m_sortStandardIsAscendingList != null )
		{
			// Copies the stored flag for one standard onto its checkbox, ignoring indexes outside
			// the flag list.
			_nSortStandard = GetSortStandardValidIndex( _nSortStandard );
			if( IsValidSortStandardIndex( _nSortStandard, m_sortStandardIsAscendingList.Count ) == true )
				SetSortStandardCheckBtn( _nSortStandard, m_sortStandardIsAscendingList[ _nSortStandard ] );
		}
	}

	protected void UpdateAllSortStandardCheckBtn()
	{
		if( m_arrayCheckBoxSortStandard != null && m_sortStandardIsAscendingList != null )
		{
			// Loops over the flag count, not the checkbox count, so checkboxes without a flag are
			// left as they are.
			int nMax = m_sortStandardIsAscendingList.Count;
			for (int index = 0; index < nMax; ++index) 
				UpdateSortStandardCheckBtn( index );
		}
	}

	protected virtual bool SetSortStandardCheckBtn( int _nSortStandard, bool _bCheck )
	{
		if( null != m_arrayCheckBoxSortStandard )
		{
			_nSortStandard = GetSortStandardValidIndex( _nSortStandard );
			if( IsValidSortStandardIndex( _nSortStandard, m_arrayCheckBoxSortStandard.Length ) == true )
			{
				ZpUICheckbox	sortStandard = m_arrayCheckBoxSortStandard[ _nSortStandard ];
				if( null != sortStandard )
					sortStandard.isChecked = _bCheck;
				// Returns true for any index inside the checkbox array, even when that slot is
				// null and nothing was changed.
				return true;
			}
		}

		return false;
	}

	private int GetSortCheckBtnIndex(ZpUICheckbox _checkBtn)
	{
		if( m_arrayCheckBoxSortStandard != null )
		{
			for (int i = 0; i < m_arrayCheckBoxSortStandard.Length; ++i)
			{
				ZpUICheckbox checkBtn = m_arrayCheckBoxSortStandard[i];
				// Matches the checkbox by Equals against each array entry in turn.
				if( checkBtn != null && checkBtn.Equals( _checkBtn ) == true )
					return i;
			}
		}
		// An unknown checkbox maps to the default sort standard.
		return DefaultSortStandard;
	}

	protected virtual bool SetSortStandardState(int _nSortStandard, bool _bCheck)
	{
		// Ignored before initialization or when the stored flag already equals _bCheck: entry 1
		// stored true and a check of true returns false. Since out-of-range indexes read as true,
		// a true check for them is dropped.
		if( !IsInitializeTab() || GetSortStandardIsAscending( _nSortStandard ) == _bCheck )
			return false;

		// Current is set first, then the clamped current index is used to store the flag, without
		// changing the checkbox.
		CurrentSortStandard = _nSortStandard;
		SetSortStandardIsAscending( CurrentSortStandard, _bCheck );
		return true;
	}

	void OnSortStandardStateChange(ZpUICheckbox _checkBtn, bool _bCheck)
	{
		// The checkbox's new check state is taken as the ascending flag for the standard it
		// belongs to.
		SetSortStandardState( GetSortCheckBtnIndex( _checkBtn ), _bCheck );
	}


	#endregion SORT_STANDARD_FUNCTION.
}
