/*
 * Left garage menu that hosts the expert-skill box and slides out to the left. InitializeMenu
 * loads the box into m_objSkillRoot and parks it at its hidden position. RefreshUI then shows
 * skills for either a recipe's result item or an inventory item, hiding the box when the lookup
 * fails. After each inventory refresh the hidden x is recomputed, so it follows the current widget
 * width.
 */
using System;
using UnityEngine;

public class ZpGarage_MenuLeft : ZpMoveMenuUI
{
    public GameObject               m_objSkillRoot;// 전문 스킬 출력을 위한 박스
    private ZpExpertSkillInfo       m_expertSkillInfo;

    void Awake()
    {
        m_ShowPos = this.transform.localPosition;
        UpdateHidePos();
     
        SetIgnoreTimeScale( false );
    }

    public override void UpdateHidePos()
    {
        // Hidden x is minus the width plus 20, e.g. width 300 gives x = -320; y and z stay at the
        // shown position.
        m_HidePos = new Vector3( -(NGUIMath.CalculateRelativeWidgetBounds(transform).size.x + 20f),
           m_ShowPos.y, m_ShowPos.z );
    }

    public void InitializeMenu()
    {
        // 전문 스킬 초기화
        m_expertSkillInfo = ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(m_objSkillRoot);
        // Places the box at y 165 and passes 165 to SetShowHidePosY, then moves it to its hidden
        // position so it starts out of view.
        Vector3 vPos =m_expertSkillInfo.transform.localPosition;
        vPos.y = 165;
        m_expertSkillInfo.transform.localPosition = vPos;
        m_expertSkillInfo.SetShowHidePosY(165);
        m_expertSkillInfo.transform.localPosition = m_expertSkillInfo.m_HidePos;
    }

    public void RefreshUI(ZpGarage_MenuRight.GarageInfoMenuType _eType, Int64 _itemUID)
    {
        // Recipe rows look up the recipe rather than a user item. They show the skill of the item
        // it produces, keyed by that item's first affect ID.
        if (_eType == ZpGarage_MenuRight.GarageInfoMenuType.RECIPE)
        {
            if (m_expertSkillInfo != null)
            {
                AldaRo.KMProductItem item;
                if( ZpGlobals.s_ScriptInventoryM.GetRecipeItemInfo(_itemUID, out item) )
                {
                    int nResultItemID = ZpGlobals.s_ScriptCSVDataPool.IfRecipeItemInfo.GetRecipeInfoForRecipeID(item.ItemID).ResultItemID;
                    int nAffectID1 = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(nResultItemID, KEY_ITEMDB.i_AffectID1);
                    m_expertSkillInfo.RefreshChangeParts(nResultItemID, nAffectID1, false);
                }
                else
                {
                    HideHiddenSkill();
                }
            }
        }       
        else
        {   
            AldaRo.KMUserItem itemInfo;
            if( !ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory( _itemUID, out itemInfo ) )
            {     
                // An unknown inventory UID hides the skill box and skips the hide-position update.
                HideHiddenSkill();
                return;
            }        
            
            RefreshUI( itemInfo );  
        }
    }
    
    private void RefreshUI( AldaRo.KMUserItem _itemInfo )
    {
        RefreshSkill(_itemInfo);
        UpdateHidePos();
    }

    private void RefreshSkill(AldaRo.KMUserItem _itemInfo)
    {
        if (m_expertSkillInfo != null)
        {      
            // Only vehicles and costumes change the box; other item types leave it as it was.
            ItemType eItemType = ZpItemUtil.GetItemType( _itemInfo.itemId );

            switch( eItemType )
            {
                case ItemType.VEHICLE:
                    {           
                        tagStatEnhanceInfo tag = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetStatEnhanceInfo((ItemClass)_itemInfo.itemClass, _itemInfo.upgradeLevel);
                        // A vehicle whose class and upgrade level have no stat-enhance entry gets
                        // its skill hidden.
                        if (tag != null)
                        {
                            m_expertSkillInfo.RefreshChangeParts(_itemInfo, (int)_itemInfo.itemClass, false);
                        }
                        else
                        {
                            m_expertSkillInfo.HideSkill();
                        }
                    }
                    break;
                case ItemType.COSTUME:
                    {
                        m_expertSkillInfo.RefreshChangeCharacter( _itemInfo, false );
                    }
                    break;
            }
        }
    }

    public float OpenHiddenSkill(Int64 _itemUid)
    {

        // The counter goes 0, 3, then 12, so the same lookup runs at most twice. The first hit
        // returns the value from RefreshChangeParts with its last argument true, and a miss
        // returns 0.
        for (int i = 0; i <= 6; i = (i + 1) * 3)
        {
            AldaRo.KMUserItem itemInfo = null;
            if (ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_itemUid, out itemInfo))
            {
                return m_expertSkillInfo.RefreshChangeParts(itemInfo, (int)itemInfo.itemClass, true); ;
            }
        }  
        
        return 0;
    }

    /// <summary>
    /// Uses m_expertSkillInfo without a null check, so InitializeMenu must have run first.
    /// </summary>
    private void HideHiddenSkill()
    {
        m_expertSkillInfo.SetHidePos();
        m_expertSkillInfo.ShowSkill(false, 0.2f, 0);
        m_expertSkillInfo.m_PreViewList.HideAllSkill();
    }
}
