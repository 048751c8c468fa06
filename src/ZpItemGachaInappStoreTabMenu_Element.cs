/*
 * Element tab: the base store tab with the Element tab type and the compose element title.
 */
using UnityEngine;

public class ZpItemGachaInappStoreTabMenu_Element : ZpItemGachaInappStoreTabMenu_Base
{
	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		m_nTabMenuType = (int)ZpItemGachaInappStorePopup.eStoreInappTabMenuType.Element;
		SetTabMenuTitle( ZpGlobals.s_ScriptCSVGlobalText.GetString("Compose_ElementTab") );
	}
}
