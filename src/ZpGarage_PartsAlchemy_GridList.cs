/*
 * Shows the material items of one tab and class using the PrefabPartsAlchemy_GridItem prefab, and
 * shows an empty label when the grid has no items. It finds a grid item by uid to deselect it. In
 * the tutorial it checks the first item, or reports completion when the grid is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpGarage_PartsAlchemy_GridList : ZpGridList<PartsAlchemyItemInfo>
{
	public UILabel m_labelEmpty;

	void Awake()
	{
		base.Awake();
        kNameObjectItem = "PrefabPartsAlchemy_GridItem";

		ZpEventListener.AddListener("TutorialForceCheck", this);

		ZpUIHelper.AutoUILabelResize(m_labelEmpty, ZpGlobals.s_ScriptCSVGlobalText.GetString("Alchemy_Nothing_Desc"), true);
	}

	public override void InitGridItems(List<PartsAlchemyItemInfo> _itemList, bool _bCheckItem)
	{
		base.InitGridItems(_itemList, _bCheckItem);
		m_labelEmpty.enabled = m_gridItemList.Count < 1;
	}

	protected override void ResetPanel()
	{
		m_dragPanel.ResetPositionAndDragAmount();
	}

	/// <summary>
	/// Stops at the first grid item that accepts the uid. A false result makes the controller
	/// search its cached lists instead.
	/// </summary>
	public bool DeselectItem(long _uID)
	{
		bool bSuccessDeselect = false;

		for (int i = 0; i < m_gridItemList.Count; ++i)
		{
			if (m_gridItemList[i].DeselectItem(_uID) == true)
			{
				bSuccessDeselect = true;
				break;
			}
		}

		return bSuccessDeselect;
	}

	public void TutorialForceCheck()
	{
		if (m_gridItemList.Count == 0)
		{
			ZpEventListener.Broadcast("TUTORIAL_COMPLETE");
			return;
		}

		for (int i = 0; i < 1/*분해 튜토리얼에서 한개 단위로 분해 시키기로함*/; ++i)
		{
			m_gridItemList[i].PressCheckItem();
		}
	}
}
