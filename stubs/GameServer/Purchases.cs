// Stand-in for the game's server: the requests that cost the player goods or pay them (a sale),
// each at the price that the client shows, read from the client's own tables (Tables.cs), taken from the run's player
// (PlayerRun.cs); a price above the balance gets the reply's own failure code and changes
// nothing. What is bought joins the inventory with a new uid. A request whose cost or gain no
// client table gives is refused (UNPRICED). Real-money purchases stay unpaid (Responder.Answer
// refuses their verifies).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AldaRo;
using KMCSCommonLib;

namespace GameServer
{
	public sealed partial class Responder
	{
		// The tickets that a ticket purchase gives (the channel select's offer).
		private const int TICKETS_BOUGHT = 10;

		private static readonly Random s_random = new Random();

		// A shop purchase's failure code, by the goods it costs.
		private static readonly Dictionary<KMGoodsType, ClientErrorMessage> SHORT_FOR_ITEM = new Dictionary<KMGoodsType, ClientErrorMessage>
		{
			{ KMGoodsType.GAMEMONEY, ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_CURRNECY }, { KMGoodsType.CASH, ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD },
		};

		// The requests that would cost or give what no client table prices or names, refused with
		// the reply's failure code: the magic box for stars or silver and the character gacha
		// (cs_Gacha_info has no rows of theirs), the car parts gacha (no gacha type of its own), a
		// gacha coupon (cs_Coupon names none), a character's or a class's upgrade (no price table),
		// a puzzle's set (cs_CharacterPuzzle holds none); and a part's delivered upgrade, whose end
		// the client keeps no tick of (GetUpgradeEndTick), with the upgrade-now and confirm of a part
		// or a skill, of which none is under way (a skill's upgrade ends at once, cs_AffectUpgrade's
		// DeliveryTime 0).
		private static readonly Dictionary<C2SPacketEnum, ClientErrorMessage> UNPRICED = new Dictionary<C2SPacketEnum, ClientErrorMessage>
		{
			{ C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxByGold, ClientErrorMessage.MAGICBOX_NOT_EXIST }, { C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxBySilver, ClientErrorMessage.MAGICBOX_NOT_EXIST },
			{ C2SPacketEnum.CMD_PacketCSRqGachaCharacter, ClientErrorMessage.ITEM_GACHA_CHARACTER_FAIL }, { C2SPacketEnum.CMD_PacketCSRqGachaCarParts, ClientErrorMessage.ITEM_GACHA_CAR_PARTS_FAIL },
			{ C2SPacketEnum.CMD_PacketCSRqGachaByCoupon, ClientErrorMessage.COUPON_USE_FAIL_NOT_DEFINE_COUPON },
			{ C2SPacketEnum.CMD_PacketCSRqUpgradeCharacter, ClientErrorMessage.ITEM_UPGRADE_CANNOT_UPGRADE_ITEM_TYPE }, { C2SPacketEnum.CMD_PacketCSRqUpgradeItemClass, ClientErrorMessage.ITEM_UPGRADE_FAIL },
			{ C2SPacketEnum.CMD_PacketC2SReqExchangeItem, ClientErrorMessage.ITEM_EXCHANGE_ERROR_NOT_FIND_SET_ID },
			{ C2SPacketEnum.CMD_PacketCSRqUpgradeItemBySilver, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION },
			{ C2SPacketEnum.CMD_PacketCSRqUpgradeItemImmediately, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION }, { C2SPacketEnum.CMD_PacketCSRqUpgradeConfirm, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION },
			{ C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillImmediately, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION }, { C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillConfirm, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION },
		};

