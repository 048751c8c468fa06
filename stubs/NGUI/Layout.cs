// Stand-in replacing the NGUI toolkit: grids, draggable panels and cameras, centring on a child.
// Written from the game's callers in src (including the members the game added to the draggable
// panel: its grid, view count, focus and original clip range).
using UnityEngine;

// Lays out its active children in a row or a column of fixed cells.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;

	// Set once the grid has started; while it is false, layout waits (a caller that places the
	// children itself clears it).
	public bool started;

	void Start()
	{
		started = true;
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		if (!started)
		{
			repositionNow = true;
			return;
		}
		int index = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			float depth = child.localPosition.z;
			child.localPosition = (arrangement == Arrangement.Horizontal)
				? new Vector3(cellWidth * index, 0f, depth)
				: new Vector3(0f, -cellHeight * index, depth);
			++index;
		}
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag != null)
		{
			drag.isCalculatedBounds = false;
		}
	}
}

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect
	{
		None,
		Momentum,
		MomentumAndSpring,
	}
}

// Moves its children (the panel's contents) under the panel's clip range by drag, momentum, drag
// amount or focus; the clip range moves the other way so the view follows.
public class UIDraggablePanel : MonoBehaviour
{
	public enum eViewPosition
	{
		HIGHT,
		MIDDLE,
		LOW,
	}

	public delegate void OnDragFinished(UIDraggablePanel panel);

	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;
	public Vector3 scale = new Vector3(0f, 1f, 0f);
	public float momentumAmount = 35f;
	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public OnDragFinished onDragFinished;

	public UIGrid m_Grid;
	public eViewPosition m_eFocusStartViewPos = eViewPosition.HIGHT;
	public float m_fPanelGap;

	protected Transform mTrans;
	protected UIPanel mPanel;
	protected Bounds mBounds;
	protected bool mCalculatedBounds;
	protected Vector3 mMomentum = Vector3.zero;
	protected float mScroll;
	protected bool mPressed;
	protected bool mDragStarted;
	protected Vector3 mPanelOriPos;
	protected Vector4 mPanelOriClipRange;
	protected int m_nViewItemCount;
	protected float m_fPanelClipGap;
	protected int m_CountContents;

	public UIPanel panel
	{
		get { return mPanel; }
	}

	public bool isCalculatedBounds
	{
		get { return mCalculatedBounds; }
		set { mCalculatedBounds = value; }
	}

	public Vector3 currentMomentum
	{
		get { return mMomentum; }
		set { mMomentum = value; }
	}

	public virtual Vector4 PanelOriClipRange
	{
		get { return mPanelOriClipRange; }
		set { mPanelOriClipRange = value; }
	}

	protected int GetContentsCount
	{
		get { return m_CountContents; }
	}

	public int GetViewItemCount
	{
		get { return m_nViewItemCount; }
	}

