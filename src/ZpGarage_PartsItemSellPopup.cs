using UnityEngine;

/// <summary>
/// Popup for choosing parts to sell. The list and selection are handled by
/// m_partsItemSellController.
/// </summary>
public class ZpGarage_PartsItemSellPopup : ZpPopupDialogBase
{
    // Initialize
    public ZpGarage_PartsItemSell_Controller m_partsItemSellController;

    // UI Label
    public UILabel m_labelPartsItemSelllDesc;
    public UILabel m_labelBodyTabName;       // 차체 부품 탭 이름
    public UILabel m_labelSpoilerTabName;    // 스포일러 부품 탭 이름
    public UILabel m_labelWheelTabName;      // 휠 부품 탭 이름
    public UILabel m_labelSortClass;         // 부품 아이템 정렬기준 - 아이템 등급
    public UILabel m_labelSortUpgradeLevel;  // 부품 아이템 정렬기준 - 아이템 개조 단계
    public UILabel m_labelMyCarPartsDesc;            // 우측의 내부품 생산 목록 안내글
    public UILabel m_labelAllDeselectBtn;               // 일괄 제외 버튼 라벨

    // 부품 아이템 선별 팝업 부품 탭 버튼 부모 노드
    public GameObject m_objTabBtnRoot;

    // 부품 아이템 선별 팝업 정렬방식 버튼 부모노드
    public GameObject m_objSortBtnRoot;


    void Awake()
    {
        // The base is initialized before the labels are set, since m_LabelTitle belongs to the
        // base popup.
        base.Initialize();

        // Text Setting   
        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_PopupTitle"));                // 악성 부품 선별
        ZpUIHelper.AutoUILabelResize(m_labelPartsItemSelllDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_PopupDesc"));    // 판매할 부품을 선택해주세요.
        ZpUIHelper.AutoUILabelResize(m_labelBodyTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipBody"));             // 차체 탭
        ZpUIHelper.AutoUILabelResize(m_labelSpoilerTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipSpoiler"));         // 스포일러 탭
        ZpUIHelper.AutoUILabelResize(m_labelWheelTabName, ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_EquipWheel"));             // 휠 탭
        ZpUIHelper.AutoUILabelResize(m_labelSortClass, ZpGlobals.s_ScriptCSVGlobalText.GetString("CarParts_Sort_Class"));             // 등급순
        ZpUIHelper.AutoUILabelResize(m_labelSortUpgradeLevel, ZpGlobals.s_ScriptCSVGlobalText.GetString("CarParts_Sort_UpgradeLV")); // 강화순
        ZpUIHelper.AutoUILabelResize(m_labelMyCarPartsDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Had_CarParts_List"));          // 보유 부품목록
        ZpUIHelper.AutoUILabelResize(m_labelAllDeselectBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("All_Deselect"));              // 전체 제외
    }

    public void InitializePartsItemSellInfo(ZpInventory.VEHICLE_PARTS _partsType)
    {
        // The parts type is passed straight to the controller, which builds the item list for it.
        m_partsItemSellController.InitializePartsItemSellItemList(_partsType);
    }
    
    public override bool PressButton_Close()
    {
        // The controller is released only when the base close succeeds. The method returns true in
        // either case.
        if (base.PressButton_Close())
            m_partsItemSellController.ReleasePartsItemSellController();

        return true;
    }
}

/// <summary>
/// Pairs a user item with its sell-selection flag. The flag always starts as false.
/// </summary>
public class PartsItemSellItemInfo
{
    public AldaRo.KMUserItem m_itemInfo;
    public bool m_bSelected;

    public PartsItemSellItemInfo(AldaRo.KMUserItem _itemInfo)
    {
        this.m_itemInfo = _itemInfo;
        this.m_bSelected = false;
    }
}