		// The requests that cost goods; false for the others.
		private bool Purchase(C2SPacketEnum requestCode, object request, object reply, List<KeyValuePair<int, object>> replies, List<KeyValuePair<int, object>> after)
		{
			ClientErrorMessage refusal;
			if (UNPRICED.TryGetValue(requestCode, out refusal))
			{
				SetRetCode(reply, refusal);
				Console.WriteLine("  refused: no client table gives its cost or gain");
				return true;
			}
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqBuyItemSilver:
			case C2SPacketEnum.CMD_PacketCSRqBuyItemGold:
				{
					Dictionary<string, string> row = Tables.Row("CSV/cs_Shopiteminfo", "SN", request.GetType().GetField("SerialNumber").GetValue(request));
					KMGoodsType goods = (KMGoodsType)Tables.Int(row, "GoodsType");
					if (!PayFor(reply, goods, Tables.Int(row, "PriceValue"), SHORT_FOR_ITEM[goods]))
						break;
					reply.GetType().GetField("items").SetValue(reply, new KMBuyItemInfo[] { Bought(Tables.Int(row, "ItemID"), (bool)request.GetType().GetField("isEquip").GetValue(request)) });
					// A VIP shop's sale bought is blind.
					if ((int)request.GetType().GetField("PurchasingPlace").GetValue(request) == (int)PurchasingPlace.VIP_STORE)
						Array.ForEach(m_player.VipSales ?? new VIPSaleItem[0], sale => sale.Blind |= sale.SaleID == Tables.Int(row, "SN"));
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUserVIPShopInfo:
			case C2SPacketEnum.CMD_PacketCSRqRefreshTime:
				{
					// The VIP shop's sales: as many rows of its table as the VIP grade shows
					// (cs_VIPGrade), drawn anew once the refresh time has come or when a refresh is
					// bought (the const table's price in stars), with the next refresh time.
					PacketCSRsUserVIPShopInfo shop = (PacketCSRsUserVIPShopInfo)reply;
					PacketCSRqRefreshTime refresh = request as PacketCSRqRefreshTime;
					bool bought = refresh != null && refresh.Buy;
					if (bought && !PayFor(reply, KMGoodsType.CASH, ConstValue("Vip_Refresh_Gold"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
						break;
					if (m_player.VipSales == null || bought || DateTime.Now.Ticks >= m_player.VipRefreshTime)
					{
						Dictionary<string, string> grade = Tables.Row("CSV/cs_VIPGrade", "Grade", m_player.VipGrade);
						m_player.VipSales = Tables.Rows("CSV/cs_VIPShop").OrderBy(row => s_random.Next()).Take(Tables.Int(grade, "StoreShowItemCount")).Select(row => new VIPSaleItem { SaleID = Tables.Int(row, "SaleID") }).ToArray();
						m_player.VipRefreshTime = DateTime.Now.AddMinutes(Tables.Int(grade, "StoreRefreshDelayTime")).Ticks;
					}
					shop.SaleIDList = m_player.VipSales;
					shop.RefreshTime = m_player.VipRefreshTime;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem:
				{
					// The price of the period picked (1: the first slot), in the row's goods, for as
					// many days.
					PacketCSRqBuyPeriodItem buy = (PacketCSRqBuyPeriodItem)request;
					PacketCSRsBuyPeriodItem bought = (PacketCSRsBuyPeriodItem)reply;
					Dictionary<string, string> row = Tables.Row("CSV/cs_Shopiteminfo", "SN", buy.SerialNumber);
					KMGoodsType goods = (KMGoodsType)Tables.Int(row, "GoodsType");
					bought.cashType = (byte)goods;
					if (!PayFor(reply, goods, Tables.Int(row, "PeriodPrice_Day" + buy.periodType), SHORT_FOR_ITEM[goods]))
						break;
					KMBuyItemInfo item = Bought(Tables.Int(row, "ItemID"), false);
					item.isPeriod = m_player.Item(item.itemUID).bPeriod = true;
					item.lExpirationDateTick = m_player.Item(item.itemUID).lExpirationDateTick = DateTime.Now.AddDays(ItemBuyHelper.GetPeriodDay((ePeriodType)buy.periodType)).Ticks;
					bought.items = new KMBuyItemInfo[] { item };
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyPackageItem:
				{
					// The package's price (PriceFlag 0: silver, else stars) for the shop rows it names.
					PacketCSRsBuyPackageItem bought = (PacketCSRsBuyPackageItem)reply;
					Dictionary<string, string> row = Tables.Row("CSV/cs_DefinePackage", "PackageID", ((PacketCSRqBuyPackageItem)request).packageID);
					KMGoodsType goods = Tables.Int(row, "PriceFlag") == 0 ? KMGoodsType.GAMEMONEY : KMGoodsType.CASH;
					bought.PriceType = (byte)Tables.Int(row, "PriceFlag");
					if (!PayFor(reply, goods, Tables.Int(row, "PriceValue"), SHORT_FOR_ITEM[goods]))
						break;
					List<KMBuyItemInfo> items = new List<KMBuyItemInfo>();
					for (int part = 1; part <= Tables.Int(row, "ItemCount"); ++part)
						items.Add(Bought(Tables.Int(Tables.Row("CSV/cs_Shopiteminfo", "SN", Tables.Int(row, "SN" + part)), "ItemID"), false));
					bought.items = items.ToArray();
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyInAppItem:
				{
					// A row paid in stars gives its goods, with the bonus; a row of real money is
					// refused, as purchases stay unpaid.
					Dictionary<string, string> row = Tables.Row("CSV/cs_InAppShop", "SN", ((PacketCSRqBuyInAppItem)request).SerialNumber);
					if (row == null || double.Parse(row["RealPriceDollar"], CultureInfo.InvariantCulture) > 0 || Tables.Int(row, "RealPriceWon") > 0)
						SetRetCode(reply, ClientErrorMessage.ITEM_IAP_VERIFY_FAIL);
					else if (PayFor(reply, KMGoodsType.CASH, Tables.Int(row, "StarPrice"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
						m_player.Add((KMGoodsType)Tables.Int(row, "ChargeType"), Tables.Int(row, "RealCount") + Tables.Int(row, "BonusCount"));
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyRecommandItem:
				{
					// The row's price (PriceType 0: silver, 1: stars) for its items, which the item
					// notice after the reply brings.
					PacketCSRsBuyRecommandItem bought = (PacketCSRsBuyRecommandItem)reply;
					Dictionary<string, string> row = Tables.Row("CSV/cs_RecommendShop", "ProductID", ((PacketCSRqBuyRecommandItem)request).productID);
					bought.priceType = (byte)Tables.Int(row, "PriceType");
					bought.price = Tables.Int(row, "PriceValue");
					if (!PayFor(reply, bought.priceType == 1 ? KMGoodsType.CASH : KMGoodsType.GAMEMONEY, bought.price, ClientErrorMessage.RECOMMAND_ITEM_NOT_ENOUGHT_GOODS))
						break;
					List<int> itemIds = new List<int>();
					List<KMUserItem> items = new List<KMUserItem>();
					for (int slot = 1; Tables.Int(row, "Item" + slot + "_ItemId") != 0; ++slot)
					{
						itemIds.Add(Tables.Int(row, "Item" + slot + "_ItemId"));
						items.Add(m_player.AddItem(itemIds[itemIds.Count - 1], 1));
					}
					bought.buyItemIDs = itemIds.ToArray();
					((PacketCSSnUserItem)Add(after, C2SPacketEnum.CMD_PacketCSSnUserItem, null)).itemArr = items.ToArray();
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket:
				{
					// Ten tickets of the channel for the const table's price in silver: the gold
					// channel's (the coupon that the data's notice names) or the PK channel's (the
					// client's coupon of its type, Table/cs_Coupon); the tickets come before the
					// reply, which shows them.
					bool pk = ((PacketCSRqBuyEnterTicket)request).ChannelType == (byte)KMChannelType.PK;
					if (!PayFor(reply, KMGoodsType.GAMEMONEY, ConstValue(pk ? "PKTicket_Price" : "GoldTicket_Price"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_CURRNECY))
						break;
					PacketCSNtUpdateCouponQuantity tickets = (PacketCSNtUpdateCouponQuantity)Add(replies, C2SPacketEnum.CMD_PacketCSNtUpdateCouponQuantity, null);
					if (!pk)
					{
						tickets.couponItem.Quantity = m_player.Tickets += TICKETS_BOUGHT;
						break;
					}
					int pkTicket = Tables.Int(Tables.Row("Table/cs_Coupon", "s_Type", KMCouponType.ENTER_PK_CHANNEL.ToString()), "i_Index");
					tickets.couponItem = m_player.Coupons.Find(held => held.ItemID == pkTicket);
					if (tickets.couponItem == null)
						m_player.Coupons.Add(tickets.couponItem = new KMCouponItem { ItemID = pkTicket });
					tickets.couponItem.Quantity += TICKETS_BOUGHT;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardMoreUseCash:
			case C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardMoreChoiceUseCash:
				// The second pick, for stars (the const table's price) or a coupon, takes the second
				// card (the player's once picked).
				if ((bool)request.GetType().GetField("IsUseCoupon").GetValue(request))
				{
					// The second pick takes a race reward's coupon (its type in the client's coupon
					// table); the coupon's count goes before the reply.
					KMCouponItem coupon = m_player.Coupons.Find(held => held.Quantity > 0
						&& Tables.Row("Table/cs_Coupon", "i_Index", held.ItemID)?["s_Type"] == KMCouponType.GACHA_RACE_REWARD.ToString());
					if (coupon == null)
					{
						SetRetCode(reply, ClientErrorMessage.COUPON_USE_FAIL_NOT_HAS_COUPON);
						break;
					}
					--coupon.Quantity;
					((PacketCSNtUpdateCouponQuantity)Add(replies, C2SPacketEnum.CMD_PacketCSNtUpdateCouponQuantity, null)).couponItem = coupon;
				}
				else if (!PayFor(reply, KMGoodsType.CASH, ConstValue("RaceRewardGachaMorePickPrice"), ClientErrorMessage.REWARD_PLAY_CHANNEL_NOT_ENOUGH_CASH_MONEY))
					break;
				m_picked.Add(m_cards[1]);
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyMagicBox:
				{
					// One box, or as many as the points pay for up to ten, each for the magic point
					// table's price; each draws a reward of the box's table.
					PacketCSRsBuyMagicBox opened = (PacketCSRsBuyMagicBox)reply;
					int price = Tables.Int(Tables.Rows("CSV/cs_MagicPoint")[0], "MagicPoint");
					int boxes = ((PacketCSRqBuyMagicBox)request).IsOneMoreOpen ? Math.Max(1, Math.Min(10, m_player.Balance(KMGoodsType.MAGICPOINT) / price)) : 1;
					if (!PayFor(reply, KMGoodsType.MAGICPOINT, price * boxes, ClientErrorMessage.MAGICBOX_NOT_ENOUGH_POINT))
						break;
					List<int> rewards = new List<int>();
					List<KMUserItem> items = new List<KMUserItem>();
					for (int box = 0; box < boxes; ++box)
					{
						rewards.Add(Tables.Int(Draw(Tables.Rows("CSV/cs_Magicboxiteminfo"), "Rate1"), "RewardId"));
						Dictionary<string, string> reward = Tables.Row("CSV/cs_Items", "Id", rewards[box]);
						items.Add(m_player.AddItem(Tables.Int(reward, "TargetItemId"), 1));
					}
					opened._rewardItemID = rewards.ToArray();
					((PacketCSSnUserItem)Add(after, C2SPacketEnum.CMD_PacketCSSnUserItem, null)).itemArr = items.ToArray();
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuySpecialItem:
				{
					// The special store's row of the serial number that the client sends: its item for
					// the goods of the pair that the request names (02 when its goal is met, else 01).
					PacketCSRqBuySpecialItem buy = (PacketCSRqBuySpecialItem)request;
					Dictionary<string, string> row = Tables.Row("CSV/cs_SpecialStore", "SerialNumber", buy.SerialNumber);
					string pair = buy.GoalState ? "02" : "01";
					if (PayFor(reply, (KMGoodsType)Tables.Int(row, "GoodsID" + pair), Tables.Int(row, "GoodsValue" + pair), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_CURRNECY))
						((PacketCSRsBuySpecialItem)reply).SpecialItem = Bought(Tables.Int(row, "ItemID"), false);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqTotalGacha:
			case C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull:
				{
					// The total gacha of the bill's goods, one part or ten of any kind.
					bool ten = requestCode == C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull;
					bool high = GoodsOfBill((byte)request.GetType().GetField("BillType").GetValue(request)) == KMGoodsType.CASH;
					eGachaTypeInfo gacha = ten ? (high ? eGachaTypeInfo.TOTAL_HIGH_GACHA_TEN : eGachaTypeInfo.TOTAL_NORMAL_GACHA_TEN) : high ? eGachaTypeInfo.TOTAL_HIGH_GACHA : eGachaTypeInfo.TOTAL_NORMAL_GACHA;
					reply.GetType().GetField("GachaItemArray").SetValue(reply, DrawGacha(reply, gacha, ten ? 10 : 1, row => true));
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqGacha:
				{
					// The parts gacha of the type: bodies, or spoilers and wheels, one or ten.
					eGachaTypeInfo gacha = (eGachaTypeInfo)((PacketCSRqGacha)request).GachaType;
					bool bodies = gacha == eGachaTypeInfo.BODY_NOMAL_ONE || gacha == eGachaTypeInfo.BODY_HIGH_ONE || gacha == eGachaTypeInfo.BODY_NOMAL_TEN || gacha == eGachaTypeInfo.BODY_HIGH_TEN;
					bool ten = gacha.ToString().EndsWith("_TEN", StringComparison.Ordinal);
					((PacketCSRsGacha)reply).GachaItemArray = DrawGacha(reply, gacha, ten ? 10 : 1,
						row => (Tables.Int(row, "PartsType") == (int)ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Body) == bodies);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial:
				// The tutorial's free draw from its gacha's parts (the body gacha's); the tutorial is
				// done.
				m_player.CompleteTutorial((byte)KMTutorialType.GACHA_TUTORIAL);
				((PacketCSRsCompleteGachaTutorial)reply).GachaItem = DrawPart(row => Tables.Int(row, "PartsType") == (int)ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Body);
				break;
			case C2SPacketEnum.CMD_PacketCSRqGachaGuageBonus:
				{
					// A bonus of the gauge's level (BONUS_WHEEL: level 1, spoiler 2, body 3), drawn
					// from the parts of that kind.
					eGachaTypeInfo bonus = (eGachaTypeInfo)((PacketCSRqGachaGuageBonus)request).BillType;
					ZpStore_GachaDialog.STORE_GACHA_PATSTYPE parts = bonus == eGachaTypeInfo.BONUS_BODY ? ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Body : bonus == eGachaTypeInfo.BONUS_SPOILER ? ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Spoiler : ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Wheel;
					PacketCsRsGachaGuagePoint gauge = m_player.Gauge;
					int left = bonus == eGachaTypeInfo.BONUS_BODY ? gauge.TriLevelGachaCount : bonus == eGachaTypeInfo.BONUS_SPOILER ? gauge.TwoLevelGachaCount : gauge.OneLevelGachaCount;
					if (left <= 0)
					{
						SetGauge(reply);
						SetRetCode(reply, ClientErrorMessage.ITEM_GACHA_FAIL);
						break;
					}
					if (bonus == eGachaTypeInfo.BONUS_BODY)
						--gauge.TriLevelGachaCount;
					else if (bonus == eGachaTypeInfo.BONUS_SPOILER)
						--gauge.TwoLevelGachaCount;
					else
						--gauge.OneLevelGachaCount;
					((PacketCSRsGachaGuageBonus)reply).GachaItemArray = new KMBuyItemInfo[] { DrawPart(row => Tables.Int(row, "PartsType") == (int)parts) };
					SetGauge(reply);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqGachaPaint:
				{
					// A paint of the paint gacha's table for the bill's goods, for the equipped body,
					// joins the player's items; a gold bill is the high-grade draw. Both are paid in silver at their gacha row's
					// price, as the dialog shows and checks them.
					PacketCSRqGachaPaint draw = (PacketCSRqGachaPaint)request;
					KMGoodsType goods = GoodsOfBill(draw.SilverBillType);
					if (!PayFor(reply, KMGoodsType.GAMEMONEY, GachaPrice(goods == KMGoodsType.CASH ? eGachaTypeInfo.PAINT_HIGH_GACHA : eGachaTypeInfo.PAINT_NORMAL_GACHA, KMGoodsType.GAMEMONEY), ClientErrorMessage.ITEM_GACHA_NOT_ENOUGH_COST))
						break;
					int roll = s_random.Next(10000);
					List<Dictionary<string, string>> paints = Tables.Rows("CSV/cs_PaintGachaChance").FindAll(row => Tables.Int(row, "GoodsType") == (int)goods);
					Dictionary<string, string> paint = paints.Find(row => roll < Tables.Int(row, "Chance")) ?? paints[paints.Count - 1];
					((PacketCSRsGachaPaint)reply).bodyItemUID = EquippedBody();
					((PacketCSRsGachaPaint)reply).acqurePaintItemID = m_player.AddItem(Tables.Int(paint, "PaintID"), 1).itemId;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyPaint:
				{
					// The paint's shop row, for the equipped body; the paint joins the player's items.
					Dictionary<string, string> row = Tables.Row("CSV/cs_Shopiteminfo", "SN", ((PacketCSRqBuyPaint)request).SerialNumber);
					KMGoodsType goods = (KMGoodsType)Tables.Int(row, "GoodsType");
					if (!PayFor(reply, goods, Tables.Int(row, "PriceValue"), ClientErrorMessage.BUY_PAINT_FAIL))
						break;
					((PacketCSRsBuyPaint)reply).bodyItemUID = EquippedBody();
					((PacketCSRsBuyPaint)reply).acquirePaintItemID = m_player.AddItem(Tables.Int(row, "ItemID"), 1).itemId;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen:
				{
					// A locked stage opens for the const table's price in stars; an episode's first
					// stage is the next episode's open (the favour dialog's pay), at its own price.
					short stageNumber = ((PacketCSRqCareerForcedOpen)request).stageNumber;
					if (PayFor(reply, KMGoodsType.CASH, ConstValue(stageNumber % 100 == 1 ? "CareerNextEpisodeGoldOpenPrice" : "CareerGoldOpenPrice"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
						m_player.Stage(stageNumber);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyDailyStage:
				// A daily stage's play costs what the client asks for it, the forced open's price.
				if (PayFor(reply, KMGoodsType.CASH, ConstValue("CareerGoldOpenPrice"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
					CountDailyPlays(((PacketCSRqBuyDailyStage)request).stageNumber, 1, after);
				break;
			case C2SPacketEnum.CMD_PacketCSRqSellItems:
				{
					// Each part sold pays the sell table's price for its class and rarity.
					PacketCSRsSellItems sold = (PacketCSRsSellItems)reply;
					List<KMUserItem> items = new List<KMUserItem>();
					foreach (long itemUid in ((PacketCSRqSellItems)request).SellItems)
						items.Add(m_player.Item(itemUid));
					if (items.Contains(null))
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_SELL_ERROR_NOT_FOUND_SELL_INFO);
						break;
					}
					foreach (KMUserItem item in items)
					{
						int rare = Tables.Int(Tables.Row("Table/cs_CarParts", "i_Index", item.itemId), "i_RareFlag");
						sold.TotalSellPrice += Tables.Int(Tables.Rows("CSV/cs_SellPrice").Find(row => Tables.Int(row, "ItemClass") == item.itemClass && Tables.Int(row, "IsRare") == rare), "SellPrice");
						m_player.Items.Remove(item);
					}
					m_player.Add(KMGoodsType.GAMEMONEY, sold.TotalSellPrice);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUpgradeItem:
			case C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold:
				{
					// The part's next level for the upgrade price table's silver at its level, or
					// that price in stars (at the exchange rate, as the upgrade slot that asks for
					// it shows it).
					bool stars = requestCode == C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold;
					KMUserItem item = m_player.Item((long)request.GetType().GetField("itemUid").GetValue(request));
					if (item == null)
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_UPGRADE_NOT_EXIST_ITEM);
						break;
					}
					ZpPrice price = new ZpPrice(Tables.Int(Tables.Row("CSV/cs_PartsUpgradePrice", "Index", item.itemId), "Level" + item.upgradeLevel));
					if (stars)
						price.ChangePriceType(KMGoodsType.CASH, false);
					if (!PayFor(reply, stars ? KMGoodsType.CASH : KMGoodsType.GAMEMONEY, price.Value, stars ? ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_GOLD : ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_SILVER))
						break;
					reply.GetType().GetField("targetItemId").SetValue(reply, item.itemId);
					reply.GetType().GetField("targetItemLevel").SetValue(reply, ++item.upgradeLevel);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUpdateNickName:
				// A new nickname for the const table's price in stars.
				if (PayFor(reply, KMGoodsType.CASH, ConstValue("Nickname_Change_GoldPrice"), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
					m_player.Nickname = ((PacketCSRqUpdateNickName)request).NickName;
				break;
			case C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha:
				{
					// The random consumable, for the price of the room's buys so far (past the table,
					// its last row), drawn from the consumables of the room's kind (a booster in a
					// speed room).
					PacketCSRsBuyConsumableGacha drawn = (PacketCSRsBuyConsumableGacha)reply;
					List<Dictionary<string, string>> prices = Tables.Rows("CSV/cs_Magicboxitem_Pricesalerate");
					Dictionary<string, string> price = prices.Find(row => Tables.Int(row, "Count") == m_consumableDraws) ?? prices[prices.Count - 1];
					if (!PayFor(reply, KMGoodsType.GAMEMONEY, Tables.Int(price, "Price"), ClientErrorMessage.GAME_ROOM_NOT_ENOUGH_RARA_BUY_CONSUMABLE_GACHA))
						break;
					m_consumableDraws++;
					bool speed = Room.byGameMode == (byte)SolleNixMode.SPEED || Room.byGameMode == (byte)SolleNixMode.LEAGUE_SPEED;
					List<Dictionary<string, string>> consumables = Tables.Rows("Table/cs_ConsumeItem").FindAll(row => (Tables.Int(row, "i_Index") / 52000000 == 1) == speed);
					drawn.firstGacha = Tables.Int(consumables[s_random.Next(consumables.Count)], "i_Index");
				}
				break;
			default:
				return Garage(requestCode, request, reply, after);
			}
			return true;
		}

		// The goods that a gacha request's bill names: the store's price type (PriceType.CASH) or the
		// goods themselves (KMGoodsType.CASH) for stars, else silver.
		private static KMGoodsType GoodsOfBill(byte bill)
		{
			return bill == PriceType.CASH || bill == (byte)KMGoodsType.CASH ? KMGoodsType.CASH : KMGoodsType.GAMEMONEY;
		}

		// The gacha table's price of the gacha type in the goods; 0 where the table has no such row.
		private static int GachaPrice(eGachaTypeInfo gacha, KMGoodsType goods)
		{
			Dictionary<string, string> row = Tables.Rows("CSV/cs_Gacha_info").Find(info => Tables.Int(info, "GachaType") == (int)gacha && Tables.Int(info, "GoodsType") == (int)goods);
			return Tables.Int(row, "DefaultPrice");
		}

		// A row drawn as the client's tables draw (ZpCSVCarPartsGachaInfo.GetRandomItem): a roll
		// below 10,000 passes each row's rate in turn, and stops at the row whose rate is above
		// what is left; the last row when the rates leave the roll over.
		private static Dictionary<string, string> Draw(List<Dictionary<string, string>> rows, string rateColumn)
		{
			int roll = s_random.Next(10000);
			foreach (Dictionary<string, string> row in rows)
			{
				if (roll < Tables.Int(row, rateColumn))
					return row;
				roll -= Tables.Int(row, rateColumn);
			}
			return rows[rows.Count - 1];
		}

		// The gacha of the type (its row of cs_Gacha_info) for the row's price in its goods: the
		// count of parts, each drawn from the parts gacha table's rows of those goods (BillType)
		// that match, a point more on the gauge for each (a mark of the gauge that the points reach,
		// 10, 20 or 30, gives one more bonus of its level). None, with the reply's failure code,
		// where the table has no row of the type or no part for it, or the balance is short.
		private KMBuyItemInfo[] DrawGacha(object reply, eGachaTypeInfo gacha, int count, Predicate<Dictionary<string, string>> match)
		{
			Dictionary<string, string> info = Tables.Row("CSV/cs_Gacha_info", "GachaType", (int)gacha);
			KMGoodsType goods = (KMGoodsType)Tables.Int(info, "GoodsType");
			Predicate<Dictionary<string, string>> parts = row => Tables.Int(row, "BillType") == (int)goods && match(row);
			if (info == null || !Tables.Rows("CSV/cs_CarPartsGacha").Exists(parts))
			{
				SetRetCode(reply, ClientErrorMessage.ITEM_GACHA_FAIL);
				return new KMBuyItemInfo[0];
			}
			if (!PayFor(reply, goods, Tables.Int(info, "DefaultPrice"), ClientErrorMessage.ITEM_GACHA_NOT_ENOUGH_COST))
				return new KMBuyItemInfo[0];
			PacketCsRsGachaGuagePoint gauge = m_player.Gauge;
			gauge.OneLevelGachaCount += gauge.GuagePoint < 10 && gauge.GuagePoint + count >= 10 ? 1 : 0;
			gauge.TwoLevelGachaCount += gauge.GuagePoint < 20 && gauge.GuagePoint + count >= 20 ? 1 : 0;
			gauge.TriLevelGachaCount += gauge.GuagePoint < 30 && gauge.GuagePoint + count >= 30 ? 1 : 0;
			gauge.GuagePoint += count;
			SetGauge(reply);
			return Enumerable.Range(0, count).Select(draw => DrawPart(parts)).ToArray();
		}

		// A part drawn from the parts gacha table's rows that match, new in the inventory.
		private KMBuyItemInfo DrawPart(Predicate<Dictionary<string, string>> match)
		{
			return Bought(Tables.Int(Draw(Tables.Rows("CSV/cs_CarPartsGacha").FindAll(match), "Rate"), "ItemID"), false);
		}

		// The gauge as it stands, on a gacha reply.
		private void SetGauge(object reply)
		{
			foreach (string field in new[] { "GuagePoint", "OneLevelGachaCount", "TwoLevelGachaCount", "TriLevelGachaCount" })
				reply.GetType().GetField(field).SetValue(reply, typeof(PacketCsRsGachaGuagePoint).GetField(field).GetValue(m_player.Gauge));
		}

		// The uid of the equipped body, which a paint is for.
		private long EquippedBody()
		{
			KMUserItem body = m_player.Items.Find(item => item.isEquip && Tables.Int(Tables.Row("Table/cs_CarParts", "i_Index", item.itemId), "i_PartsType") == (int)ZpStore_GachaDialog.STORE_GACHA_PATSTYPE.StoreGacha_Body);
			return body != null ? body.itemUid : 0;
		}

		// A value of the client's const table, by its key (a price, e.g. CareerGoldOpenPrice).
		private static int ConstValue(string key)
		{
			return Tables.Int(Tables.Row("CSV/cs_ConstvalueTable", "Key", key), "Value");
		}

		// Takes the price from the player's balance of the goods; a short balance gets the reply's
		// failure code and false.
		private bool PayFor(object reply, KMGoodsType goods, int price, ClientErrorMessage shortCode)
		{
			if (m_player.Pay(goods, price))
				return true;
			SetRetCode(reply, shortCode);
			Console.WriteLine("  " + price + " " + goods + " asked, " + m_player.Balance(goods) + " held: " + shortCode);
			return false;
		}

		// A new item of the id in the inventory, as a reply carries it.
		private KMBuyItemInfo Bought(int itemId, bool isEquip)
		{
			KMBuyItemInfo item = m_player.AddBought(itemId);
			item.isEquip = m_player.Item(item.itemUID).isEquip = isEquip;
			return item;
		}
	}
}
