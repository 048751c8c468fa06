/*
 * Routes list operations to one of several child contents-list components, picked by its position
 * in a shared array. InitializeContentsListInDraggablePanelExController fills that array if it is
 * empty and gives each entry its index, so it runs before the other calls. Almost every other
 * method resolves the index through GetContentsListInDraggablePanelEx and forwards to that
 * component. A missing component turns into a neutral result (null, false, 0 or nothing done)
 * rather than an exception. The ClearAll methods repeat the per-index call for every array slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ZpContentsListInDraggablePanelEx_Controller : MonoBehaviour
{
	/// <summary>
	/// Ordered set of contents lists; an entry's position here is the index callers pass to every
	/// other method.
	/// </summary>
	public ZpContentsListInDraggablePanelEx[] m_arrayDpeContents;

	public void InitializeContentsListInDraggablePanelExController()
	{
		// Only an empty or unassigned array triggers the lookup, so an array filled in the
		// Inspector is kept as it is.
		if (m_arrayDpeContents == null || m_arrayDpeContents.Length == 0)
		{
			// Passing true includes inactive children, so hidden lists still get an index.
			m_arrayDpeContents = GetComponentsInChildren<ZpContentsListInDraggablePanelEx>(true);
		}
		if (m_arrayDpeContents != null)
		{
			for (int i = 0; i < m_arrayDpeContents.Length; i++)
			{
				ZpContentsListInDraggablePanelEx zpContentsListInDraggablePanelEx = m_arrayDpeContents[i];
				if (zpContentsListInDraggablePanelEx != null)
				{
					// The list receives its array position, so a null entry leaves a gap and its
					// neighbours keep their original numbers.
					zpContentsListInDraggablePanelEx.InitContentsList(i);
				}
			}
		}
	}

	/// <summary>
	/// Shared lookup for every forwarding method; it returns null when the array is unset or the
	/// index is at or past its length.
	/// </summary>
	public ZpContentsListInDraggablePanelEx GetContentsListInDraggablePanelEx(int _nContentsIndex = 0)
	{
		// Only the upper bound is checked, so callers pass indices of zero or more.
		return (m_arrayDpeContents != null && _nContentsIndex < m_arrayDpeContents.Length) ? m_arrayDpeContents[_nContentsIndex] : null;
	}

	public ZpUIDraggablePanelEx GetDragPanelEx(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		return (contentsListInDraggablePanelEx != null) ? contentsListInDraggablePanelEx.m_dragPanelEx : null;
	}

	public Dictionary<object, ZpParameter> GetContentsList(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		return (contentsListInDraggablePanelEx != null) ? contentsListInDraggablePanelEx.m_dicContents : null;
	}

	public List<T> GetOriginalContentsList<T>(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.GetOriginalContentsList<T>();
		}
		return null;
	}

	public List<KeyValuePair<object, object>> GetSortList(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		return (contentsListInDraggablePanelEx != null) ? contentsListInDraggablePanelEx.m_sortList : null;
	}

	public void SetDragPanelContentsPrefabName(string _strContentsPrefabName, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.SetDragPanelContentsPrefabName(_strContentsPrefabName);
		}
	}

	/// <summary>
	/// The delegate is stored on the chosen list; nothing changes when no list exists at that
	/// index.
	/// </summary>
	public void SetDragPanelContentsDelegate(ZpUIDraggablePanelEx.delegateSetContents _delegateSetContents, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.SetDragPanelContentsDelegate(_delegateSetContents);
		}
	}

	/// <summary>
	/// A focus of -1 is the default here and in the other refresh and update calls, while
	/// SetContentsList defaults to 0.
	/// </summary>
	public bool RefreshDraggablePanelEx(int _nContentsIndex = 0, int _nFocus = -1)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.InitializeDraggablePanelEx(_nFocus);
		}
		return false;
	}

	/// <summary>
	/// Returns true whenever the list exists, without taking any result from the list's own
	/// SetContentsList.
	/// </summary>
	public bool SetContentsList<T>(DelegateGetDelegateAddContentsList _delegateGetDelegateAddContentsList, List<T> _contentsList, int _nContentsIndex = 0, int _nFocus = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.SetContentsList(_contentsList, _delegateGetDelegateAddContentsList, _nFocus);
			return true;
		}
		return false;
	}

	/// <summary>
	/// When no list exists, the out value is set to null before returning false, so callers can
	/// always read it.
	/// </summary>
	public bool GetContents(object _key, out ZpParameter _param, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.GetContents(_key, out _param);
		}
		_param = null;
		return false;
	}

	public bool AddContents(object _key, object[] _arrayValue, KeyValuePair<object, object> _sortData, Comparison<KeyValuePair<object, object>> _compare, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.AddContents(_key, _arrayValue, _sortData, _compare);
		}
		return false;
	}

	public bool AddContentsAndUpdateDraggablePanelEx(object _key, object[] _arrayValue, KeyValuePair<object, object> _sortData, Comparison<KeyValuePair<object, object>> _compare, int _nContentsIndex = 0, int _nFocus = -1)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.AddContentsAndUpdateDraggablePanelEx(_key, _arrayValue, _sortData, _compare, _nFocus);
		}
		return false;
	}

	public bool RemoveContentsInContentsList(object _key, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.RemoveContentsInContentsList(_key);
		}
		return false;
	}

	public bool RemoveContentsInSortList(object _key, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.RemoveContentsInSortList(_key);
		}
		return false;
	}

	/// <summary>
	/// The two removals run in order, and the sort list is touched only if removal from the
	/// contents list succeeded. If the second step fails, the method returns false even though the
	/// contents entry is already gone.
	/// </summary>
	public bool RemoveContents(object _key, int _nContentsIndex = 0)
	{
		if (RemoveContentsInContentsList(_key, _nContentsIndex))
		{
			return RemoveContentsInSortList(_key, _nContentsIndex);
		}
		return false;
	}

	/// <summary>
	/// Removal and reset happen in one call on the list itself, not through RemoveContents.
	/// </summary>
	public bool RemoveContentsAndRefreshDragPanelGridContents(object _key, int _nContentsIndex = 0, int _nFocus = -1)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.RemoveContentsAndResetContents(_key, _nFocus);
		}
		return false;
	}

	public void ClearDraggablePanelExGridContents(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.ClearDraggablePanelExGridContents();
		}
	}

	public void ClearContents(bool _bDragPanelClear, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.ClearContents(_bDragPanelClear);
		}
	}

	/// <summary>
	/// Every index goes through ClearContents, so null entries in the array are skipped silently.
	/// </summary>
	public void ClearAllContents(bool _bDragPanelClear)
	{
		if (m_arrayDpeContents != null)
		{
			for (int i = 0; i < m_arrayDpeContents.Length; i++)
			{
				ClearContents(_bDragPanelClear, i);
			}
		}
	}

	public void ClearAllDraggablePanelExGridContents()
	{
		if (m_arrayDpeContents != null)
		{
			for (int i = 0; i < m_arrayDpeContents.Length; i++)
			{
				ClearDraggablePanelExGridContents(i);
			}
		}
	}

	/// <summary>
	/// Unlike the other forwarding methods, this one has no default index.
	/// </summary>
	public void SetDragFinished(int _nContentsIndex)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.SetDragFinished();
		}
	}

	public void SetDelegateSendContentsListPacket(ZpContentsListInDraggablePanelEx.SendContentsListPacket _delegateSendContentsListPacket, int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			contentsListInDraggablePanelEx.m_delegateSendContentsListPacket = _delegateSendContentsListPacket;
		}
	}

	/// <summary>
	/// A missing list also gives 0, so a result of 0 does not show whether the list exists.
	/// </summary>
	public int GetDraggablePanelExFocus(int _nContentsIndex = 0)
	{
		ZpContentsListInDraggablePanelEx contentsListInDraggablePanelEx = GetContentsListInDraggablePanelEx(_nContentsIndex);
		if (contentsListInDraggablePanelEx != null)
		{
			return contentsListInDraggablePanelEx.GetDraggablePanelExFocus();
		}
		return 0;
	}
}
