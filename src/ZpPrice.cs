/// <summary>
/// A price: an amount and the goods it is paid in. Game money (gold) and cash (stars) convert into
/// each other at GetExchangeRatio gold a star; the minimum rate is the lower one that delivery
/// prices are paid at when waiting.
/// </summary>
public class ZpPrice
{
	const int m_nExchangeRatio = 100;
	const int m_nMinimumExchangeRatio = 50;

	KMGoodsType m_ePriceType;
	int m_nValue;

	/// <summary>
	/// Gold a star.
	/// </summary>
	public static int GetExchangeRatio
	{
		get { return m_nExchangeRatio; }
	}

	public int Value
	{
		get { return m_nValue; }
	}

	public ZpPrice() : this(KMGoodsType.NONE, 0)
	{
	}

	/// <summary>
	/// A game-money price, as the upgrade tables give them.
	/// </summary>
	public ZpPrice(int _nValue) : this(KMGoodsType.GAMEMONEY, _nValue)
	{
	}

	public ZpPrice(KMGoodsType _eType, int _nValue)
	{
		SetPrice(_eType, _nValue);
	}

	public ZpPrice(ZpPrice _price) : this(_price.m_ePriceType, _price.m_nValue)
	{
	}

	public PriceType GetPriceType()
	{
		return m_ePriceType;
	}

	public void SetPrice(KMGoodsType _eType, int _nValue)
	{
		m_ePriceType = _eType;
		m_nValue = _nValue;
	}

	/// <summary>
	/// Converts the amount between game money and cash, at the minimum rate when _bMinimum is set.
	/// Cash to gold multiplies and gold to cash divides, truncating: 250 gold is 2 stars. Other
	/// goods keep their amount.
	/// </summary>
	public void ChangePriceType(KMGoodsType _eType, bool _bMinimum)
	{
		m_nValue = GetExchangeValue(_eType, _bMinimum);
		m_ePriceType = _eType;
	}

	/// <summary>
	/// The amount in game money, for comparing prices of different goods.
	/// </summary>
	public int GetExchangeGameMoneyValue(bool _bMinimum)
	{
		return GetExchangeValue(KMGoodsType.GAMEMONEY, _bMinimum);
	}

	int GetExchangeValue(KMGoodsType _eType, bool _bMinimum)
	{
		int nRatio = _bMinimum ? m_nMinimumExchangeRatio : m_nExchangeRatio;

		if (m_ePriceType == KMGoodsType.CASH && _eType == KMGoodsType.GAMEMONEY)
			return m_nValue * nRatio;

		if (m_ePriceType == KMGoodsType.GAMEMONEY && _eType == KMGoodsType.CASH)
			return m_nValue / nRatio;

		return m_nValue;
	}

	/// <summary>
	/// The result is in the left price's goods; the right one is converted to them first.
	/// </summary>
	public static ZpPrice operator +(ZpPrice _lhs, ZpPrice _rhs)
	{
		return new ZpPrice(_lhs.m_ePriceType, _lhs.m_nValue + _rhs.GetExchangeValue(_lhs.m_ePriceType, false));
	}

	public static ZpPrice operator -(ZpPrice _lhs, ZpPrice _rhs)
	{
		return new ZpPrice(_lhs.m_ePriceType, _lhs.m_nValue - _rhs.GetExchangeValue(_lhs.m_ePriceType, false));
	}

	/// <summary>
	/// The bare amount: labels show it and some callers parse it back.
	/// </summary>
	public override string ToString()
	{
		return m_nValue.ToString();
	}
}

/// <summary>
/// The goods a price is paid in. It compares and converts as a KMGoodsType; as a number it is the
/// store's price type that the buy requests, the buy icons and the gacha bills read: GOLD (0) for
/// game money, CASH (1) for cash.
/// </summary>
public struct PriceType
{
	public const int GOLD = 0;
	public const int CASH = 1;

	readonly KMGoodsType m_eGoods;

	PriceType(KMGoodsType _eGoods)
	{
		m_eGoods = _eGoods;
	}

	public static implicit operator KMGoodsType(PriceType _type)
	{
		return _type.m_eGoods;
	}

	public static implicit operator PriceType(KMGoodsType _eGoods)
	{
		return new PriceType(_eGoods);
	}

	public static explicit operator int(PriceType _type)
	{
		return _type.m_eGoods == KMGoodsType.CASH ? CASH : GOLD;
	}

	public static explicit operator BUY_PRICE_TYPE(PriceType _type)
	{
		return (BUY_PRICE_TYPE)(int)_type;
	}

	public static bool operator ==(PriceType _lhs, PriceType _rhs)
	{
		return _lhs.m_eGoods == _rhs.m_eGoods;
	}

	public static bool operator !=(PriceType _lhs, PriceType _rhs)
	{
		return _lhs.m_eGoods != _rhs.m_eGoods;
	}

	public override bool Equals(object _obj)
	{
		return _obj is PriceType && (PriceType)_obj == this;
	}

	public override int GetHashCode()
	{
		return (int)m_eGoods;
	}
}
