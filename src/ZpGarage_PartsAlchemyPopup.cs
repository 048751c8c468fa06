/*
 * Fills the alchemy popup's localized description, tab and button labels in Awake, and passes the
 * requested parts type to the controller that runs the screen. It also registers this object for
 * the tutorial highlight request and the PressButton_Close event.
 */
using UnityEngine;
public class ZpGarage_PartsAlchemyPopup : MonoBehaviour {

	public ZpGarage_PartsAlchemy_Controller m_PartsAlchemyController;

	public UILabel m_labelPartsAlchemyDesc;
	public UILabel m_labelBodyTabName;
	public UILabel m_labelSpoilerTabName;
	public UILabel m_labelWheelTabName;
	public UILabel m_labelAllDeselectBtn;
	public UILabel m_labelMyCarPartsDesc;

	public GameObject m_objTabBtnRoot;
	public GameObject m_objSortBtnRoot;

	private void Awake()
	{
		ZpEventListener.AddListener(E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this);
		ZpEventListener.AddListener("PressButton_Close", this);

		ZpUIHelper.AutoUILabelResize(m_labelPartsAlchemyDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Alcemy_Rate_Desc"), true);
		ZpUIHelper.AutoUILabelResize(m_labelBodyTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipBody"), true);
		ZpUIHelper.AutoUILabelResize(m_labelSpoilerTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipSpoiler"), true);
		ZpUIHelper.AutoUILabelResize(m_labelWheelTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipWheel"), true);
		ZpUIHelper.AutoUILabelResize(m_labelAllDeselectBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("All_Deselect"), true);
		ZpUIHelper.AutoUILabelResize(m_labelMyCarPartsDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Had_CarParts_List"), true);
	}

	/// <summary>
	/// The controller may open a different tab than the one requested if that parts type has too
	/// little material for alchemy.
	/// </summary>
	public void InitializePartsAlchemyInfo(ZpInventory.VEHICLE_PARTS _partsType)
	{
		m_PartsAlchemyController.InitializePartsAlchemyItemList(_partsType);
	}

	private void PressButton_ShowManual()
	{
	}

	private void REQUEST_MANUAL_HIGHLIGHT_UILIST(eTutorial_ManualType _eManualType, int _nStep)
	{
	}
}
