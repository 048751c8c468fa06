/*
 * Builds a popup that explains how to unlock the next career episode. Each info label is filled
 * from the text keys "Next_Episode_Unlock_Text1", "Next_Episode_Unlock_Text2" and so on. The favor
 * wait hours are inserted into the second text and the gold price into the third.
 */
using UnityEngine;

public class ZpCareerMode_FavorInfoDialog : ZpPopupDialogBase {

	public UILabel[] m_arrayLabelInfo;

	#region ## Unity Func. ##
	private void Awake () {
		// 팝업 윈도우 공통
		base.Initialize(true);

		// 심플 타입
		ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Title_Next_Episode_Unlock"), true);

		InitializeFaverInfo();
	}
	#endregion

	#region ## private func. ##
	/// <summary>
	/// 찜하기 플레이 안내 팝업 초기화
	/// </summary>
	private void InitializeFaverInfo () {
	
		int nOpenWaitTime = 0;
		int nOpenGold = 0;

		for(int i=0; i<m_arrayLabelInfo.Length; i++) {

			// Label i uses key suffix i+1, so the label array order must match the text numbering.
			int nIndex = i+1;
			string GlobalKey = "Next_Episode_Unlock_Text" + nIndex;
			string strMessage = ZpGlobals.s_ScriptCSVGlobalText.GetString(GlobalKey);

			switch(nIndex) {
			case 2:
				// The next episode is clamped to 1..MaxEpisodCount, e.g. last open 5 with max 5
				// gives 5, so the open-condition lookup stays in range.
				int nCurOpenEpisod = Mathf.Clamp(ZpSingleton<ZpCareerManager>.instance.LastOpenEpisod + 1, 1, ZpSingleton<ZpCareerManager>.instance.MaxEpisodCount);
				nOpenWaitTime = ZpSingleton<ZpCareerManager>.instance.GetCareerInfo.GetEpisodOpenCondition(nCurOpenEpisod).nFavorWaitHour;
				strMessage = string.Format(strMessage, nOpenWaitTime);
				break;

			case 3:
				nOpenGold = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("CareerNextEpisodeGoldOpenPrice");
				strMessage = string.Format(strMessage, nOpenGold);
				break;
			}

			ZpUIHelper.AutoUILabelResize(m_arrayLabelInfo[i], strMessage, true);
		}
	}
	#endregion

	#region ## override func. ##
	/// <summary>
	/// Hides the popup instead of closing it through the base, then re-enables buttons.
	/// </summary>
	protected override void Close() {

		NGUITools.SetActive(gameObject, false);
		EnableButton();
	}
	#endregion
}
