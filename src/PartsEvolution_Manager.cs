/*
 * Hosts the evolution dialog: it sets the title and description, finds the kits that match the
 * chosen part and hands both to the controller. If the user owns no matching kits, a zero-quantity
 * kit built from the table row is used instead, so the kits slot can still show what is required.
 * When the close event is broadcast, the dialog closes and its controller is released.
 */
using UnityEngine;
using AldaRo;

public class PartsEvolution_Manager : ZpPopupDialogBase
{

    public UILabel mLabel_Desc;
    public PartsEvolution_Controller m_PartsEvolutionController;

    void Awake()
    {
        base.Initialize(true);

        ZpEventListener.AddListener("PressButton_ClosePartsEvolution", this);

        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Evolution_Title"), true);
        ZpUIHelper.AutoUILabelResize(mLabel_Desc, ZpGlobals.s_ScriptCSVGlobalText.GetString("EvolutionSystem_Desc"), true);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    public void InitializePartsInfo(KMUserItem _SelectItem)
    {
        //유저인벤에 키츠아이템 개수 가져옮
        E_PARTS_TYPE inventoryIndex = (E_PARTS_TYPE)(int)ZpGlobals.s_ScriptItemDB.GetItemDB(_SelectItem.itemId, KEY_ITEMDB.i_PartsType.ToString());
        // Kits are matched by the part's parts type and item class.
        KMProductItem kitsItem = ZpGlobals.s_ScriptInventoryM.GetEvolutionKits_PartsType(inventoryIndex, (ItemClass)_SelectItem.itemClass);
        if (kitsItem == null)
        {
            tagPartsEvolutionInfo evolutionInfo = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_PartsID(_SelectItem.itemId);
            if (evolutionInfo == null)
            {
                Debug.LogError("PartsEvolution_Manager::InitializePartsInfo()tagPartsEvolutionInfo is null");
                return;
            }
            // The placeholder uses the kit ID as its UID and a quantity of 0, so the count reads 0
            // out of the required amount.
            kitsItem = new KMProductItem();
            kitsItem.ItemID = evolutionInfo.ElementID;
            kitsItem.ItemType = 4;
            kitsItem.Quantity = 0;
            kitsItem.ItemUID = evolutionInfo.ElementID;
        }

        //셋팅
        m_PartsEvolutionController.InitializeItemList(_SelectItem, kitsItem);
    }

    private bool PressButton_ClosePartsEvolution()
    {
        // The controller is released only when the base close succeeds, yet the method always
        // reports true.
        if (base.PressButton_Close() == true)
        {
            m_PartsEvolutionController.ReleaseController();
        }
        return true;
    }
}
