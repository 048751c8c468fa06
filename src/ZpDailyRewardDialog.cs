/*
 * Shows a daily-reward board of reward slots and plays an animation that checks off the current
 * day. InitializeDailyReward clears two per-user preference keys, creates the slots, and sets each
 * one as past, current or future from the day count. Start then runs CoroutineAnimation, which
 * uses that count to move a check marker and to animate the day's slot. A day of zero or an
 * invalid user type or reward list destroys the dialog instead. Destroying it broadcasts an event
 * so the next popup can be shown.
 */
using System.Collections;
using UnityEngine;

public class ZpDailyRewardDialog : ZpPopupDialogBase
{
	public enum BACKGROUND_TYPE
	{
		PAST,
		CURRENT,
		FUTURE
	}

	private const int MAX_DAY = 24;

	public ZpDailyRewardDialogInfo m_RewardInfo;

	public UIGrid m_Grid;

	public GameObject m_prefabRewardSlots;

	public AudioSource m_AudiosRewardCheck;

	public UIButton m_CloseBtn;

	public UILabel m_LabelNoticeMessage;

	public GameObject m_NextRewardCheck;

	public GameObject m_NextRewardBG;

	public UILabel txt_next_check;

	public GameObject m_objLastDayEffect;

	/// <summary>
	/// Slots are found among the grid's children after creation, so their count comes from the grid
	/// and not from the loop.
	/// </summary>
	private ZpDailyRewardDialogSlot[] M_Slot;

	private USER_TYPE m_eUserType;

	private string m_msgBroadcastExit;

	/// <summary>
	/// Number of days already reached, between 1 and the slot count once initialized, and 0 if
	/// initialization bailed out.
	/// </summary>
	private int m_dayCount;

	public string hBroadcastExit
	{
		set
		{
			m_msgBroadcastExit = value;
		}
	}

