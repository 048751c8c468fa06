using UnityEngine;
using AldaRo;

/// <summary>
/// Asks how to pay for an item's upgrade: with game money, waiting for the delivery, or with cash.
/// The choice is broadcast to the garage's upgrade info, which checks the money, sends the request
/// and closes this popup. For a skill upgrade both prices come from the next skill level's delivery
/// price, each in its own goods.
/// </summary>
public class ZpUpgradePopUp : ZpPopupDialogBase
{
	public UILabel m_labelGameMoneyPrice;
	public UILabel m_labelCashPrice;

	private bool m_bSkillUpgrade;

	void Awake()
	{
		base.Initialize();
	}

	public void InitializeUpgradeInfo(KMUserItem _item, bool _bSkillUpgrade)
	{
		m_bSkillUpgrade = _bSkillUpgrade;
		if (!_bSkillUpgrade || _item == null || _item.SkillInfo == null)
			return;

		tagSkillUpgradeStats info = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillUpgradeStats((ItemClass)_item.itemClass, _item.SkillInfo.SkillID, _item.SkillInfo.SkillLevel + 1);
		// Level 0: there is no next level, and no price to show.
		if (info.nLevel == 0)
			return;

		ZpPrice gameMoneyPrice = new ZpPrice(info.deliveryPrice);
		if (gameMoneyPrice.GetPriceType() == KMGoodsType.CASH)
			gameMoneyPrice.ChangePriceType(KMGoodsType.GAMEMONEY, true);

		ZpPrice cashPrice = new ZpPrice(info.deliveryPrice);
		if (cashPrice.GetPriceType() == KMGoodsType.GAMEMONEY)
			cashPrice.ChangePriceType(KMGoodsType.CASH, true);

		ZpUIHelper.AutoUILabelResize(m_labelGameMoneyPrice, gameMoneyPrice.ToString(), true);
		ZpUIHelper.AutoUILabelResize(m_labelCashPrice, cashPrice.ToString(), true);
	}

	void PressButton_UpgradeGameMoney()
	{
		ZpEventListener.Broadcast(m_bSkillUpgrade ? "StartSkillUpgradeUseGameMoney" : "StartUpgradeNormal");
	}

	void PressButton_UpgradeCash()
	{
		ZpEventListener.Broadcast(m_bSkillUpgrade ? "StartSkillUpgradeUseCash" : "StartUpgradeRandom");
	}
}
