/*
 * Eight-day variant of a reward slot. Initialize chooses which of two background objects to show
 * and looks up the day's reward in a CSV data table by day and user type. The Show methods, called
 * in order by the dialog, reveal the check background, play the clips, and pop a check sprite that
 * fades and grows before hiding itself.
 */
using System.Collections;
using UnityEngine;

public class ZpDailyRewardDialogSlot_EightDay : MonoBehaviour
{
	/// <summary>
	/// Index 0 is the past-day background; index 1 is shown only by ShowCheckAnimation.
	/// </summary>
	public GameObject[] m_UIBackGround;

	public UILabel m_LabelDay;

	public UILabel m_UIItemName;

	public Animation m_CheckAni;

	public UISprite m_SpriteCheck;

	public UITexture m_TextureItem;

	private AnimationClip[] m_AniClip;

	private Vector3 m_vItemNamePos;

	private string[] m_strAnimationName = new string[2] { "check_Animation_Daily_EightDay", "check_vibration_Animation" };

	private void Awake()
	{
		m_AniClip = new AnimationClip[m_CheckAni.GetClipCount()];
		int clipIndex = 0;
		foreach (AnimationState item in m_CheckAni)
		{
			if (clipIndex < m_AniClip.Length)
			{
				m_AniClip[clipIndex++] = item.clip;
			}
		}
		HideCheckSprite();
		// The localized "Day" format is filled with an empty string, so the label shows it without
		// a number.
		m_LabelDay.text = string.Format(ZpGlobalText.Instance.GetString("Day"), string.Empty);
		m_vItemNamePos = m_UIItemName.transform.localPosition;
	}

	public void Initialize(ZpDailyRewardDialog_EightDay.BACKGROUND_TYPE _backGroundType, int _dayCount, USER_TYPE _rewardType)
	{
		switch (_backGroundType)
		{
		case ZpDailyRewardDialog_EightDay.BACKGROUND_TYPE.PAST:
			NGUITools.SetActive(m_UIBackGround[0], true);
			NGUITools.SetActive(m_UIBackGround[1], false);
			break;
		case ZpDailyRewardDialog_EightDay.BACKGROUND_TYPE.CURRENT:
		case ZpDailyRewardDialog_EightDay.BACKGROUND_TYPE.FUTURE:
			NGUITools.SetActive(m_UIBackGround[0], false);
			NGUITools.SetActive(m_UIBackGround[1], false);
			break;
		}
		tagDailyRewardInfo _stInfo;
		// A missing table entry or an empty reward list leaves the slot's name and icon unchanged.
		if (!ZpGlobals.s_ScriptCSVDataPool.IfDailyRewardInfo.TryGetValue(_dayCount, _rewardType, out _stInfo))
		{
			return;
		}
		ItemUIInfo[] itemUIInfoWithReward = ZpItemUtil.GetItemUIInfoWithReward(_stInfo.m_nRewardID);
		if (itemUIInfoWithReward == null || itemUIInfoWithReward.Length < 1)
		{
			return;
		}
		ItemType itemType = ZpItemUtil.GetItemType(itemUIInfoWithReward[0].itemID);
		m_UIItemName.text = itemUIInfoWithReward[0].name;
		m_TextureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(itemUIInfoWithReward[0].iconPath);
	}

	public void ShowCheckAnimation()
	{
		NGUITools.SetActive(m_UIBackGround[1], true);
		m_CheckAni.Play(m_strAnimationName[0]);
	}

	public void ShowCheckVibrationAnimation()
	{
		if (m_CheckAni.GetClipCount() > 1)
		{
			m_CheckAni.Play(m_strAnimationName[1]);
		}
	}

	public void ShowTweenAnimation()
	{
		StartCoroutine("CoroutineShowTweenAni");
	}

	/// <summary>
	/// Fades the check sprite from 1 to 0 while scaling it to 1.3 times its size over 0.5 seconds.
	/// The coroutine ends at once, and the tweens finish on their own.
	/// </summary>
	private IEnumerator CoroutineShowTweenAni()
	{
		NGUITools.SetActive(m_SpriteCheck.gameObject, true);
		Vector3 vOriScale = m_SpriteCheck.transform.localScale;
		TweenAlpha tweenAlpha = TweenAlpha.Begin(m_SpriteCheck.gameObject, 0.5f, 0f);
		tweenAlpha.from = 1f;
		tweenAlpha.method = UITweener.Method.EaseIn;
		TweenScale tweenScale = TweenScale.Begin(m_SpriteCheck.gameObject, 0.5f, vOriScale * 1.3f);
		tweenScale.method = UITweener.Method.EaseIn;
		tweenScale.eventReceiver = base.gameObject;
		// When the scale tween finishes, it calls HideCheckSprite by name on this object.
		tweenScale.callWhenFinished = "HideCheckSprite";
		yield break;
	}

	/// <summary>
	/// MakePixelPerfect returns the sprite's scale to its pixel size after the 1.3x tween, so the
	/// next pop starts from the original size.
	/// </summary>
	private void HideCheckSprite()
	{
		m_SpriteCheck.MakePixelPerfect();
		NGUITools.SetActive(m_SpriteCheck.gameObject, false);
	}

	public float GetAnimationLength(int nIndex)
	{
		if (m_AniClip.Length > nIndex)
		{
			return m_AniClip[nIndex].length;
		}
		return 0f;
	}
}