	// The contents' bounds in the panel's space.
	public virtual Bounds bounds
	{
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, mTrans, false);
			}
			return mBounds;
		}
	}

	public bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			if (mPanel.clipRange.w > 0f)
			{
				size += mPanel.clipSoftness.y * 2f;
			}
			return size > mPanel.clipRange.w;
		}
	}

	public virtual void Awake()
	{
		mTrans = transform;
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null)
		{
			mPanel = gameObject.AddComponent<UIPanel>();
		}
		mPanelOriPos = mTrans.localPosition;
		mPanelOriClipRange = mPanel.clipRange;
	}

	protected void Start()
	{
		if (horizontalScrollBar != null)
		{
			horizontalScrollBar.onChange += OnScrollBar;
		}
		if (verticalScrollBar != null)
		{
			verticalScrollBar.onChange += OnScrollBar;
		}
		UpdateScrollbars();
	}

	void OnScrollBar(UIScrollBar sb)
	{
		float x = (horizontalScrollBar != null) ? horizontalScrollBar.scrollValue : 0f;
		float y = (verticalScrollBar != null) ? verticalScrollBar.scrollValue : 0f;
		SetDragAmount(x, y, false);
	}

	// Shows the part of the contents at x (left 0 .. right 1) and y (top 0 .. bottom 1).
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y)
		{
			return;
		}
		Vector4 cr = mPanel.clipRange;
		float hx = cr.z * 0.5f - mPanel.clipSoftness.x;
		float hy = cr.w * 0.5f - mPanel.clipSoftness.y;
		float cx = (b.size.x > hx * 2f) ? Mathf.Lerp(b.min.x + hx, b.max.x - hx, x) : cr.x;
		float cy = (b.size.y > hy * 2f) ? Mathf.Lerp(b.max.y - hy, b.min.y + hy, y) : cr.y;
		Vector3 move = new Vector3(scale.x != 0f ? cr.x - cx : 0f, scale.y != 0f ? cr.y - cy : 0f, 0f);
		mTrans.localPosition += move;
		cr.x -= move.x;
		cr.y -= move.y;
		mPanel.clipRange = cr;
		if (updateScrollbars)
		{
			UpdateScrollbars();
		}
	}

	public virtual void MoveRelative(Vector3 relative)
	{
		mTrans.localPosition += relative;
		Vector4 cr = mPanel.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		mPanel.clipRange = cr;
		UpdateScrollbars();
	}

	public void ResetPosition()
	{
		mCalculatedBounds = false;
		SetDragAmount(0f, 0f, true);
	}

	// Back to where the panel began, at rest.
	public void ResetPositionAndDragAmount()
	{
		DisableSpring();
		mMomentum = Vector3.zero;
		mScroll = 0f;
		mTrans.localPosition = mPanelOriPos;
		mPanel.clipRange = mPanelOriClipRange;
		mCalculatedBounds = false;
		UpdateScrollbars();
	}

	protected void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null)
		{
			sp.enabled = false;
		}
	}

	// How many grid cells the clip range shows whole; the part of the next cell that does not fit
	// is kept as m_fPanelClipGap. A panel under a window that hid itself as it woke is measured
	// before its own Awake.
	public virtual int GetViewCount()
	{
		if (m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}
		if (mPanel == null)
		{
			mPanel = GetComponent<UIPanel>();
		}
		bool vertical = m_Grid.arrangement == UIGrid.Arrangement.Vertical;
		float cell = vertical ? m_Grid.cellHeight : m_Grid.cellWidth;
		float clip = vertical ? mPanel.clipRange.w : mPanel.clipRange.z;
		int count = 0;
		while (cell > 0f && clip > cell * (count + 1))
		{
			++count;
		}
		m_fPanelClipGap = vertical
			? Mathf.Abs(clip - cell * (count + 1) - mPanel.clipSoftness.y)
			: cell * (count + 1) - clip + mPanel.clipSoftness.x;
		m_nViewItemCount = count;
		return count;
	}

	// Counts the grid's active children as the contents.
	public void SetContentsCount()
	{
		if (m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}
		m_CountContents = 0;
		foreach (Transform child in m_Grid.transform)
		{
			if (child.gameObject.activeSelf)
			{
				++m_CountContents;
			}
		}
		GetViewCount();
		mCalculatedBounds = false;
	}

	// Scrolls the grid so that cell _nInFocus is first in view, kept within the contents.
	public virtual object SetFocus(ref int _nInFocus)
	{
		if (m_Grid == null)
		{
			m_Grid = GetComponentInChildren<UIGrid>();
		}
		DisableSpring();
		mMomentum = Vector3.zero;
		mTrans.localPosition = mPanelOriPos;
		mPanel.clipRange = mPanelOriClipRange;
		MoveRelative(m_Grid.arrangement == UIGrid.Arrangement.Vertical
			? new Vector3(0f, m_Grid.cellHeight * _nInFocus, 0f)
			: new Vector3(-m_Grid.cellWidth * _nInFocus, 0f, 0f));
		mCalculatedBounds = false;
		Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
		if (constraint.magnitude > 0.001f)
		{
			MoveRelative(constraint);
		}
		return null;
	}

	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		mPressed = pressed;
		mDragStarted = false;
		if (pressed)
		{
			mMomentum = Vector3.zero;
			mScroll = 0f;
			DisableSpring();
			mCalculatedBounds = false;
			return;
		}
		if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
		{
			RestrictWithinBounds();
		}
		if (onDragFinished != null)
		{
			onDragFinished(this);
		}
	}

	public void Drag(Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy)
		{
			return;
		}
		mDragStarted = true;
		Vector3 offset = Vector3.Scale((Vector3)delta, scale);
		MoveRelative(offset);
		mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
		if (dragEffect != UIDragObject.DragEffect.MomentumAndSpring)
		{
			Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
			if (constraint.magnitude > 0.001f)
			{
				MoveRelative(constraint);
				mMomentum = Vector3.zero;
			}
		}
	}

	// After a release the contents glide on with their momentum, then spring back into view.
	protected void LateUpdate()
	{
		if (mPressed || mMomentum.magnitude <= 0.0001f)
		{
			return;
		}
		MoveRelative(NGUIMath.SpringDampen(ref mMomentum, 9f, Time.deltaTime));
		if (mMomentum.magnitude <= 0.0001f)
		{
			mMomentum = Vector3.zero;
			if (dragEffect == UIDragObject.DragEffect.MomentumAndSpring)
			{
				RestrictWithinBounds();
			}
		}
	}

	void RestrictWithinBounds()
	{
		Vector3 constraint = mPanel.CalculateConstrainOffset(bounds.min, bounds.max);
		if (constraint.magnitude > 0.001f)
		{
			SpringPanel.Begin(mPanel.gameObject, mTrans.localPosition + constraint, 13f);
		}
	}

	// Puts the scroll bars where the view is over the contents.
	internal void UpdateScrollbars()
	{
		if (mPanel == null || (horizontalScrollBar == null && verticalScrollBar == null))
		{
			return;
		}
		Bounds b = bounds;
		Vector4 cr = mPanel.clipRange;
		if (horizontalScrollBar != null && b.size.x > cr.z)
		{
			horizontalScrollBar.barSize = cr.z / b.size.x;
			horizontalScrollBar.scrollValue = (cr.x - cr.z * 0.5f - b.min.x) / (b.size.x - cr.z);
		}
		if (verticalScrollBar != null && b.size.y > cr.w)
		{
			verticalScrollBar.barSize = cr.w / b.size.y;
			verticalScrollBar.scrollValue = (b.max.y - cr.y - cr.w * 0.5f) / (b.size.y - cr.w);
		}
	}
}

