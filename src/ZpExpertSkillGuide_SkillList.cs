/*
 * Builds a horizontally scrolling grid of skill entries for one use-item type. After a drag, and
 * on enable, it springs the draggable panel so the entry nearest the panel center lines up with
 * it. Initialize instantiates one prefab per matching affect info, repositions the UIGrid, and
 * returns the first listed affect type as the initial focus. Recenter finds the child closest to
 * the momentum-adjusted panel center. It then springs the panel there, with x clamped to a range
 * derived from the item count.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpExpertSkillGuide_SkillList : MonoBehaviour
{
	private const string m_PrefabItemName = "prefabContentsExpertSkillGuide";

	public UIDraggablePanel	DraggablePanel;
	public float offsetX;

	private List<ZpContentsExpertSkillGuide> m_ListContents = new List<ZpContentsExpertSkillGuide>();

	protected void Awake()
	{
		// DraggablePanel is used directly here, so it needs an inspector assignment. Recenter's
		// parent search applies only when the field is null at that point.
		DraggablePanel.onDragFinished = new UIDraggablePanel.OnDragFinished( OnDragFinished );
	}

	void OnEnable()
	{
		Recenter();
	}

	public int Initialize(eAffectUseItemType type)
	{
		List<tagAffectInfo> FilterdSkillList = ZpGlobals.s_ScriptCSVDataPool.IfAffectInfo.GetDataList(type);
		
		foreach (tagAffectInfo info in FilterdSkillList)
		{
			// Each entry is checked against the requested type before a grid item is made for it.
			if(info.AffectUseItemType == (int)type)
				AddGridItem(info.AffectType);
		}

		UIGrid GridContent = gameObject.GetComponent<UIGrid>();
		if (GridContent)
		{
			GridContent.Reposition();
		}
		// A null or empty list returns 1, which matches the guide's default focus.
		return (FilterdSkillList != null && FilterdSkillList.Count > 0) ? FilterdSkillList[0].AffectType : 1;
	}

	void AddGridItem(int _nType)
	{
		GameObject prefabObject = zpPrefabLoadUtil.PrefabLoad(
			gameObject, 
			zpPrefabLoadUtil.kPathGridContents + m_PrefabItemName
			);
		if (prefabObject)
		{
			// Each entry is enlarged 1.1 times in x and y, and z is kept at 1.
			prefabObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.0f);
			ZpContentsExpertSkillGuide Script = prefabObject.GetComponent<ZpContentsExpertSkillGuide>();
			if (Script)
			{
				// The number of entries kept here sets Recenter's scroll limit.
				m_ListContents.Add(Script);
				Script.Initialize(_nType);
			}
		}
	}

	void OnDragFinished(UIDraggablePanel _dragPanel)
	{
		Recenter();
	}

	/// <summary>
	/// This parameterless overload matches the scroll bar delegate; the one above matches the panel
	/// delegate.
	/// </summary>
	void OnDragFinished()
	{
		Recenter();
	}

	public void Recenter()
	{
		if (DraggablePanel == null)
		{
			// If no panel is assigned, it is searched for up the parents. If none is found, the
			// component disables itself, so Recenter stops running.
			DraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if (DraggablePanel == null)
			{
				Debug.LogWarning(GetType() + " requires " + typeof(UIDraggablePanel) +
					" on a parent object in order to work", this);
				enabled = false;
				return;
			}
			// Automatically hook up the required event listener so this script works with the panel
			DraggablePanel.onDragFinished = new UIDraggablePanel.OnDragFinished(OnDragFinished);
			if (DraggablePanel.horizontalScrollBar != null)
				DraggablePanel.horizontalScrollBar.onDragFinished = new UIScrollBar.OnDragFinished(OnDragFinished);
			if (DraggablePanel.verticalScrollBar != null)
				DraggablePanel.verticalScrollBar.onDragFinished = new UIScrollBar.OnDragFinished(OnDragFinished);
		}
		if (DraggablePanel.panel == null) return;

		// Figure out the panel's center in world coordinates
		Vector4 clip = DraggablePanel.panel.clipRange;
		Transform dpt = DraggablePanel.panel.cachedTransform;
		Vector3 center = dpt.localPosition;
		center.x += clip.x;
		center.y += clip.y;

		center = dpt.parent.TransformPoint(center);

		// Calculate the offset in world space
		Vector3 moveDelta = center - ((DraggablePanel.currentMomentum * (DraggablePanel.momentumAmount * 0.1f)));
		DraggablePanel.currentMomentum = Vector3.zero;

		float min = float.MaxValue;
		Transform closest = null;

		Transform myTrans = transform;
		// A linear scan keeps the child with the smallest squared distance. The square root is
		// skipped because it does not change which one is smallest.
		for (int i = 0, imax = myTrans.childCount; i < imax; ++i)
		{
			Transform t = myTrans.GetChild(i);
			float sqrDist = Vector3.SqrMagnitude(t.position - moveDelta);

			if (sqrDist < min)
			{
				min = sqrDist;
				closest = t;
			}
		}

		if (closest != null)
		{
			// Transformation into the panel's local coordinates
			Vector3 currentPos = dpt.InverseTransformPoint(closest.position);
			Vector3 panelLocalCenter = dpt.InverseTransformPoint(center);

			Vector3 offset = currentPos - panelLocalCenter;

			// Axes the panel cannot scroll (scale 0) get no correction.
			if (DraggablePanel.scale.x == 0f) offset.x = 0f;
			if (DraggablePanel.scale.y == 0f) offset.y = 0f;
			if (DraggablePanel.scale.z == 0f) offset.z = 0f;

			Vector3 endPos = dpt.localPosition;
			// Scroll limit example: 10 items with offsetX 100 and a clip width of 600 give 400, so
			// endPos.x stays within -400 to 0. When a target would pass a bound, the offset is
			// zeroed so the spring stops exactly at that bound.
			float UIType = Mathf.Abs(m_ListContents.Count * offsetX - clip.z);
			if (dpt.localPosition.x - offset.x < -UIType)
			{
				endPos.x = -UIType;
				offset.x = 0.0f; 
			}
			else if (dpt.localPosition.x - offset.x > 0.0f)
			{
				endPos.x = 0.0f;
				offset.x = 0.0f;
			}
			// The panel springs to its local position minus the offset, at strength 30.
			SpringPanel.Begin(DraggablePanel.gameObject, endPos - offset, 30f);
		}
	}
}
