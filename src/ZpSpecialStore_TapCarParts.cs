/*
 * Special-store tab for car parts. At Awake it sets tab type 2, its title text and the entry
 * prefab. InitializeTabMenu passes the base class the special-store rows of the Parts category.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpSpecialStore_TapCarParts : ZpItemGachaInappStoreTabMenu_Base
{
	/// <summary>
	/// 초기화(AWAKE)시 초기화가 필요한 정보들을 정의합니다.
	/// </summary>
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();

		m_nTabMenuType = 2;
		SetTabMenuTitle(ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStoreCategory_Parts"));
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
		List<tagSpecialStoreInfo> _groupList = ZpGlobals.s_ScriptCSVDataPool.IfCSVSpecialStore.GetInfoList(ItemTabCategory.Parts);

		return _groupList;
	}
}