// Passes presses and drags on a content item to its draggable panel.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start()
	{
		if (draggablePanel == null)
		{
			draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		}
	}

	void OnPress(bool pressed)
	{
		if (enabled && draggablePanel != null)
		{
			draggablePanel.Press(pressed);
		}
	}

	void OnDrag(Vector2 delta)
	{
		if (enabled && draggablePanel != null)
		{
			draggablePanel.Drag(delta);
		}
	}
}

// A camera dragged over the widgets under rootForBounds.
public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public Vector2 scale = Vector2.one;
	public float momentumAmount = 35f;
	public bool smoothDragStart = true;
	public UIDragObject.DragEffect dragEffect = UIDragObject.DragEffect.MomentumAndSpring;

	protected Camera mCam;
	protected Transform mTrans;
	protected UIRoot mRoot;
	protected Bounds mBounds;
	protected Vector2 mMomentum = Vector2.zero;
	protected float mScroll;
	protected bool mPressed;
	protected bool mDragStarted;

	protected void Awake()
	{
		mCam = GetComponent<Camera>();
		mTrans = transform;
		mRoot = NGUITools.FindInParents<UIRoot>(gameObject);
	}

	protected void Start()
	{
		if (rootForBounds != null)
		{
			mBounds = NGUIMath.CalculateAbsoluteWidgetBounds(rootForBounds);
		}
	}

	// The frame's time, whatever the time scale.
	protected float UpdateRealTimeDelta()
	{
		return Time.unscaledDeltaTime;
	}

	public virtual void Press(bool isPressed)
	{
		mPressed = isPressed;
		if (isPressed)
		{
			mMomentum = Vector2.zero;
			mScroll = 0f;
			mDragStarted = false;
		}
	}

	public virtual void Drag(Vector2 delta)
	{
		if (mRoot != null)
		{
			delta *= mRoot.pixelSizeAdjustment;
		}
		Vector2 offset = Vector2.Scale(delta, -scale);
		mTrans.localPosition += (Vector3)offset;
		mMomentum = Vector2.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
	}
}

// Springs the draggable panel so the child nearest the view's centre sits in the centre.
public class UICenterOnChild : MonoBehaviour
{
	public SpringPanel.OnFinished onFinished;

	private GameObject m_centeredObject;

	public GameObject centeredObject
	{
		get { return m_centeredObject; }
	}

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null || drag.panel == null)
		{
			return;
		}
		Transform panelTrans = drag.panel.transform;
		Vector4 cr = drag.panel.clipRange;
		Vector3 center = panelTrans.TransformPoint(new Vector3(cr.x, cr.y, 0f));
		float best = float.MaxValue;
		Transform closest = null;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeInHierarchy)
			{
				continue;
			}
			float dist = (child.position - center).sqrMagnitude;
			if (dist < best)
			{
				best = dist;
				closest = child;
			}
		}
		m_centeredObject = (closest != null) ? closest.gameObject : null;
		if (closest == null)
		{
			return;
		}
		Vector3 offset = panelTrans.InverseTransformPoint(closest.position) - panelTrans.InverseTransformPoint(center);
		if (drag.scale.x == 0f)
		{
			offset.x = 0f;
		}
		if (drag.scale.y == 0f)
		{
			offset.y = 0f;
		}
		offset.z = 0f;
		SpringPanel.Begin(drag.panel.gameObject, panelTrans.localPosition - offset, 8f).onFinished = onFinished;
	}
}
