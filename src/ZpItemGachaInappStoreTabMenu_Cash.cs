/*
 * Cash tab: the base store tab with the Cash tab type and its title.
 */
using UnityEngine;

public class ZpItemGachaInappStoreTabMenu_Cash : ZpItemGachaInappStoreTabMenu_Base
{
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		m_nTabMenuType = (int)ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Cash;
		SetTabMenuTitle( ZpGlobals.s_ScriptCSVGlobalText.GetString("Cash_TaskTitle") );
	}
}
