/*
 * Keeps the list of parts chosen for disassembly, at most MAX_SELECTED_COUNT of them, mirrored in
 * a fixed array of slot views. SelectedItem toggles an item in or out and refreshes the slots, the
 * count label and the scroll position. SendPacketDisassembleItemList picks a warning from the
 * highest class and level, then asks for confirmation. Confirming broadcasts ConfirmDisassemble,
 * whose handler sends the collected UIDs.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpGarage_Disassemble_SelectedItemList : MonoBehaviour
{
    const int MAX_SELECTED_COUNT = 10;
    const int MAX_HORIZONTAL_COUNT = 3;

    public UILabel m_labelSelectedCount;
    public UIDraggablePanel m_dragPanel;

    public ZpGarage_Disassemble_SelectedItemInfo[] m_arraySelectedItemInfoList;

    public int m_nItemListHeight;

    List<KMUserItem> m_selectedItemList = null;
    public List<KMUserItem> SelectedItemList { get { return m_selectedItemList; } }

    ZpTweetBox m_tweetMessage = null;

    void Awake()
    {
        ZpEventListener.AddListener("ConfirmDisassemble", this);

        // The slot array must have exactly MAX_SELECTED_COUNT entries, because the refresh loop
        // indexes that many.
        if (null == m_arraySelectedItemInfoList || m_arraySelectedItemInfoList.Length != MAX_SELECTED_COUNT)
            Debug.LogError("Disassemble selected list count different");

        if (null == m_selectedItemList)
            m_selectedItemList = new List<KMUserItem>();
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    public void ReleaseSelectedItemList()
    {
        if(null != m_tweetMessage)
            m_tweetMessage.PressButton_Close();
    }

    #region List

    /// <summary>
    /// Every slot is rewritten: slots past the end of the list receive null. A reset also clears
    /// the list, scrolls back and updates the count.
    /// </summary>
    public void RefreshSelectedItemInfoList(bool _bReset = false)
    {
        if (_bReset)
        {
            m_selectedItemList.Clear();

            ResetDragPanel();

            ZpUIHelper.AutoUILabelResize(m_labelSelectedCount, string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), m_selectedItemList.Count, MAX_SELECTED_COUNT), true);
        }

        for (int index = 0; index < MAX_SELECTED_COUNT; ++index)
            m_arraySelectedItemInfoList[index].SetItemInfo((index < m_selectedItemList.Count) ? m_selectedItemList[index] : null);
    }

    public void SelectedItem(KMUserItem _itemInfo, bool _bSelecteInGridList)
    {
        int nSelectedIndex = -1;

        if(null != _itemInfo)
            nSelectedIndex = m_selectedItemList.FindIndex(_find => _find.itemUid == _itemInfo.itemUid);

        if (nSelectedIndex < 0)
        {
            // A full list rejects new items: listeners are told to cancel the selection, and a
            // tweet is created unless one already exists.
            if (null != _itemInfo && m_selectedItemList.Count >= MAX_SELECTED_COUNT)
            {
                ZpEventListener.Broadcast("SelectCancelItem", _itemInfo.itemUid);

                if (null == m_tweetMessage)
                    m_tweetMessage = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("Selected_FullCount"), 3.0f);

                return;
            }

            // A null item adds nothing but still refreshes the slots and scrolls to the last item.
            AddSelectedItem(_itemInfo);
        }
        else
            RemoveSelectedItem(nSelectedIndex);

        MoveDragPanelPosition(nSelectedIndex, _bSelecteInGridList);

        ZpUIHelper.AutoUILabelResize(m_labelSelectedCount, string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), m_selectedItemList.Count, MAX_SELECTED_COUNT), true);
    }

    void AddSelectedItem(KMUserItem _itemInfo)
    {
        if (null != _itemInfo)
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
            // A copy is iterated, so listeners that change the selection during the broadcast do
            // not disturb the loop; the list itself is not cleared here.
            List<KMUserItem> deselectItemList = new List<KMUserItem>(m_selectedItemList);
            for (int index = 0; index < deselectItemList.Count; ++index)
                ZpEventListener.Broadcast("DeselectItem", deselectItemList[index].itemUid);

            if (deselectItemList.Count > 0)
            {
                ResetDragPanel();
            }
        }
    }

    #endregion

    #region Packet

    public void SendPacketDisassembleItemList(bool IsTutorial = false)
    {
        if (m_selectedItemList.Count > 0)
        {
            long[] parameter = new long[m_selectedItemList.Count];

            ItemClass highClass = ItemClass.A;
            // The search starts from class A and level 3, so only items above those raise the
            // values.
            int maxUpgradeLevel = 3;
            for (int index = 0; index < parameter.Length; ++index)
            {
                KMUserItem itemInfo = m_selectedItemList[index];
                parameter[index] = itemInfo.itemUid;

                ItemClass itemClass = (ItemClass)itemInfo.itemClass;
                int upgradeLevel = (int)itemInfo.upgradeLevel;

                if (itemClass > highClass)
                    highClass = itemClass;

                if(upgradeLevel > maxUpgradeLevel)
                    maxUpgradeLevel = upgradeLevel;
            }

            string message = string.Empty;
            // A class above B takes priority over level. For example, with no class above B and
            // levels 2 and 6, maxUpgradeLevel is 6 and the level warning is used.
            if (highClass > ItemClass.B)
                message = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Decompose_02"), ZpUtility.ConvertToString(highClass));
            else if(maxUpgradeLevel > 3)
                message = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Decompose_03"), maxUpgradeLevel);
            else
                message = ZpGlobals.s_ScriptCSVGlobalText.GetString("Parts_Decompose_01");

            if(IsTutorial == true)
            {
                // The tutorial path sends its own request without a dialog or the collected UIDs.
                ZpGlobals.Network.SendTCP_RqCompleteDecomposeItem();
            }
            else
            {
                ZpPopupDialogBase.m_bForceStartClickPos = true;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmDisassemble", null, message, ZpGlobals.s_ScriptCSVGlobalText.GetString("DecomposeVehiclePopupTitle"), new ZpParameter(parameter));
            }
        }
    }

    void ConfirmDisassemble(ZpParameter _param)
    {
        // The parameter holds the UID array packed when the dialog was created.
        long[] parameter = _param[0] as long[];

        ZpGlobals.Network.SendTCP_DecomposeItem(parameter);
    }

    #endregion

    void ResetDragPanel()
    {
        m_dragPanel.ResetPositionAndDragAmount();
    }

    void MoveDragPanelPosition(int _nIndex, bool _bSelecteInGridList)
    {
        // This is how many rows fit in the visible area. For example, a clip height of 300 with
        // 100-high rows gives 3.
        int nPanelHorizontalCount = (int)m_dragPanel.panel.clipRange.w / m_nItemListHeight;

        // Adding, or selecting from the grid, targets the last item. Removing from the slots
        // targets one row below the removed index.
        int nMoveIndex = (_nIndex < 0 || _bSelecteInGridList) ? (m_selectedItemList.Count - 1) : (_nIndex + MAX_HORIZONTAL_COUNT);
        int nMoveHorizontalIndex = nMoveIndex / MAX_HORIZONTAL_COUNT;

        Vector3 scrollTarget = Vector3.zero;

        // For example, with 3 visible rows and a target index of 9, the row is 3, the focus is 1
        // and the target y is 100. A row that already fits leaves the target at zero, which
        // springs back to the top.
        int nRelativeFocus = nMoveHorizontalIndex < nPanelHorizontalCount ? -1 : nMoveHorizontalIndex-nPanelHorizontalCount+1;
        if (nRelativeFocus >= 0)
        {
            scrollTarget.y = m_nItemListHeight * nRelativeFocus;

            // The panel is moved to the target to measure how far it overshoots its bounds, then
            // moved back. Any overshoot is added to the target so the spring stays within range.
            Vector3 relative = scrollTarget - m_dragPanel.transform.localPosition;
            m_dragPanel.MoveRelative(relative);
            m_dragPanel.isCalculatedBounds = false;
            
            Vector3 constraint = m_dragPanel.panel.CalculateConstrainOffset(m_dragPanel.bounds.min, m_dragPanel.bounds.max);
            m_dragPanel.MoveRelative(-relative);

            if (constraint.magnitude > 0.001f)
                scrollTarget += constraint;
        }

        SpringPanel.Begin(m_dragPanel.gameObject, scrollTarget, 10.0f);
    }
}
