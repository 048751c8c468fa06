/// <summary>
/// Sets up the package tab at awake: after the base setup it assigns tab type 5, a localized title
/// and the name of the contents prefab.
/// </summary>
public class ZpItemGachaInappStoreTabMenu_Package : ZpItemGachaInappStoreTabMenu_Base
{
	public ZpItemGachaInappStoreTabMenu_Package()
	{
	}

	protected override void InitTabBaseInfoWithAwake()
	{
		base.InitTabBaseInfoWithAwake();
		this.m_nTabMenuType = 5;
		base.SetTabMenuTitle(ZpGlobals.s_ScriptCSVGlobalText.GetString("PackageItem_Title"));
		this.m_strContentsPrefabName = "PrefabContentsItemGachya_package";
	}
}
