/*
 * Keeps the list of user items picked for sale, at most 50, with a running total of their sell
 * price and a count label, and shows them in a scrolling grid of reused slots. SelectedItem
 * toggles an item through AddSelectedItem or RemoveSelectedItem, which re-lay the slots, then
 * starts a coroutine that springs the drag panel toward the changed row on the next frame. A
 * flagged move gets a second, bound-corrected spring in UpdateGridListInfo.
 * SendPacketPartsItemSellItemList opens a yes/no dialog under the event name registered in Awake,
 * so a yes answer reaches ConfirmPartsItemSell with the uid array.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using AldaRo;

// 부품 판매 - 선택한 아이템들의 정보 리스트
public class ZpGarage_PartsItemSell_SelectedItemList : ZpGridList<KMUserItem>
{
    // 선택 가능한 부품 최대 갯수
    private const int MAX_SELECTED_COUNT = 50;

    /// <summary>
    /// Shows the selected count against MAX_SELECTED_COUNT through the Select_Count_TotalCount
    /// text; it is rewritten after every toggle and on reset.
    /// </summary>
    public UILabel m_labelSelectedCount;

	/// <summary>
	/// Returns the live backing list, not a copy, so callers see the current selection and any
	/// change they make to it.
	/// </summary>
	public List<KMUserItem> SelectedItemList
	{
		get { return m_itemList; }
	}

    // 총 판매할 부품 갯수에 대한 가격
    private int m_nTotalSelectedPartsItemPrice = 0;	// 총 선택한 부품 판매 가격

    // DragPanel 이동 갱신 여부
    private bool m_bMoveDragPanelPosition = false;
    /// <summary>
    /// Spring started by the last MoveDragPanelPosition move; UpdateGridListInfo reads its target
    /// while m_bMoveDragPanelPosition is set, and both are set together there.
    /// </summary>
    private SpringPanel m_springPanel;

    // 부품 개별 메시지 출력
    private ZpTweetBox m_tweetMessage = null;

    //------------------------------------------------------------------------------
    //  메인 메서드
    //------------------------------------------------------------------------------
    private new void Awake()// 초기화
    {
        base.Awake();
        // The sell dialog is created with this same event name, which is how its yes answer ends
        // up in ConfirmPartsItemSell.
        ZpEventListener.AddListener("ConfirmPartsItemSell", this);
        // Number of visible slots, e.g. 5 columns by 2 rows gives 10; AddSelectedItem loads slot
        // prefabs only up to this count.
        m_nGridLength = m_nWidthCount * m_nHeightCount;
        m_itemList = new List<KMUserItem>();
        kNameObjectItem = "PrefabPartsItemSell_SelectedItem";
    }

    // 화면 벗어날때 출력중인 메시지 닫기
    public void ReleaseSelectedItemList()
    {
        // Only closes a tweet box created by an over-limit selection; nothing happens if none was
        // shown.
        if (m_tweetMessage != null)
            m_tweetMessage.PressButton_Close();
    }

    // 부품 판매시 얻을 골드량 리턴
    public int GetTotalPartsItemSellPrice()
    {
        // Kept in step by UpdateSellPrice on each add and removal, and zeroed by a reset or
        // AllDeselectItem.
        return m_nTotalSelectedPartsItemPrice;
    }


    // 선택된 아이템 리스트 전체 갱신
    public void RefreshSelectedItemInfoList(int _nIndex, bool _bReset = false)
    {
        // A reset empties the selection, the panel position and the price total, and rewrites the
        // label before the slots are refilled.
        if (_bReset)
        {
            m_itemList.Clear();

            ResetDragPanel();

            m_nTotalSelectedPartsItemPrice = 0;

            ZpUIHelper.AutoUILabelResize(m_labelSelectedCount,
               string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), m_itemList.Count, MAX_SELECTED_COUNT), true);
        }

        // The focus row is 0 while the index fits on the first screen, otherwise the rows past it:
        // width 5, grid length 10, index 17 gives (17-10)/5+1 = 2 and a top item index of 10.
        m_nFocusPos = _nIndex < m_nGridLength ? 0 : (_nIndex - m_nGridLength) / m_nWidthCount + 1;
        m_nTopItemIndex = m_nFocusPos * m_nWidthCount;

        // Slot i is filled with item _nIndex+i, or cleared with null past the end of the list, and
        // placed at column i % width, row i / width from the origin.
        for (int i = 0; i < m_gridItemList.Count; i++)
        {
            ZpGridListItem<KMUserItem> itemGrid = m_gridItemList[i];
            itemGrid.InitItems(_nIndex < m_itemList.Count ? m_itemList[_nIndex] : null);
            Vector3 vPosition = new Vector3((i % m_nWidthCount) * m_fGridWidth, (i / m_nWidthCount) * -m_fGridHeight, 0f);
            itemGrid.SetLocalPosition(vPosition);
            _nIndex++;
        }
    }

//-------------------------------------------------------------------------------
//  부품 판매용 선택 리스트 조작
//-------------------------------------------------------------------------------

    public void SelectedItem(KMUserItem _itemInfo, bool _bSelecteInGridList = false)
    {
        // Tells the panel-move coroutine whether this call added or removed an item.
        bool bIsAdd = false;

        int nSelectedFindIndex = -1;
        // Items are matched by itemUid, so picking the same item again removes it; a null item is
        // never found and takes the add path, where AddSelectedItem only re-lays the slots.
        if (_itemInfo != null)
            nSelectedFindIndex = m_itemList.FindIndex((_find) => { return _find.itemUid == _itemInfo.itemUid; });
        
        if (nSelectedFindIndex < 0)
        {
            // At 50 items a new pick is refused: SelectCancelItem is broadcast with its uid, the
            // full-count tweet box is created only if none exists, and the method returns before
            // the label or panel is touched.
            if (_itemInfo != null && m_itemList.Count >= MAX_SELECTED_COUNT)
            {
                ZpEventListener.Broadcast("SelectCancelItem", _itemInfo.itemUid);
                if (m_tweetMessage == null)
                    m_tweetMessage = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("Selected_FullCount"), 3f);
                return;
            }
            bIsAdd = true;
            AddSelectedItem(_itemInfo);
        }
        else
        {
            // The price is subtracted before removal using the passed item's id, which matched the
            // stored entry by uid.
            UpdateSellPrice(false, _itemInfo.itemId);
            RemoveSelectedItem(nSelectedFindIndex);
        }

        // 선택/해제된 아이템이 있으면 이동 시킨다.
        if (m_itemList.Count > 0)
        {
            // Restarting by name cancels a move still waiting from an earlier toggle, so only the
            // latest change drives the panel; the index passed is -1 for an add.
            StopCoroutine("CoroutineMoveDragPanelPosition");
            StartCoroutine("CoroutineMoveDragPanelPosition", new ZpParameter(nSelectedFindIndex, _bSelecteInGridList, bIsAdd));
        }

        ZpUIHelper.AutoUILabelResize(m_labelSelectedCount, 
            string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Select_Count_TotalCount"), m_itemList.Count, MAX_SELECTED_COUNT), true);
    }

    /// <summary>
    /// Gets the price from the item's class and rarity, so adding and later removing the same item
    /// cancel out in the total.
    /// </summary>
    private void UpdateSellPrice(bool _bAdd, int _nItemID)
    {
        int nPrice = ZpGlobals.s_ScriptCSVDataPool.IfItemSellPriceInfo.GetItemSellPrice(ZpItemUtil.GetItemClass(_nItemID), ZpItemUtil.IsRareItem(_nItemID));
        m_nTotalSelectedPartsItemPrice += _bAdd == true ? nPrice : -nPrice;      // 판매 목록 부품가격 합계
    }

    // 선택된 부품 판매 리스트에 추가시킨다.
    private void AddSelectedItem(KMUserItem _itemInfo)
    {
        if (_itemInfo != null)
        {
            m_itemList.Add(_itemInfo);
            UpdateSellPrice(true, _itemInfo.itemId);

            // 리스트 제한 갯수 안을때만 부품 아이템이 들어간다.
            if (m_nGridLength >= m_itemList.Count && m_nGridLength > m_gridItemList.Count)
            {
                // Slots are created one per item until m_nGridLength exist; later items reuse
                // those slots.
                LoadItemPrefab(m_gridItemList.Count, _itemInfo);
            }
        }
        SetLimitPos();

        // 아이템 갯수가 그리드리스트 전체 칸 갯수보다 작을 경우
        if (m_itemList.Count <= m_nGridLength)
        {
            // 그리드 리스트를 위로 올린다.
            RefreshSelectedItemInfoList(0);
        }
        // 아이템 갯수가 그리드리스트 검사 칸을 추가 시킨 칸 갯수보다 작을 경우
        else if (m_itemList.Count <= m_nTopItemIndex + m_nGridLength)
        {
            // 현재 인덱스 위치에 맞게 아래로 알맞게 재배치 시킨다.
            if (m_itemList.Count > m_nGridLength)
            {
                // Rows needed minus visible rows, so the last row sits at the bottom: width 5,
                // height 2, 13 items gives 13/5 - 2 + 1 = 1.
                m_nFocusPos = (m_itemList.Count / m_nWidthCount) - m_nHeightCount + (m_itemList.Count % m_nWidthCount == 0 ? 0 : 1);
            }

            // When the new item lies past m_nTopItemIndex + m_nGridLength, neither branch runs and
            // the slots stay as they are.
            SetItemDown(m_nFocusPos);
        }
    }

    // 선택된 부품 판매 리스트에서 제거시킨다.
    private void RemoveSelectedItem(int _nIndex)
    {
        // 리스트를 넘을 경우 리턴
        if (m_itemList.Count <= _nIndex)
            return;
        
        // The matching price was already subtracted by SelectedItem before this call.
        m_itemList.RemoveAt(_nIndex);

        // 삭제 후 아이템 갯수가 그리드리스트 전체 칸 갯수보다 작을 경우
        if (m_itemList.Count <= m_nGridLength)
        {
            // 그리드 리스트에 리스트 갯수만큼 그리드 리스트를 재배치 시킨다.
            RefreshSelectedItemInfoList(0);
        }
        // 갯수가 그리드리스트 전체 칸 갯수보다 클 경우
        else
        {
            // 현재 인덱스 위치에 맞게 아래로 알맞게 재배치 시킨다.
            if (m_nFocusPos > 0)
            {
                // Same bottom-aligned focus as in AddSelectedItem, applied only when scrolled; at
                // focus 0 the top stays at the first row.
                m_nFocusPos = (m_itemList.Count / m_nWidthCount) - m_nHeightCount + (m_itemList.Count % m_nWidthCount == 0 ? 0 : 1);
                m_nTopItemIndex = m_nFocusPos * m_nWidthCount;
            }

            int nIndex = m_nTopItemIndex;
            int nGridIndex = m_nFocusPos * m_nWidthCount;
            // Slots cycle through the items, so the slot holding the top row is focus*width modulo
            // grid length: width 5, grid length 10, focus 3 gives slot 5 for item 15.
            if (nGridIndex >= m_nGridLength)
                nGridIndex = nGridIndex % m_nGridLength;
            for (int i = 0; i < m_gridItemList.Count; i++)
            {
                // Walks every slot from that one, wrapping to slot 0, giving each the next item
                // and the y of that item's row while keeping its x.
                ZpGridListItem<KMUserItem> item = m_gridItemList[nGridIndex];
                item.InitItems(nIndex < m_itemList.Count ? m_itemList[nIndex] : null);
                item.SetLocalPosition(new Vector3(item.transform.localPosition.x, (nIndex / m_nWidthCount) * -m_fGridHeight, 0f));
                nIndex++;
                nGridIndex++;
                if (nGridIndex >= m_gridItemList.Count)
                    nGridIndex = 0;
            }
        }
    }

    public void AllDeselectItem()
    {
        // 리스트 복사 받아둔다
        if (m_itemList.Count > 0)
        {
            // The loop runs over a copy, so any change to m_itemList made while the DeselectItem
            // broadcasts are handled does not disturb it.
            List<KMUserItem> list = new List<KMUserItem>(m_itemList);

            for (int i = 0; i < list.Count; i++)
            {
                ZpEventListener.Broadcast("DeselectItem", list[i].itemUid);
            }

            if (list.Count > 0)
            {
                ResetDragPanel();
            }
        }            

        // The total is zeroed even when the list was empty; the list itself is not cleared here.
        m_nTotalSelectedPartsItemPrice = 0;
    }

    // 선택된 아이템들을 판매한다
    public void SendPacketPartsItemSellItemList()
    {
        if (m_itemList.Count > 0)
        {
            // Item Sell Confirm
            long[] lsellitems = new long[m_itemList.Count];
            // These starting values act as floors for the maxima found below.
            ItemClass itemClassMax = ItemClass.A;    // 판매 부품 중 최고 클래스
            int nUpgradeMax = 3;    // 판매 부품 중 최고 강화 등급
            for (int i = 0; i < lsellitems.Length; i++)
            {
                KMUserItem itemInfo = m_itemList[i];
                lsellitems[i] = itemInfo.itemUid;

                ItemClass itemClass = (ItemClass)itemInfo.itemClass;
                if (itemClass > itemClassMax)
                    itemClassMax = itemClass;

                int upgrade = itemInfo.upgradeLevel;
                if (upgrade > nUpgradeMax)
                    nUpgradeMax = upgrade;
            }

            string strConfirmMsg = string.Empty; 

            // The class warning takes priority over the upgrade warning; the plain message is used
            // only when no item is above class B or upgrade 3.
            if (itemClassMax > ItemClass.B)
            {
                strConfirmMsg = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_ConfirmMessage_WarningClass"), 
                    ZpUtility.ConvertToString(itemClassMax));
            }
            else if (nUpgradeMax > 3)
            {
                strConfirmMsg = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_ConfirmMessage_WarningUpgrade"), 
                    nUpgradeMax);
            }
            else
            {
                strConfirmMsg = ZpGlobals.s_ScriptCSVGlobalText.GetString("ItemSell_ConfirmMessage");
            }


            ZpPopupDialogBase.m_bForceStartClickPos = true;
            
            // The uids are copied into the array at this point, so the selection can change before
            // the answer without changing what is sold.
            GameObject objConfirmDialog = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ConfirmPartsItemSell", null, strConfirmMsg, ZpGlobals.s_ScriptCSVGlobalText.GetString("DecomposeVehiclePopupTitle"), new ZpParameter(lsellitems));
            if (objConfirmDialog != null)
            {
                ZpMessageBox msgBox = objConfirmDialog.GetComponent<ZpMessageBox>();
                if (msgBox != null)
                {
                    // The dialog also shows the gold icon with the current total sell price as
                    // text.
                    msgBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null,
                        ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_gold_up), null, ZpUtility.ConvertToString(m_nTotalSelectedPartsItemPrice)));
                }
            }
        }
    }

    // 아이템 판매 확인 창에서 예를 선택한다.
    private void ConfirmPartsItemSell(ZpParameter _param)
    {
        // 선택한 부품 판매
        ZpGlobals.s_ScriptInventoryM.SendPacketSellItems(_param[0] as long[]);
    }

//-------------------------------------------------------------------------------
//  DragPanel 위치 제한에 따른 이동
//-------------------------------------------------------------------------------

    private void ResetDragPanel()
    {
        // Cancels a pending delayed move so it cannot scroll the panel after the reset.
        StopCoroutine("CoroutineMoveDragPanelPosition");

        m_dragPanel.ResetPositionAndDragAmount();
        // Drops any pending second correction in UpdateGridListInfo.
        m_bMoveDragPanelPosition = false;

        // itemgrid 위치 재배치
        for (int i = 0; i < m_gridItemList.Count; i++)
        {
            ZpGridListItem<KMUserItem> item = m_gridItemList[i];
            // Slot i returns to column i % width, row i / width: with width 5, slot 7 sits at 2
            // grid widths across and 1 grid height down.
            item.SetLocalPosition(new Vector3((i % m_nWidthCount) * m_fGridWidth, (i / m_nWidthCount) * -m_fGridHeight, 0f));
        }
    }

    // 클릭된 인벤토리 인덱스에 따라 선택된 부품 중 벗어난 부품을 클릭했을 때 부품 리스트 위치를 자동으로 보정
    private IEnumerator CoroutineMoveDragPanelPosition(ZpParameter _param)
    {
        // Waits one frame so the move runs after this frame's layout changes.
        yield return null;
        MoveDragPanelPosition(_param);
    }
    private void MoveDragPanelPosition(ZpParameter _param)
    {
        // The second parameter is not read here.
        int _nIndex = (int)_param[0];
        bool _bIsAdd = (bool)_param[2];

        // Visible rows, from the clip height divided by the row height.
        int nHeightCount = (int)(m_dragPanel.panel.clipRange.w / m_fGridHeight);
        int nCurrentNumber = GetCurrentFocusLineNumber();        // 현재 Panel 위치의 라인 숫자
        // Rows the list uses, rounded up: 11 items at width 5 give 3.
        int nMaxListLineNumber = (m_itemList.Count - 1) / m_nWidthCount + 1;         // 추가적으로 보정해줄 줄 갯수

        int nIncreaseNumber = 0;
        if (_bIsAdd)
        {
            // Once the list fills the view this ends as rows used minus visible rows, e.g. 3 rows
            // in a 2-row view gives 1; otherwise it is rows used minus visible minus current,
            // which is usually not positive, so nothing moves.
            nIncreaseNumber = nMaxListLineNumber - nHeightCount - nCurrentNumber;
            if (nMaxListLineNumber >= nHeightCount)
                nIncreaseNumber += nCurrentNumber;
        }
        else
        {
            // 마지막 줄보다 넘어서지는 않았는가
            if (nMaxListLineNumber <= nHeightCount + nCurrentNumber)  // 아래로 넘어 부분이 있으면
            {
                // For a removal the offset is the full row count, taken only when the list no
                // longer reaches past the bottom of the view.
                nIncreaseNumber = nMaxListLineNumber;
            }
        }

        if (nIncreaseNumber > 0)
        {
            bool bMove = false;
            Vector3 vValue = Vector3.zero;
            // The target y is that many row heights.
            vValue.y = m_fGridHeight * nIncreaseNumber;

            // One item left in the last row means the add opened a new row; the move is flagged so
            // UpdateGridListInfo corrects it against the panel bounds near its end.
            if (_bIsAdd && (m_itemList.Count % m_nWidthCount) == 1)    // 선택을 위로 했을 때 자리를 바껴야 하는가?
            {
                m_bMoveDragPanelPosition = true;
                bMove = true;
            }
            else if (nMaxListLineNumber < nCurrentNumber + m_nHeightCount)
            {
                // Probes the target by moving the panel there, recomputing its bounds, reading the
                // clip constraint and moving back, so the spring target is pulled inside the
                // bounds.
                Vector3 vDifference = vValue - m_dragPanel.transform.localPosition;
                m_dragPanel.MoveRelative(vDifference);
                m_dragPanel.isCalculatedBounds = false;
                Vector3 vConstraint = m_dragPanel.panel.CalculateConstrainOffset(m_dragPanel.bounds.min, m_dragPanel.bounds.max);
                m_dragPanel.MoveRelative(-vDifference);
                if (vConstraint.magnitude > 0.001f)
                {
                    vValue += vConstraint;
                }

                // Springs only when the corrected target's whole-unit y differs from the current
                // y.
                bMove = !(Mathf.FloorToInt(vValue.y) == Mathf.FloorToInt(m_dragPanel.transform.localPosition.y));
            }
            else if (_bIsAdd)   // 맨 위의 한 줄 갱신
            {
                m_bMoveDragPanelPosition = true;
                bMove = true;
            }

            if (bMove)
            {
                // Dragging stays off until the spring finishes, so a user drag does not fight it.
                m_springPanel = SpringPanel.Begin(m_dragPanel.gameObject, vValue, 10f);
                m_springPanel.onFinished = FinishMoveDragPanelPosition;
                m_dragPanel.enabled = false;
            }
        }
    }

    private void FinishMoveDragPanelPosition()
    {
        m_dragPanel.enabled = true;
    }

    protected override void UpdateGridListInfo()
    {
        base.UpdateGridListInfo();

        if (m_bMoveDragPanelPosition)
        {
            // A squared distance below 1 means the panel is within one unit of the target.
            if (Vector3.SqrMagnitude(m_springPanel.target - m_dragPanel.transform.localPosition) < 1.0f)    // 범위 위치에 가까워지면
            {
                // DragPanel 전체 갱신
                Vector3 vValue = m_springPanel.target;
                // The constraint is probed again at the spring target, now that the rows have
                // changed, and a final spring goes to the corrected point.
                Vector3 vDifference = vValue - m_dragPanel.transform.localPosition;
                m_dragPanel.MoveRelative(vDifference);
                m_dragPanel.isCalculatedBounds = false;
                Vector3 vConstraint = m_dragPanel.panel.CalculateConstrainOffset(m_dragPanel.bounds.min, m_dragPanel.bounds.max);
                m_dragPanel.MoveRelative(-vDifference);
                if (vConstraint.magnitude > 0.001f)
                {
                    vValue += vConstraint;
                }

                SpringPanel.Begin(m_dragPanel.gameObject, vValue, 10f);
                // Clearing the flag makes this correction run once for each flagged move.
                m_bMoveDragPanelPosition = false;
                m_dragPanel.enabled = true;
            }
        }
    }

}
