using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// VIP grades and the VIP shop. cs_VIPGrade gives each grade its icon, colour, standard point and
/// benefits; cs_VIPShop lists the shop's items by sale id, the id the server's sale list names.
/// </summary>
public class ZpCSVVIPInfo : ZpCSVLoadBase<Dictionary<VIP_GRADE, tagVIPInfo>>
{
	Dictionary<VIP_GRADE, tagVIPBenefitsInfo>	m_dicBenefits;
	List<tagVIPShopItem>						m_listShopItem;

	public ZpCSVVIPInfo() { }

	/// <summary>
	/// A grade with no row gives a zeroed info.
	/// </summary>
	public tagVIPInfo GetVIPInfo(VIP_GRADE _eGrade)
	{
		tagVIPInfo info;
		app.TryGetValue(_eGrade, out info);
		return info;
	}

	public int GetVIPGradeStandardPoint(VIP_GRADE _eGrade)
	{
		return GetVIPInfo(_eGrade).nStandardPoint;
	}

	/// <summary>
	/// A grade with no row gives no benefits.
	/// </summary>
	public tagVIPBenefitsInfo GetVIPBenefitsInfo(VIP_GRADE _eGrade)
	{
		tagVIPBenefitsInfo info;
		m_dicBenefits.TryGetValue(_eGrade, out info);
		return info;
	}

	/// <summary>
	/// The table's own list and items: a change to an item is seen by every later caller.
	/// </summary>
	public List<tagVIPShopItem> GetVIPShopItemList()
	{
		return m_listShopItem;
	}

	/// <summary>
	/// Null for a sale id with no row.
	/// </summary>
	public tagVIPShopItem GetVIPShopItem(int _nSaleID)
	{
		foreach (tagVIPShopItem item in m_listShopItem)
		{
			if (item.itemInfo.SN == _nSaleID)
				return item;
		}
		return null;
	}

	protected override void LoadLocal()
	{
		if (isLoaded)
			return;

		TextAsset csv = ZpLocalResource.GetCSVTextAsset("cs_VIPGrade");
		if (RegisterData("cs_VIPGrade", csv.text) == false)
			return;

		csv = ZpLocalResource.GetCSVTextAsset("cs_VIPShop");
		if (RegisterShopItem("cs_VIPShop", csv.text) == false)
			return;

		isLoaded = true;
	}

	protected override bool RegisterData(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		app				= new Dictionary<VIP_GRADE, tagVIPInfo>();
		m_dicBenefits	= new Dictionary<VIP_GRADE, tagVIPBenefitsInfo>();

		for (int i = 1; i < Info_Row; ++i)
		{
			tagVIPInfo info = new tagVIPInfo();
			info.eGrade			= (VIP_GRADE)parser.getInt();
			info.strIcon		= parser.getString();
			info.strColor		= parser.getString();
			info.nStandardPoint	= parser.getInt();

			tagVIPBenefitsInfo benefits = new tagVIPBenefitsInfo();
			benefits.nBonusMaxEnergy		= parser.getInt();
			benefits.nStoreShowItemCount	= parser.getInt();
			benefits.nStoreRefreshDelayTime	= parser.getInt();
			benefits.nExpBonus				= parser.getInt();
			benefits.nSilverBonus			= parser.getInt();
			benefits.nRankPointBonus		= parser.getInt();
			benefits.nRewardID				= parser.getInt();

			// A repeated grade throws ArgumentException.
			app.Add(info.eGrade, info);
			m_dicBenefits.Add(info.eGrade, benefits);
		}

		return true;
	}

	protected bool RegisterShopItem(string _strFileName, string _strData)
	{
		ZpCSVParser parser = LoadFileRowCol(_strFileName, _strData);

		if (parser == null)
			return false;

		m_listShopItem = new List<tagVIPShopItem>();

		for (int i = 1; i < Info_Row; ++i)
		{
			tagShopItemInfo info = new tagShopItemInfo();
			info.SN				= parser.getInt();
			info.ItemID			= parser.getInt();
			KMGoodsType eType	= (KMGoodsType)parser.getInt();
			info.Price.SetPrice(eType, parser.getInt());
			info.Count			= parser.getInt();
			info.isShow			= 1;

			tagVIPShopItem item = new tagVIPShopItem();
			item.itemInfo	= info;
			item.bSell		= true;
			m_listShopItem.Add(item);
		}

		return true;
	}
}
