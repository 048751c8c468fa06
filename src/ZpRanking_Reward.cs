/*
 * Holds inspector references for four tier textures and four value labels, S through C; Close only
 * forwards to the base dialog.
 */
using UnityEngine;

/// <summary>
/// 리그정보창의 보상표시 연출 및 UI 담당
/// </summary>
public class ZpRanking_Reward : ZpPopupDialogBase
{
	// Tier
	public	UITexture	m_UITexture_SRank;
	public	UITexture	m_UITexture_ARank;
	public	UITexture	m_UITexture_BRank;
	public	UITexture	m_UITexture_CRank;

	public	UILabel		UILabel_S_Value;
	public	UILabel		UILabel_A_Value;
	public	UILabel		UILabel_B_Value;
	public	UILabel		UILabel_C_Value;

	public	ZpRanking_Reward() {	}
	
	
	protected override void Close()
	{
		base.Close();
	}
}
