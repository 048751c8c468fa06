/*
 * A popup dialog that lists puzzle reward sets, shows the pieces of the selected set, and asks the
 * network layer to exchange a set the player has completed. Awake registers the dialog for the
 * "SelectPuzzle" and "SelectPiece" events. InitPuzzleInfo builds one grid entry per reward ID and
 * calls PressCheckItem on the first entry. SelectPuzzle fills the piece slots and reward display,
 * then stores the set ID and its completion state in two fields that PressButton_Completed later
 * reads. Those fields therefore hold meaningful values only after some puzzle has been selected.
 * The piece tooltip is created on first use and removed when the selection changes or the dialog
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRo;

public class ZpPuzzleManager : ZpPopupDialogBase
{
    /// <summary>
    /// The two prefab names are appended to load paths from zpPrefabLoadUtil: the grid path for
    /// list entries and the popup path for the tooltip.
    /// </summary>
    private const string mStr_GridItemInfoPrefab = "PrefabCareer_PuzzleGridItem";
    private const string mStr_ToolTip = "prefabCareerMode_PuzzleToolTip";

    //=========================================
    public UILabel mLabel_PuzzleItemName;
    public UILabel mLabel_PuzzleCount;
    public UILabel mLabel_CompletedBtn;
    public UILabel mLabel_Tip;
	
	public ZpUIButton mBtn_Completed;

    public UIGrid mGrid_PuzzleItem;
    public ZpPuzzle_RewardItemInfo m_RewardItemInfo;
    /// <summary>
    /// SelectPuzzle fills these slots in order, one per positive piece index, so it needs at least
    /// as many entries as a set has positive indices.
    /// </summary>
    public List<ZpPuzzle_PieceInfo> mList_PieceInfo;

    private List<ZpPuzzle_GridItemInfo> mList_GridItemInfo;

    /// <summary>
    /// Written by SelectPuzzle from CheckCompleteSet. When false, the completed button does
    /// nothing.
    /// </summary>
    private bool mb_PuzzleCompleted;
    /// <summary>
    /// Stays 0 until a puzzle is selected. PressButton_Completed sends this ID with the exchange
    /// request.
    /// </summary>
    private int mn_CurrentSetID;
    
    /// <summary>
    /// Stays null until the first SelectPiece call. SelectPuzzle destroys the tooltip, and
    /// PressButton_Close closes it.
    /// </summary>
    private ZpPuzzle_PieceToolTip m_PieceToolTip;
    

    private void Awake()
    {
        m_bAddPopupList = true;
        base.Initialize(true);

        mb_PuzzleCompleted = false;
        mn_CurrentSetID = 0;

        // Must exist before InitPuzzleInfo adds to it or SelectPuzzle iterates it.
        mList_GridItemInfo = new List<ZpPuzzle_GridItemInfo>();

        //=========================================
        m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Puzzle_Title");
        mLabel_CompletedBtn.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Puzzle_Completed");
        mLabel_Tip.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Career_Puzzle_Tip_Desc");

        // Registers the dialog for the two events whose names match the private handlers
        // SelectPuzzle and SelectPiece below.
        ZpEventListener.AddListener("SelectPuzzle", this);
        ZpEventListener.AddListener("SelectPiece", this);
    }

    public void InitPuzzleInfo()
    {
        List<int> listID = ZpGlobals.s_ScriptCSVDataPool.IfPuzzleRewardInfo.GetList_PuzzleRewardID();
        // With no reward IDs, the grid stays empty and nothing is auto-selected.
        if (0 >= listID.Count)
            return;

        foreach (int itemid in listID)
        {
            GameObject m_Item = zpPrefabLoadUtil.PrefabLoad(mGrid_PuzzleItem.gameObject, zpPrefabLoadUtil.kPathGridContents + mStr_GridItemInfoPrefab);
            if (null == m_Item)
                continue;

            List<tagRewardInfo> list_RewardInfo;
            // An ID with no reward entry is skipped.
            if (!ZpCSVDataPool.Instance.IfReward.TryGetValue(itemid, out list_RewardInfo))
                continue;

            ZpPuzzle_GridItemInfo m_GridItem = m_Item.GetComponent<ZpPuzzle_GridItemInfo>();
            // Only the first reward entry of each ID configures its grid item. Items whose
            // InitItems returns false are left out of mList_GridItemInfo.
            if (!m_GridItem.InitItems(list_RewardInfo[0]))
                continue;

            mList_GridItemInfo.Add(m_GridItem);
        }

        // Asks the grid to re-lay out the entries it just gained.
        mGrid_PuzzleItem.repositionNow = true;
        if (0 >= mList_GridItemInfo.Count)
            return;

        // Calls PressCheckItem on the first tracked entry so the dialog opens with a puzzle
        // already chosen.
        ZpPuzzle_GridItemInfo FirstGridItemInfo = mList_GridItemInfo[0];
        if(null != FirstGridItemInfo)
            FirstGridItemInfo.PressCheckItem();
    }

    private void SelectPuzzle(int _nItemID)
    {
        // Unchecks every grid entry except those whose reward ID equals the selected item ID.
        foreach (ZpPuzzle_GridItemInfo item in mList_GridItemInfo)
        {
            if (item.RewardInfo.m_nId == _nItemID)
                continue;

            item.SetCheckItem(false);
        }

        // The item ID gives the set ID, which gives the list of piece indices for that set.
        int SetID = ZpGlobals.s_ScriptCSVDataPool.IfPuzzleRewardInfo.GetSetID(_nItemID);
        List<int> list_PuzzleIndex = ZpGlobals.s_ScriptCSVDataPool.IfPuzzleInfo.GetList_PuzzleIndex(SetID);
        if (0 >= list_PuzzleIndex.Count)
            return;

        // n advances only for positive indices, so pieces fill the slots with no gaps. Example:
        // indices [5, 0, 7] put 5 in slot 0 and 7 in slot 1.
        int n = 0;
        foreach (int idx in list_PuzzleIndex)
        {
            if (0 >= idx)
                continue;

            ZpPuzzle_PieceInfo item = mList_PieceInfo[n];
            item.SetPieceInfo(idx);
            ++n;
        }

        // Only the first reward item is displayed. The name label shows that item's theme value
        // from the item database.
        ItemUIInfo[] RewardItem = ZpItemUtil.GetItemUIInfoWithReward(_nItemID);
        if (null != RewardItem)
        {
            m_RewardItemInfo.SetRewardItemInfo(RewardItem[0].itemID);

            string szThemeKey = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(RewardItem[0].itemID, KEY_ITEMDB.s_Theme.ToString());
            mLabel_PuzzleItemName.text = szThemeKey;
        }

        // Stored together with the set ID so the completed button acts on this set.
        mb_PuzzleCompleted = CheckCompleteSet(SetID);
        mn_CurrentSetID = SetID;
        
        // A tooltip from the previous selection is destroyed at once. Unity then treats the
        // reference as null, so the next SelectPiece loads a new one.
        if( null != m_PieceToolTip)
            GameObject.DestroyImmediate(m_PieceToolTip.gameObject);
    }

    private void SelectPiece(tagPuzzlePieceToolTipUIInfo _toolTipUIInfo)
    {
        if (null == m_PieceToolTip)
        {
            // Loaded with no parent from the popup prefab path.
            GameObject Item = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + mStr_ToolTip);
            if (null == Item)
                return;

            m_PieceToolTip = Item.GetComponent<ZpPuzzle_PieceToolTip>();
        }

        if (null == m_PieceToolTip)
            return;

        // Picking the piece the tooltip already shows closes it. Picking a different piece
        // retargets the same tooltip.
        if (m_PieceToolTip.ToolTipUIInfo.PuzzleIndex == _toolTipUIInfo.PuzzleIndex)
        {
            m_PieceToolTip.PressButton_Close();
        }
        else
        {
            m_PieceToolTip.SetToolTip(_toolTipUIInfo);
        }       
    }

    /// <summary>
    /// Counts how many entries of the set's index list the inventory holds, and calls the set
    /// complete only when that count equals the set count. For example, with a set count of 6,
    /// owning 6 gives true and owning 5 gives false. As side effects, it updates the count label
    /// and the button's look.
    /// </summary>
    private bool CheckCompleteSet(int _nSetID)
    {
        bool isComplete = false;
        int ownedCount = 0;
        List<int> Puzzlelist = ZpGlobals.s_ScriptCSVDataPool.IfPuzzleInfo.GetList_PuzzleIndex(_nSetID);
        foreach (int item in Puzzlelist)
        {
            if (ZpGlobals.s_ScriptInventoryM.IsContainProductItem(item))
            {
                ownedCount++;
            }
        }

        int setCount = ZpGlobals.s_ScriptCSVDataPool.IfPuzzleInfo.GetSetCount(_nSetID);
        if (ownedCount == setCount)
        {
            isComplete = true;
        }

        // ownedCount is passed as the first format argument and setCount as the second.
        mLabel_PuzzleCount.text = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Count_TotalCount"), ownedCount, setCount);

		// Switches the button's sprite and label according to completion.
		mBtn_Completed.TransForSpriteAndLabel(isComplete, "button_bg_ok");
		
        return isComplete;
    }

    private void PressButton_Completed()
    {
        // Ignores presses unless the last selected set was judged complete.
        if (!mb_PuzzleCompleted)
            return;

        ZpGlobals.Network.SendTCP_ExchangeItem(mn_CurrentSetID); 
    }

    public override bool PressButton_Close()
    {
        // Closes any open tooltip before the dialog's own close runs.
        if (null != m_PieceToolTip)
        {
            m_PieceToolTip.PressButton_Close();
        }
        
        return base.PressButton_Close();
    }

}
