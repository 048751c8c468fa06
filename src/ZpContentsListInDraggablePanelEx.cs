using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps content data by key in m_dicContents and the display order in m_sortList; row n of the
/// panel shows the nth sorted key's data.
/// </summary>
public class ZpContentsListInDraggablePanelEx : MonoBehaviour
{
    #region [Public Consts]
    /// <summary>
    /// Any negative focus keeps the panel's current focus.
    /// </summary>
    public const int SET_DPE_CURRENT_FOCUS = -1;
	#endregion //[Public Consts]

	#region [Public Variables]
	public ZpUIDraggablePanelEx m_dragPanelEx;
	
    [HideInInspector]
    public Dictionary<object, ZpParameter> m_dicContents;
    
    [HideInInspector]
    public List<KeyValuePair<object, object>> m_sortList;
    
    [HideInInspector]
    public string m_strGridListItemName;
    
    public SendContentsListPacket m_delegateSendContentsListPacket;
	#endregion //[Public Variables]

	#region [Private Variables]
    private int m_nIndex;
	#endregion //[Private Variables]

	#region [Unity Methods]
	void Awake()
	{
		SetDraggablePanelEx();
	}
	#endregion //[Unity Methods]

	#region [Private Methods]
	/// <summary>
	/// Without a panel assigned or found in children the whole GameObject is destroyed. The
	/// contents delegate is always reset to SetContentsInfo here.
	/// </summary>
	private void SetDraggablePanelEx()
	{
		if( m_dragPanelEx == null )
		{
			m_dragPanelEx = GetComponentInChildren<ZpUIDraggablePanelEx>();

			if( m_dragPanelEx == null )
            {
                Debug.LogError("ZpUIDraggablePanelEx can not find");
				
                Destroy(gameObject);
            }
		}

        SetDragPanelContentsDelegate(new ZpUIDraggablePanelEx.delegateSetContents( SetContentsInfo ));
	}
	#endregion //[Private Methods]

    #region [Public Methods]
    /// <summary>
    /// 초기화
    /// </summary>
    /// <param name="_nIndex">인덱스</param>
    public void InitContentsList(int _nIndex)
	{
        if (m_dicContents == null)
        {
            m_dicContents = new Dictionary<object, ZpParameter>();
        }

        if (m_sortList == null)
        {
            m_sortList = new List<KeyValuePair<object, object>>();
        }

        // Negative indexes clamp to 0; the index travels with every "UpdateDraggablePanelEx"
        // broadcast and to the add delegate.
        m_nIndex = Mathf.Max(0, _nIndex);
	}

	/// <summary>
	/// 프리팹 인스턴스명(필요시)
	/// 외부 설정을 위해 DraggablePanelEx를 관리
	/// </summary>
	/// <param name="_strContentsPrefabName">인스턴스명</param>
	public void SetDragPanelContentsPrefabName(string _strContentsPrefabName)
	{
		if( m_dragPanelEx != null )
		{
			m_dragPanelEx.m_prefebContentsName = _strContentsPrefabName;
		}
	}

    /// <summary>
    /// setcontents delegate
    /// </summary>
    /// <param name="_delegateSetContents">delegateSetContents</param>
    public void SetDragPanelContentsDelegate(ZpUIDraggablePanelEx.delegateSetContents _delegateSetContents = null)
    {
        if (m_dragPanelEx != null)
        {
            // Passing null restores the default SetContentsInfo.
            m_dragPanelEx.DelegateSetContents = _delegateSetContents != null ? _delegateSetContents : new ZpUIDraggablePanelEx.delegateSetContents(SetContentsInfo);
        }
    }

	/// <summary>
    /// DraggablePanelEx의 contents 개수와 포커스를 설정하여 초기화 한다.
    /// </summary>
    /// <param name="_nFocus">토커스</param>
    /// <returns>true or false</returns>
    public bool InitializeDraggablePanelEx(int _nFocus = SET_DPE_CURRENT_FOCUS)
	{
		if( m_dragPanelEx != null )
		{
			// The row count comes from the dictionary, not the sort list. Success means Initialize
			// returned non-null; the broadcast fires either way.
			bool bSuccess = m_dragPanelEx.Initialize( (m_dicContents != null) ? m_dicContents.Count : 0
                                                     , m_dragPanelEx.DelegateSetContents
                                                     , (_nFocus < 0) ? m_dragPanelEx.GetFocus : _nFocus ) != null;

            ZpEventListener.Broadcast("UpdateDraggablePanelEx", m_nIndex);

            return bSuccess;
		}
		
		return false;
	}

