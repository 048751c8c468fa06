/*
 * Builds a sliding career-mode panel listing each episode's boss-clear and hidden-stage-clear
 * rewards, and controls how it slides on and off screen. Awake fixes the shown and hidden
 * positions and the headings, then Start fills two grids from achievement data. The first Show
 * after startup slides the panel in from beyond the hidden position and parks it hidden, setting
 * m_bStart. Later checkbox toggles really show or hide it, and Hide clears m_bStart so the entry
 * slide repeats.
 */
using System;
using UnityEngine;

public class ZpCareerMode_EpisodInfoUI : ZpMoveMenuUI
{
	public UILabel m_labelBossStageInfo;
	public UILabel m_labelBossStageInfoDesc;
	public UIGrid m_gridBossReward;
	public ZpCareerMode_EpisodInfo_RewardItem m_bossItemInfoUI;
	public UILabel m_labelHiddenStageInfo;
	public UILabel m_labelHiddenStageInfoDesc;
	public UIGrid m_gridHiddenReward;
	public ZpCareerMode_EpisodInfo_RewardItem m_hiddenItemInfoUI;
	/// <summary>
	/// True once the entry slide has run; it decides what Show does and gates checkbox toggles.
	/// </summary>
	private bool m_bStart;
	public GameObject m_MoveUI;
	public Collider m_colliderBG;
	public Transform m_arrowSprite;
	public ZpUICheckbox m_checkboxShow;
	private void Awake()
	{
		m_ShowPos = m_MoveUI.transform.localPosition;
		m_HidePos = m_ShowPos;
		// The hidden position keeps the shown y and z and only moves x to 715.
		m_HidePos.x = 715f;
		ZpUIHelper.AutoUILabelResize(m_labelBossStageInfo, ZpGlobals.s_ScriptCSVGlobalText.GetString("Epsode_Boss_Clear_Title"));
		ZpUIHelper.AutoUILabelResize(m_labelBossStageInfoDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Epsode_Boss_Clear_Notice"));
		ZpUIHelper.AutoUILabelResize(m_labelHiddenStageInfo, ZpGlobals.s_ScriptCSVGlobalText.GetString("Epsode_Hidden_Clear_Title"));
		ZpUIHelper.AutoUILabelResize(m_labelHiddenStageInfoDesc, ZpGlobals.s_ScriptCSVGlobalText.GetString("Epsode_Hidden_Clear_Notice"));
		m_objMove = m_MoveUI;
	}
	private void Start()
	{
		if (m_bossItemInfoUI != null)
		{
			int maxEpisodCount = ZpSingleton<ZpCareerManager>.instance.MaxEpisodCount;
			bool bFirstListed = true;
			for (int i = 0; i < maxEpisodCount; i++)
			{
				AchievementInfo achievementInfo = ZpAchievementDB.Instance.getAchievementInfo(ZpUtility.ParsingStringToEnumType<KEY_ACHIEVEMENT>("GOAL_COMPLETE_SINGLEMODE_EPISODE_" + (i + 1)));
				AchievementInfo hiddenAchievementInfo = ZpAchievementDB.Instance.getAchievementInfo(ZpUtility.ParsingStringToEnumType<KEY_ACHIEVEMENT>("GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_" + (i + 1)));
				// An episode is listed only when both its achievements exist with at least one
				// content entry; otherwise it is skipped without leaving a gap.
				if (achievementInfo != null && achievementInfo.contents != null && achievementInfo.contents.Length > 0 && hiddenAchievementInfo != null && hiddenAchievementInfo.contents != null && hiddenAchievementInfo.contents.Length > 0)
				{
					int episodeNumber = i + 1;
					int rewardId = achievementInfo.contents[0].rewardId;
					int hiddenRewardId = hiddenAchievementInfo.contents[0].rewardId;
					// The first listed episode fills the template items themselves; each later one
					// clones a template into its grid, copying the template's local transform.
					if (!bFirstListed)
					{
						GameObject bossItemObject = UnityEngine.Object.Instantiate(m_bossItemInfoUI.gameObject) as GameObject;
						ZpCareerMode_EpisodInfo_RewardItem bossItem = bossItemObject.GetComponent<ZpCareerMode_EpisodInfo_RewardItem>();
						if (bossItem != null)
						{
							bossItem.transform.parent = m_gridBossReward.transform;
							bossItem.transform.localPosition = m_bossItemInfoUI.transform.localPosition;
							bossItem.transform.localEulerAngles = m_bossItemInfoUI.transform.localEulerAngles;
							bossItem.transform.localScale = m_bossItemInfoUI.transform.localScale;
							bossItem.SetEpisodRewardItemInfoUI(episodeNumber, rewardId);
						}
					}
					else
					{
						m_bossItemInfoUI.SetEpisodRewardItemInfoUI(episodeNumber, rewardId);
					}
					if (!bFirstListed)
					{
						GameObject hiddenItemObject = UnityEngine.Object.Instantiate(m_hiddenItemInfoUI.gameObject) as GameObject;
						ZpCareerMode_EpisodInfo_RewardItem hiddenItem = hiddenItemObject.GetComponent<ZpCareerMode_EpisodInfo_RewardItem>();
						if (hiddenItem != null)
						{
							hiddenItem.transform.parent = m_gridHiddenReward.transform;
							hiddenItem.transform.localPosition = m_hiddenItemInfoUI.transform.localPosition;
							hiddenItem.transform.localEulerAngles = m_hiddenItemInfoUI.transform.localEulerAngles;
							hiddenItem.transform.localScale = m_hiddenItemInfoUI.transform.localScale;
							hiddenItem.SetEpisodRewardItemInfoUI(episodeNumber, hiddenRewardId);
						}
					}
					else
					{
						m_hiddenItemInfoUI.SetEpisodRewardItemInfoUI(episodeNumber, hiddenRewardId);
						// Cleared only here, after both rows of the first listed episode are
						// filled, so the boss branch above saw the same state.
						bFirstListed = false;
					}
				}
			}
			m_gridBossReward.Reposition();
			m_gridHiddenReward.Reposition();
			if (maxEpisodCount < 3)
			{
				Vector3 localPosition = m_gridBossReward.transform.localPosition;
				localPosition.x += 50f;
				m_gridBossReward.transform.localPosition = localPosition;
				localPosition = m_gridHiddenReward.transform.localPosition;
				localPosition.x += 50f;
				m_gridHiddenReward.transform.localPosition = localPosition;
			}
		}
	}
	private void ShowUIforCareerModeStart(float _fDuration, float _fDelay)
	{
		m_bStart = true;
		// Starts the panel 100 units past the hidden x, then briefly swaps m_ShowPos for m_HidePos
		// so the tween ends at the hidden position, e.g. x goes from 815 to 715.
		Vector3 hidePos = m_HidePos;
		hidePos.x += 100f;
		m_MoveUI.transform.localPosition = hidePos;
		hidePos = m_ShowPos;
		m_ShowPos = m_HidePos;
		Show(true, _fDuration, _fDelay, m_MoveUI, null, null);
		m_ShowPos = hidePos;
		// Show's else branch has just enabled the collider, so it is switched off again while the
		// panel is parked.
		m_colliderBG.enabled = false;
	}
	public override void Hide(float _fDuration, float _fDelay)
	{
		// Moves the tween target 100 units past the hidden x for this call only, then restores
		// m_HidePos; clearing m_bStart makes the next Show replay the entry slide.
		Vector3 hidePos = m_HidePos;
		m_HidePos.x += 100f;
		Show(false, _fDuration, _fDelay, m_MoveUI, null, null);
		m_HidePos = hidePos;
		m_bStart = false;
	}
	public override void Show(bool _bShow, float _fDuration, float _fDelay, GameObject _Target = null, GameObject _Recieve = null, string _Function = null)
	{
		// Until the entry slide has run, any Show call, even a hide request, runs the entry slide
		// instead.
		if (!m_bStart)
		{
			ShowUIforCareerModeStart(_fDuration, _fDelay);
		}
		else
		{
			m_colliderBG.enabled = _bShow;
			// Null arguments fall back to the panel, this object and the configured finish
			// callback.
			base.Show(_bShow, _fDuration, _fDelay, (_Target == null) ? m_MoveUI : _Target, (_Recieve == null) ? base.gameObject : _Recieve, (_Function == null) ? m_strShowFinishedCallFunction : _Function);
		}
	}
	public override bool IsHideState()
	{
		// Exact vector equality, so a panel mid-tween or left 100 units out by Hide does not count
		// as hidden.
		if ((bool)m_objMove && m_objMove.transform.localPosition == m_HidePos)
		{
			return true;
		}
		return false;
	}
	private void PressCheckBox_ShowHide(bool _bCheck)
	{
		// Ignored until the entry slide has run; hiding uses bounce easing, and the arrow turns
		// 180 degrees while the panel is shown.
		if (m_bStart)
		{
			Show(_bCheck, 0.4f, 0f);
			m_MoveUI.GetComponent<TweenPosition>().method = ((!_bCheck) ? UITweener.Method.BounceIn : UITweener.Method.EaseInOut);
			m_arrowSprite.localEulerAngles = new Vector3(0f, 0f, (!_bCheck) ? 0f : 180f);
		}
	}
	private void PressCheckBox_Hide()
	{
		m_checkboxShow.isChecked = false;
	}
}
