/*
 * Fills one VIP grade page of the info popup with the grade icon, a benefits text built from a
 * localized template and daily reward slots. Awake sets the two fixed titles, and ZpVIP_InfoDialog
 * calls SetVIPBenefits once per page with that page's grade.
 */
using UnityEngine;

public class ZpVIP_InfoDialog_Benefits : MonoBehaviour
{
    public UILabel m_LabelVIPBenefitsTitle = null;
    public UILabel m_LabelVIPRwardTitle = null;

    public UISprite m_SpriteIcon = null;
    public UILabel m_LabelBenefits = null;

    public UITexture[] m_ArrayTextureItem = null;
    public UILabel[] m_ArrayLabelItemName = null;
    public UILabel[] m_ArrayLabelItemCount = null;

    void Awake()
    {
        m_LabelVIPBenefitsTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_info_Title_Benefits");
        m_LabelVIPRwardTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_daily_Reward");
    }

    public void SetVIPBenefits(VIP_GRADE _eGrade)
    {
        ZpCSVVIPInfo csvVIPInfo = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo;
        System.Text.StringBuilder strBenefits = new System.Text.StringBuilder();

        m_SpriteIcon.spriteName = ZpItemUtil.GetVIPIconName(_eGrade);
        m_SpriteIcon.MakePixelPerfect();

        tagVIPBenefitsInfo vipBenefitInfo = csvVIPInfo.GetVIPBenefitsInfo(_eGrade);

        strBenefits.Append(ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Info_Popup_Benefits"));

        // The builder is reused. The localized template is copied out, the builder is emptied, and
        // the template is formatted back in with six values for placeholders {0} to {5}.
        string strCommand = strBenefits.ToString();
        strBenefits.Remove(0, strBenefits.Length);
        strBenefits.AppendFormat(strCommand, 
                                ZpUIHelper.GetValueToCommaNumber(vipBenefitInfo.nExpBonus),
                                ZpUIHelper.GetValueToCommaNumber(vipBenefitInfo.nRankPointBonus),
                                ZpUIHelper.GetValueToCommaNumber(vipBenefitInfo.nSilverBonus),
                                vipBenefitInfo.nStoreShowItemCount, 
                                vipBenefitInfo.nStoreRefreshDelayTime,
                                ZpUIHelper.GetValueToCommaNumber(vipBenefitInfo.nBonusMaxEnergy)
                                );

        m_LabelBenefits.text = strBenefits.ToString();

        //일일 보상
        ItemUIInfo[] itemInfos = ZpItemUtil.GetItemUIInfoWithReward(vipBenefitInfo.nRewardID);

        if (null != itemInfos &&
            0 < itemInfos.Length)
        {
            // Each reward item fills the slot at the same index in all three arrays, so the number
            // of rewards must not exceed the number of slots.
            for (int index = 0; index < itemInfos.Length; index++) {
                ItemUIInfo itemInfo = itemInfos[index];

                m_ArrayTextureItem[index].mainTexture = ZpGlobals.AssetM.LoadIconTexture(itemInfo.iconPath);
                // A missing icon hides only the texture; the name label still shows.
                if (m_ArrayTextureItem[index].mainTexture == null) {
                    NGUITools.SetActiveSelf(m_ArrayTextureItem[index].gameObject, false);
                }

                m_ArrayLabelItemName[index].text = itemInfo.name;
                
                GoodsType eGoodsType = GoodsType.NONE;
                if (itemInfo.rewardType == RewardType.REWARD_GOODS) {
                    eGoodsType = ZpItemUtil.GetGoodsType((int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemInfo.itemID, KEY_ITEMDB.i_GoodsType));
                }

                // Counts are shown only for premium-point goods with a positive quantity. Every
                // other reward hides its count label.
                if (eGoodsType == GoodsType.PREMIEMPOINT && 0 < itemInfo.quantity) {
                    m_ArrayLabelItemCount[index].text =   ZpUIHelper.GetValueToCommaNumber(itemInfo.quantity);
                } else {
                    NGUITools.SetActiveSelf(m_ArrayLabelItemCount[index].gameObject, false);
                }
            }

            //use.
            for (int index = itemInfos.Length; index < m_ArrayTextureItem.Length; index++) {
                NGUITools.SetActiveSelf(m_ArrayTextureItem[index].transform.parent.gameObject, false);
            }
        } else {
            // Without rewards, the reward title and every slot are hidden.
            m_LabelVIPRwardTitle.enabled = false;
            //not use.
            for (int index = 0; index < m_ArrayTextureItem.Length; index++) {
                NGUITools.SetActiveSelf(m_ArrayTextureItem[index].transform.parent.gameObject, false);
            }
        }
    }
}
