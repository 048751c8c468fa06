/*
 * Fills an item slot: the icon texture, name label, class sprite, rare marker and upgrade-level
 * label. Three SetItemInfoUI overloads differ only in how they reach the item id and icon path.
 * The first takes a prepared ItemUIInfo, the second resolves a reward id through the reward and
 * item tables, and the third uses a caller-supplied ItemType. All three then run the same car-part
 * level-cap step. Each ends in SetUpgradeLevel, which decides whether the level label shows a
 * number, the max-level text, or nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpItemInfoUI : MonoBehaviour
{
    public UITexture m_textureItem;
    public UISprite m_spriteClass;
    public GameObject m_objRare;
    public UILabel m_labelName;
    public UILabel m_labelUpgradeLevel;

    /// <summary>
    /// The icon path comes ready-made from itemInfo. The default level of -1 makes SetUpgradeLevel
    /// hide the level label.
    /// </summary>
    public void SetItemInfoUI(ItemUIInfo itemInfo, int _nUpgradeLevel = -1)
    {
        string iconPath = itemInfo.iconPath;
        int itemID = itemInfo.itemID;

        // Goods have no class, so the class sprite is hidden for them.
        if (itemInfo.rewardType == RewardType.REWARD_GOODS)
        {
            m_spriteClass.gameObject.SetActive(false);
        }

        // Material and MainTexture
        if (m_textureItem != null)
        {
            m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(iconPath);

            // If no texture loads, the texture object is hidden rather than left blank. None of
            // these methods turn it back on.
            if (m_textureItem.mainTexture == null)
            {
                NGUITools.SetActive(m_textureItem.gameObject, false);
            }
        }

        // icon, name
        if (m_labelName != null)
        {
            ZpUIHelper.AutoUILabelResize(m_labelName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString()), true);
        }      

        ZpItemUtil.SetItemClassIcon(ref m_spriteClass, itemID, false);
        ZpItemUtil.SetRareItemIcon(m_objRare, itemInfo.itemID);

        int nUpgradeLevelMax = 0;
        // Only car parts get a level cap. For any other item, nUpgradeLevelMax stays 0 and the
        // level is shown unclamped.
        bool bIsVehicle = ZpItemUtil.IsCarParts(itemID); // 차량부품

        if (bIsVehicle)
        {
            int nClass = 0;
            nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_Class.ToString());

            // An item with no class (0 or less) takes its level cap from class B.
            if (nClass <= 0)
            {
                nClass = (int)ItemClass.B;
            }

            // The cap depends only on the item's class, as read from the stat-enhance table.
            int nCheckMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)nClass);

            // Below the cap, the cap is passed on. At or above it, the label is hidden and the
            // limit stays 0. SetUpgradeLevel then re-activates the label for any level of 0 or
            // more. For example, with level 10 and cap 10 it clamps to 0 and then overwrites the
            // label with the max-level text. With level -1 and cap 10, the cap is passed and the
            // label is hidden.
            if (_nUpgradeLevel < nCheckMaxLevel)
            {
                nUpgradeLevelMax = nCheckMaxLevel;
            }
            else
            {
                NGUITools.SetActive(m_labelUpgradeLevel, false);
            }
        }

        SetUpgradeLevel(_nUpgradeLevel, bIsVehicle, nUpgradeLevelMax);
    }

    /// <summary>
    /// Only the first entry of the reward list is used. An unknown reward id logs a message and
    /// returns, leaving the slot as it was.
    /// </summary>
    public void SetItemInfoUI(int _nItemID, int _nUpgradeLevel = -1)
    {
        // 제너럴배틀 경험치획득 아이템으로 죽는 현상 수정
        List<tagRewardInfo> listReward;

        if (!ZpCSVDataPool.Instance.IfReward.TryGetValue(_nItemID, out listReward))
        {
            Debug.Log("ZpItemUtil::GetItemUIInfoWithReward => reward is not found. (id:" + _nItemID + ")");
            return;
        }

        string sIconPath;

        // good(cash, coin...), item, costume...
        if (listReward[0].m_eType == RewardType.REWARD_GOODS)
        {
            // For goods, the reward's target id replaces the reward id for every lookup below.
            _nItemID = listReward[0].m_nTargetID;
            if (ZpItemUtil.IsAvatar(_nItemID)) //코타나일 경우는 avatar폴더에 있다 - 신중하게 작업 안햇을 경우 경혐치보상 받을때 뻑난다.
            {
                sIconPath = "Icon/AvatarImage/";
            }
            else
            {
                sIconPath = ZpItemUtil.GetItemResourcePath(_nItemID);
            }

            // The icon file name from the item DB is appended to the folder chosen above.
            sIconPath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
            m_spriteClass.gameObject.SetActive(false);
        }
        else if (listReward[0].m_eType == RewardType.REWARD_ITEM)
        {
            tagItemsInfo item;

            // An item reward resolves in two steps: from the reward target to an IfItems entry,
            // then to that entry's target item id. If the IfItems entry is missing, the method
            // returns without changing the UI.
            if (!ZpCSVDataPool.Instance.IfItems.TryGetValue(listReward[0].m_nTargetID, out item))
            {
                Debug.Log("ZpItemUtil::IfItems => reward is not found. (id:" + listReward[0].m_nTargetID + ")");
                return;
            }

            _nItemID = item.m_nTargetItemId;

            if (ZpItemUtil.IsAvatar(_nItemID)) //코타나일 경우는 avatar폴더에 있다 - 신중하게 작업 안햇을 경우 경혐치보상 받을때 뻑난다.
            {
                sIconPath = "Icon/AvatarImage/";
            }
            else
            {
                sIconPath = ZpItemUtil.GetItemResourcePath(_nItemID);
            }

            sIconPath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
        }
        else
        {
            // Other reward types get an empty icon path, and _nItemID stays the reward id for the
            // name, class and level lookups below.
            sIconPath = string.Empty;
        }

        // Material and MainTexture
        if (m_textureItem != null)
        {
            m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(sIconPath);

            if (m_textureItem.mainTexture == null)
            {
                NGUITools.SetActive(m_textureItem.gameObject, false);
            }
        }

        // icon, name
        if (m_labelName != null)
        {
            ZpUIHelper.AutoUILabelResize(m_labelName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString()), true);
        }

        // From here on, the steps match the first overload, but they use the resolved item id.
        ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nItemID, false);
        ZpItemUtil.SetRareItemIcon(m_objRare, _nItemID);

        int nUpgradeLevelMax = 0;
        bool bIsVehicle = ZpItemUtil.IsCarParts(_nItemID); // 차량부품

        if (bIsVehicle)
        {
            int nClass = 0;
            nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_Class.ToString());

            if (nClass <= 0)
            {
                nClass = (int)ItemClass.B;
            }

            int nCheckMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)nClass);

            // This applies the same cap rule as the first overload: the label is hidden when the
            // level is at or past the class cap.
            if (_nUpgradeLevel < nCheckMaxLevel)
            {
                nUpgradeLevelMax = nCheckMaxLevel;
            }
            else
            {
                NGUITools.SetActive(m_labelUpgradeLevel, false);
            }
        }

        SetUpgradeLevel(_nUpgradeLevel, bIsVehicle, nUpgradeLevelMax);
    }

    /// <summary>
    /// The caller supplies the item type, so no reward lookup happens and _nItemID is used
    /// directly.
    /// </summary>
    public void SetItemInfoUI(int _nItemID, int _nUpgradeLv, ItemType _itemType)
    {
        string sIconPath;

        // good(cash, coin...), item, costume...
        if (_itemType == ItemType.GOODS) //코타나일 경우는 avatar폴더에 있다 - 신중하게 작업 안햇을 경우 경혐치보상 받을때 뻑난다.
        {
            if (ZpItemUtil.IsAvatar(_nItemID))
            {
                sIconPath = "Icon/AvatarImage/";
            }
            else
            {
                sIconPath = ZpItemUtil.GetItemResourcePath(_nItemID);
            }

            sIconPath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
            // Only GOODS hide the class sprite; costume, product and vehicle types keep it.
            m_spriteClass.gameObject.SetActive(false);
        }
        else if (_itemType == ItemType.COSTUME || _itemType == ItemType.PRODUCT || _itemType == ItemType.VEHICLE)
        {
            if (ZpItemUtil.IsAvatar(_nItemID)) //코타나일 경우는 avatar폴더에 있다 - 신중하게 작업 안햇을 경우 경혐치보상 받을때 뻑난다.
            {
                sIconPath = "Icon/AvatarImage/";
            }
            else
            {
                sIconPath = ZpItemUtil.GetItemResourcePath(_nItemID);
            }

            sIconPath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
        }
        else
        {
            // Item types not listed above get an empty icon path but still get name, class and
            // level lookups.
            sIconPath = string.Empty;
        }

        // Material and MainTexture
        if (m_textureItem != null)
        {
            m_textureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(sIconPath);

            if (m_textureItem.mainTexture == null)
            {
                NGUITools.SetActive(m_textureItem.gameObject, false);
            }
        }

        // icon, name
        if (m_labelName != null)
        {
            ZpUIHelper.AutoUILabelResize(m_labelName, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString()), true);
        }

        ZpItemUtil.SetItemClassIcon(ref m_spriteClass, _nItemID, false);
        ZpItemUtil.SetRareItemIcon(m_objRare, _nItemID);

        int nUpgradeLevelMax = 0;
        bool bIsVehicle = ZpItemUtil.IsCarParts(_nItemID); // 차량부품

        if (bIsVehicle)
        {
            int nClass = 0;
            nClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.i_Class.ToString());

            if (nClass <= 0)
            {
                nClass = (int)ItemClass.B;
            }

            int nCheckMaxLevel = ZpGlobals.s_ScriptCSVDataPool.IfStatEnhancenfo.GetMaxLevel((ItemClass)nClass);

            if (_nUpgradeLv < nCheckMaxLevel)
            {
                nUpgradeLevelMax = nCheckMaxLevel;
            }
            else
            {
                NGUITools.SetActive(m_labelUpgradeLevel, false);
            }
        }

        SetUpgradeLevel(_nUpgradeLv, bIsVehicle, nUpgradeLevelMax);
    }

    /// <summary>
    /// Does nothing if there is no level label, and hides the label for a negative level. A vehicle
    /// level is clamped into [0, limit]. When the raw level reaches the limit, the max-level text
    /// replaces the number. For example, level 12 with limit 10 shows the max text, while level 3
    /// with limit 10 shows 3. Non-vehicle levels are shown as given.
    /// </summary>
    private void SetUpgradeLevel(int _nLevel, bool _bVehicle, int _nLimitLevel = 0)
    {
        if (m_labelUpgradeLevel != null)
        {
            if (_nLevel >= 0)
            {
                m_labelUpgradeLevel.gameObject.SetActive(true);

                if (_bVehicle)
                {
                    int nLevel = Mathf.Clamp(_nLevel, 0, _nLimitLevel);
                    ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgradeLevel, nLevel, string.Empty);

                    if (_nLevel >= _nLimitLevel)
                    {
                        ZpUIHelper.AutoUILabelResize(m_labelUpgradeLevel, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectSkillLevelMax"), true);
                    }
                }
                else
                {
                    ZpItemUtil.SetLabelForLevelInfo(ref m_labelUpgradeLevel, _nLevel, string.Empty);
                }
            }
            else
            {
                m_labelUpgradeLevel.gameObject.SetActive(false);
            }
        }
    }
}
