/*
 * Shows one day of the daily-reward board: a plain or checked background, the reward's icon and
 * name, and a class icon. The dialog calls Initialize to set the slot's state and contents. Later
 * it calls the Show methods in turn to play the check, the vibration, and a background cross-fade
 * with a particle burst. Animation clips and the name label's starting position are saved in Awake
 * so they can be reused.
 */
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;

public class ZpDailyRewardDialogSlot : MonoBehaviour
{
	public UILabel m_UIItemName;

	public UILabel mLabel_MsyhItemName;

	public Animation m_CheckAni;

	public UITexture m_TextureItem;

	public ParticleEmitter m_ParticleLanding;

	public UISprite m_SpriteBG;

	public UISprite m_SpriteBG_Check;

	public UIFont m_fontLanguage;

	private AnimationClip[] m_AniClip;

	private Vector3 m_vItemNamePos;

	public UISprite m_ClassIcon;

	/// <summary>
	/// Clip names played by index: 0 for the check animation, 1 for the vibration.
	/// </summary>
	private string[] m_strAnimationName = new string[2] { "check_Animation", "check_vibration_Animation" };

	private void Awake()
	{
		m_AniClip = new AnimationClip[m_CheckAni.GetClipCount()];
		int nClip = 0;
		// Clips are stored in the order the Animation component enumerates its states, and that
		// order sets the indices used by GetAnimationLength.
		foreach (AnimationState state in m_CheckAni)
		{
			if (nClip < m_AniClip.Length)
			{
				m_AniClip[nClip++] = state.clip;
			}
		}
		m_vItemNamePos = m_UIItemName.transform.localPosition;
		NGUITools.SetActive(m_SpriteBG_Check.gameObject, false);
		m_ParticleLanding.emit = false;
	}

	public void Initialize(ZpDailyRewardDialog.BACKGROUND_TYPE _backGroundType, int _dayCount, int _nRewardID)
	{
		switch (_backGroundType)
		{
		// Past days show the check object and the checked background instead of the plain one.
		case ZpDailyRewardDialog.BACKGROUND_TYPE.PAST:
			NGUITools.SetActive(m_CheckAni.gameObject, true);
			NGUITools.SetActive(m_SpriteBG.gameObject, false);
			NGUITools.SetActive(m_SpriteBG_Check.gameObject, true);
			break;
		case ZpDailyRewardDialog.BACKGROUND_TYPE.CURRENT:
		case ZpDailyRewardDialog.BACKGROUND_TYPE.FUTURE:
			NGUITools.SetActive(m_SpriteBG.gameObject, true);
			NGUITools.SetActive(m_CheckAni.gameObject, false);
			break;
		}
		ItemUIInfo[] itemUIInfoWithReward = ZpItemUtil.GetItemUIInfoWithReward(_nRewardID);
		if (itemUIInfoWithReward == null || itemUIInfoWithReward.Length < 1)
		{
			return;
		}
		// Only the first reward entry is shown; a missing or empty reward list leaves the icon and
		// name unchanged.
		ItemUIInfo itemUIInfo = itemUIInfoWithReward[0];
		// Stacked items with a quantity over 1, and names that fail IsNumberLetter, use the second
		// label with the full name.
		if ((itemUIInfo.rewardType == RewardType.REWARD_ITEM && itemUIInfo.quantity > 1) || !ZpUtility.IsNumberLetter(itemUIInfo.name))
		{
			NGUITools.SetActiveSelf(m_UIItemName.gameObject, false);
			NGUITools.SetActiveSelf(mLabel_MsyhItemName.gameObject, true);
			ZpUIHelper.AutoUILabelResize(mLabel_MsyhItemName, itemUIInfo.name);
		}
		else
		{
			// Otherwise the non-digits are removed and the number is reparsed, which also drops
			// leading zeros: "0500 Gold" becomes "500".
			string value = Regex.Replace(itemUIInfo.name, "\\D", string.Empty);
			itemUIInfo.name = int.Parse(value) + string.Empty;
			NGUITools.SetActiveSelf(m_UIItemName.gameObject, true);
			NGUITools.SetActiveSelf(mLabel_MsyhItemName.gameObject, false);
			ZpUIHelper.AutoUILabelResize(m_UIItemName, itemUIInfo.name);
		}
		m_TextureItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(itemUIInfo.iconPath);
		ItemType itemType = ZpItemUtil.GetItemType(itemUIInfo.itemID);
		// Goods keep the label position saved in Awake; any other type moves the label to local x
		// = 5 and keeps its y and z.
		if (itemType == ItemType.GOODS)
		{
			m_UIItemName.transform.localPosition = m_vItemNamePos;
		}
		else
		{
			Vector3 localPosition = m_UIItemName.transform.localPosition;
			m_UIItemName.transform.localPosition = new Vector3(5f, localPosition.y, localPosition.z);
		}
		ZpItemUtil.SetItemClassIcon(ref m_ClassIcon, itemUIInfo.itemID);
	}

	/// <summary>
	/// Undoes the checked look of a PAST slot so the check can be animated onto it again.
	/// </summary>
	public void SetBeforeDayRewardBG()
	{
		NGUITools.SetActive(m_SpriteBG.gameObject, true);
		NGUITools.SetActive(m_SpriteBG_Check.gameObject, false);
	}

	public void ShowCheckAnimation()
	{
		NGUITools.SetActive(m_CheckAni.gameObject, true);
		m_CheckAni.Play(m_strAnimationName[0]);
	}

	public void ShowCheckVibrationAnimation()
	{
		// The vibration plays only when the component has a second clip.
		if (m_CheckAni.GetClipCount() > 1)
		{
			m_CheckAni.Play(m_strAnimationName[1]);
		}
	}

	public void ShowTweenAnimation()
	{
		StartCoroutine("CoroutineShowTweenAni");
	}

	private IEnumerator CoroutineShowTweenAni()
	{
		// Particles are emitted only for about the 0.2 seconds that the plain background fades
		// out. The checked background then fades in from 0 to 1.
		m_ParticleLanding.emit = true;
		TweenAlpha.Begin(m_SpriteBG.gameObject, 0.2f, 0f);
		yield return new WaitForSeconds(0.2f);
		NGUITools.SetActive(m_SpriteBG_Check.gameObject, true);
		TweenAlpha.Begin(m_SpriteBG_Check.gameObject, 0.2f, 1f).from = 0f;
		m_ParticleLanding.emit = false;
	}

	/// <summary>
	/// An index at or past the clip count returns 0.
	/// </summary>
	public float GetAnimationLength(int nIndex)
	{
		if (m_AniClip.Length > nIndex)
		{
			return m_AniClip[nIndex].length;
		}
		return 0f;
	}
}
