/*
 * Keeps the list of up to MAX_SELECTED_COUNT parts chosen for alchemy and mirrors it into the slot
 * views. SelectedItem toggles a part by uid: a new part is added and a listed one is removed. A
 * new part beyond the cap is refused with a SelectCancelItem broadcast and a tweet box.
 * SendPacketPartsAlchemyItemList builds a yes/no dialog carrying the uid array and the price
 * state, tied to the ConfirmPartsAlchemy event this component listens for; ConfirmPartsAlchemy
 * then sends the alchemy request. In tutorial mode no dialog is shown and a different request is
 * sent directly.
 */
using UnityEngine;
using System.Collections.Generic;


/// =====================================
///  Comments : 부품 재조합등에 쓸 부품 리스트
/// =====================================
public class ZpGarage_PartsAlchemy_SelectedItemList : MonoBehaviour
{
    /// <summary>
    /// This is also the number of slot views that RefreshSelectedItemInfoList walks, so
    /// m_arraySelectedItemInfoList needs at least this many entries.
    /// </summary>
    public const int MAX_SELECTED_COUNT = 2;

    public UILabel m_labelResultItemInfo; // 재조합 결과 아이템 정보 UI 타이틀

    public ZpGarage_PartsAlchemy_SelectedItemInfo[] m_arraySelectedItemInfoList; // 재조합에 등록된 부품 아이템 UI 표시용 배열
    public int m_nItemListHeight;

    List<AldaRo.KMUserItem> m_selectedItemList; // 재조합 하려는 부품 아이템 리스트
    public List<AldaRo.KMUserItem> SelectedItemList { get { return m_selectedItemList; } }

    private ZpTweetBox m_tweetMessage = null;

    void Awake()
    {
        // Registered here and removed again in OnDestroy.
        ZpEventListener.AddListener("ConfirmPartsAlchemy", this);

        // The error is only logged; nothing here stops later use of the array.
        if (m_arraySelectedItemInfoList == null)
            Debug.LogError("PartsAlchemy selected list count different");

        if (m_selectedItemList == null)
            m_selectedItemList = new List<AldaRo.KMUserItem>();

        ZpUIHelper.AutoUILabelResize(m_labelResultItemInfo, ZpGlobals.s_ScriptCSVGlobalText.GetString("Alchemy_Output_Desc"));
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    public void ReleaseSelectedItemList()
    {
        // Closes the full-list tweet box if one is still held.
        if (m_tweetMessage != null)
            m_tweetMessage.PressButton_Close();
    }

    public void RefreshSelectedItemInfoList(bool _bReset = false)
    {
        if (_bReset == true)
            m_selectedItemList.Clear();

        // Slots take items in list order and any slot past the list count is cleared; for example,
        // with one item, slot 0 shows it and slot 1 shows the placeholder.
        for (int i = 0; i < MAX_SELECTED_COUNT; ++i)
        {
            if (i < m_selectedItemList.Count)
                m_arraySelectedItemInfoList[i].SetItemInfo(m_selectedItemList[i]);
            else
                m_arraySelectedItemInfoList[i].SetItemInfo(null);
        }
    }

    public void SelectedItem(AldaRo.KMUserItem _itemInfo, bool _bSelecteInGridList)
    {
        int nSelectedIndex = -1;
        if (_itemInfo != null)
            nSelectedIndex = m_selectedItemList.FindIndex((_find) => { return _find.itemUid == _itemInfo.itemUid; });

        // A null item skips the cap check and reaches AddSelectedItem, which then only refreshes
        // the slots. Selecting a listed part again removes it, so with A and B listed, removing A
        // moves B to slot 0.
        if (nSelectedIndex < 0)
        {
            // For example, with A and B listed, selecting C broadcasts SelectCancelItem for C and
            // returns; a tweet box is created only if none is held already.
            if(_itemInfo != null && m_selectedItemList.Count >= MAX_SELECTED_COUNT)
            {
                ZpEventListener.Broadcast("SelectCancelItem", _itemInfo.itemUid);
                if (m_tweetMessage == null)
                    m_tweetMessage = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("Selected_FullCount"), 3f);
                return;
            }

            int nToIndex = m_selectedItemList.Count;

            AddSelectedItem(_itemInfo);
        }
        else
            RemoveSelectedItem(nSelectedIndex);       
    }

    void AddSelectedItem(AldaRo.KMUserItem _itemInfo)
    {
        if(_itemInfo != null)
            m_selectedItemList.Add(_itemInfo);

        RefreshSelectedItemInfoList();
    }

    void RemoveSelectedItem(int _nIndex)
    {
        m_selectedItemList.RemoveAt(_nIndex);
        RefreshSelectedItemInfoList();
    }

