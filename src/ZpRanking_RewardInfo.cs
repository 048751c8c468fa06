/*
 * One row in a ranking reward list. SetRankingRewardInfo stores a rank range and writes it to a
 * label. It then shows the first item of the reward's UI info list as an icon, plus a quantity for
 * goods or a name for anything else. GetRewardItemInfo later returns that item only for ranks
 * inside the stored range.
 */
using UnityEngine;

public class ZpRanking_RewardInfo : MonoBehaviour
{
	public	UILabel		m_labelRewardRankRange;
	public	UITexture	m_textureRewardItem;
	public	UILabel		m_labelRewardItemName;

    // member variable
    private int m_nRewardRangeMinRanking;
    private int m_nRewardRangeMaxnRanking;
    private ItemUIInfo m_rewardItemInfo = null;

    public void SetRankingRewardInfo(int _nRankGrade, int _nRwardID, int _nRewardRangeMinRanking, int _nRewardRangeMaxRanking)
    {
        m_nRewardRangeMinRanking = _nRewardRangeMinRanking;
        m_nRewardRangeMaxnRanking = _nRewardRangeMaxRanking;

        // 순위 보상 정보 표시
        string rankingGrade = ZpGlobals.s_ScriptCSVGlobalText.GetString("Ranking_Grade");

        // A single rank shows as the number plus the grade suffix; a range such as 4 to 10 shows
        // both ends, each with the suffix. If min exceeds max, the label is left unchanged.
        if (_nRewardRangeMinRanking == _nRewardRangeMaxRanking)
        {
			ZpUIHelper.AutoUILabelResize(m_labelRewardRankRange, _nRewardRangeMaxRanking.ToString() + rankingGrade);
        }
        else if (_nRewardRangeMinRanking < _nRewardRangeMaxRanking)
        {
			ZpUIHelper.AutoUILabelResize(m_labelRewardRankRange, string.Format("{0}{2} ~ {1}{2}", _nRewardRangeMinRanking, _nRewardRangeMaxRanking, rankingGrade));
        }

        ItemUIInfo[] uiInfoList = ZpItemUtil.GetItemUIInfoWithReward(_nRwardID);

        if (uiInfoList != null && uiInfoList.Length > 0)
        {
            // Only the first entry of the reward list is kept and displayed.
            m_rewardItemInfo = uiInfoList[0];

            if (m_rewardItemInfo != null)
            {
                m_textureRewardItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(m_rewardItemInfo.iconPath);

                if (m_textureRewardItem.mainTexture == null)
                {
                    // A missing icon hides the texture object rather than showing an empty frame.
                    NGUITools.SetActiveSelf(m_textureRewardItem.gameObject, false);
                }


                if (m_rewardItemInfo.rewardType == RewardType.REWARD_GOODS)
                {
                    ZpUIHelper.AutoUINumberResize(m_labelRewardItemName, m_rewardItemInfo.quantity);
                }
				else
				{
                    ZpUIHelper.AutoUILabelResize(m_labelRewardItemName, m_rewardItemInfo.name);
                }
            }
        }
    }

    public ItemUIInfo GetRewardItemInfo(int _nRanking)
    {
        // Both ends are inclusive: with range 4 to 10, ranks 4 and 10 return the item and 11
        // returns null. The result is also null when no reward item was set.
        if (m_nRewardRangeMinRanking <= _nRanking && m_nRewardRangeMaxnRanking >= _nRanking)
        {
            return m_rewardItemInfo;
        }
        

		// 기본 값.
        return null;
    }
}