    /// <summary>
    /// contents들 한번에 넣어서 appContentsList를 초기화 시킨다.
    /// </summary>
    /// <param name="_contentsList"> contentsList</param>    
    /// <param name="_delegateGetDelegateAddContentsList">_delegateGetDelegateAddContentsList</param>
    /// <param name="_nFocus">포커스</param>
    public void SetContentsList<T>(List<T> _contentsList, DelegateGetDelegateAddContentsList _delegateGetDelegateAddContentsList, int _nFocus = 0)
    {
        // A null add delegate skips adding but the panel is still reinitialized. Both collections
        // go by ref, so the delegate may replace them.
        DelegateAddContentsList addContentsList = _delegateGetDelegateAddContentsList(m_nIndex);
        if (addContentsList != null)
        {
            addContentsList(new ArrayList(_contentsList), ref m_dicContents, ref m_sortList, m_nIndex);
        }

        if (m_dragPanelEx != null)
        {
            InitializeDraggablePanelEx(_nFocus);
        }
    }

    /// <summary>
    /// contents 정보를 설정한다.
    /// </summary>
    /// <param name="_contents">정보를 입력할 contents</param>
    /// <param name="_nIndex">contents 인덱스</param>
    public void SetContentsInfo(ZpUIDraggablePanelEx.GridContents _contents, int _nIndex)
    {
        // The index is always stored, even when no data is filled in.
        _contents.index = _nIndex;

        if (_contents.contents != null && m_dicContents != null && _nIndex < m_dicContents.Count)
        {
            _contents.contents.Initialize(GetContents(_nIndex));
        }
    }

	/// <summary>
	/// 해당 index의 contents를 얻어온다.
	/// </summary>
	/// <param name="_nIndex">해당 index</param>
	/// <returns>ZpParameter</returns>
	private ZpParameter GetContents(int _nIndex)
	{
        if (m_dicContents != null)
		{
            // Every key in m_sortList must also be in m_dicContents, or the lookup throws.
            if (m_sortList != null && _nIndex < m_sortList.Count)
			{
				return m_dicContents[m_sortList[_nIndex].Key];
			}
			else
			{
                // Fallback when the sort list does not cover the index: keys must then be boxed
                // ints, matched to the row index.
                foreach (KeyValuePair<object, ZpParameter> elem in m_dicContents)
				{
					if ((int)elem.Key == _nIndex)
					{
						return elem.Value;
					}
				}
			}
		}

        return null;
	}

    /// <summary>
    /// 해당 key의 contents를 얻어온다.
    /// </summary>
    /// <param name="_key">해당 key</param>
    /// <param name="_param">컨텐츠 파라미터</param>
    /// <returns>true or false</returns>
    public bool GetContents(object _key, out ZpParameter _param)
    {
        if (m_dicContents != null)
        {
            return m_dicContents.TryGetValue(_key, out _param);
        }

        _param = null;
        return false;
    }

    /// <summary>
    /// originalscontents 정보를 가져온다.
    /// </summary>
    /// <returns>List<T></returns>
    public List<T> GetOriginalContentsList<T>()
    {
        if (m_dicContents != null)
        {
            List<T> contentsList = new List<T>();

            // Follows dictionary order, not sort order; each par[0] must be a T.
            foreach (ZpParameter par in m_dicContents.Values)
            {
                contentsList.Add((T)par[0]);
            }

            return contentsList;
        }

        return null;
    }

    /// <summary>
    /// Contents를 추가한다.
    /// </summary>
    /// <param name="_key">contents의 key</param>
    /// <param name="_arrayValue">컨텐츠를 파라미터폼으로</param>
    /// <param name="_sortData">정렬 데이터</param>
    /// <param name="_compare">정렬 규칙 메서드</param>
    /// <returns>true or false</returns>
    public bool AddContents(object _key, object[] _arrayValue, KeyValuePair<object, object> _sortData, Comparison<KeyValuePair<object, object>> _compare)
    {
        // Returns false without changes until InitContentsList has created the dictionary, or for
        // a null key or values.
        if (m_dicContents != null && _key != null && _arrayValue != null)
        {
            if (!m_dicContents.ContainsKey(_key))
            {
                m_dicContents.Add(_key, new ZpParameter(_arrayValue));

                if (m_sortList != null)
                {
                    m_sortList.Add(_sortData);
                }                
            }
            else
            {
                m_dicContents[_key] = new ZpParameter(_arrayValue);

                if (m_sortList != null)
                {
                    // For an existing key the stored pair with the same key is replaced by
                    // _sortData.
                    int nIndex = m_sortList.FindIndex(pair => pair.Key.Equals(_key));
                    m_sortList.RemoveAt(nIndex);
                    m_sortList.Insert(nIndex, _sortData);
                }
            }

            if (m_sortList != null && _compare != null)
            {
                // The whole list is re-sorted on every add; a null comparison keeps insertion
                // order.
                m_sortList.Sort(_compare);
            }
            
            return true;
        }

        return false;
    }