    public void AllDeselectItem()
    {
        if (m_selectedItemList.Count > 0)
        {
            // Broadcasts from a copy so the loop stays valid if DeselectItem handlers change
            // m_selectedItemList; this method does not clear the list itself.
            List<AldaRo.KMUserItem> copyItemList = new List<AldaRo.KMUserItem>(m_selectedItemList);

            for (int i = 0; i < copyItemList.Count; ++i)
            {
                ZpEventListener.Broadcast("DeselectItem", copyItemList[i].itemUid);
            }
        }
    }


    /// ================
    /// PARTS ALCHEMY (partA + partA = combine partB)
    /// ================
    public void SendPacketPartsAlchemyItemList(int InPriceState, bool IsTutorial = false)
    {
        if (m_selectedItemList.Count > 0)
        {
            // The uids travel with the confirm dialog, and the item ids are only used to look up
            // the price.
            long[] arrayItemUid = new long[this.m_selectedItemList.Count];
            int[] arrayItemID = new int[this.m_selectedItemList.Count];

            for (int i = 0; i < arrayItemUid.Length; ++i)
            {
                arrayItemUid[i] = m_selectedItemList[i].itemUid;
                arrayItemID[i] = m_selectedItemList[i].itemId;
            }

            string strMessage = ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Decompose_01");

            if (IsTutorial)
                ZpGlobals.Network.SendTCP_RqCompleteDecomposeItem();
            else
            {
                ZpPopupDialogBase.m_bForceStartClickPos = true;
                // The ZpParameter order matters: ConfirmPartsAlchemy reads the uid array at index
                // 0 and the price state at index 1.
                GameObject objMessage = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmPartsAlchemy", null, strMessage, ZpGlobals.s_ScriptCSVGlobalText.GetString("DecomposeVehiclePopupTitle"), new ZpParameter(arrayItemUid, InPriceState));

                var zpMessageBox = objMessage.GetComponent<ZpMessageBox>();
                if (zpMessageBox != null)
                {
                    // The price comes from the alchemy price table for these item ids and is
                    // always shown with the gold icon, whatever InPriceState is.
                    zpMessageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_gold_up), null, ZpUtility.ConvertToString((ZpGlobals.s_ScriptCSVDataPool.IfPartsAlchemyInfo.GetPartsAlchemyPrice(arrayItemID).Value))));
                }
            }
        }
    }

    /// ================
    /// PARTS ALCHEMY (partA + partA = combine partB)
    /// ================
    public void SendPacketPartsAlchemyItemList(int InPriceState, int InPrice, bool IsTutorial = false)
    {
        if (m_selectedItemList.Count < 0)
            return;

        long[] arrayItemUid = new long[this.m_selectedItemList.Count];
        int[] arrayItemID = new int[this.m_selectedItemList.Count];

        for (int i = 0; i < arrayItemUid.Length; ++i)
        {
            arrayItemUid[i] = m_selectedItemList[i].itemUid;
            arrayItemID[i] = m_selectedItemList[i].itemId;
        }

        string strMessage = ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Decompose_01");

        ZpMessageBox.ICON_NAME icon = ZpMessageBox.ICON_NAME.icon_gold_up;
        int price = InPrice;
        // Unlike the first overload, the caller supplies the price and the icon follows
        // InPriceState.
        GetAlchemyIcon(InPriceState, out icon);

        if (IsTutorial)
            ZpGlobals.Network.SendTCP_RqCompleteDecomposeItem();
        else
        {
            ZpPopupDialogBase.m_bForceStartClickPos = true;
            GameObject objMessage = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmPartsAlchemy", null, strMessage, ZpGlobals.s_ScriptCSVGlobalText.GetString("DecomposeVehiclePopupTitle"), new ZpParameter(arrayItemUid, InPriceState));

            var zpMessageBox = objMessage.GetComponent<ZpMessageBox>();
            if (zpMessageBox != null)
            {
                zpMessageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString(icon), null, ZpUtility.ConvertToString(price)));
            }
        }
    }

    void GetAlchemyIcon(int InPriceState, out ZpMessageBox.ICON_NAME Inicon)
    {
        // 0 gives the gold icon, 1 gives the star icon, and any other value falls back to gold.
        switch (InPriceState)
        {
            case 0: Inicon = ZpMessageBox.ICON_NAME.icon_gold_up; break;
            case 1: Inicon = ZpMessageBox.ICON_NAME.icon_star_up; break;
            default: Inicon = ZpMessageBox.ICON_NAME.icon_gold_up; break;
        }
    }

    void ConfirmPartsAlchemy(ZpParameter _param)
    {
        int PriceState = 0;
        PriceState = (int)_param[1];

        // The as cast passes null on if _param[0] is not a long[].
        ZpGlobals.Network.SendTCP_PartsAlchemy(PriceState, _param[0] as long[]);
    }
}
