/*
 * Grid of sellable part entries built from a named item prefab, whose drag panel position resets
 * with the panel.
 */
using UnityEngine;
using AldaRo;

public class ZpGarage_PartsItemSell_GridList : ZpGridList<PartsItemSellItemInfo>
{
	#region Local Variables
	#endregion

	private void Awake()
	{
		base.Awake();

		kNameObjectItem = "PrefabPartsItemSell_GridItem";
	}

	protected override void ResetPanel()
	{
		m_dragPanel.ResetPositionAndDragAmount();
	}

	/// <summary>
	/// Stops at the first entry that unchecks the id, and returns false when no entry was checked
	/// with it.
	/// </summary>
	public bool DeselectItem(long _uID)
	{
		bool bDeselect = false;
		for ( int i = 0; i < m_gridItemList.Count; i++ )
		{
			if ( m_gridItemList[i].DeselectItem( _uID ) )
			{
				bDeselect = true;
				break;
			}
		}

		return bDeselect;
	}
}