    /// <summary>
    /// contents를 추가하고 DraggablePanelEx의 contents도 초기화 시키도록 한다.
    /// </summary>
    /// <param name="_key">key</param>
    /// <param name="_arrayValue">arrayvalue</param>
    /// <param name="_sortData">정렬 데이터</param>
    /// <param name="_compare">정렬 규칙 메서드</param>
    /// <param name="_nFocus">포커스.</param>
    public bool AddContentsAndUpdateDraggablePanelEx(object _key, object[] _arrayValue, KeyValuePair<object, object> _sortData, Comparison<KeyValuePair<object, object>> _compare, int _nFocus = SET_DPE_CURRENT_FOCUS)
    {
        // False both when the add fails and when there is no panel.
        if (AddContents(_key, _arrayValue, _sortData, _compare))
        {
            if (m_dragPanelEx != null)
            {
                return InitializeDraggablePanelEx(_nFocus);
            }
        }

        return false;
    }

    /// <summary>
    /// 해당 key에 해당하는 contents를 contents 리스트에서 제거한다.
    /// </summary>
    /// <param name="_key">key</param>
    /// <returns>true or false</returns>
    public bool RemoveContentsInContentsList(object _key)
    {
        if (m_dicContents != null)
        {
            return m_dicContents.Remove(_key);
        }

        return false;
    }

    /// <summary>
    /// 해당 key에 해당하는 contents를 소트 리스트에서 제거한다.
    /// </summary>
    /// <param name="_key">key</param>
    /// <returns>true or false</returns>
    public bool RemoveContentsInSortList(object _key)
    {
        if (m_sortList != null)
        {
            for (int i = 0; i < m_sortList.Count; i++)
            {
                if (m_sortList[i].Key.Equals(_key))
                {
                    m_sortList.RemoveAt(i);
                    return true;
                }
            }
        }

        return false;
    }

    public bool RemoveContents(object _key)
    {
        // The sort entry is removed only if the dictionary held the key.
        if (RemoveContentsInContentsList(_key))
        {
            return RemoveContentsInSortList(_key);
        }

        return false;
    }

    /// <summary>
    /// 해당 key의 contents를 삭제하고 contents를 초기화 시킨다.
    /// </summary>
    /// <param name="_key">key</param>
    /// <param name="_nFocus">포커스.</param>
    /// <returns>true or false</returns>
    public bool RemoveContentsAndResetContents(object _key, int _nFocus = SET_DPE_CURRENT_FOCUS)
    {
        // Needs both collections; the sort-list result is ignored.
        if (m_dicContents != null && m_sortList != null && RemoveContentsInContentsList(_key))
        {
            RemoveContentsInSortList(_key);

            if (m_dragPanelEx != null)
            {
                return InitializeDraggablePanelEx(_nFocus);
            }
        }

        return false;
    }

	/// <summary>
	/// contents를 비운다.
    /// 필요에 따라서 DraggablePanelEx의 그리드도 비움
    /// </summary>
    /// <param name="_bDragPanelClear">드래그패널비우기</param>
	public void ClearContents(bool _bDragPanelClear)
	{
        if (m_dicContents != null)
        {
            m_dicContents.Clear();
        }

        if (m_sortList != null)
        {
            m_sortList.Clear();
        }

		// Data is always cleared; the grid only on request.
		if( _bDragPanelClear )
		{
			ClearDraggablePanelExGridContents();
		}
	}

	/// <summary>
	/// DraggablePanelEx에 있는 contents 그리드를 클리어해준다
	/// </summary>
	public void ClearDraggablePanelExGridContents()
	{
		if( m_dragPanelEx != null )
		{
			m_dragPanelEx.RemoveAll();

            ZpEventListener.Broadcast("UpdateDraggablePanelEx", m_nIndex);
		}
	}

    /// <summary>
    /// 현재 DraggablePanelEx에 있는 contents의 인덱스를 리턴해준다.
    /// </summary>
    /// <returns>DraggablePanelEx 인덱스</returns>
    public int GetDraggablePanelExFocus()
    {
        if (m_dragPanelEx != null)
        {
            return m_dragPanelEx.GetFocus;
        }

        return 0;
    }

    /// <summary>
    /// 드래그 패널 연결해준다.
    /// </summary>
    public void SetDragFinished()
    {
        if (m_dragPanelEx != null)
        {
            // Each call adds another subscription, so call it once per panel.
            m_dragPanelEx.onDragFinished += OnDragFinished;
        }
    }

    /// <summary>
    /// 드래그 끝을 리턴해준다.
    /// </summary>
    /// <param name="_dragPanel">_dragPanel</param>
    public void OnDragFinished(UIDraggablePanel _dragPanel)
    {
        if (_dragPanel != null && m_delegateSendContentsListPacket != null)
        {
            Vector3 vConstrains = _dragPanel.panel.CalculateConstrainOffset(_dragPanel.bounds.min, _dragPanel.bounds.max);

            // A positive y offset sends false, a negative one true; within bounds nothing is sent.
            if (vConstrains.y > 0)
            {
                m_delegateSendContentsListPacket(false);
            }
            else if (vConstrains.y < 0) 
            {
                m_delegateSendContentsListPacket(true);
            }
        }
    }
    #endregion // [Public Methods]

    #region [Delegates]
    public delegate void SendContentsListPacket(bool _bDown);
    #endregion //[Delegates]
}
