/*
 * The league point tab of the special store. On awake it sets its tab type, localized title and
 * contents prefab name. InitializeTabMenu loads the CSV pool's special store entries for the
 * league point category and passes them to the base tab, which builds the contents.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class ZpSpecialStoreTapLeaguePoint : ZpItemGachaInappStoreTabMenu_Base
{
	public ZpSpecialStoreTapLeaguePoint()
	{
	}
	

	protected	override	void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		// The tab type is stored as the popup enum's int value, the same number the popup switches
		// on.
		m_nTabMenuType				= (int)ZpSpecialStorePopup.eShopTabMenuType.LeaguePoint;
		SetTabMenuTitle(ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStoreCategory_Premium"));
		m_strContentsPrefabName		= "PrefabSpecialStore_Premium" ;
	}
	
	
	// 탭메뉴의 콘텐츠 내용을 채우기 위한 호출.
	public	override	bool	InitializeTabMenu<T>(List<T> _contentsList)
	{
		return base.InitializeTabMenu(_contentsList);
	}
	
    public override void InitializeTabMenu()
    {
        List<tagSpecialStoreInfo> list = GetItemList();

        base.InitializeTabMenu<tagSpecialStoreInfo>(list);
    }

    public List<tagSpecialStoreInfo> GetItemList()
    {
        List<tagSpecialStoreInfo> listSpecialStore = ZpGlobals.s_ScriptCSVDataPool.IfCSVSpecialStore.GetInfoList(ItemTabCategory.LeaguePoint);

        return listSpecialStore;
    }
}
