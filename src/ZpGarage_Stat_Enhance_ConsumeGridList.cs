/*
 * Shows the items that can be consumed for a stat enhance as checkable grid slots. Each slot shows
 * a class icon, a rare marker and a level. Toggling a slot's check broadcasts SelectConsumeItem or
 * DeSelectConsumeItem with its item, and a filled slot also broadcasts InitConsumeListItem with
 * its uid. The grid list resets its drag panel before each refill and can set one slot's check
 * mark by uid without broadcasting.
 */
using System.Collections.Generic;
using UnityEngine;
using AldaRo;
using System;

public class ZPGarage_Stat_Enhance_ConsumeGridListItem : ZpGridListItem<KMUserItem>
{
    public UILabel mLabel_Lv;
    public UISprite mSprite_Class;
    public GameObject mObj_Rare;
    public GameObject mObj_Check;

    /// <summary>
    /// Level prefix text, looked up once in Awake and reused by every SetLevel call.
    /// </summary>
    private string mLevelText;

    public KMUserItem ConsumeItemInfo
    {
        get { return m_itemInfo; }
    }

    void Awake()
    {
        mLevelText = ZpGlobals.s_ScriptCSVGlobalText.GetString("InfoLabelLevel");
    }

    public override bool InitItems(KMUserItem _ConsumeItem)
    {
        bool bInit = base.InitItems(_ConsumeItem);
        // When the base init fails, the slot's icons and level are not updated and nothing is
        // broadcast.
        if (bInit == false)
            return bInit;
        SetClass();
        SetRare();
        SetLevel();
		ZpEventListener.Broadcast("InitConsumeListItem", _ConsumeItem.itemUid);
        return bInit;
    }

    protected override void SetItemName()
    {
        if (null == m_labelItemName)
            return;

        m_labelItemName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString());
    }

    protected override void SetIcons()
    {
        SetIcons(m_itemInfo.itemId);
    }

    private void SetClass()
    {
        ZpItemUtil.SetItemClassIcon(ref mSprite_Class, m_itemInfo.itemId, false);
    }

    private void SetRare()
    {
        ZpItemUtil.SetRareItemIcon(mObj_Rare, m_itemInfo.itemId);
    }

    private void SetLevel()
    {
        int nLevel = m_itemInfo.upgradeLevel;
        // Level 5 with a class maximum of 10 shows the prefix plus "5"; at or above the maximum
        // the max-level text is shown instead.
        int nMax = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)m_itemInfo.itemClass);
        if (nLevel >= nMax)
        {
            ZpUIHelper.AutoUILabelResize(mLabel_Lv, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
        }
        else
        {
            mLabel_Lv.text = mLevelText + Convert.ToString(nLevel);
        }
    }

    /// <summary>
    /// Only sets the check mark and m_bChecked and broadcasts nothing, so SelectItemCheck can sync
    /// a slot without sending events again.
    /// </summary>
    public void PressItem_Check(bool _bCheck)
    {
        if (mObj_Check)
        {
            NGUITools.SetActive(mObj_Check, _bCheck);
        }
        m_bChecked = _bCheck;
    }

    public override bool PressCheckItem()
    {
        // The base toggle's result decides which event is sent.
        bool bChecked = base.PressCheckItem();
        PressItem_Check(bChecked);

        if (bChecked == false)
        {
            DeselectItem();
        }
        else
        {
            SelectItem();
        }
        return bChecked;
    }

    public override bool DeselectItem()
    {
        // Broadcasts on every deselect, including calls that do not come from PressCheckItem.
        bool bChecked = base.DeselectItem();
        ZpEventListener.Broadcast("DeSelectConsumeItem", m_itemInfo);
        return bChecked;
    }

    private void SelectItem()
    {
        ZpEventListener.Broadcast("SelectConsumeItem", m_itemInfo);
    }
}


public class ZpGarage_Stat_Enhance_ConsumeGridList : ZpGridList<KMUserItem>
{    

    /*------------------------------------------------------------------------------
     *  메인 메서드 
     *------------------------------------------------------------------------------*/
    new private void Awake()
    {
        base.Awake();
        kNameObjectItem = "prefabEnhance_ConsumeItem";
    }

    public override void InitGridItems(List<KMUserItem> _itemList, bool _bCheckItem = false)
    {
        // A null list returns before the reset, leaving the panel and slots unchanged.
        if (null == _itemList)
            return;
        ResetPanel();
        base.InitGridItems(_itemList, _bCheckItem);
    }

    protected override void ResetPanel()
    {
        base.ResetPanel();
        if (m_dragPanel)
        {
            m_dragPanel.ResetPositionAndDragAmount();
        }
    }

    public int GetGridListCount()
    {
        if (null == m_itemList)
            return 0;
        return m_itemList.Count;
    }

    public List<KMUserItem> GetConsumeList()
    {
        // Returns the live list, not a copy.
        return m_itemList;
    }

    public void SelectItemCheck(long lItemUID, bool bSelect)
    {
        // Scans the grid's children for the slot whose item uid matches and stops at the first
        // match; an unknown uid changes nothing.
        var parent = this.m_objGrid;
        int count = parent.transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            Transform child = parent.transform.GetChild(i);
            if (null == child)
                continue;
            GameObject Go = child.gameObject;
            if (null == Go)
                continue;
            ZPGarage_Stat_Enhance_ConsumeGridListItem consumeItem = Go.GetComponent<ZPGarage_Stat_Enhance_ConsumeGridListItem>();
            if (null == consumeItem)
                continue;
            if (lItemUID == consumeItem.ConsumeItemInfo.itemUid)
            {
                consumeItem.PressItem_Check(bSelect);
                break;
            }
        }
    }
}
