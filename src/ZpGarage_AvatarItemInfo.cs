/*
 * Drives a garage panel that shows the equipped avatar costume: its name, point and gold bonus
 * lines and badges, the first character affect skill with its mastery progress, a required-level
 * tag and a countdown for time-limited items. Initialize picks the current avatar class and either
 * calls Refresh with the equipped item's uid or falls back to DefaultAvatarInfoRefresh. Refresh
 * stores the item in ItemInfo, and SetCharacterAffectInfo caches that level's skill-exp row in
 * tagaffectskillexpinfo. The unlock dialog and its confirmation read both fields later, so a
 * refresh must happen before them. After an unlock is confirmed, ConfirmSkillUnlock re-runs
 * Initialize so the panel picks up the new state.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class ZpGarage_AvatarItemInfo : MonoBehaviour
{
	/// <summary>
	/// Set by Refresh and read later by the upgrade log and the unlock request, so it reflects the
	/// last item that Refresh looked up.
	/// </summary>
	private AldaRo.KMUserItem ItemInfo;

	public UIButton ButtonUpgrade;

	public UISprite SpriteUpgradeBtnDisable;

	public UILabel LabelName;

	public UILabel m_LabelExpirationTime;

	public UISprite SpriteOptionPointImg;

	public UISprite[] SpriteOptionGoldImg;

	public UILabel[] LabelOptionDesc;

	public GameObject LimitLv;

	public UILabel LabelItemLimitLv;

	public GameObject obj_propertyinfo;

	public UITexture tex_affect_icon;

	public UILabel txt_affect_info;

	public UISlider slider_affect_exp;

	public UILabel txt_affect_exp;

	public ZpTextballoon textballoon;

	[HideInInspector]
	public ZpExpertSkillInfo ExpertSkillInfo;

	/// <summary>
	/// Skill-exp row for the shown property's mastery level, filled in SetCharacterAffectInfo. It
	/// supplies the progress numbers and the unlock price used by the confirm dialog and by the
	/// request.
	/// </summary>
	private tagAffectSkillExpInfo tagaffectskillexpinfo;

	private void Awake()
	{
		// The registered event names are the same strings as the private methods
		// AffectSkillUpgradeConfirm and ConfirmSkillUnlock below. The unlock dialog is created
		// with that first name.
		ZpEventListener.AddListener("AffectSkillUpgradeConfirm", this);
		ZpEventListener.AddListener("ConfirmSkillUnlock", this);
	}

	private void OnEnable()
	{
		if (!ButtonUpgrade.isEnabled)
		{
			ButtonUpgrade.isEnabled = false;
		}
	}

	private void OnDisable()
	{
		// Stops the expiration countdown so it does not keep running while the panel is hidden.
		// SetPeriodTimer restarts it on the next Refresh.
		StopCoroutine("CoroutinePeriodTimer");
	}

	/// <summary>
	/// The sprite is an overlay over the button, so passing true hides it and passing false shows
	/// it.
	/// </summary>
	public void SetUpgradeBtnEnable(bool _bShow)
	{
		NGUITools.SetActive(SpriteUpgradeBtnDisable.gameObject, !_bShow);
	}

	public void Initialize()
	{
		ZpGlobals.SceneM.MainMenuScene.LoadExpertSkillInfo(base.gameObject);
		if ((bool)ZpGlobals.SceneM && (bool)ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo)
		{
			ExpertSkillInfo = ZpGlobals.SceneM.MainMenuScene.ExpertSkillInfo;
		}
		BMAvatarClass currentAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		// RIO, VANILLA and TOTO use the default face when no item is equipped. DISNEY with no
		// equipped item refreshes nothing, so the previous contents stay on screen.
		switch (currentAvatarType)
		{
		case BMAvatarClass.RIO:
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.RIO, out AldaRo.KMUserItem rioItem))
			{
				Refresh(rioItem.itemUid);
			}
			else
			{
				DefaultAvatarInfoRefresh(currentAvatarType);
			}
			break;
		case BMAvatarClass.VANILLA:
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.VANILLA, out AldaRo.KMUserItem vanillaItem))
			{
				Refresh(vanillaItem.itemUid);
			}
			else
			{
				DefaultAvatarInfoRefresh(currentAvatarType);
			}
			break;
		case BMAvatarClass.TOTO:
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.TOTO, out AldaRo.KMUserItem totoItem))
			{
				Refresh(totoItem.itemUid);
			}
			else
			{
				DefaultAvatarInfoRefresh(currentAvatarType);
			}
			break;
		case BMAvatarClass.DISNEY:
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out AldaRo.KMUserItem disneyItem))
			{
				Refresh(disneyItem.itemUid);
			}
			break;
		}
	}

	/// <summary>
	/// Only the first entry of PropertyInfoArray is shown. If its PropertyID is zero or less, the
	/// property block keeps whatever visibility it already had.
	/// </summary>
	private void SetCharacterAffectInfo(AldaRo.KMUserItem iteminfo)
	{
		if (iteminfo.PropertyInfoArray.Length != 0)
		{
			int propertyID = iteminfo.PropertyInfoArray[0].PropertyID;
			if (propertyID > 0)
			{
				obj_propertyinfo.SetActive(value: true);
				tex_affect_icon.mainTexture = ZpItemUtil.GetCharacterPropertyTypeIcon(propertyID);
				ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(propertyID, out tagAffect tag);
				// The row is looked up by mastery level. TotalExpValue is treated as the exp
				// needed to reach this level and LevelMaxExpValue as the span of this level.
				ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.TryGetValue(iteminfo.PropertyInfoArray[0].MasteryLevel, out tagaffectskillexpinfo);
				txt_affect_info.text = "[FFFF00]" + tag.Name + ":[-] " + ZpGlobalText.Instance.GetString("SkillLevelText") + ' ' + iteminfo.PropertyInfoArray[0].MasteryLevel;
				// Shows progress within the current level. For example, MasteryExp 350,
				// TotalExpValue 300 and LevelMaxExpValue 200 give "50/200" and a slider value of
				// 0.25.
				txt_affect_exp.text = iteminfo.PropertyInfoArray[0].MasteryExp - tagaffectskillexpinfo.TotalExpValue + "/" + tagaffectskillexpinfo.LevelMaxExpValue;
				slider_affect_exp.sliderValue = (float)(iteminfo.PropertyInfoArray[0].MasteryExp - tagaffectskillexpinfo.TotalExpValue) / (float)tagaffectskillexpinfo.LevelMaxExpValue;
				textballoon.DisableBalloon();
				// A locked skill replaces the progress text with the lock message, fills the
				// slider and gives the balloon its description. The balloon is disabled just
				// above, so unlocked skills show no balloon text.
				if (iteminfo.PropertyInfoArray[0].IsLock)
				{
					txt_affect_exp.text = ZpGlobalText.Instance.GetString("CharacterAffectSkillLock");
					slider_affect_exp.sliderValue = 1f;
					textballoon.SetTextDesc(ZpGlobalText.Instance.GetString("CharacterAffectSkillLockDesc"));
				}
				// This check comes after the lock check, so at max level the max text replaces the
				// lock text. The slider stays full either way.
				if (iteminfo.PropertyInfoArray[0].MasteryLevel == ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel())
				{
					txt_affect_exp.text = ZpGlobalText.Instance.GetString("CharacterAffectSkillLevelMax");
					slider_affect_exp.sliderValue = 1f;
				}
			}
		}
		else
		{
			obj_propertyinfo.SetActive(value: false);
		}
	}

	private void PressButton_Upgrade()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "ZpGarage_AvatarItemInfo::PressButton_Upgrade - ItemUID: " + ItemInfo.itemUid);
	}

	/// <summary>
	/// Builds up to two localized lines from the item DB: the point bonus first, then the gold
	/// bonus, each only when it is above zero. Refresh shows them in LabelOptionDesc[1] onward.
	/// </summary>
	public List<string> GetAvatarSkill(BMAvatarClass avatarClass, AldaRo.KMUserItem AItem)
	{
		List<string> List_skill = new List<string>();
		int itemId = AItem.itemId;
		int pointBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_PointBonus.ToString());
		if (0 < pointBonus)
		{
			string pointText = string.Format(ZpGlobalText.Instance.GetString("Store_MyRoom_Bonus_Point"), pointBonus);
			List_skill.Add(pointText);
		}
		int goldBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_RaraBonus.ToString());
		if (0 < goldBonus)
		{
			string goldText = string.Format(ZpGlobalText.Instance.GetString("Store_MyRoom_Bonus_Gold"), goldBonus);
			List_skill.Add(goldText);
		}
		return List_skill;
	}

	public void Show(bool isShow)
	{
		NGUITools.SetActive(base.gameObject, isShow);
		if (isShow)
		{
			Initialize();
		}
	}

	public void DefaultAvatarInfoShow(BMAvatarClass avatar, bool isShow)
	{
		NGUITools.SetActive(base.gameObject, isShow);
		if (isShow)
		{
			DefaultAvatarInfoRefresh(avatar);
		}
	}

	/// <summary>
	/// The name comes from the current avatar type read from inventory. All three option labels are
	/// cleared and the bonus badges and disable overlay are hidden.
	/// </summary>
	public void DefaultAvatarInfoRefresh(BMAvatarClass avatar)
	{
		LabelOptionDesc[0].text = string.Empty;
		LabelOptionDesc[1].text = string.Empty;
		LabelOptionDesc[2].text = string.Empty;
		BMAvatarClass currentAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		int avatarItemId = 0;
		int avatarLevel = 0;
		switch (currentAvatarType)
		{
		case BMAvatarClass.RIO:
			avatarItemId = ZpInventory.defaultRioFace;
			avatarLevel = ZpGlobals.PlayerM.rioLevel;
			break;
		case BMAvatarClass.VANILLA:
			avatarItemId = ZpInventory.defaultVanillaFace;
			avatarLevel = ZpGlobals.PlayerM.vanillaLevel;
			break;
		case BMAvatarClass.TOTO:
			avatarItemId = ZpInventory.defaultTotoFace;
			avatarLevel = ZpGlobals.PlayerM.totoLevel;
			break;
		case BMAvatarClass.DISNEY:
			// DISNEY prefers its equipped item. It then tries the item for the current avatar type
			// and finally falls back to the RIO default face.
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out AldaRo.KMUserItem value))
			{
				avatarItemId = value.itemId;
				avatarLevel = value.upgradeLevel;
			}
			else if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType, out value))
			{
				avatarItemId = value.itemId;
				avatarLevel = value.upgradeLevel;
			}
			else
			{
				avatarItemId = ZpInventory.defaultRioFace;
				avatarLevel = ZpGlobals.PlayerM.rioLevel;
			}
			break;
		}
		LabelName.text = (string)ZpItemDB.Instance.GetItemDB(avatarItemId, KEY_ITEMDB.s_Name.ToString());
		_ = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(avatarItemId, KEY_ITEMDB.i_UpgradeMaxSpeedPerLevel.ToString());
		NGUITools.SetActive(SpriteUpgradeBtnDisable.gameObject, false);
		NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
		NGUITools.SetActive(SpriteOptionGoldImg[0].gameObject, false);
		NGUITools.SetActive(SpriteOptionGoldImg[1].gameObject, false);
	}

	public void Refresh(long avatarItemUID)
	{
		// ItemInfo is passed as the out argument, so even a failed lookup replaces it with
		// whatever the lookup assigns. The panel is then left unchanged.
		if (!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(avatarItemUID, out ItemInfo))
		{
			return;
		}
		int itemId = ItemInfo.itemId;
		// Only costume items are shown. Any other item type returns here, after ItemInfo has
		// already been replaced.
		if (ZpItemUtil.GetItemType(itemId) != ItemType.COSTUME)
		{
			return;
		}
		BMAvatarClass currentAvatarType = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;
		int avatarItemId = 0;
		int avatarLevel = 0;
		if ((bool)ExpertSkillInfo)
		{
			ExpertSkillInfo.RefreshChangeCharacter(ItemInfo, false);
		}
		SetCharacterAffectInfo(ItemInfo);
		// A locked first property hides the overlay on the upgrade button. An unlocked property or
		// no properties shows the overlay.
		if (ItemInfo.PropertyInfoArray != null && ItemInfo.PropertyInfoArray.Length != 0)
		{
			SetUpgradeBtnEnable(ItemInfo.PropertyInfoArray[0].IsLock);
		}
		else
		{
			SetUpgradeBtnEnable(false);
		}
		if (currentAvatarType != BMAvatarClass.DISNEY)
		{
			LabelOptionDesc[0].text = (string)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.s_Name.ToString());
		}
		else
		{
			LabelOptionDesc[0].text = string.Empty;
		}
		int pointBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_PointBonus.ToString());
		int goldBonus = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.i_RaraBonus.ToString());
		// Picks the badges: point only shows the point sprite, gold only shows gold sprite 0, and
		// both show the point sprite with gold sprite 1. When neither bonus is positive, the empty
		// skill list below hides all three.
		if (pointBonus > 0 && goldBonus == 0)
		{
			NGUITools.SetActive(SpriteOptionPointImg.gameObject, true);
			NGUITools.SetActive(SpriteOptionGoldImg[0].gameObject, false);
			NGUITools.SetActive(SpriteOptionGoldImg[1].gameObject, false);
		}
		else if (goldBonus > 0 && pointBonus == 0)
		{
			NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
			NGUITools.SetActive(SpriteOptionGoldImg[0].gameObject, true);
			NGUITools.SetActive(SpriteOptionGoldImg[1].gameObject, false);
		}
		else if (pointBonus > 0 && goldBonus > 0)
		{
			NGUITools.SetActive(SpriteOptionPointImg.gameObject, true);
			NGUITools.SetActive(SpriteOptionGoldImg[0].gameObject, false);
			NGUITools.SetActive(SpriteOptionGoldImg[1].gameObject, true);
		}
		int avatarType = (int)ZpItemUtil.GetAvatarType(itemId);
		List<string> avatarSkill = GetAvatarSkill((BMAvatarClass)avatarType, ItemInfo);
		if (avatarSkill.Count == 0)
		{
			NGUITools.SetActive(SpriteOptionPointImg.gameObject, false);
			NGUITools.SetActive(SpriteOptionGoldImg[0].gameObject, false);
			NGUITools.SetActive(SpriteOptionGoldImg[1].gameObject, false);
		}
		// Label 0 holds the item name, so bonus lines fill labels 1 through Length-1. For example,
		// with three labels and one bonus line, label 1 shows it and label 2 is hidden.
		for (int i = 0; i < LabelOptionDesc.Length - 1; i++)
		{
			if (i >= avatarSkill.Count)
			{
				NGUITools.SetActive(LabelOptionDesc[i + 1].gameObject, false);
				continue;
			}
			NGUITools.SetActive(LabelOptionDesc[i + 1].gameObject, true);
			LabelOptionDesc[i + 1].text = avatarSkill[i];
		}
		// The header name comes from the avatar class's default face, or the equipped item for
		// DISNEY, not from the refreshed item. For DISNEY with nothing equipped, the id stays 0.
		switch (currentAvatarType)
		{
		case BMAvatarClass.RIO:
			avatarItemId = ZpInventory.defaultRioFace;
			avatarLevel = ZpGlobals.PlayerM.rioLevel;
			break;
		case BMAvatarClass.VANILLA:
			avatarItemId = ZpInventory.defaultVanillaFace;
			avatarLevel = ZpGlobals.PlayerM.vanillaLevel;
			break;
		case BMAvatarClass.TOTO:
			avatarItemId = ZpInventory.defaultTotoFace;
			avatarLevel = ZpGlobals.PlayerM.totoLevel;
			break;
		case BMAvatarClass.DISNEY:
			if (ZpGlobals.s_ScriptInventoryM.GetCurrentAvatarValue(BMAvatarClass.DISNEY, out AldaRo.KMUserItem disneyItem))
			{
				avatarItemId = disneyItem.itemId;
				avatarLevel = disneyItem.upgradeLevel;
			}
			break;
		}
		LabelName.text = (string)ZpItemDB.Instance.GetItemDB(avatarItemId, KEY_ITEMDB.s_Name.ToString());
		_ = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(avatarItemId, KEY_ITEMDB.i_MaxspeedBonus.ToString());
		_ = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(avatarItemId, KEY_ITEMDB.i_UpgradeMaxSpeedPerLevel.ToString());
		// Both of these run last, so the level tag and countdown follow the item that was just
		// refreshed.
		SetLimitLevel(ItemInfo.itemId);
		SetPeriodTimer(ItemInfo.bPeriod, ItemInfo.lExpirationDateTick);
	}

	private void SetLimitLevel(int itemId)
	{
		// The tag appears only when the item DB gives a required level above zero. The label is
		// then set through ZpItemUtil.
		int reqLevel = (int)ZpItemDB.Instance.GetItemDB(itemId, KEY_ITEMDB.i_ReqLv.ToString());
		if (reqLevel > 0)
		{
			NGUITools.SetActive(LimitLv.gameObject, true);
			string levelColor = string.Empty;
			levelColor = ((reqLevel <= ZpGlobals.PlayerM.Level) ? "[1DDB16]" : "[FF0000]");
			ZpItemUtil.SetLabelForLevelInfo(ref LabelItemLimitLv, reqLevel, string.Empty);
		}
		else
		{
			NGUITools.SetActive(LimitLv.gameObject, false);
		}
	}

	private void SetPeriodTimer(bool isPeriodFlag, long expirationTick)
	{
		// Any countdown already running is stopped first so that only one coroutine writes to the
		// label. It is started by name so StopCoroutine with the same string can find it.
		StopCoroutine("CoroutinePeriodTimer");
		if (isPeriodFlag)
		{
			NGUITools.SetActive(m_LabelExpirationTime.gameObject, true);
			StartCoroutine("CoroutinePeriodTimer", expirationTick);
		}
		else
		{
			NGUITools.SetActive(m_LabelExpirationTime.gameObject, false);
		}
	}

	/// <summary>
	/// Updates the remaining time until expiry is close, then shows the imminent text, or the ended
	/// text once the expiry tick has passed.
	/// </summary>
	private IEnumerator CoroutinePeriodTimer(long expirationTick)
	{
		System.DateTime expirationTime = new System.DateTime(expirationTick);
		// In dev mode the label shows minutes and seconds, updates every second and stops 10
		// seconds before expiry. Otherwise it shows days and hours, updates every minute and stops
		// one hour before expiry. For example, 2 days 5 hours 30 minutes left shows as 2 and 5.
		if (ZpPeriodManager.s_DevMode)
		{
			while (ZpRealTime.NowRealTime().AddSeconds(10.0).Ticks < expirationTick)
			{
				System.TimeSpan remainTime = expirationTime.Subtract(ZpRealTime.NowRealTime());
				m_LabelExpirationTime.text = string.Format(ZpGlobalText.Instance.GetString("Period_Expiration_Remain_Time"), remainTime.Minutes, remainTime.Seconds);
				yield return new WaitForSeconds(1f);
			}
		}
		else
		{
			while (ZpRealTime.NowRealTime().AddHours(1.0).Ticks < expirationTick)
			{
				System.TimeSpan remainTime2 = expirationTime.Subtract(ZpRealTime.NowRealTime());
				m_LabelExpirationTime.text = string.Format(ZpGlobalText.Instance.GetString("Period_Expiration_Remain_Time"), remainTime2.Days, remainTime2.Hours);
				yield return new WaitForSeconds(60f);
			}
		}
		m_LabelExpirationTime.text = ZpGlobalText.Instance.GetString("Period_Expiration_Imminent");
		if (ZpRealTime.NowRealTime().Ticks >= expirationTime.Ticks)
		{
			m_LabelExpirationTime.text = ZpGlobalText.Instance.GetString("Period_Expiration_end");
		}
	}

	/// <summary>
	/// The price and its type come from the cached skill-exp row. A price type other than game
	/// money or cash leaves the currency name empty.
	/// </summary>
	private void OnPressShowItemUpgradeAvatar()
	{
		string priceName = string.Empty;
		if (tagaffectskillexpinfo.unlockPrice.GetPriceType() == KMGoodsType.GAMEMONEY)
		{
			priceName = ZpGlobalText.Instance.GetString("RaceResultSilver");
		}
		else if (tagaffectskillexpinfo.unlockPrice.GetPriceType() == KMGoodsType.CASH)
		{
			priceName = ZpGlobalText.Instance.GetString("Star");
		}
		string message = string.Format(ZpGlobalText.Instance.GetString("CharacterAffectUnLockDesc"), ZpUIHelper.GetValueToCommaNumber(tagaffectskillexpinfo.unlockPrice.Value), priceName);
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		// The dialog is given "AffectSkillUpgradeConfirm", the same name registered in Awake.
		GameObject dialog = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "AffectSkillUpgradeConfirm", null, message, ZpGlobalText.Instance.GetString("CharacterAffectUnLockTitle"));
		if (dialog != null)
		{
			ZpMessageBox messageBox = dialog.GetComponent<ZpMessageBox>();
			if (messageBox != null)
			{
				messageBox.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_gold_up), null, ZpUtility.ConvertToString(tagaffectskillexpinfo.unlockPrice.Value)));
			}
		}
	}

	/// <summary>
	/// If the player lacks the needed currency for the price type, no request is sent. Otherwise an
	/// unlock request is sent for the first property of the stored item.
	/// </summary>
	private void AffectSkillUpgradeConfirm()
	{
		if (tagaffectskillexpinfo.unlockPrice.GetPriceType() == KMGoodsType.GAMEMONEY && !ZpItemUtil.CheckEnoughGameMoney(tagaffectskillexpinfo.unlockPrice.Value, true))
		{
			return;
		}
		if (tagaffectskillexpinfo.unlockPrice.GetPriceType() == KMGoodsType.CASH && !ZpItemUtil.CheckEnoughCash(tagaffectskillexpinfo.unlockPrice.Value, true))
		{
			return;
		}
		ZpGlobals.Network.SendTCPPacketCSRqUnLockProperty(ItemInfo.itemUid, ItemInfo.PropertyInfoArray[0].PropertyID);
	}

	/// <summary>
	/// Shows the completion message, then rebuilds the panel through Initialize so the lock state
	/// and button overlay reflect the unlock.
	/// </summary>
	private void ConfirmSkillUnlock()
	{
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, null, null, ZpGlobalText.Instance.GetString("CharacterAffectUnLockCompleteDesc"), ZpGlobalText.Instance.GetString("CharacterAffectUnLockCompleteTitle"));
		Initialize();
	}
}
