/*
 * Keeps a copy of the focused list row pinned to the top or bottom edge of a scrolling NGUI grid
 * once the real row scrolls past that edge. Initialize or listUpdate records the focus index, the
 * visible rank range and the player's own ranking. They also derive three scroll thresholds from
 * the cell size and the gap fields; listUpdate does this itself, while Initialize gets them
 * through SetFocusContents. SetFocusContents replaces any earlier clone with a fresh copy of the
 * focused row. The copy gets its own UIPanel and sits beside the original. Each MoveRelative, and
 * each LateUpdate while the spring panel runs, compares the panel's local position with those
 * thresholds and moves the clone.
 */
using UnityEngine;

public class ZpDraggablePanel_MaintainFocus : ZpUIDraggablePanelEx
{
	/// <summary>
	/// Compared with m_RangeMax - m_RangeMin in SetFocusContentsPosY: a span below this uses the
	/// top-pinned position without looking at the visible ranks.
	/// </summary>
	public static int RANKING_LIST_SIZE = 51;
	public float m_fFocusCloneMinGap;
	public float m_fFocusCloneMaxGap;
	/// <summary>
	/// Transform of the real focused row; stays null until SetFocusContents succeeds, and
	/// MoveRelative skips all clone work while it is null.
	/// </summary>
	private Transform m_FocusContents;
	
	public Transform m_FocusContentsClone;
	private float m_fMinFocusPos;
	private float m_fMaxFocusPos;
	/// <summary>
	/// Distance, in grid units, subtracted from the panel position when the clone is pinned to the
	/// bottom edge.
	/// </summary>
	private float m_fFixedMax;
	/// <summary>
	/// Z the clone had right after it was placed (original z minus 5); the horizontal layout
	/// restores it whenever the clone is shown.
	/// </summary>
	private float m_fClonePosZ;
	
	private int m_Focus;
	private int m_RangeMin;
	private int m_RangeMax;
	private int m_MyRanking;
	

	new void Awake()
	{
		base.Awake();
	}
	
	new void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// Sets default range 1..50 and ranking 25, builds the grid in the base class, then clones the
	/// returned row and computes the thresholds from its index.
	/// </summary>
	public override GridContents Initialize(int count, delegateSetContents func, int focus = 0)
	{
		m_Focus = focus;
		m_RangeMin = 1;
		m_RangeMax = 50;
		m_MyRanking = 25;
		
		GridContents cont = base.Initialize(count, func, focus);
		
		SetFocusContents(cont.index, cont);
		return cont;
	}
	
	/// <summary>
	/// Rebuilds the grid with new range and ranking data but keeps the existing clone; only the
	/// thresholds are recalculated for _nFocus.
	/// </summary>
	public GridContents listUpdate(int count, delegateSetContents func, int focus, int myRanking, int _nFocus, int _min, int _max)
	{
		m_Focus = focus;
		m_RangeMax = _max;
		m_RangeMin = _min;
		m_MyRanking = myRanking;
		
		
		GridContents cont = base.Initialize(count, func, focus);
		int viewCountGap = m_nViewItemCount - 1;
		float cellSize = (m_Grid.arrangement == UIGrid.Arrangement.Vertical) ? m_Grid.cellHeight : m_Grid.cellWidth;

		// Example: cellSize 100, _nFocus 10, m_nViewItemCount 5 gives viewCountGap 4, so min =
		// 1000 + gaps and max = 600 + gaps; above min the row has left the top, below max it has
		// left the bottom.
		m_fMinFocusPos = (cellSize * _nFocus) + m_fFocusCloneMinGap + m_fPanelGap;
		m_fMaxFocusPos = (cellSize * (_nFocus - viewCountGap)) + m_fFocusCloneMaxGap + m_fPanelGap + m_fPanelClipGap;
		// With the same numbers, fixedMax = 400 minus the max, panel and clip gaps, i.e. the
		// offset from the top of the view down to the bottom slot.
		m_fFixedMax = (cellSize * viewCountGap) - m_fFocusCloneMaxGap - m_fPanelGap - m_fPanelClipGap;

		return cont;
	}

	public void SetFocusContents(int _nFocus, GridContents _Contents = null)
	{
		if(_Contents == null)
		{
			// Without supplied contents, the base SetFocus resolves the row and may adjust _nFocus
			// through the ref before the thresholds use it.
			_Contents = base.SetFocus(ref _nFocus) as GridContents;
		}

		if(_Contents == null || _Contents.contents == null)
		{
			return;
		}

		m_FocusContents = _Contents.contents.transform;
		Vector3 NormalPos = m_FocusContents.localPosition;

		if(m_FocusContentsClone != null)
		{
			// Only one clone exists at a time; the previous one is destroyed before a new copy is
			// made.
			Destroy(m_FocusContentsClone.gameObject);
		}

		m_FocusContentsClone = ( Instantiate(_Contents.contents) as GameObject ).transform;
		m_FocusContentsClone.parent = m_FocusContents.parent;
		m_FocusContentsClone.localPosition = new Vector3(NormalPos.x , NormalPos.y , NormalPos.z - 5.0f);
		m_FocusContentsClone.localScale = m_FocusContents.localScale;
		// The added UIPanel gives the clone its own panel, separate from the grid's.
		m_FocusContentsClone.gameObject.AddComponent<UIPanel>();

		NormalPos = m_FocusContentsClone.localPosition;
		// The clone starts at z 10000, the same z the in-range case of SetFocusContentsPosY
		// assigns; the z set two lines earlier is kept in m_fClonePosZ first.
		m_FocusContentsClone.localPosition = new Vector3(NormalPos.x , NormalPos.y , 10000.0f);
		m_fClonePosZ = NormalPos.z;

		// The grid reference may not be assigned yet when this runs from Initialize, so it is
		// looked up among the children.
		if(m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}

		if(m_Grid)
		{
			int viewCountGap = m_nViewItemCount - 1;
			float cellSize = (m_Grid.arrangement == UIGrid.Arrangement.Vertical) ? m_Grid.cellHeight : m_Grid.cellWidth;

			m_fMinFocusPos = (cellSize * _nFocus) + m_fFocusCloneMinGap + m_fPanelGap;
			m_fMaxFocusPos = (cellSize * (_nFocus - viewCountGap)) + m_fFocusCloneMaxGap + m_fPanelGap + m_fPanelClipGap;
			m_fFixedMax = (cellSize * viewCountGap) - m_fFocusCloneMaxGap - m_fPanelGap - m_fPanelClipGap;
		}
	}

