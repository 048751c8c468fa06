/*
 * Eight-day daily-reward dialog that checks off the current day on a fixed set of slots. The day
 * count and user type are set through properties before Start. Start then marks each slot as past,
 * current or future and plays the check animation. The close button stays disabled until that
 * animation ends. An optional notice popup is hidden at start and, when closed, restarts the
 * animation if it has not finished. Destruction broadcasts an event so the next popup can be
 * shown.
 */
using System.Collections;
using UnityEngine;

public class ZpDailyRewardDialog_EightDay : ZpPopupDialogBase
{
	public enum BACKGROUND_TYPE
	{
		PAST,
		CURRENT,
		FUTURE
	}

	public ZpDailyRewardDialogSlot_EightDay[] M_Slot;

	public AudioSource[] m_AudiosRewardCheck;

	public UIButton m_CloseBtn;

	public ZpPopupDialogBase m_NoticePopup;

	private string m_msgBroadcastExit;

	private int m_dayCount;

	private USER_TYPE m_eRewardType;

	/// <summary>
	/// Must be set before Start, because Initialize and CoroutineAnimation read it then; 0 skips
	/// slot setup and only enables closing.
	/// </summary>
	public int hDayCount
	{
		set
		{
			m_dayCount = value;
		}
	}

	public USER_TYPE SetRewardType
	{
		set
		{
			m_eRewardType = value;
		}
	}

	public string hBroadcastExit
	{
		set
		{
			m_msgBroadcastExit = value;
		}
	}

	private void Awake()
	{
		base.Initialize(true);
		SetIsStartCenterPosition(true, true);
		m_LabelTitle.text = ZpGlobalText.Instance.GetString("DailyReward_Title");
	}

	protected override void StartActionWithStart()
	{
		base.StartActionWithStart();
		Initialize();
		// Closing is blocked until CoroutineAnimation enables the button again.
		m_CloseBtn.isEnabled = false;
		if (m_NoticePopup != null)
		{
			m_NoticePopup.m_SetIsCloseAfterDestroy = false;
			m_NoticePopup.m_LabelTitle.text = ZpGlobalText.Instance.GetString("Notice_Title");
			NGUITools.SetActive(m_NoticePopup.gameObject, false);
		}
		// The notice is deactivated just above, so this check passes and the animation starts
		// right away.
		if (m_NoticePopup == null || !m_NoticePopup.gameObject.activeInHierarchy)
		{
			StartCoroutine("CoroutineAnimation");
		}
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
	}

	public override bool IsClosePossible()
	{
		if (base.IsClosePossible() && m_CloseBtn.isEnabled)
		{
			return true;
		}
		return false;
	}

	private void Initialize()
	{
		if (m_dayCount == 0)
		{
			return;
		}
		// Slots are numbered from 1, and the slot equal to the day count is CURRENT. For day 3 of
		// 8, slots 1-2 are PAST, slot 3 is CURRENT, and slots 4-8 are FUTURE.
		for (int i = 1; i <= M_Slot.Length; i++)
		{
			if (i < m_dayCount)
			{
				M_Slot[i - 1].Initialize(BACKGROUND_TYPE.PAST, i, m_eRewardType);
			}
			else if (i == m_dayCount)
			{
				M_Slot[i - 1].Initialize(BACKGROUND_TYPE.CURRENT, i, m_eRewardType);
			}
			else
			{
				M_Slot[i - 1].Initialize(BACKGROUND_TYPE.FUTURE, i, m_eRewardType);
			}
		}
	}

	private IEnumerator CoroutineAnimation()
	{
		if (m_dayCount == 0)
		{
			m_CloseBtn.isEnabled = true;
		}
		else
		{
			yield return new WaitForSeconds(0.4f);
			ZpDailyRewardDialogSlot_EightDay rewardSlot = M_Slot[m_dayCount - 1];
			// The two audio sources play in order: index 0 with the check and index 1 with the
			// vibration.
			m_AudiosRewardCheck[0].Play();
			rewardSlot.ShowCheckAnimation();
			while (rewardSlot.m_CheckAni.isPlaying)
			{
				yield return null;
			}
			m_AudiosRewardCheck[1].Play();
			rewardSlot.ShowCheckVibrationAnimation();
			rewardSlot.ShowTweenAnimation();
			yield return new WaitForSeconds(1f);
			m_CloseBtn.isEnabled = true;
		}
	}

	private void PressButton_CloseNotice()
	{
		if (m_NoticePopup != null)
		{
			m_NoticePopup.PressButton_Close();
		}
		// The animation is restarted only if it has not already re-enabled the close button.
		if (!m_CloseBtn.isEnabled)
		{
			StartCoroutine("CoroutineAnimation");
		}
	}
}
