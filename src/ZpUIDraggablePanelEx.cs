/*
 * Shows a long list through a small pool of reused grid items. Initialize sizes a linked list of
 * pooled GridContents to the visible count plus m_CountRevision spare items. Whenever a drag or
 * move changes the focus, UpdatePositionFocus moves items from one end of the list to the other,
 * gives them new indices and hands them to the caller's delegate to fill. Each item is placed by
 * hand at cell size times its index. Two inactive dummy copies of the item prefab sit at the first
 * and last cell, so the panel bounds span the whole list and not just the pool. Initialize must
 * run first, because the other methods rely on the grid, delegate and view count it sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

///<summary>
/// ZpUIDraggablePanelEx.
/// UIDraggablePanel Extended class.
/// it can conrtolable ShowObjectCount. This control will include prev/next object
///</summary>
public class ZpUIDraggablePanelEx : UIDraggablePanel
{
	public const int DEFAULT_FOCUS = 0;

	////////////////////////////////////
	///delegate
	public delegate void delegateSetContents(GridContents contents,int index);
	
	//Attach 
	protected delegateSetContents m_delegateSetContents;
	
	//do not change value for prab name.. 
	public string m_prefebContentsName;

	// Gets or sets the delegate set contents.
	public delegateSetContents DelegateSetContents
	{
		get
		{
			return m_delegateSetContents;
		}
		set
		{
			// Null is ignored here, so the property can't clear a delegate; Initialize writes the
			// field directly instead.
			if(value != null)
				m_delegateSetContents = value;
		}
	}

	/// <summary>
	/// Number of pooled items kept beyond the visible count. Initialize rounds an odd value up to
	/// even, so half can sit before the view and half after it; 4 means two on each side.
	/// </summary>
	public int m_CountRevision = 4;
	/// <summary>
	/// Pooled items in ascending index order, with the lowest index first. Moving items between the
	/// ends keeps the indices contiguous.
	/// </summary>
	protected LinkedList<GridContents> m_LinkedListContents = new LinkedList<GridContents>();
	
	
	////////////////////////////////////
	///property
	
	protected GridContents FIRST_ITEM
	{
		get
		{
			return (m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.First.Value);
		}
	}
	
	protected GridContents LAST_ITEM
	{
		get
		{
			return (m_LinkedListContents.Count <= 0 ? null : m_LinkedListContents.Last.Value);
		}
	}

	// Gets the get focus.
	public int GetFocus
	{
		// Returns the focus last stored by SetFocus or UpdatePositionFocus; it is not recomputed
		// from the current panel position.
		get {return m_PrevFocus;}
	}

	// Awake this instance.
	public override void Awake()
	{
		base.Awake();
	}
	
	// Gets the bounds.
	public override Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				// Bounds come from the two dummies, so they cover every cell of the list. If
				// either dummy is missing, mCalculatedBounds is left unchanged and base.bounds
				// decides.
				if (m_FirstDummy && m_LastDummy)
				{
					mCalculatedBounds = true;
					mBounds = NGUIMath.ZpCalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);
				}
			}
			
			return base.bounds;
		}
	}

	// Sets the drag amount correctly, performing the needed adjustments.
	public override void SetDragAmount (float x, float y, bool updateScrollbars)
	{
		base.SetDragAmount(x,y,updateScrollbars);
		
		// Runs after every drag step so pooled items follow the scroll.
		UpdatePositionFocus();
	}

	// Example: You can call "MoveRelative(new Vector3(0f, bounds.size.y, 0f));" to move down one page.
	public override void MoveRelative (Vector3 relative)
	{
		base.MoveRelative(relative);
		
		UpdatePositionFocus();
	}
	
	/// <summary>
	/// The dummies are destroyed here; SetBounds recreates them the next time ReSizeContents runs
	/// with a positive count.
	/// </summary>
	private void OnDisable()
	{
		if (m_FirstDummy)
		{
			Destroy(m_FirstDummy);
			m_FirstDummy = null;
		}
		
		if (m_LastDummy)
		{
			Destroy(m_LastDummy);
			m_LastDummy = null;
		}
	}

	///<summary>
	///initialize panel.
	///set contents prefab name and count.
	///</summary>
	public virtual GridContents Initialize(int count, delegateSetContents func,int focus = DEFAULT_FOCUS)
	{
		if (mPanel == null)
		{
			// Calls Awake by hand, so Initialize also works before Unity has run Awake on this
			// component.
			Awake();
		}

		if (m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}
		
		if (m_Grid == null)
		{
			return null;	
		}
		
		// Example: 5 becomes 6, giving three spare items on each side of the view.
		if(m_CountRevision % 2 > 0)
			m_CountRevision++;
		
		// Clears old items and dummies and resets the drag position before building the new pool.
		RemoveAll();
		
		m_delegateSetContents = func;
		
		// The view count must be known before ReSizeContents, because the pool size depends on it;
		// SetFocus then needs the filled pool.
		m_nViewItemCount = GetViewCount();
		ReSizeContents(count);
		GridContents rContents = SetFocus(ref focus) as GridContents;
		
		m_Grid.started = false;
		
		return rContents;
	}

	// Sets the contents information.
	protected virtual void SetContentsInfo(GridContents _contents, int _nIndex)
	{
		// The index is stored before the delegate runs, so the delegate sees the item already
		// numbered.
		_contents.index 	= _nIndex;
		m_delegateSetContents.Invoke(_contents, _nIndex);
	}

	// Set Draggable Panel's Bounds
	private void SetBounds(int count)
	{
		// Generate Dummy for InitPosition
		if (null == m_FirstDummy)
		{
			// Dummies are loaded from the same prefab as the items, so they share the item's size,
			// and are kept inactive so they never show.
			m_FirstDummy = zpPrefabLoadUtil.PrefabLoad(m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_prefebContentsName);
			NGUITools.SetActive(m_FirstDummy, false);
		}
		
		if (null == m_LastDummy)
		{
			m_LastDummy = zpPrefabLoadUtil.PrefabLoad(m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_prefebContentsName);
			NGUITools.SetActive(m_LastDummy, false);
		}

		SetDummyPosition(count);
		HideDummyObject();
		
		mCalculatedBounds = true;
		mBounds = NGUIMath.ZpCalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);
		
		Vector3 constraint	= mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
		// Springs the panel back inside the clip range and passes UpdatePositionFocus to
		// SpringPanel.Begin.
		SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 13f, UpdatePositionFocus);
	}
	
	// Sets the dummy position.
	protected virtual void SetDummyPosition(int count)
	{
		if(m_FirstDummy != null)
			m_FirstDummy.transform.localPosition = Vector3.zero;
		
		if( m_LastDummy != null )
		{
			if(m_Grid.arrangement == UIGrid.Arrangement.Vertical)
			{
				// Vertical lists grow downward. With cellHeight 100 and count 5, the last dummy
				// sits at y = -400.
				m_LastDummy.transform.localPosition = new Vector3 (0, -m_Grid.cellHeight * (count - 1), 0);
			}
			else
			{
				m_LastDummy.transform.localPosition = new Vector3 (m_Grid.cellWidth * (count - 1), 0, 0);
			}
		}
	}
	
	// Updates the position.
	protected void UpdatePosition()
	{
		foreach (GridContents Contents in m_LinkedListContents)
		{
			if (Contents == null || null == Contents.contents)
				continue;
		
			SetContentsPosition(Contents);
		}
	}

	// Updates the position focus.
	public virtual void UpdatePositionFocus()
	{
		// If the cell under the panel position has not changed, no items need moving.
		int currFocus = GetCurrentFocus();
		if(currFocus == m_PrevFocus)return;

		ZpLog.Normal(ZpLog.E_Category.UI, "[UpdatePositionFocus] currFocus = " + currFocus);
		
		if(currFocus > m_PrevFocus)
		{
			// Going forward, min is the index the first pooled item should hold: half the spare
			// count before the focus, clamped so the pool stays inside the list. Example: spare 4,
			// 9 pooled items, 20 contents, focus 0 to 3 gives min 1; the first item holds 0, so
			// three items move from the front to the back.
			int min = Mathf.Clamp(currFocus - m_CountRevision/2, 0, GetContentsCount - m_LinkedListContents.Count);
			if(FIRST_ITEM != null && min != FIRST_ITEM.index)
				MoveContentsF2L(currFocus - m_PrevFocus);
		}
		else if(currFocus < m_PrevFocus)
		{
			// Going backward, max is the index the last pooled item should hold: the last visible
			// cell plus half the spare count, clamped between the pool size minus one and the last
			// content index.
			int max = Mathf.Clamp((currFocus + m_nViewItemCount - 1) + m_CountRevision/2, m_LinkedListContents.Count - 1, GetContentsCount - 1);
			if(LAST_ITEM != null && max != LAST_ITEM.index)
				MoveContentsL2F(m_PrevFocus - currFocus);
		}

		m_PrevFocus = currFocus;
	}

	// Gets the current focus.
	public virtual int GetCurrentFocus()
	{
		int nRet = m_PrevFocus;
		if(m_Grid.arrangement == UIGrid.Arrangement.Vertical)
		{
			// Panel offset divided by cell size, truncated and made positive. Example: y 250, gap
			// 0, cellHeight 100 gives focus 2.
			nRet = Mathf.Abs((int)((mTrans.localPosition.y + m_fPanelGap) / m_Grid.cellHeight));
		}
		else
		{
			nRet = Mathf.Abs((int)((mTrans.localPosition.x - m_fPanelGap) / m_Grid.cellWidth));
		}
		return nRet;
	}

	// Adds the last.
	private GridContents AddLast()
	{
		// Returns null if the prefab or its ZpGeneralContents can't be found; otherwise the new
		// item is appended to the pool.
		GridContents contents = new GridContents();
		GameObject go = zpPrefabLoadUtil.PrefabLoad(m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents + m_prefebContentsName);

		if(go == null)
			return null;
		
		contents.contents = go.GetComponent<ZpGeneralContents>();
		
		if(contents.contents == null)
			return null;
		
		// Every drag handler in the item, including inactive ones, is pointed at this panel so
		// dragging an item scrolls the list.
		UIDragPanelContents[] ContentsArray = contents.contents.GetComponentsInChildren<UIDragPanelContents>(true);
		for(int i = 0; i < ContentsArray.Length; i ++)
		{
			ContentsArray[i].draggablePanel = this;
		}
		// UIPanel components inside the item are destroyed, leaving its widgets to the enclosing
		// panel.
		UIPanel[] ContentsPanelArray = contents.contents.GetComponentsInChildren<UIPanel>();
		if(ContentsPanelArray != null)
		{
			for(int i = 0; i < ContentsPanelArray.Length; i ++)
			{
				Destroy(ContentsPanelArray[i]);
			}
		}
		
		m_LinkedListContents.AddLast(contents);
		
		return contents;
	}
	
	// Removes the last.
	public void RemoveLast()
	{
		if(LAST_ITEM != null)
		{
			Destroy(LAST_ITEM.contents.gameObject);
			m_LinkedListContents.RemoveLast();
		}
	}
	
	// Removes all.
	public void RemoveAll()
	{
		if (m_Grid)
		{
			// Destroys every child of the grid, which includes pooled items and the dummies loaded
			// under it.
			foreach (Transform child in m_Grid.transform)
			{
				Destroy(child.gameObject);
			}
		}
		
		m_LinkedListContents.Clear();
		
		if (m_FirstDummy)
		{
			Destroy(m_FirstDummy);
			m_FirstDummy = null;
		}
		
		if (m_LastDummy)
		{
			Destroy(m_LastDummy);
			m_LastDummy = null;
		}
		
		ResetPositionAndDragAmount();
		m_CountContents = 0;
	}
	
	///<summary>
	///PublicRefresh..
	///</summary>
	public void RefreshAll(int maxContentsCount)
	{
		// Passing 0 clears everything; any other count resizes the pool, refills the items and
		// recomputes the bounds.
		HideDummyObject();
		
		if (maxContentsCount == 0)
		{
			RemoveAll();
		}
		else
		{
			ReSizeContents(maxContentsCount);
			
			RefreshValueAll();

			mCalculatedBounds = true;
			mBounds = NGUIMath.ZpCalculateRelativeWidgetBounds(mTrans, m_FirstDummy.transform, m_LastDummy.transform);	

			Vector3 constraint	= mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
			SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 13f, UpdatePositionFocus);
			
			mPanel.Refresh();
		}
	}

	// Refreshs the value all.
	public virtual void RefreshValueAll()
	{
		HideDummyObject();
		
		int i = 0;
		// Fills the items from the current first index, clamped so the pool fits the list.
		// Example: 9 pooled items, first index 15, count shrunk to 12 gives nFirst 3 and indices 3
		// to 11.
		int nFirst = (FIRST_ITEM != null) ? Mathf.Clamp(FIRST_ITEM.index, 0, GetContentsCount - m_LinkedListContents.Count) : 0;
		foreach ( GridContents Contents in m_LinkedListContents)
		{
			if(GetContentsCount <= (nFirst + i))
			{
				// Items past the end of the list get index 0 and are not refilled. The counter
				// only advances for filled items.
				Contents.index 		= 0;
			}
			else
			{
				int contentsIdex = nFirst + i++;
				Contents.index = contentsIdex;
				SetContentsInfo(Contents, contentsIdex);
			}
		}
		
		UpdatePosition();
	}
	
	// Re sizes the contents.
	public void ReSizeContents(int count)
	{
		m_CountContents						= count;

		if (GetContentsCount > 0)
		{
			// Rebuilds the dummies and bounds for the new count before the pool is resized.
			SetBounds(GetContentsCount);
		}

		if (GetContentsCount < m_LinkedListContents.Count)		//Count down..
		{
			// When shrinking, items are removed from the end of the pool.
			int i = m_LinkedListContents.Count - GetContentsCount;
			for(int j = 0; j < i; j ++)
			{
				RemoveLast();
			}
		}
		else if(GetContentsCount > m_LinkedListContents.Count)	// Count up
		{
			// When growing, the pool gains items up to the view count plus the spare count, but
			// never more than the number of contents. With view 5 and spare 4, an empty pool gets
			// 9 items for 20 contents, or 3 items for 3 contents.
			int i = Math.Min( (m_nViewItemCount + m_CountRevision) - m_LinkedListContents.Count, 
			                  GetContentsCount - m_LinkedListContents.Count); 
			for(int j = 0; j < i; j ++)
			{
				AddLast();
			}
		}
	}
	
	// Sets the focus.
	public override object SetFocus(ref int _nInFocus)
	{
		// Resets the panel to its original position and clip range, then moves it so the requested
		// index shows at the spot chosen by m_eFocusStartViewPos.
		mDragStarted								= false;
		_nInFocus 									= Mathf.Clamp(_nInFocus, 0, GetContentsCount - 1);
		
		mTrans.localPosition						= mPanelOriPos;
		mPanel.clipRange							= mPanelOriClipRange;
		
		int nFocus 									= 0;
		int nGridIndex 								= 0;
		float fAdd 									= 0.0f;
		float fGap 									= m_Grid.arrangement == UIGrid.Arrangement.Vertical ? m_Grid.cellHeight : m_Grid.cellWidth;
		
		switch(m_eFocusStartViewPos)
		{
		case eViewPosition.HIGHT: //Top
		default:
			// Top: the focus becomes the first visible cell, clamped so the view doesn't run past
			// the last page. An extra clip gap is added when the focus falls on the last page.
			nFocus 								= Mathf.Clamp(_nInFocus, 0, Mathf.Max(0, GetContentsCount - m_nViewItemCount));
			if (GetContentsCount > m_nViewItemCount && GetContentsCount < (_nInFocus + m_nViewItemCount))
			{
				fAdd 							= m_fPanelClipGap;
			}
			break;
		case eViewPosition.MIDDLE: // center
			int nMidCount 						= m_nViewItemCount / 2;
			// Centre: the view starts half a view before the focus. Example: view 5, focus 10
			// gives nMid 2 and nFocus 8. With an even view count, an extra half cell is added.
			nFocus 								= Mathf.Clamp(_nInFocus - nMidCount, 0, Mathf.Max(0, GetContentsCount - m_nViewItemCount));	// Spring Position
			if (GetContentsCount > m_nViewItemCount)
			{
				if (GetContentsCount <= nFocus + m_nViewItemCount)
				{
					fAdd 					= m_fPanelClipGap;
				}
				else if (_nInFocus >= nMidCount)
				{
					if((m_nViewItemCount % 2) > 0)
						fAdd 				= m_fPanelClipGap * 0.5f;
					else
						fAdd 				= m_fPanelClipGap * 0.5f + (fGap * 0.5f);
				}
			}
			break;
		case eViewPosition.LOW: // low
			// Bottom: the focus becomes the last visible cell. Example: view 5, focus 10 gives
			// nFocus 6.
			nFocus 								= Mathf.Clamp(_nInFocus - m_nViewItemCount + 1, 0, Mathf.Max(0, GetContentsCount - m_nViewItemCount));
			if ( _nInFocus >= (m_nViewItemCount - 1) )
			{
				fAdd 							= m_fPanelClipGap;
			}
			break;
		}
		
		// need to Set Contents position
		nGridIndex 								= Mathf.Clamp(nFocus - m_CountRevision/2, 0, GetContentsCount - m_LinkedListContents.Count);
		
		m_PrevFocus								= nFocus;
		
		GridContents rtGridItem 				= null;
		int nVisibleIndex = nGridIndex;
		foreach (GridContents contents in m_LinkedListContents)
		{
			contents.index						= nGridIndex;
			SetContentsInfo(contents, nGridIndex++);

			// For each item hidden by the delegate, the target focus moves up by one. Visible
			// items are renumbered from nVisibleIndex, so visible items keep consecutive indices.
			if (false == NGUITools.GetActive(contents.contents.gameObject))
			{
				_nInFocus = _nInFocus + 1;
			}
			else 
			{
				// The returned item is the first visible one whose filled index matches the
				// target; null if there is none.
				if (_nInFocus == contents.index && null == rtGridItem)
				{
					rtGridItem 					= contents;
				}
				contents.index					= nVisibleIndex++;
			}
		}
		
		//Focus Posotion
		mMomentum 									= Vector3.zero;
		DisableSpring();
		
		
		// Vertical lists scroll by moving up (+y), horizontal lists by moving left (-x), by nFocus
		// cells plus the extra gap.
		Vector3 GapVector							= m_Grid.arrangement == UIGrid.Arrangement.Vertical ? new Vector3(0, fGap * nFocus + fAdd, 0) :	new Vector3(-(fGap * nFocus + fAdd), 0, 0);
		if (nVisibleIndex > m_nViewItemCount
		    && _nInFocus > nVisibleIndex - m_nViewItemCount) //need to put a blank spacing under.
		{
			if(m_Grid.arrangement == UIGrid.Arrangement.Vertical)
			{
				GapVector.y += fGap;
			}
			else
			{
				GapVector.x -= fGap;
			}
		}
		
		MoveRelative(GapVector);
		
		// Bounds are recalculated after the move, and any overshoot past the clip range is pulled
		// back.
		isCalculatedBounds							= false;
		Vector3 constraint							= panel.CalculateConstrainOffset(bounds.min, bounds.max);
		if (constraint.magnitude > 0.001f)
		{
			MoveRelative(constraint);
		}
		UpdatePosition();
		
		return rtGridItem;
	}

	// Gets the grid item.
	public GridContents GetGridItem(int _nIdex)
	{
		GridContents contents = null;
		
		// Linear search; returns null when no pooled item holds that index.
		foreach (GridContents child in m_LinkedListContents)
		{
			if (null == child)
				continue;
			
			if (child.index == _nIdex)
			{
				contents = child;
				break;
			}
		}
		
		return contents;
	}

	// Moves the contents f2l.
	private void MoveContentsF2L(int count)
	{
		for(int i = 1; i <= count; i ++)
		{
			// Steps that would move past the last content are skipped, so the pool stops at the
			// end of the list.
			if((LAST_ITEM.index + 1) < 0 || GetContentsCount <= (LAST_ITEM.index + 1))
				continue;

			GridContents contents = m_LinkedListContents.First.Value;
			m_LinkedListContents.RemoveFirst();
			contents.index = LAST_ITEM.index + 1;
			
			SetContentsInfo(contents, contents.index);
			
			m_LinkedListContents.AddLast(contents);
			SetContentsPosition(contents);
		}

		return;
	}
	
	// Moves the contents l2f.
	private void MoveContentsL2F(int count)
	{
		for(int i = 1; i <= count; i ++)
		{
			// Steps that would go below index 0 are skipped, so the pool stops at the start of the
			// list.
			if((FIRST_ITEM.index - 1) < 0 || GetContentsCount <= (FIRST_ITEM.index - 1))
				continue;
			
			GridContents contents = m_LinkedListContents.Last.Value;
			m_LinkedListContents.RemoveLast();
			contents.index = FIRST_ITEM.index - 1;
			
			SetContentsInfo(contents, contents.index);
			
			m_LinkedListContents.AddFirst(contents);
			
			SetContentsPosition(contents);
		}

		return;
	}

	// Sets the contents position.
	protected virtual void SetContentsPosition(GridContents _Contents)
	{
		Transform tr = _Contents.contents.transform;
		if(m_Grid.arrangement == UIGrid.Arrangement.Vertical)
		{
			// Keeps the item's z and sets x or y from its index; vertical items go downward.
			tr.localPosition = new Vector3(0, -m_Grid.cellHeight * _Contents.index, tr.localPosition.z);
		}
		else
		{
			tr.localPosition = new Vector3(m_Grid.cellWidth * _Contents.index, 0, tr.localPosition.z);
		}
	}
	
	// Hides the dummy object.
	protected void HideDummyObject()
	{
		if (m_FirstDummy)
		{
			NGUITools.SetActive(m_FirstDummy, false);
		}
		
		if (m_LastDummy)
		{
			NGUITools.SetActive(m_LastDummy, false);
		}
	}

	////////////////////////////////////////////////////////////
	//Coroutine ( Grid Moving )
	
	// Drags the moving position.
	protected IEnumerator DragMovingPosition(Vector3 _vTarget, float _fDuration)
	{
		// Finds the end position by moving there, applying the clip constraint and moving back. It
		// then tweens one axis value and, each frame, moves the panel by how much the tween factor
		// changed.
		if(m_Grid == null) yield break;
		
		Vector3 vTarget = _vTarget;
		
		Vector3 vPrevPos = mTrans.localPosition;
		MoveRelative(vTarget);
		
		isCalculatedBounds = false;
		Vector3 constraint = panel.CalculateConstrainOffset(bounds.min, bounds.max);
		if (constraint.magnitude > 0.001f)
		{
			MoveRelative(constraint);
		}
		vTarget = mTrans.localPosition;
		MoveRelative(vPrevPos - vTarget);
		
		float fFrom = m_Grid.arrangement == UIGrid.Arrangement.Horizontal ? mTrans.localPosition.x : mTrans.localPosition.y;
		float fTo = m_Grid.arrangement == UIGrid.Arrangement.Horizontal ? vTarget.x : vTarget.y;
		TweenFactor tweener = TweenFactor.Begin(gameObject, _fDuration, fFrom, fTo, UITweener.Method.EaseInOut);
		
		Vector2 vPrev = new Vector2(m_Grid.arrangement == UIGrid.Arrangement.Horizontal ? tweener.factor : 0, 
		                            m_Grid.arrangement == UIGrid.Arrangement.Vertical ? tweener.factor : 0);
		
		while (tweener.enabled)
		{
			yield return null;
			
			Vector2 vNext = new Vector2(m_Grid.arrangement == UIGrid.Arrangement.Horizontal ? tweener.factor : 0, 
			                            m_Grid.arrangement == UIGrid.Arrangement.Vertical ? tweener.factor : 0);
			MoveRelative((Vector3)(vNext - vPrev));
			vPrev = vNext;
		}
	}

	// Drags the moving for index.
	public virtual IEnumerator DragMovingForIndex(int _nMoveIndex, float _fDuration)
	{
		if(m_Grid == null) yield break;

		// Clamps the index so the target doesn't go past the last page, then builds a cell-size
		// offset on both axes for DragMovingPosition.
		int nIndex = Mathf.Clamp(_nMoveIndex, 0, GetContentsCount - m_nViewItemCount + 1);
		
		Vector3 vTarget = new Vector3(nIndex * -m_Grid.cellWidth, nIndex * m_Grid.cellHeight, 0.0f);
		
		yield return StartCoroutine(DragMovingPosition(vTarget, _fDuration));
	}
	
	// Updates the array contents.
	protected virtual void UpdateAutoArrayContents()
	{
		// Snapping only runs when the option is on and a drag has started. It fires once momentum
		// has almost stopped after release, or when the mouse is released with no momentum, and
		// only if no spring is running.
		if (false == m_bUseAutoArrayContents || false == mDragStarted) return;
		
		if ((false == mPressed && mMomentum.magnitude > 0 && mMomentum.magnitude < 0.003f) ||
		    (mMomentum.magnitude == 0 && UnityEngine.Input.GetMouseButtonUp(0)))
		{
			if (m_SpringPanel == null)
			{
				m_SpringPanel	= GetComponent<SpringPanel>();
			}
			
			if (null == m_SpringPanel || (m_SpringPanel && false == m_SpringPanel.enabled))
			{
				Vector3 v 		= mTrans.localPosition;
				
				if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
				{
					float _gap	= m_Grid.cellHeight;
					// Rounds to the nearest cell. Example: cellHeight 100, gap 0: y 230 gives
					// remainder 30 and snaps to 200; y 270 gives remainder 70 and moves up 30 to
					// 300.
					float _mod	= Mathf.Abs(v.y % _gap);
					
					if (_mod > 0)
					{
						_mod 	+= m_fPanelGap;
						
						if (_mod > _gap * 0.5f)
						{
							v.y += (_gap - _mod);
						}
						else
						{
							v.y -= _mod;
						}

						// Makes a trial move to find the clip constraint at the snapped spot, then
						// undoes it and adds the constraint to the target.
						Vector3 vM 		= v - mTrans.localPosition;
						MoveRelative(vM);
						mCalculatedBounds = false;
						Vector3 constraint	= mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
						MoveRelative(-vM);
						
						if (constraint.magnitude > 0.001f)
						{
							v	+= constraint;
						}
					}
				}
				else //(m_Grid.arrangement == UIGrid.Arrangement.Horizontal)
				{
					float _gap = m_Grid.cellWidth;
					// Horizontal content moves left, so signs are reversed. Example: x -230 gives
					// remainder 30 and snaps to -200.
					float _mod = Mathf.Abs(v.x % _gap);
					
					if (_mod > 0)
					{
						_mod += m_fPanelGap;

						if (_mod > _gap * 0.5f)
						{
							v.x -= (_gap - _mod);
						}
						else
						{
							v.x += _mod;
						}

						Vector3 vM 		= v - mTrans.localPosition;
						MoveRelative(vM);
						mCalculatedBounds = false;
						Vector3 constraint	= mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
						MoveRelative(-vM);
						
						if (constraint.magnitude > 0.001f)
						{
							v	+= constraint;
						}
					}
				}
				
				// The snap target is reached with a spring of strength 13, kept in m_SpringPanel.
				m_SpringPanel = SpringPanel.Begin(mPanel.gameObject, v, 13f);
			}
		}
	}
	
	// Lates the update.
	protected void LateUpdate()
	{
		base.LateUpdate();
		
		// Snapping is checked every frame after the base drag update.
		UpdateAutoArrayContents();
	}
	
	///<summary>
	///Public option value
	///--------------------------
	///UIDraggablePanel options
	///</summary>
	//[Option] Auto array Focus
	public bool m_bUseAutoArrayContents;
		
	/// <summary>
	/// Cached spring; a new spring only starts when this one is absent or disabled.
	/// </summary>
	protected SpringPanel m_SpringPanel;
	
	protected GameObject m_FirstDummy;
	protected GameObject m_LastDummy;
	/// <summary>
	/// Last focus cell, compared against GetCurrentFocus to find how many items to move.
	/// </summary>
	protected int m_PrevFocus = 0;

	// Grid contents. 
	public class GridContents
	{
		#region FIELD(s)
		/// <summary>
		/// Pairs a pooled item's component with the content index it currently shows.
		/// </summary>
		public ZpGeneralContents contents;
		public int index;
		#endregion
	}
}