	private void Awake()
	{
		Initialize(true);
		SetIsStartCenterPosition(true, true);
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("DailyReward_Title");
		m_LabelNoticeMessage.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("DailyReward_Description");
		NGUITools.SetActive(m_NextRewardCheck, false);
		txt_next_check.text = ZpGlobalText.Instance.GetString("DailyRewardNextCheck");
		NGUITools.SetActiveSelf(m_objLastDayEffect, false);
	}

	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();
		// Clears this key again without the per-user prefix call used in InitializeDailyReward.
		PlayerPrefs.SetInt("_DAILY_REWARD_SHOW_POPUP_DAYCOUNT", 0);
		PlayerPrefs.Save();
		// The close button is enabled before the animation runs, so the dialog can be closed while
		// it plays.
		m_CloseBtn.isEnabled = true;
		if (m_RewardInfo != null)
		{
			NGUITools.SetActive(m_RewardInfo.gameObject, false);
		}
		if (!m_RewardInfo.gameObject.activeInHierarchy)
		{
			StartCoroutine("CoroutineAnimation");
		}
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
	}

	/// <summary>
	/// Closing also needs the close button to be enabled, in addition to the base checks.
	/// </summary>
	public override bool IsClosePossible()
	{
		if (base.IsClosePossible() && m_CloseBtn.isEnabled)
		{
			return true;
		}
		return false;
	}

	public void InitializeDailyReward(int _nDay, USER_TYPE _eUserType, int[] _arrayRewardID)
	{
		ZpPlayerPrefs.SetUserUIDWithKey("_DAILY_REWARD_SHOW_POPUP_DAYCOUNT");
		PlayerPrefs.SetInt("_DAILY_REWARD_SHOW_POPUP_DAYCOUNT", 0);
		ZpPlayerPrefs.SetUserUIDWithKey("_DAILY_REWARD_SHOW_POPUP_REWARDTYPE");
		PlayerPrefs.SetInt("_DAILY_REWARD_SHOW_POPUP_REWARDTYPE", 0);
		PlayerPrefs.Save();
		// Bad input exits before m_dayCount is set, so a later CoroutineAnimation sees 0 and only
		// enables the close button.
		if (_nDay == 0 || _eUserType == USER_TYPE.E_NONE || _eUserType == USER_TYPE.E_MAX || _arrayRewardID == null || _arrayRewardID.Length < 1)
		{
			Object.Destroy(base.gameObject);
			return;
		}
		m_eUserType = _eUserType;
		// Clamps to 1..reward count; for example, day 40 with 7 rewards becomes 7, and day -2
		// becomes 1.
		m_dayCount = Mathf.Clamp(_nDay, 1, _arrayRewardID.Length);
		for (int i = 0; i < 4; i++)
		{
			GameObject slot = Object.Instantiate(m_prefabRewardSlots) as GameObject;
			if (slot != null)
			{
				slot.name = slot.name + i;
				slot.transform.parent = m_Grid.transform;
				slot.transform.localPosition = Vector3.zero;
				slot.transform.localScale = Vector3.one;
			}
		}
		m_Grid.Reposition();
		M_Slot = m_Grid.GetComponentsInChildren<ZpDailyRewardDialogSlot>();
		// The day also has to fit within the slots that were created.
		m_dayCount = Mathf.Min(m_dayCount, M_Slot.Length);
		for (int j = 0; j < M_Slot.Length; j++)
		{
			if (j < _arrayRewardID.Length)
			{
				int day = j + 1;
				// The slot after the last reached day is marked CURRENT. For day 3 with four
				// slots, slots 0-2 are PAST and slot 3 is CURRENT; with day 4, no slot is CURRENT.
				if (j < m_dayCount)
				{
					M_Slot[j].Initialize(BACKGROUND_TYPE.PAST, day, _arrayRewardID[j]);
				}
				else if (j == m_dayCount)
				{
					M_Slot[j].Initialize(BACKGROUND_TYPE.CURRENT, day, _arrayRewardID[j]);
				}
				else
				{
					M_Slot[j].Initialize(BACKGROUND_TYPE.FUTURE, day, _arrayRewardID[j]);
				}
			}
			else
			{
				// Slots with no matching reward ID are hidden.
				M_Slot[j].gameObject.SetActive(false);
			}
		}
		// The last reached day's slot is switched back to its plain background, so the check
		// animation can reveal it later.
		M_Slot[m_dayCount - 1].SetBeforeDayRewardBG();
		AddChildPanel();
	}

	private IEnumerator CoroutineAnimation()
	{
		if (m_dayCount == 0)
		{
			m_CloseBtn.isEnabled = true;
		}
		else
		{
			// Waits one frame so the grid's repositioned slot positions are in place before they
			// are read.
			yield return new WaitForEndOfFrame();
			ZpDailyRewardDialogSlot rewardSlot = M_Slot[m_dayCount - 1];
			m_NextRewardCheck.transform.position = rewardSlot.transform.position;
			if (m_dayCount >= M_Slot.Length)
			{
				NGUITools.SetActive(m_NextRewardBG.gameObject, false);
			}
			else
			{
				// The next-reward background marks the slot after today's; on the last slot there
				// is none, so it is hidden.
				m_NextRewardBG.transform.position = M_Slot[m_dayCount].transform.position;
			}
			Vector3 vPos = m_NextRewardCheck.transform.localPosition;
			// The marker's local z is lowered by 10, and the tween target gets the same offset.
			vPos.z -= 10f;
			m_NextRewardCheck.transform.localPosition = vPos;
			NGUITools.SetActive(m_NextRewardCheck, true);
			// Waits for the global GUI fade-in before the marker moves, when that GUI exists.
			if (!ZpGlobals.GlobalGUIIsNull())
			{
				while (!ZpGlobals.GlobalGUI.IsFadeInEnd())
				{
					yield return new WaitForEndOfFrame();
				}
			}
			yield return new WaitForSeconds(0.6f);
			if (m_dayCount >= M_Slot.Length)
			{
				TweenAlpha.Begin(m_NextRewardCheck, 0.4f, 0f);
			}
			else
			{
				// TweenPosition works in local coordinates, so the next slot's world position is
				// converted through m_TweenScale's transform.
				vPos = m_TweenScale.transform.InverseTransformPoint(M_Slot[m_dayCount].transform.position);
				vPos.z -= 10f;
				TweenPosition.Begin(m_NextRewardCheck, 0.4f, vPos).method = UITweener.Method.BounceIn;
			}
			yield return new WaitForSeconds(0.5f);
			rewardSlot.ShowCheckAnimation();
			while (rewardSlot.m_CheckAni.isPlaying)
			{
				yield return null;
			}
			m_AudiosRewardCheck.Play();
			rewardSlot.ShowCheckVibrationAnimation();
			rewardSlot.ShowTweenAnimation();
			yield return new WaitForSeconds(1f);
			m_CloseBtn.isEnabled = true;
		}
	}

	private void PressButton_RewardInfo(GameObject _InObj)
	{
		m_RewardInfo.gameObject.SetActive(true);
	}

	/// <summary>
	/// Always returns false to its caller. The last-day effect is hidden only when the base close
	/// succeeds.
	/// </summary>
	public override bool PressButton_Close()
	{
		if (base.PressButton_Close())
		{
			NGUITools.SetActiveSelf(m_objLastDayEffect, false);
		}
		return false;
	}

	protected override void ShowEndAction()
	{
		NGUITools.SetActiveSelf(m_objLastDayEffect, true);
	}
}