	/// <summary>
	/// After the base move, the clone is re-placed so it follows every drag step.
	/// </summary>
	public override void MoveRelative(Vector3 relative)
	{
		base.MoveRelative(relative);

		if(m_FocusContents == null)
		{
			return;
		}

		SetFocusContentsPos();
	}

	/// <summary>
	/// Picks the vertical or horizontal routine from the grid's arrangement; m_Grid must be set by
	/// this point.
	/// </summary>
	private void SetFocusContentsPos()
	{
		if(m_Grid.arrangement == UIGrid.Arrangement.Vertical)
		{
			SetFocusContentsPosY();
		}
		else
		{
			SetFocusContentsPosX();
		}
	}

	private void SetFocusContentsPosY()
	{
		// Reads the ranks of the first and last visible rows; both FIRST_ITEM and LAST_ITEM must
		// hold ZpRankingListContents.
		float CurrentPos = mTrans.localPosition.y;

		ZpRankingListContents first = FIRST_ITEM.contents as ZpRankingListContents;
		ZpRankingListContents last = LAST_ITEM.contents as ZpRankingListContents;
		int currentFirstRanking = first.GetRank;
		int currentLastRenking = last.GetRank;

		// Panel pulled below zero while the player's ranking is at or above the start of the range
		// (and not 0): the clone sits at y 0 with z -5.
		if(CurrentPos < 0 && m_RangeMin >= m_MyRanking && m_MyRanking != 0)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			NormalPos.z = -5.0f;
			NormalPos.y = 0.0f;
			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, NormalPos.y, NormalPos.z);
		}
		else if(CurrentPos > m_fMinFocusPos)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			NormalPos.z = -5.0f;
			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, -CurrentPos + m_fFocusCloneMinGap, -5.0f);


			if(m_RangeMax - m_RangeMin < RANKING_LIST_SIZE)
			{
				NormalPos.y = -CurrentPos + m_fFocusCloneMinGap;
			}
			else
			{
				// In a wide range (span 51 or more), a ranking more than two places past the first
				// visible rank is pinned to the bottom slot instead of the top.
				if(m_MyRanking > currentFirstRanking + 2)
				{
					NormalPos.y = -CurrentPos - m_fFixedMax;
				}
				else
				{
					NormalPos.y = -CurrentPos + m_fFocusCloneMinGap;
				}
			}
			
			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, NormalPos.y, NormalPos.z);
		}
		else if(CurrentPos < m_fMaxFocusPos)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			NormalPos.y = -CurrentPos - m_fFixedMax;
			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, NormalPos.y, -5.0f);
		}		
		else if( CurrentPos <= m_fMinFocusPos && CurrentPos >= m_fMaxFocusPos)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			float ZPos = -5.0f;

			if(m_MyRanking == 0)
			{
				NormalPos.y = 0.0f - 6150.0f;
			}
			else if(m_RangeMin <= m_MyRanking && m_MyRanking <= m_RangeMax)
			{
				ZPos = 10000.0f;
			}

			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, NormalPos.y, ZPos);
		}
	}
	
	/// <summary>
	/// Horizontal form: pinned left with the panel and min gaps, pinned right via m_fFixedMax,
	/// otherwise z 10000; shown states reuse m_fClonePosZ.
	/// </summary>
	private void SetFocusContentsPosX()
	{
		float CurrentPos = mTrans.localPosition.x;
		
		if(CurrentPos > m_fMinFocusPos)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			m_FocusContentsClone.localPosition = new Vector3(-CurrentPos + m_fPanelGap + m_fFocusCloneMinGap, NormalPos.y, m_fClonePosZ);
		}
		else if(CurrentPos < m_fMaxFocusPos)
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			m_FocusContentsClone.localPosition = new Vector3(-CurrentPos - m_fFixedMax, NormalPos.y, m_fClonePosZ);
		}
		else
		{
			Vector3 NormalPos = m_FocusContentsClone.localPosition;
			m_FocusContentsClone.localPosition = new Vector3(NormalPos.x, NormalPos.y, 10000.0f);
		}
	}

	/// <summary>
	/// Spring-driven scrolling does not go through MoveRelative here, so the clone is re-placed
	/// each frame while the spring is active.
	/// </summary>
	new void LateUpdate()
	{
		base.LateUpdate();

		if (m_SpringPanel && m_SpringPanel.enabled && m_FocusContents != null && m_FocusContentsClone != null)
		{
			SetFocusContentsPos();
		}
	}
}
