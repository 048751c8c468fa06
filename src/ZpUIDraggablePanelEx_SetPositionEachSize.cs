/*
 * Lays content items out by their own measured sizes instead of uniform grid cells, whenever
 * m_bUpdatePositionUseGrid is false; when it is true, every override hands straight to the base
 * panel. Initialize makes one ContentsUIinfo per index. SetContentsPosition fills each entry's
 * size once and chains its position off the previous index plus m_fContentsUIgap. GetViewCount,
 * SetFocus, GetCurrentFocus, DragMovingForIndex and SetDummyPosition then read those cached sizes
 * and positions. Because each position is derived from index-1, an item can only be placed
 * correctly after its predecessor has been placed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpUIDraggablePanelEx_SetPositionEachSize : ZpUIDraggablePanelEx
{
	/// <summary>
	/// Keyed by content index from 0 to count-1. It is rebuilt in Initialize only in per-size mode,
	/// and it is never read in grid mode because GetContentsUIinfo returns false first.
	/// </summary>
	private Dictionary<int, ContentsUIinfo> m_dicContentsUIinfo;

	public bool m_bUpdatePositionUseGrid = true;
	/// <summary>
	/// Spacing added after each item when stacking positions, and added once to the running size
	/// total when GetViewCount tests what fits.
	/// </summary>
	public float m_fContentsUIgap = 8f;

	/// <summary>
	/// In grid mode this reports a miss without touching the dictionary, so every per-size branch
	/// that depends on it falls through. On a missing index, TryGetValue leaves the out value null.
	/// </summary>
	private bool GetContentsUIinfo(int _nIndex, out ContentsUIinfo _contentsUIinfo)
	{
		_contentsUIinfo = null;
		if(m_bUpdatePositionUseGrid == true)
		{
			return false;
		}
		return m_dicContentsUIinfo.TryGetValue(_nIndex, out _contentsUIinfo);
	}

	/// <summary>
	/// In per-size mode, mBounds is measured from the first to the last pooled content transform,
	/// once per reset of mCalculatedBounds. If the list is empty, nothing is computed and
	/// base.bounds returns whatever mBounds already holds.
	/// </summary>
	public override Bounds bounds
	{
		get
		{
			if (m_bUpdatePositionUseGrid == false)
			{
				if (mCalculatedBounds == false)
				{
					if (m_LinkedListContents.First != null && m_LinkedListContents.Last != null)
					{
						mCalculatedBounds = true;
						mBounds = NGUIMath.ZpCalculateRelativeWidgetBounds(mTrans, m_LinkedListContents.First.Value.contents.transform, m_LinkedListContents.Last.Value.contents.transform);
					}
				}
			}
			return base.bounds;
		}
	}

	/// <summary>
	/// Entries are created before base.Initialize runs, so any SetContentsInfo call made during it
	/// can find one. The dummies and focus are then set from the fresh layout, and SetFocus may
	/// clamp focus.
	/// </summary>
	public override GridContents Initialize(int count, delegateSetContents func, int focus = 0)
	{
		if (m_bUpdatePositionUseGrid == false)
		{
			if (m_dicContentsUIinfo == null)
			{
				m_dicContentsUIinfo = new Dictionary<int, ContentsUIinfo>();
			}
			else
			{
				m_dicContentsUIinfo.Clear();
			}

			for (int i = 0; i < count; i++)
			{
				m_dicContentsUIinfo.Add(i, new ContentsUIinfo());
			}
		}

		GridContents contents = base.Initialize(count, func, focus);

		SetDummyPosition(count);
		contents = SetFocus(ref focus) as GridContents;
		return contents;
	}

	/// <summary>
	/// Positioning runs after the base fills the content, so the measured size reflects the new
	/// data.
	/// </summary>
	protected override void SetContentsInfo(GridContents _contents, int _nIndex)
	{
		base.SetContentsInfo(_contents, _nIndex);
		SetContentsPosition(_contents);
	}

	protected override void SetDummyPosition(int count)
	{
		if (m_bUpdatePositionUseGrid == true)
		{
			base.SetDummyPosition(count);
			return;
		}

		// The first dummy sits at the origin and the last dummy at the last pooled item's stored
		// position along the scroll axis, so the two span the laid-out range.
		if (m_FirstDummy != null)
		{
			m_FirstDummy.transform.localPosition = Vector3.zero;
		}

		ContentsUIinfo contentsInfo;
		if (m_LastDummy != null && m_LinkedListContents.Last != null && GetContentsUIinfo(m_LinkedListContents.Last.Value.index, out contentsInfo) == true)
		{
			if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
			{
				m_LastDummy.transform.localPosition = new Vector3(0, contentsInfo.m_vPosInGrid.y, 0);
			}
			else
			{
				m_LastDummy.transform.localPosition = new Vector3(contentsInfo.m_vPosInGrid.x, 0, 0);
			}
		}
	}

	/// <summary>
	/// The last pooled item may have changed during the base update, so the end dummy is placed
	/// again.
	/// </summary>
	public override void UpdatePositionFocus()
	{
		base.UpdatePositionFocus();
		if (m_bUpdatePositionUseGrid == false)
		{
			SetDummyPosition(GetContentsCount);
		}
	}

	/// <summary>
	/// Moves at most one step from m_PrevFocus, clamped to 0..count-1. Vertically, an item at
	/// y=-100 with height 50 spans -100 to -150. A panel offset below -150 moves to the next index,
	/// and one above -100 moves to the previous index.
	/// </summary>
	public override int GetCurrentFocus()
	{
		if(m_bUpdatePositionUseGrid)
		{
			return base.GetCurrentFocus();
		}

		int nCurIndex = m_PrevFocus;
		ContentsUIinfo contentsInfo;
		if (GetContentsUIinfo(m_PrevFocus, out contentsInfo) == true)
		{
			int nLocalPosition = -(int)(m_Grid.arrangement == UIGrid.Arrangement.Vertical ?
							mTrans.localPosition.y + m_fPanelGap : mTrans.localPosition.x - m_fPanelGap);
			if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
			{
				if (nLocalPosition < (int)(contentsInfo.m_vPosInGrid.y - contentsInfo.m_vUIscale.y))
				{
					nCurIndex = System.Math.Min(++nCurIndex, GetContentsCount - 1);
				}
				else if (nLocalPosition > (int)contentsInfo.m_vPosInGrid.y)
				{
					nCurIndex = System.Math.Max(--nCurIndex, 0);
				}
			}
			else
			{
				if (nLocalPosition > (int)(contentsInfo.m_vPosInGrid.x + contentsInfo.m_vUIscale.x))
				{
					nCurIndex = System.Math.Min(++nCurIndex, GetContentsCount - 1);
				}
				else if (nLocalPosition < (int)contentsInfo.m_vPosInGrid.x)
				{
					nCurIndex = System.Math.Max(--nCurIndex, 0);
				}
			}
		}
		return nCurIndex;
	}

	/// <summary>
	/// Index 0 is pinned at the origin. Each later item goes after its predecessor: vertically at y
	/// = prev.y - prev.height - gap, for example 0 - 60 - 8 = -68; horizontally at x = prev.x +
	/// prev.width + gap. Size is measured only while it is still zero, and position is computed
	/// only while it still equals Vector3.one, so both stay fixed once set.
	/// </summary>
	protected override void SetContentsPosition(GridContents _contents)
	{
		if (m_bUpdatePositionUseGrid == true)
		{
			base.SetContentsPosition(_contents);
			return;
		}

		ContentsUIinfo contentsInfo;
		if (GetContentsUIinfo(_contents.index, out contentsInfo) == true)
		{
			Transform trans = _contents.contents.transform;
			if (contentsInfo.m_vUIscale == Vector3.zero)
				contentsInfo.m_vUIscale = NGUIMath.CalculateRelativeWidgetBounds(trans).size;

			if (_contents.index > 0)
			{
				ContentsUIinfo prevContentsInfo;
				if (GetContentsUIinfo(_contents.index - 1, out prevContentsInfo) == true)
				{
					if (contentsInfo.m_vPosInGrid == Vector3.one)
					{
						if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
						{
							contentsInfo.m_vPosInGrid = new UnityEngine.Vector3(0f, prevContentsInfo.m_vPosInGrid.y - prevContentsInfo.m_vUIscale.y - m_fContentsUIgap, 0f);
						}
						else
						{
							contentsInfo.m_vPosInGrid = new UnityEngine.Vector3(prevContentsInfo.m_vPosInGrid.x + prevContentsInfo.m_vUIscale.x + m_fContentsUIgap, 0f, 0f);
						}
					}
				}
			}
			else
			{
				contentsInfo.m_vPosInGrid = UnityEngine.Vector3.zero;
			}
			trans.localPosition = contentsInfo.m_vPosInGrid;
		}
	}

	public override void RefreshValueAll()
	{
		base.RefreshValueAll();
		if(m_bUpdatePositionUseGrid == false)
		{
			SetDummyPosition(GetContentsCount);
		}
	}

	/// <summary>
	/// In per-size mode the base auto-arrangement call is skipped, so the stored per-item positions
	/// are what apply.
	/// </summary>
	protected override void UpdateAutoArrayContents()
	{
		if(m_bUpdatePositionUseGrid == true)
		{
			base.UpdateAutoArrayContents();
		}
	}

	/// <summary>
	/// The index is clamped to 0..count-viewCount+1. x is negated because the panel moves opposite
	/// to its content horizontally, while y is used as stored.
	/// </summary>
	public override IEnumerator DragMovingForIndex(int _nMoveIndex, float _fDuration)
	{
		if(m_bUpdatePositionUseGrid == true)
		{
			yield return StartCoroutine(base.DragMovingForIndex(_nMoveIndex, _fDuration));
			yield break;
		}

		if(m_Grid == null)
		{
			yield break;
		}

		int nIndex = UnityEngine.Mathf.Clamp(_nMoveIndex, 0, GetContentsCount - GetViewCount() + 1);

		ContentsUIinfo contentsInfo;
		if (GetContentsUIinfo(nIndex, out contentsInfo) == false)
		{
			yield break;
		}

		yield return StartCoroutine(DragMovingPosition(
			new UnityEngine.Vector3(-contentsInfo.m_vPosInGrid.x, contentsInfo.m_vPosInGrid.y, contentsInfo.m_vPosInGrid.z)
			, _fDuration));
	}

	/// <summary>
	/// Counts from index 0, adding sizes until the clip extent no longer exceeds the running total
	/// plus one gap. With a clip height of 300, items of 100 and a gap of 8: 108 and 208 fit, 308
	/// does not, giving 2. vTotal then includes the item that failed, and the remainder becomes
	/// m_fPanelClipGap.
	/// </summary>
	public override int GetViewCount()
	{
		int nGetViewCount = 0;
		if(m_bUpdatePositionUseGrid)
		{
			nGetViewCount = base.GetViewCount();
		}
		else
		{
			UnityEngine.Vector3 vTotal = UnityEngine.Vector3.zero;
			for (int i = 0; i < m_dicContentsUIinfo.Count; i++ )
			{
				ContentsUIinfo contentsInfo;
				if (GetContentsUIinfo(i, out contentsInfo) == true)
				{
					vTotal += contentsInfo.m_vUIscale;
					if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
					{
						if (mPanel.clipRange.w > vTotal.y + m_fContentsUIgap)
							++nGetViewCount;
						else
							break;
					}
					else
					{
						if (mPanel.clipRange.z > vTotal.x + m_fContentsUIgap)
							++nGetViewCount;
						else
							break;
					}
				}
			}

			if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
				m_fPanelClipGap = System.Math.Abs(mPanel.clipRange.w - vTotal.y - mPanel.clipSoftness.y);
			else
				m_fPanelClipGap = vTotal.x - mPanel.clipRange.z + mPanel.clipSoftness.x;
		}

		m_nViewItemCount = nGetViewCount;
		return nGetViewCount;
	}

	/// <summary>
	/// Resets the panel to its original offset and clip, then picks a start index and extra offset
	/// from m_eFocusStartViewPos. It renumbers the pooled contents from that start, scrolls to the
	/// start item's stored position, and applies a constrain offset. It returns the active content
	/// whose index matches the focus, or null.
	/// </summary>
	public override object SetFocus(ref int InFocus)
	{
		if(m_bUpdatePositionUseGrid)
		{
			return base.SetFocus(ref InFocus);
		}

		InFocus = UnityEngine.Mathf.Clamp(InFocus, 0, GetContentsCount - 1);
		GridContents match = null;

		mDragStarted = false;
		mTrans.localPosition = mPanelOriPos;
		mPanel.clipRange = mPanelOriClipRange;

		ContentsUIinfo contentsInfo;
		int nViewCount = GetViewCount();
		int nStartIndex = 0;
		int nIndex = 0;
		float fGap = 0f;

		switch(m_eFocusStartViewPos)
		{
		case eViewPosition.HIGHT:
		default:
			// The focused item goes at the top. The start is capped at count-viewCount so the last
			// page stays full. When the focus falls in that last page, the leftover clip space is
			// added.
			nStartIndex = UnityEngine.Mathf.Clamp(InFocus, 0, UnityEngine.Mathf.Max(0, GetContentsCount - nViewCount));
			if (GetContentsCount > nViewCount)
			{
				if (GetContentsCount < InFocus + nViewCount)
				{
					fGap = m_fPanelClipGap;
				}
			}
			break;
		case eViewPosition.MIDDLE:
			// Centers the focus. With a view count of 5 the middle is 2, so a focus of 7 starts at
			// 5, subject to the same cap.
			int nMiddleIndex = nViewCount / 2;
			nStartIndex = UnityEngine.Mathf.Clamp(InFocus - nMiddleIndex, 0, UnityEngine.Mathf.Max(0, GetContentsCount - nViewCount));

			if (GetContentsCount > nViewCount)
			{
				if (GetContentsCount <= nStartIndex + nViewCount)
				{
					fGap = m_fPanelClipGap;
				}
				else if (InFocus >= nMiddleIndex)
				{
					// An odd view count centers on a whole item with half the leftover space. An
					// even count also shifts by half of the start item's size.
					if (nViewCount % 2 > 0)
						fGap = m_fPanelClipGap * 0.5f;
					else if (GetContentsUIinfo(nStartIndex, out contentsInfo) == true)
						fGap = m_fPanelClipGap * 0.5f + (m_Grid.arrangement == UIGrid.Arrangement.Vertical ? contentsInfo.m_vUIscale.y : contentsInfo.m_vUIscale.x) * 0.5f;
				}
			}
			break;
		case eViewPosition.LOW:
			// The focused item goes at the bottom: start = focus - viewCount + 1, for example 6 -
			// 4 + 1 = 3.
			nStartIndex = UnityEngine.Mathf.Clamp(InFocus - nViewCount + 1, 0, UnityEngine.Mathf.Max(0, GetContentsCount - nViewCount));
			if (InFocus >= nViewCount - 1)
			{
				fGap = m_fPanelClipGap;
			}
			break;
		}

		if (GetContentsUIinfo(nStartIndex, out contentsInfo) == false)
		{
			return match;
		}

		float fmove = (m_Grid.arrangement == UIGrid.Arrangement.Vertical) ? contentsInfo.m_vPosInGrid.y : contentsInfo.m_vPosInGrid.x;

		// This is the index given to the first pooled object. It is clamped so the pool of
		// m_LinkedListContents.Count objects never runs past the last index.
		nIndex = UnityEngine.Mathf.Clamp(nStartIndex - m_CountRevision / 2, 0, GetContentsCount - m_LinkedListContents.Count);

		m_PrevFocus = nStartIndex;

		int nContentParentIndex = nIndex;
		// Inactive contents keep their raw index and push InFocus up by one, so the match skips
		// hidden items. Active ones are renumbered consecutively through nContentParentIndex.
		foreach (GridContents contents in m_LinkedListContents)
		{
			contents.index = nIndex;
			SetContentsInfo(contents, nIndex++);

			if (NGUITools.GetActive(contents.contents.gameObject) == true)
			{
				if (InFocus == nIndex - 1 && match == null)
				{
					match = contents;
				}
				contents.index = nContentParentIndex++;
			}
			else
			{
				InFocus = InFocus + 1;
			}
		}

		mMomentum = UnityEngine.Vector3.zero;
		DisableSpring();

		UnityEngine.Vector3 v = (m_Grid.arrangement == UIGrid.Arrangement.Vertical) ? new UnityEngine.Vector3(0f, fmove + fGap, 0f) : new UnityEngine.Vector3(-(fmove + fGap), 0f, 0f);

		if (nContentParentIndex > nViewCount && InFocus > nContentParentIndex - nViewCount)
		{
			if (m_Grid.arrangement == UIGrid.Arrangement.Vertical)
			{
				v.y += fmove;
			}
			else
			{
				v.x -= fmove;
			}
		}

		MoveRelative(v);

		isCalculatedBounds = false;
		// Bounds are re-read after the move, and any overshoot larger than 0.001 is pulled back
		// inside the clip area before UpdatePosition.
		UnityEngine.Vector3 offset = panel.CalculateConstrainOffset(bounds.min, bounds.max);
		if (offset.magnitude > 0.001f)
		{
			MoveRelative(offset);
		}
		UpdatePosition();

		return match;
	}
}
