/*
 * A popup for disassembling car parts. Awake localizes its labels and registers for tutorial
 * highlight and close events, and the selection work is passed to a disassemble controller. When
 * the show action ends, the disassemble manual tutorial starts. Tutorial steps 1 and 2 send
 * different sets of UI objects to highlight, and closing releases the controller.
 * DisassembleItemInfo pairs a user item with a selection flag that starts false.
 */
using UnityEngine;

public class ZpGarage_DisassemblePopup : ZpPopupDialogBase
{
    public ZpGarage_Disassemble_Controller m_disassembleController;
    public UILabel m_labelDisassembelDesc;
    public UILabel m_labelBodyTabName;
    public UILabel m_labelSpoilerTabName;
    public UILabel m_labelWheelTabName;
    public UILabel m_labelSortClass;
    public UILabel m_labelSortUpgradeLevel;
    public UILabel m_labelMyCarPartsDesc;
    public UILabel m_labelAllDeselectBtn;
    public UILabel m_labelDisassembleBtn;

    public GameObject m_objTabBtnRoot;
    public GameObject m_objSortBtnRoot;

    void Awake()
    {
        base.Initialize(true);
        // Listens under the tutorial event's name and under "PressButton_Close", which match the
        // handler methods below.
        ZpEventListener.AddListener( E_TutorialEvent.REQUEST_MANUAL_HIGHLIGHT_UILIST.ToString(), this );
        ZpEventListener.AddListener( "PressButton_Close", this );

        ZpUIHelper.AutoUILabelResize( m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString( "Disassemble_Selected_CarParts" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelDisassembelDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString( "Disassemble_Popup_Desc" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelBodyTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString( "MyInfo_EquipBody" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelSpoilerTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString( "MyInfo_EquipSpoiler" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelWheelTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString( "MyInfo_EquipWheel" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelSortClass, ZpGlobals.s_ScriptCSVGlobalText.GetString( "CarParts_Sort_Class" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelSortUpgradeLevel, ZpGlobals.s_ScriptCSVGlobalText.GetString( "CarParts_Sort_UpgradeLV" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelMyCarPartsDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString( "Had_CarParts_List" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelAllDeselectBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString( "All_Deselect" ), true );
        ZpUIHelper.AutoUILabelResize( m_labelDisassembleBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString( "DecomposeVehiclePopupTitle" ), true );
    }

    public void InitializeDisassembleInfo( ZpInventory.VEHICLE_PARTS _partsType )
    {
        m_disassembleController.InitializeDisassembleItemList( _partsType );
    }

    #region automatic manual.
    /// <summary>
    /// Starts the disassemble manual with false, while the manual button passes true for the same
    /// manual.
    /// </summary>
    protected override void ShowEndAction()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual( eTutorial_ManualType.MANUAL_DISASSEMBLE, false );
    }

    /// <summary>
    /// The controller is released only when the base close reports success. This method returns
    /// true in either case.
    /// </summary>
    public override bool PressButton_Close()
    {
        if ( base.PressButton_Close() == true )
        {
            m_disassembleController.ReleaseDisassembleController();
        }
        return true;
    }

    private void PressButton_ShowManual()
    {
        ZpGlobals.TutorialSystem.StartTutorial_Manual( eTutorial_ManualType.MANUAL_DISASSEMBLE, true );
    }

    /// <summary>
    /// Only MANUAL_DISASSEMBLE is handled, and only steps 1 and 2; other manuals and steps do
    /// nothing.
    /// </summary>
    private void REQUEST_MANUAL_HIGHLIGHT_UILIST( eTutorial_ManualType _eManualType, int _nStep )
    {
        switch ( _eManualType )
        {
            case eTutorial_ManualType.MANUAL_DISASSEMBLE:
                switch ( _nStep )
                {
                    case 1:
                        // Turns on the controller's highlight UI while the step 1 list is sent,
                        // then turns it off again.
                        m_disassembleController.SetHighLightUI( true );
                        ZpGlobals.TutorialSystem.SendManualHighLightUIlist( new GameObject[] { m_objTabBtnRoot, m_objSortBtnRoot, m_disassembleController.m_btnAllDeselct.gameObject } );
                        m_disassembleController.SetHighLightUI( false );
                        break;
                    case 2:
                        // Step 2 highlights the selected-count label and the selected list's drag
                        // panel.
                        ZpGlobals.TutorialSystem.SendManualHighLightUIlist( new GameObject[] { m_disassembleController.m_selectedList.m_labelSelectedCount.gameObject, m_disassembleController.m_selectedList.m_dragPanel.gameObject } );
                        break;
                }
                break;
        }
    }
    #endregion
}

public class DisassembleItemInfo
{
    public AldaRo.KMUserItem    m_itemInfo;
    public bool                     m_bSelected;

    public DisassembleItemInfo( AldaRo.KMUserItem _itemInfo )
    {
        m_itemInfo = _itemInfo;
        m_bSelected = false;
    }
}
