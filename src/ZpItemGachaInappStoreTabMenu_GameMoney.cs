/*
 * GameMoney tab: the base store tab with the GameMoney tab type and the game money title.
 */
using UnityEngine;

public class ZpItemGachaInappStoreTabMenu_GameMoney : ZpItemGachaInappStoreTabMenu_Base
{
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		m_nTabMenuType = (int)ZpItemGachaInappStorePopup.eStoreInappTabMenuType.GameMoney;
		SetTabMenuTitle( ZpGlobals.s_ScriptCSVGlobalText.GetString("GameMoney_TaskTitle") );
	}

}
