/*
 * Labels one reward row with its episode number and shows the reward's first item, deactivating
 * the row when the reward resolves to no items.
 */
using UnityEngine;

public class ZpCareerMode_EpisodInfo_RewardItem : ZpItemInfoUI
{
	public UILabel m_labelEpisod;
	public void SetEpisodRewardItemInfoUI(int _nEpisod, int _nRewardID, int _nUpgradeLevel = -1)
	{
		ZpUIHelper.AutoUILabelResize(m_labelEpisod, string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("Epsode_Clear_Reward"), _nEpisod));
		ItemUIInfo[] itemUIInfoWithReward = ZpItemUtil.GetItemUIInfoWithReward(_nRewardID);
		if (itemUIInfoWithReward != null && itemUIInfoWithReward.Length > 0)
		{
			SetItemInfoUI(itemUIInfoWithReward[0]);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}
}
