/*
 * Runs the evolution panel: it fills the base part, kits and result slots, prices the evolution
 * and enables the button, then handles the server result. Data flows in through
 * InitializeItemList, which looks up the evolution table row for the chosen part and passes it to
 * the three slot views held by m_SelectedList. The button leads to a gold check and a confirmation
 * dialog. The result packet then updates the inventory, subtracts the spent kits, refreshes the
 * garage and opens the result popup before asking the evolution dialog to close.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

public class PartsEvolution_Controller : MonoBehaviour
{
    /// <summary>
    /// Prefab name appended to the popup prefab path when the result popup is loaded.
    /// </summary>
    private const string mStr_ResultPopupName = "prefabPartsEvolutionResultPopup";

    public PartsEvolution_SelectedItemList m_SelectedList;
    
    public ZpUIButton mBtn_PartsEvolution;
    public UILabel mLabel_Price;

    /// <summary>
    /// Gold cost of the current evolution, rebuilt by SetPartsEvolutionPrice and checked again when
    /// the button is pressed.
    /// </summary>
    private ZpPrice m_EvolutionPrice;

    void Awake()
    {
        // Registers for the result event by name, so the listener can reach
        // NET_PARTS_EVOLUTION_RESULT; OnDestroy removes the registration.
        ZpEventListener.AddListener(NETEVENT.NET_PARTS_EVOLUTION_RESULT.ToString(), this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    #region Public Method
    public void InitializeItemList(KMUserItem _SelectItem, KMProductItem _KitsItem)
    {
        tagPartsEvolutionInfo EvolutionInfo = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_PartsID(_SelectItem.itemId);
        // Without a table row for this part nothing is shown, and the slots keep whatever they
        // showed before.
        if (EvolutionInfo == null)
        {
            Debug.LogError("PartsEvolution_Manager::InitializePartsInfo()tagPartsEvolutionInfo is null");
            return;
        }

        //키츠 부족여부
        bool bLackQuantity = false;
        // The kits are short when the table requires more than the user owns. For example, 5
        // required and 3 owned sets the flag, which covers the kits and result slots and colours
        // the count as impossible.
        if (EvolutionInfo.ElementQuantity > _KitsItem.Quantity)
            bLackQuantity = true;

        //SelectedItem이랑 요구아이템 셋팅
        m_SelectedList.m_SelectedItemInfo.SetItemTitle();
        // This must run before SetButtonState, because pricing reads the selected item back from
        // this slot.
        m_SelectedList.m_SelectedItemInfo.SetItemInfo(_SelectItem);
        m_SelectedList.m_KitsItemInfo.SetItemInfo(_KitsItem, EvolutionInfo.ElementQuantity, bLackQuantity);

        //버튼 및 가격 셋팅
        SetButtonState();

        //결과 아이템 셋팅
        KMUserItem PreviewItem = new KMUserItem();
        PreviewItem.itemId = EvolutionInfo.EvolutionItemID;
        PreviewItem.upgradeLevel = 1;
        PreviewItem.bPeriod = false;
        PreviewItem.lExpirationDateTick = 0;
        // Class and parts type come from the base item's database entry, while the shown ID is the
        // evolved item's.
        PreviewItem.itemClass = (byte)(int)ZpItemDB.Instance.GetItemDB(EvolutionInfo.BaseItemID, KEY_ITEMDB.i_Class.ToString());
        PreviewItem.isEquip = false;
        PreviewItem.PropertyInfoArray = null;
        PreviewItem.ExpPoint = 0;
        PreviewItem.ItemType = (Int16)(int)ZpItemDB.Instance.GetItemDB(EvolutionInfo.BaseItemID, KEY_ITEMDB.i_PartsType.ToString());
        m_SelectedList.m_ResultItemInfo.SetItemTitle(true);
        // The preview is a level 1, unequipped, non-period item with no properties, covered when
        // kits are short.
        m_SelectedList.m_ResultItemInfo.SetItemInfo(PreviewItem, bLackQuantity);
    }

    /// <summary>
    /// Returns whether evolution can be requested. The price is refreshed first so the check below
    /// sees the current cost.
    /// </summary>
    private bool SetButtonState()
    {
        //키츠 가격
        SetPartsEvolutionPrice();

        bool bPossible = false;
        // The button depends only on a kits entry being present and a positive price; a kit
        // shortage does not disable it.
        if (m_SelectedList.m_KitsItemInfo.ItemInfo != null && m_EvolutionPrice != null && 0 < m_EvolutionPrice.Value)
            bPossible = true;

        mBtn_PartsEvolution.isEnabled = bPossible;
        mBtn_PartsEvolution.TransForSpriteAndLabel(bPossible, "button_bg_on");

        return bPossible;
    }

    void SetPartsEvolutionPrice()
    {
        int nPartsEvolutionPrice = 0;
        int partsID = m_SelectedList.m_SelectedItemInfo.ItemInfo.itemId;

        tagPartsEvolutionInfo evolutionInfo = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_PartsID(partsID);
        // When no row is found, the price from an earlier call stays in place, or the label shows
        // 0 if there never was one.
        if (evolutionInfo != null)
            m_EvolutionPrice = new ZpPrice(KMGoodsType.GAMEMONEY, evolutionInfo.Cost);

        if (m_EvolutionPrice != null)
            nPartsEvolutionPrice = m_EvolutionPrice.Value;

        ZpUIHelper.AutoUILabelResize(mLabel_Price, ZpUtility.ConvertToString(nPartsEvolutionPrice), true);
    }


    public void ReleaseController()
    {
        m_SelectedList.ReleaseSelectedItemList();
    }
    #endregion

    #region Network
    void NET_PARTS_EVOLUTION_RESULT(PacketCSRsItemEvolution _packetData)
    {
        if (_packetData == null)
            return;

        // Stopping by name before starting keeps a single result sequence running if two results
        // arrive.
        StopCoroutine("CoroutinePartsEvolutionEffect");
        StartCoroutine("CoroutinePartsEvolutionEffect", _packetData);
    }

    IEnumerator CoroutinePartsEvolutionEffect(PacketCSRsItemEvolution _packetData)
    {
        List<int> ListItemID = new List<int>();
        List<int> ListItemLevel = new List<int>();

        tagPartsEvolutionInfo EvolutionInfo = ZpGlobals.s_ScriptCSVDataPool.IfPartsEvolutionInfo.GetPartsEvolutionInfo_TreeID(_packetData.EvolutionTreeID);
        if (EvolutionInfo == null)
        {
            Debug.LogError("tagPartsEvolutionInfo - EvolutionID : " + _packetData.EvolutionTreeID.ToString() + "is null.");
        }

        //인벤정보 업데이트
        ZpGlobals.s_ScriptInventoryM.RES_UpgradePartsItem(_packetData.EvolutionItem.itemUid, _packetData.EvolutionItem);

        if (EvolutionInfo == null)
            yield break;

        //사용한 진화키츠 차감
        KMProductItem NeedItemInfo = ZpGlobals.s_ScriptInventoryM.GetEvolutionKitsByItemID(EvolutionInfo.ElementID);
        if(NeedItemInfo != null)
        {
            KMChangeComposeItemInfo changeItemInfo = new KMChangeComposeItemInfo();
            changeItemInfo.ItemUID = NeedItemInfo.ItemUID;
            // The local kit count is reduced by the required amount. For example, 7 owned and 5
            // required leaves 2.
            changeItemInfo.Quantity = NeedItemInfo.Quantity - EvolutionInfo.ElementQuantity;
            ZpGlobals.s_ScriptInventoryM.UpdateProductItem(changeItemInfo);
        }

        // The garage's tab lists its parts again and shows the evolved one, as after an upgrade.
        ZpEventListener.Broadcast("RefreshUIAfterUpgradeComplted", new object[] { ZpItemUtil.GetPartsType(_packetData.EvolutionItem.itemId) });

        // The popup needs exactly three IDs, in the order base part, kit and evolved item.
        ListItemID.Add(EvolutionInfo.BaseItemID);
        ListItemID.Add(EvolutionInfo.ElementID);
        ListItemID.Add(EvolutionInfo.EvolutionItemID);

        // All three slots show the evolved item's upgrade level.
        ListItemLevel.Add(_packetData.EvolutionItem.upgradeLevel);
        ListItemLevel.Add(_packetData.EvolutionItem.upgradeLevel);
        ListItemLevel.Add(_packetData.EvolutionItem.upgradeLevel);

        GameObject objResultPopup = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + mStr_ResultPopupName);
        if (null != objResultPopup)
        {
            PartsEvolution_ResultPopup resultPopup = objResultPopup.GetComponentInChildren<PartsEvolution_ResultPopup>();
            if (null != resultPopup)
            {
                //연출팝업 출력                
                resultPopup.InitializePartsEvolutionResult(ListItemID, ListItemLevel, (ItemClass)_packetData.EvolutionItem.itemClass);
                // The evolution dialog is closed only after the popup has been set up; a prefab
                // without the popup component is destroyed instead.
                ZpEventListener.Broadcast("PressButton_ClosePartsEvolution");
            }
            else
                GameObject.Destroy(objResultPopup);
        }
        yield break;
    }
    #endregion

    /// <summary>
    /// Enough gold opens the confirmation dialog, and the server request is sent only after the
    /// user confirms.
    /// </summary>
    private void PressButton_PartsEvolution()
    {
        //골드가 충족되었는지 확인
        if (ZpItemUtil.CheckEnoughMoney(m_EvolutionPrice, true) == true)
        {
            //진화 확인 패킷 보내기
            m_SelectedList.SendPacket_PartsEvolution();
        }
    }
}
