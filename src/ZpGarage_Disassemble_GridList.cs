/*
 * Grid of disassemblable items for the shown tab. DeselectItem reports whether any grid item
 * unchecked the given UID. The tutorial hook checks the first item, or broadcasts completion when
 * the grid is empty.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_Disassemble_GridList : ZpGridList<DisassembleItemInfo>
{
	private void Awake()
	{
		base.Awake();

		kNameObjectItem = "PrefabDisassemble_GridItem";

		ZpEventListener.AddListener("TutorialForceCheck", this);
	}

	protected override void ResetPanel()
	{
		m_dragPanel.ResetPositionAndDragAmount();
	}

	public bool DeselectItem(long _uID)
	{
		bool bSuccess = false;
		
		for (int i = 0; i < m_gridItemList.Count; ++i)
		{
			if (true == m_gridItemList[i].DeselectItem(_uID))
			{
				bSuccess = true;
				break;
			}
		}

		return bSuccess;
	}

	public void TutorialForceCheck()
	{
		if (0 == m_gridItemList.Count)
		{
			ZpEventListener.Broadcast("TUTORIAL_COMPLETE");
		}
		else
		{
			// The loop bound of 1 means only the first item is pressed.
			for (int i = 0; i < 1; ++i)
			{
				m_gridItemList[i].PressCheckItem();
			}
		}
		
	}
}
