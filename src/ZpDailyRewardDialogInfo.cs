/*
 * Fills the reward info panel's title and each info line from the localized text table when the
 * panel wakes, and hides the panel when it is closed. Line i uses the key "DailyReward_Info_Label"
 * plus i, so index 2 reads "DailyReward_Info_Label2".
 */
using UnityEngine;

public class ZpDailyRewardDialogInfo : MonoBehaviour
{
	public UILabel m_LabelTitle;

	public UILabel m_LabelInfoTitle;

	public UILabel[] m_ArrayLabelInfo;

	private void Awake()
	{
		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice_Title"));
		ZpUIHelper.AutoUILabelResize(m_LabelInfoTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("DailyReward_InfoDescription"));
		for (int i = 0; i < m_ArrayLabelInfo.Length; i++)
		{
			string strLanguageKeyword = "DailyReward_Info_Label" + i;
			ZpUIHelper.AutoUILabelResize(m_ArrayLabelInfo[i], ZpGlobals.s_ScriptCSVGlobalText.GetString(strLanguageKeyword));
		}
	}

	public void PressButton_Close()
	{
		NGUITools.SetActive(base.gameObject, false);
	}
}
