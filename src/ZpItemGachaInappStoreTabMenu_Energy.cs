/*
 * Energy tab: the base store tab with the Energy tab type and the energy title.
 */
using UnityEngine;

public class ZpItemGachaInappStoreTabMenu_Energy : ZpItemGachaInappStoreTabMenu_Base
{
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		m_nTabMenuType = (int)ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Energy;
		SetTabMenuTitle( ZpGlobals.s_ScriptCSVGlobalText.GetString("Energy_TaskTitle") );
	}
}
