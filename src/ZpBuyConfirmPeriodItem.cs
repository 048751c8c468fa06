using UnityEngine;
using KMCSCommonLib;

/// <summary>
/// Confirms the purchase of a period item: one price slot for each period (3, 7 and 30 days, in
/// that order). A checked slot reports its period and price through "OnSelectPeriodPriceSlot"; the
/// confirm button buys the chosen period if the player can pay for it.
/// </summary>
public class ZpBuyConfirmPeriodItem : ZpPopupDialogBase
{
	public ZpPeriodPriceSlot[] m_arrayPriceSlot;
	public UILabel m_LabelItemName;

	private tagShopItemInfo m_ShopItemInfo;
	private bool m_bVIP;
	private byte m_nPeriodType;
	private ZpPrice m_SelectPrice;

	void Awake()
	{
		base.Initialize();
		ZpEventListener.AddListener("OnSelectPeriodPriceSlot", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
		base.OnDestroy();
	}

	public void Initialize(int _itemSN, bool _bVIP)
	{
		m_bVIP = _bVIP;
		m_nPeriodType = (byte)ePeriodType.E_NONE;
		m_SelectPrice = null;

		if (!ZpGlobals.s_ScriptCSVDataPool.IfShopItemInfo.TryGetValue(_itemSN, out m_ShopItemInfo))
		{
			Debug.LogError("ZpBuyConfirmPeriodItem : no shop item " + _itemSN);
			return;
		}

		if (m_LabelItemName != null)
			m_LabelItemName.text = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ShopItemInfo.ItemID, KEY_ITEMDB.s_Name);

		ZpPrice[] arrayPrice = { m_ShopItemInfo.PeriodPrice_Day1, m_ShopItemInfo.PeriodPrice_Day2, m_ShopItemInfo.PeriodPrice_Day3 };
		for (int i = 0; i < m_arrayPriceSlot.Length && i < arrayPrice.Length; ++i)
		{
			ePeriodType ePeriod = (ePeriodType)(i + 1);
			m_arrayPriceSlot[i].Initialize(ItemBuyHelper.GetPeriodDay(ePeriod), m_ShopItemInfo.GetDiscountPrice(arrayPrice[i]), (byte)ePeriod);
		}
	}

	void OnSelectPeriodPriceSlot(byte _nPeriodType, int _nPrice)
	{
		m_nPeriodType = _nPeriodType;
		m_SelectPrice = new ZpPrice(m_ShopItemInfo.PeriodPrice_Day1.GetPriceType(), _nPrice);
	}

	/// <summary>
	/// Without a chosen period nothing happens. A shortfall leaves the dialog open (the money check
	/// shows its own notice).
	/// </summary>
	void PressButton_Confirm()
	{
		if (m_ShopItemInfo == null || m_SelectPrice == null)
			return;

		if (!ZpItemUtil.CheckEnoughMoney(m_SelectPrice, true))
			return;

		if (ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_Buy_PeriodItem(m_ShopItemInfo.SN, m_ShopItemInfo.ItemID, m_nPeriodType, m_bVIP ? AldaRo.PurchasingPlace.VIP_STORE : AldaRo.PurchasingPlace.NORMAL_STORE);

		PressButton_Close();
	}
}
