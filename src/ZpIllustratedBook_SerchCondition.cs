/*
 * Drives the illustrated-book catalogue. It builds one entry per car part and per character from
 * the item database, marks the entries the player owns, and filters them into ShowItemList for the
 * grid. Init rebuilds the entries, copies the player's owned-book records into a static list, and
 * marks matches. A tab press reconfigures the two dropdowns and then refilters. A dropdown pick
 * calls RefreshCondition, which reconfigures and refilters using the tab recorded in
 * m_CurrentViewType. Each filter step narrows ShowItemList by swapping in a new list. So the grid
 * is always handed the list only after RefreshItems has finished.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine;

using AldaRo;

public class ZpIllustratedBook_SerchCondition : MonoBehaviour
{
    /// <summary>
    /// Indexed as 0 for all items, 1 for car parts and 2 for characters, so at least three entries
    /// are required.
    /// </summary>
    public ZpUICheckbox[] mArrBtn_Tab;

    /// <summary>
    /// Looked up through GetSearchConditionList, which clamps the index, so this needs at least one
    /// entry.
    /// </summary>
    public ZpIllustratedBook_SerchConditionList[] array_serchcondition;

    public ZpIllustratedBook_GridList GridList;

    /// <summary>
    /// Static, so it is shared by every instance. It is cleared in Awake and again in Init before
    /// being refilled from the player's book records.
    /// </summary>
    public static List<KMItemBook> check_item_list = new List<KMItemBook>();
    private List<IllustratedBookItem> CarPartsItemList;
    private List<IllustratedBookItem> CharacterItemList;
    private List<IllustratedBookItem> ShowItemList;
    /// <summary>
    /// Written only at the end of RefreshItems, so RefreshCondition filters for whichever tab was
    /// last shown.
    /// </summary>
    private eIllustratedBook_TabViewType m_CurrentViewType;

    private void Awake()
    {
        ZpEventListener.AddListener("Network_ReceiveIllustratedItemList", this);
        ZpEventListener.AddListener("BookFirstMenu_CarOnly", this);

        CarPartsItemList = new List<IllustratedBookItem>();
        ShowItemList = new List<IllustratedBookItem>();
        CharacterItemList = new List<IllustratedBookItem>();

        // Drops owned-book records left in the shared static list by an earlier instance.
        check_item_list.Clear();

        ZpUIHelper.AutoUILabelResize(mArrBtn_Tab[0].nameLabel, ZpGlobalText.Instance.GetString("ALLCondition"), true);
        ZpUIHelper.AutoUILabelResize(mArrBtn_Tab[1].nameLabel, ZpGlobalText.Instance.GetString("IllustratedBook_SerchFirst_1"), true);
        ZpUIHelper.AutoUILabelResize(mArrBtn_Tab[2].nameLabel, ZpGlobalText.Instance.GetString("IllustratedBook_SerchFirst_2"), true);
    }

    public void Init()
    {
        // Entries are rebuilt first so ownership flags start unset before this run's records are
        // applied.
        InitItemList();

        check_item_list.Clear();
        ShowItemList.Clear();
        GridList.ClearGrid();
        foreach (KeyValuePair<int, KMItemBook> _KeyValue in ZpGlobals.PlayerM.IllustrateBookList)
        {
            check_item_list.Add(_KeyValue.Value);
        }
        Network_ReceiveIllustratedItemList();
    }

    /// <summary>
    /// Compares every entry with every owned record. A match sets Is_HadItem and copies IsNew.
    /// Flags are only ever set, never cleared, which is why Init rebuilds the entries beforehand.
    /// </summary>
    public void Network_ReceiveIllustratedItemList()
    {
        foreach (IllustratedBookItem _Item in CarPartsItemList)
        {
            foreach (KMItemBook _Book in check_item_list)
            {
                if (_Item.itemID == _Book.ItemID)
                {
                    _Item.is_New = _Book.IsNew;
                    _Item.Is_HadItem = true;
                }
            }
        }

        foreach (IllustratedBookItem _Item in CharacterItemList)
        {
            foreach (KMItemBook _Book in check_item_list)
            {
                if (_Item.itemID == _Book.ItemID)
                {
                    _Item.is_New = _Book.IsNew;
                    _Item.Is_HadItem = true;
                }
            }
        }

        // Marks the all-items tab as the initial checked tab, then broadcasts ShowIllustratedBook.
        mArrBtn_Tab[0].startsChecked = true;
        ZpEventListener.Broadcast("ShowIllustratedBook");
    }

    /// <summary>
    /// Car parts are sorted by class and then by part type. Characters keep the order the database
    /// returns.
    /// </summary>
    private void InitItemList()
    {
        List<int> _ItemList = new List<int>();
        _ItemList = ZpItemDB.Instance.GetCarPartsList();

        CarPartsItemList.Clear();
        foreach (int _ItemId in _ItemList)
        {
            IllustratedBookItem _Item = new IllustratedBookItem();
            _Item.itemID = _ItemId;
            CarPartsItemList.Add(_Item);
        }

        IllustratedBookItem[] item_array;
        item_array = CarPartsItemList.ToArray();
        // Array.Sort is not stable, so parts with equal class and part type may come out in any
        // relative order.
        Array.Sort(item_array, SortIllustratedBookCarParts());
        CarPartsItemList.Clear();
        foreach (IllustratedBookItem _Item in item_array)
        {
            CarPartsItemList.Add(_Item);
        }

        List<int> _CharacterList = new List<int>();
        _CharacterList = ZpItemDB.Instance.GetCharacterList();

        CharacterItemList.Clear();
        foreach (int _CharId in _CharacterList)
        {
            IllustratedBookItem _Item = new IllustratedBookItem();
            _Item.itemID = _CharId;
            CharacterItemList.Add(_Item);
        }

    }

    private ZpIllustratedBook_SerchConditionList GetSearchConditionList(eIllustratedBook_ConditionType _eType)
    {
        // Clamps the enum's integer value to the last index, so a value past the end maps to the
        // last dropdown instead of throwing.
        int _nIdx = Mathf.Min((int)_eType, array_serchcondition.Length - 1);
        return array_serchcondition[_nIdx];
    }

    private void PressButton_ALL()
    {
        // Returns unless this tab is the one now checked.
        if (!mArrBtn_Tab[0].isChecked)
            return;

        RefreshTabView(eIllustratedBook_TabViewType.ALL);
    }

    private void PressButton_Parts()
    {
        if (!mArrBtn_Tab[1].isChecked)
            return;

        RefreshTabView(eIllustratedBook_TabViewType.CarParts);
    }

    private void PressButton_Character()
    {
        if (!mArrBtn_Tab[2].isChecked)
            return;

        RefreshTabView(eIllustratedBook_TabViewType.Character);
    }

    /// <summary>
    /// Reconfigures the dropdowns for the tab and then rebuilds the grid. The all-items tab gives
    /// both dropdowns only their "all" entry. Car parts get 4 part options and 6 class options.
    /// Characters get 4 first options and an "all"-only second list.
    /// </summary>
    private void RefreshTabView(eIllustratedBook_TabViewType _TabViewType)
    {
        switch (_TabViewType)
        {
            case eIllustratedBook_TabViewType.ALL:
                GetSearchConditionList(eIllustratedBook_ConditionType.First).InitPopupList(this, 0, 0, 1, string.Empty);
                GetSearchConditionList(eIllustratedBook_ConditionType.Second).InitPopupList(this, 1, 0, 1, string.Empty);
                break;
            case eIllustratedBook_TabViewType.CarParts:
                RefreshSerchConditionForCarParts(0);
                break;
            case eIllustratedBook_TabViewType.Character:
                InitSerchConditionForCharacter(0);
                GetSearchConditionList(eIllustratedBook_ConditionType.Second).InitPopupList(this, 1, 0, 1, string.Empty);
                break;
        }

        ZpEventListener.Broadcast("HideIllustratedBookItemInfo");
        GridList.ClearGrid();
        // Must run before InitGridItems, because the filters replace ShowItemList with a new list
        // object.
        RefreshItems(_TabViewType);
        GridList.InitGridItems(ShowItemList, true);

    }

    /// <summary>
    /// Called by a dropdown after a pick, with that dropdown's condition type and the chosen index.
    /// </summary>
    public void RefreshCondition(int _nConditionType, int _nConditionNum)
    {
        eIllustratedBook_ConditionType eCondition = (eIllustratedBook_ConditionType)_nConditionType;
        switch (eCondition)
        {
            case eIllustratedBook_ConditionType.First:
                // Rebuilds the dropdowns so the picked index stays selected. The filters read
                // these values back through GetCondition.
                RefreshConditionFirst((eIllustratedBook_ConditionType)GetSearchConditionList(eIllustratedBook_ConditionType.First).GetCondition(), _nConditionNum);
                break;
            case eIllustratedBook_ConditionType.Second:
                RefreshConditionSecond((eIllustratedBook_ConditionType)GetSearchConditionList(eIllustratedBook_ConditionType.Second).GetCondition(), _nConditionNum);
                break;
        }

        ZpEventListener.Broadcast("HideIllustratedBookItemInfo");
        GridList.ClearGrid();
        // Filters for the tab recorded by the last RefreshItems, not a tab passed in here.
        RefreshItems(m_CurrentViewType);
        GridList.InitGridItems(ShowItemList, true);
    }

    private void RefreshConditionFirst(eIllustratedBook_ConditionType _eType, int _nConditionNum)
    {
        // For car parts, a new part-type pick also resets the class dropdown to "all". Picking
        // Body (index 1) rebuilds the first list at 1 and the second at 0. The all-items tab
        // rebuilds nothing.
        switch (m_CurrentViewType)
        {
            case eIllustratedBook_TabViewType.CarParts:
                RefreshSerchConditionForCarParts(_nConditionNum);
                break;
            case eIllustratedBook_TabViewType.Character:
                InitSerchConditionForCharacter(_nConditionNum);
                break;
        }
    }

    private void RefreshConditionSecond(eIllustratedBook_ConditionType _eType, int _nConditionNum)
    {
        switch (m_CurrentViewType)
        {
            // Rebuilds only the class dropdown, keeping the part-type pick unchanged.
            case eIllustratedBook_TabViewType.CarParts:
                RefreshSerchConditionCarPartsClass(_nConditionNum);
                break;
            case eIllustratedBook_TabViewType.Character:
                InitSerchConditionForCharacter(_nConditionNum);
                break;
        }
    }

    private void RefreshSerchConditionForCarParts(int _nConditionNum)
    {
        // Builds 4 entries: "all" plus keys _1 to _3, which match the Body, Spoiler and Wheel
        // cases in RefreshItemsForCarParts.
        GetSearchConditionList(eIllustratedBook_ConditionType.First).InitPopupList(this, 0, _nConditionNum, 4, "IllustratedBook_SerchSecondCarParts_");
        RefreshSerchConditionCarPartsClass(0);
    }

    private void RefreshSerchConditionCarPartsClass(int _nConditionNum)
    {
        // Builds 6 entries: "all" plus keys _1 to _5, which match the B to SSP class cases.
        GetSearchConditionList(eIllustratedBook_ConditionType.Second).InitPopupList(this, 1, _nConditionNum, 6, "IllustratedBook_SerchThirdCarParts_");
    }

    private void InitSerchConditionForCharacter(int _nConditionNum)
    {
        GetSearchConditionList(eIllustratedBook_ConditionType.First).InitPopupList(this, 0, _nConditionNum, 4, "IllustratedBook_SerchSecondCharacter_");
    }

    /// <summary>
    /// The dropdown calls this before opening itself, so every list, including the caller, is set
    /// inactive first.
    /// </summary>
    public void OpenSerchCondition()
    {
        foreach (ZpIllustratedBook_SerchConditionList _list in array_serchcondition)
        {
            _list.DeActiveList(false);
        }
    }

    /// <summary>
    /// Copies the tab's base entries, then narrows them by the dropdown selections. The tab is
    /// recorded last.
    /// </summary>
    private void RefreshItems(eIllustratedBook_TabViewType _SearchTabType)
    {
        ShowItemList.Clear();
        switch (_SearchTabType)
        {
            case eIllustratedBook_TabViewType.ALL:
                foreach (IllustratedBookItem _Item in CarPartsItemList)
                {
                    ShowItemList.Add(_Item);
                }
                foreach (IllustratedBookItem _Item in CharacterItemList)
                {
                    ShowItemList.Add(_Item);
                }
                break;
            case eIllustratedBook_TabViewType.CarParts:
                foreach (IllustratedBookItem _Item in CarPartsItemList)
                {
                    ShowItemList.Add(_Item);
                }
                RefreshItemsForCarParts();
                break;
            case eIllustratedBook_TabViewType.Character:
                foreach (IllustratedBookItem _Item in CharacterItemList)
                {
                    ShowItemList.Add(_Item);
                }
                RefreshItemsForCharacters();
                break;
        }
        m_CurrentViewType = _SearchTabType;
    }

    private void RefreshItemsForCarParts()
    {
        // Both filters apply in turn. For example, Spoiler with S_Class keeps only parts whose
        // i_PartsType is 2 and whose i_Class is 3. "All" skips that step.
        switch ((eIllustratedBook_SerchCarPartsFirst)GetSearchConditionList(eIllustratedBook_ConditionType.First).GetCondition())
        {
            case eIllustratedBook_SerchCarPartsFirst.ALL:
                break;
            case eIllustratedBook_SerchCarPartsFirst.Body:
                RefreshItemsForCarPartsType(1);
                break;
            case eIllustratedBook_SerchCarPartsFirst.Spoiler:
                RefreshItemsForCarPartsType(2);
                break;
            case eIllustratedBook_SerchCarPartsFirst.Wheel:
                RefreshItemsForCarPartsType(3);
                break;
        }

        switch ((eIllustratedBook_SerchCarPartsSecond)GetSearchConditionList(eIllustratedBook_ConditionType.Second).GetCondition())
        {
            case eIllustratedBook_SerchCarPartsSecond.ALL:
                break;
            case eIllustratedBook_SerchCarPartsSecond.B_Class:
                RefreshItemsForCarPartsClassID(1);
                break;
            case eIllustratedBook_SerchCarPartsSecond.A_Class:
                RefreshItemsForCarPartsClassID(2);
                break;
            case eIllustratedBook_SerchCarPartsSecond.S_Class:
                RefreshItemsForCarPartsClassID(3);
                break;
            case eIllustratedBook_SerchCarPartsSecond.SS_Class:
                RefreshItemsForCarPartsClassID(4);
                break;
            case eIllustratedBook_SerchCarPartsSecond.SSP_Class:
                RefreshItemsForCarPartsClassID(5);
                break;
        }
    }

    private void RefreshItemsForCharacters()
    {
        switch ((eIllustratedBook_SerchCharacterFirst)GetSearchConditionList(eIllustratedBook_ConditionType.First).GetCondition())
        {
            case eIllustratedBook_SerchCharacterFirst.ALL:
                break;
            case eIllustratedBook_SerchCharacterFirst.ItemType:
                RefreshItemsForCharacterPropertyType(1);
                break;
            case eIllustratedBook_SerchCharacterFirst.SpeedType:
                RefreshItemsForCharacterPropertyType(2);
                break;
            case eIllustratedBook_SerchCharacterFirst.AllType:
                // AllType matches affect game mode 0, ItemType matches 1 and SpeedType matches 2.
                RefreshItemsForCharacterPropertyType(0);
                break;
        }
    }

    private void RefreshItemsForCarPartsClassID(int classID)
    {
        // Builds the matching subset in a new list. The previous list object is then cleared and
        // replaced rather than edited in place.
        List<IllustratedBookItem> refreshitemlist = new List<IllustratedBookItem>();
        foreach (IllustratedBookItem _Item in ShowItemList)
        {
            if (classID == (int)ZpItemDB.Instance.GetItemDB(_Item.itemID, KEY_ITEMDB.i_Class.ToString()))
            {
                refreshitemlist.Add(_Item);
            }
        }

        ShowItemList.Clear();
        ShowItemList = refreshitemlist;
    }

    private void RefreshItemsForCarPartsType(int PartsType)
    {
        List<IllustratedBookItem> refreshitemlist = new List<IllustratedBookItem>();
        foreach (IllustratedBookItem _Item in ShowItemList)
        {
            if (PartsType == (int)ZpItemDB.Instance.GetItemDB(_Item.itemID, KEY_ITEMDB.i_PartsType.ToString()))
            {
                refreshitemlist.Add(_Item);
            }
        }

        ShowItemList.Clear();
        ShowItemList = refreshitemlist;
    }

    private void RefreshItemsForCharacterPropertyType(int PropertyType)
    {
        List<IllustratedBookItem> refreshitemlist = new List<IllustratedBookItem>();
        foreach (IllustratedBookItem _Item in ShowItemList)
        {
            // Takes the item's first affect ID and compares the game mode that affect maps to.
            int nItemAffecyAId = (int)ZpItemDB.Instance.GetItemDB(_Item.itemID, KEY_ITEMDB.i_AffectID1.ToString());
            if (PropertyType == ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectGameModeForID(nItemAffecyAId))
            {
                refreshitemlist.Add(_Item);
            }
        }

        ShowItemList.Clear();
        ShowItemList = refreshitemlist;
    }

    /// <summary>
    /// Returns the non-generic comparer that Array.Sort in InitItemList takes.
    /// </summary>
    IComparer SortIllustratedBookCarParts()
    {
        return (IComparer)(new SortSortIllustratedBookCarPartsItem());
    }

    /// <summary>
    /// Orders by i_Class ascending, then by i_PartsType ascending. For example, class 2 type 1
    /// sorts before class 2 type 3, which sorts before class 3 type 1. Each comparison makes four
    /// database lookups.
    /// </summary>
    class SortSortIllustratedBookCarPartsItem : IComparer
    {
        int IComparer.Compare(object obj1, object obj2)
        {
            IllustratedBookItem item1 = (IllustratedBookItem)obj1;
            IllustratedBookItem item2 = (IllustratedBookItem)obj2;

            int nClassItem1 = (int)ZpItemDB.Instance.GetItemDB(item1.itemID, KEY_ITEMDB.i_Class.ToString());
            int nClassItem2 = (int)ZpItemDB.Instance.GetItemDB(item2.itemID, KEY_ITEMDB.i_Class.ToString());

            int nPartsTypeItem1 = (int)ZpItemDB.Instance.GetItemDB(item1.itemID, KEY_ITEMDB.i_PartsType.ToString());
            int nPartsTypeItem2 = (int)ZpItemDB.Instance.GetItemDB(item2.itemID, KEY_ITEMDB.i_PartsType.ToString());

            if (nClassItem1 == nClassItem2)
            {
                if (nPartsTypeItem1 == nPartsTypeItem2)
                    return 0;
                else if (nPartsTypeItem1 < nPartsTypeItem2)
                    return -1;
                else
                    return 1;
            }
            else if (nClassItem1 < nClassItem2)
                return -1;
            else
                return 1;
        }
    }
}
