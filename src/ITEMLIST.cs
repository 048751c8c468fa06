/// <summary>
/// Goods item IDs that the post texts name by kind. The millions digit gives the goods kind, as
/// ZpItemUtil.GetGoodsTypeFromID reads it (1 energy, 2 game money, 3 cash, 4 magic point, 5
/// premium point), and 38xxxxxx IDs are coupons.
/// </summary>
public enum ITEMLIST
{
	Car_Energy		= 31000000,
	Car_Currency	= 32000000,
	SpotValue		= 33000000,
	MagicBoxPoint	= 34000000,
	Car_Premium		= 35000000,
	CouponTest		= 38000001,
}
