/*
 * Special-store tab for characters. At Awake it sets tab type 1, its title text and the same entry
 * prefab as the parts tab. InitializeTabMenu passes the base class the special-store rows of the
 * Characters category.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpSpecialStore_TapCharacters : ZpItemGachaInappStoreTabMenu_Base
{
	/// <summary>
	/// 초기화(AWAKE)시 초기화가 필요한 정보들을 정의합니다.
	/// </summary>
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();

		m_nTabMenuType = 1;
		SetTabMenuTitle(ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStoreCategory_Character"));
		m_strContentsPrefabName = "PrefabSpecialStore_Premium";
	}

	public override bool InitializeTabMenu<T>(List<T> _contentsList)
	{
		// Only forwards to the base class; the non-generic overload supplies the list from
		// GetItemList.
		return base.InitializeTabMenu<T>(_contentsList);
	}

    public override void InitializeTabMenu()
    {
		this.InitializeTabMenu<tagSpecialStoreInfo>(GetItemList());
    }

	public List<tagSpecialStoreInfo> GetItemList()
	{
		List<tagSpecialStoreInfo> _groupList = ZpGlobals.s_ScriptCSVDataPool.IfCSVSpecialStore.GetInfoList(ItemTabCategory.Characters);

		return _groupList;
	}
}
