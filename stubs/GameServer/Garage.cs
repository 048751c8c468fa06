// Stand-in for the game's server: the garage's requests on the run's inventory (PlayerRun.cs),
// each at the price and with the result that the client's own tables give (Tables.cs), as the
// garage computes them for its screens: an enhance (cs_PartsUpgrade), a hidden skill drawn
// (cs_AffectGachaInfo) and upgraded (cs_AffectUpgrade), a property unlocked (cs_AffectPoint), a
// part made of a recipe (cs_MakeParts), elements composed (cs_ElementCompose), a part evolved
// (cs_EvolutionTree), two parts made one (cs_Alchemy), parts disassembled into the element of
// their class (cs_Element), an item equipped in place of the one of its kind.
using System;
using System.Collections.Generic;
using System.Linq;
using AldaRo;

namespace GameServer
{
	public sealed partial class Responder
	{
		// The hidden-skill draws paid since the gacha was released (a request with no reply), which
		// price the next.
		private int m_skillDraws;

		// The garage's requests; false for the others.
		private bool Garage(C2SPacketEnum requestCode, object request, object reply, List<KeyValuePair<int, object>> after)
		{
			switch (requestCode)
			{
			case C2SPacketEnum.CMD_PacketCSRqEquipOneItem:
			case C2SPacketEnum.CMD_PacketCSRqEquipItem:
				{
					// The item, or each item of the list and its costume, takes the place of the one
					// of its kind.
					PacketCSRqEquipItem list = request as PacketCSRqEquipItem;
					List<KMUserItem> items = (list == null ? new[] { ((PacketCSRqEquipOneItem)request).itemUID } : list.itemUids.Concat(new[] { list.costumeItemUID }).Where(uid => uid != 0))
						.Select(m_player.Item).ToList();
					if (items.Contains(null))
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_EQUIP_FAIL);
						break;
					}
					foreach (KMUserItem item in items)
					{
						foreach (KMUserItem other in m_player.Items.Where(other => Kind(other.itemId) == Kind(item.itemId)))
							other.isEquip = false;
						item.isEquip = true;
					}
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqItemEnhance:
				{
					// The materials' parts exp, each at the price the part's class and level give,
					// raises the part a level for each level's need it covers.
					PacketCSRqItemEnhance enhance = (PacketCSRqItemEnhance)request;
					PacketCSRsItemEnhance enhanced = (PacketCSRsItemEnhance)reply;
					KMUserItem item = m_player.Item(enhance.EnhanceItemUID);
					List<KMUserItem> materials = enhance.ConsumeItemUIDLIst.Select(itemUid => m_player.Item(itemUid)).ToList();
					if (item == null || materials.Contains(null))
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_NOT_EXIST);
						break;
					}
					List<Dictionary<string, string>> levels = Tables.Rows("CSV/cs_PartsUpgrade").FindAll(row => Tables.Int(row, "ItemClass") == item.itemClass);
					int exp = materials.Sum(material => Tables.Int(Part(material.itemId), "i_PartsExp"));
					int price = Tables.Int(levels.Find(row => Tables.Int(row, "Level") == item.upgradeLevel), "GoldParam") * exp;
					if (!PayFor(reply, GoodsOfBill(enhance.byPriceType), GoodsOfBill(enhance.byPriceType) == KMGoodsType.CASH ? StarPrice(price) : price, ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_SILVER))
						break;
					exp += item.ExpPoint;
					Dictionary<string, string> next;
					while ((next = levels.Find(row => Tables.Int(row, "Level") == item.upgradeLevel + 1)) != null && exp >= Tables.Int(next, "NeedExp"))
					{
						exp -= Tables.Int(next, "NeedExp");
						++item.upgradeLevel;
					}
					item.ExpPoint = exp;
					m_player.Items.RemoveAll(materials.Contains);
					enhanced.EnhanceItemLevel = item.upgradeLevel;
					enhanced.ItemExpPoint = item.ExpPoint;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill:
				{
					// A skill of the skill gacha's table for the part's class. The first opens free;
					// a draw on an open skill takes a hidden-skill coupon, or stars at the const
					// table's price for the paid draws since the gacha was released (the first, the
					// second, then the most discounted), as the garage prices it. The skill keeps its
					// level (a part without one opens at level 1), as the client keeps it.
					PacketCSRqOpenHiddenSkill open = (PacketCSRqOpenHiddenSkill)request;
					KMUserItem item = m_player.Item(open.itemUid);
					List<Dictionary<string, string>> skills = item == null ? null : Tables.Rows("CSV/cs_AffectGachaInfo").FindAll(row => Tables.Int(row, "Class") == item.itemClass);
					if (item == null || skills.Count == 0)
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_OPEN_HIDDEN_SKILL_NOT_EXIST_ITEM);
						break;
					}
					KMCouponItem coupon = m_player.Coupons.Find(held => held.Quantity > 0 && Tables.Row("Table/cs_Coupon", "i_Index", held.ItemID)?["s_Type"] == KMCouponType.GACHA_HIDDEN_SKILL.ToString());
					if (item.isOpenSkill && open.IsUseCoupon && coupon == null)
					{
						SetRetCode(reply, ClientErrorMessage.COUPON_USE_FAIL_NOT_HAS_COUPON);
						break;
					}
					string[] prices = { "AffectGachaprice", "AffectGachaSecondprice", "AffectGachaMaxDiscountprice" };
					if (item.isOpenSkill && !open.IsUseCoupon && !PayFor(reply, KMGoodsType.CASH, ConstValue(prices[Math.Min(m_skillDraws, 2)]), ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_GOLD))
						break;
					if (item.isOpenSkill && open.IsUseCoupon)
					{
						--coupon.Quantity;
						((PacketCSNtUpdateCouponQuantity)Add(after, C2SPacketEnum.CMD_PacketCSNtUpdateCouponQuantity, null)).couponItem = coupon;
					}
					else if (item.isOpenSkill)
						++m_skillDraws;
					item.isOpenSkill = true;
					item.SkillInfo = item.SkillInfo ?? new KMSkillInfo { SkillLevel = 1 };
					item.SkillInfo.SkillID = Tables.Int(Draw(skills, "GachaRating"), "ID");
					((PacketCSRsOpenHiddenSkill)reply).skillID = item.SkillInfo.SkillID;
					// A part whose table row draws its skill (i_AffectFlag) gets a draw, which the client
					// plays as the skill gacha; another opens its skill at its max level.
					((PacketCSRsOpenHiddenSkill)reply).bGacha = Tables.Int(Part(item.itemId), "i_AffectFlag") != 0;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold:
			case C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar:
				{
					// The skill's next level for its row's delivery price and its element. The client
					// holds the price in stars and shows it in silver at the minimum exchange rate
					// (ZpPrice), the price that each of the upgrade pop-up's buttons asks.
					bool stars = requestCode == C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar;
					KMUserItem item = m_player.Item((long)request.GetType().GetField("ItemUID").GetValue(request));
					Dictionary<string, string> row = item == null ? null : Tables.Rows("CSV/cs_AffectUpgrade").Find(level => Tables.Int(level, "ItemClass") == item.itemClass && Tables.Int(level, "Level") == item.SkillInfo.SkillLevel + 1);
					if (row == null || !m_player.Holds(Tables.Int(row, "ElementID"), Tables.Int(row, "ElementCount")))
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_UPGRADE_FAIL_INVALID_CONDITION);
						break;
					}
					ZpPrice price = new ZpPrice(KMGoodsType.CASH, Tables.Int(row, "DeliveryPrice"));
					if (!stars)
						price.ChangePriceType(KMGoodsType.GAMEMONEY, true);
					if (!PayFor(reply, stars ? KMGoodsType.CASH : KMGoodsType.GAMEMONEY, price.Value, stars ? ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_GOLD : ClientErrorMessage.ITEM_UPGRADE_NOT_ENOUGH_SILVER))
						break;
					m_player.Use(Tables.Int(row, "ElementID"), Tables.Int(row, "ElementCount"));
					++item.SkillInfo.SkillLevel;
					reply.GetType().GetField("SkillInfo").SetValue(reply, item.SkillInfo);
					reply.GetType().GetField("ElementItemID").SetValue(reply, Tables.Int(row, "ElementID"));
					reply.GetType().GetField("ElementQty").SetValue(reply, Tables.Int(row, "ElementCount"));
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqUnLockProperty:
				{
					// The property opens for the price of its mastery level.
					PacketCSRqUnLockProperty unlock = (PacketCSRqUnLockProperty)request;
					KMUserItem item = m_player.Item(unlock.ItemUID);
					KMPropertyInfo property = item == null ? null : Array.Find(item.PropertyInfoArray, info => info.PropertyID == unlock.PropertyID);
					if (property == null)
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_NOT_EXIST);
						break;
					}
					// The level's row, the next level's once its exp reaches the level's total, as the
					// garage shows the price.
					Dictionary<string, string> row = Tables.Row("CSV/cs_AffectPoint", "Level", property.MasteryLevel);
					if (property.MasteryExp >= Tables.Int(row, "TotalExp"))
						row = Tables.Row("CSV/cs_AffectPoint", "Level", property.MasteryLevel + 1) ?? row;
					if (!PayFor(reply, (KMGoodsType)Tables.Int(row, "GoodsType"), Tables.Int(row, "Price"), ClientErrorMessage.PROPERTY_NOT_ENOUGH_MONEY))
						break;
					property.IsLock = false;
					((PacketCSRsUnLockProperty)reply).item = item;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqMakeProduct:
				{
					// The recipe's part, for its price, of its ingredients; the recipe is used up.
					PacketCSRsMakeProduct made = (PacketCSRsMakeProduct)reply;
					KMProductItem recipe = m_player.Products.Find(product => product.ItemUID == ((PacketCSRqMakeProduct)request).nItemUID);
					Dictionary<string, string> row = recipe == null ? null : Tables.Row("CSV/cs_MakeParts", "RecipeItemID", recipe.ItemID);
					List<KeyValuePair<int, int>> ingredients = new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(Tables.Int(row, "RecipeItemID"), 1) };
					for (int ingredient = 1; Tables.Int(row, "IngredientID_" + ingredient) != 0; ++ingredient)
						ingredients.Add(new KeyValuePair<int, int>(Tables.Int(row, "IngredientID_" + ingredient), Tables.Int(row, "IngredientCount_" + ingredient)));
					if (row == null || !ingredients.All(use => m_player.Holds(use.Key, use.Value))
					    || !PayFor(reply, (KMGoodsType)Tables.Int(row, "PriceType"), Tables.Int(row, "Price"), ClientErrorMessage.PRODUCTION_NOT_SATISFY_REQUIREMENT))
					{
						SetRetCode(reply, ClientErrorMessage.PRODUCTION_NOT_SATISFY_REQUIREMENT);
						break;
					}
					made.consumedItems = ingredients.Select(use => m_player.Use(use.Key, use.Value)).ToArray();
					made.producedItem = m_player.AddItem(Tables.Int(row, "ResultItemID"), 1);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqElementCompose:
				{
					// Each compose of the count asked takes the quantity of the element that its row
					// (the one that makes an element, as the synthesis pop-up lists it) names, for the
					// row's price, and makes one element of the row's result.
					PacketCSRqElementCompose compose = (PacketCSRqElementCompose)request;
					PacketCSRsElementCompose composed = (PacketCSRsElementCompose)reply;
					KMProductItem material = compose.ComposeItem.Length > 0 ? m_player.Products.Find(product => product.ItemUID == compose.ComposeItem[0].ItemUID) : null;
					Dictionary<string, string> row = material == null ? null : Tables.Rows("CSV/cs_ElementCompose").Find(info => Tables.Int(info, "MaterialElementID") == material.ItemID && Tables.Int(info, "ResultElementID") != 0);
					int count = compose.ComposeCount;
					if (row == null || count <= 0 || !m_player.Holds(material.ItemID, Tables.Int(row, "ComposeMinQuantity") * count)
					    || !PayFor(reply, KMGoodsType.GAMEMONEY, Tables.Int(row, "ComposePrice") * count, ClientErrorMessage.PRODUCTION_NOT_SATISFY_REQUIREMENT))
					{
						SetRetCode(reply, ClientErrorMessage.PRODUCTION_NOT_SATISFY_REQUIREMENT);
						break;
					}
					KMProductItem used = m_player.Use(material.ItemID, Tables.Int(row, "ComposeMinQuantity") * count);
					composed.ComposeItem = new KMChangeComposeItemInfo[] { new KMChangeComposeItemInfo { ItemUID = used.ItemUID, Quantity = used.Quantity } };
					KMProductItem result = m_player.AddProduct(Tables.Int(row, "ResultElementID"), count, material.ItemType);
					composed.ResultItem = new KMProductItem { ItemUID = result.ItemUID, ItemID = result.ItemID, Quantity = count, ItemType = result.ItemType };
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqItemEvolution:
				{
					// The part becomes the one its evolution tree names, for the tree's price and
					// kit, at the first level, equipped as it was.
					PacketCSRsItemEvolution evolved = (PacketCSRsItemEvolution)reply;
					KMUserItem item = m_player.Item(((PacketCSRqItemEvolution)request).BaseItemUID);
					Dictionary<string, string> row = item == null ? null : Tables.Row("CSV/cs_EvolutionTree", "BaseItemID", item.itemId);
					if (row == null || !m_player.Holds(Tables.Int(row, "ElementID"), Tables.Int(row, "ElementQuantity")))
					{
						SetRetCode(reply, ClientErrorMessage.EVOULTION_IS_NOT_ENOUGH_ELEMENT);
						break;
					}
					if (!PayFor(reply, KMGoodsType.GAMEMONEY, Tables.Int(row, "Cost"), ClientErrorMessage.EVOULTION_IS_NOT_ENOUGH_GOODS))
						break;
					m_player.Use(Tables.Int(row, "ElementID"), Tables.Int(row, "ElementQuantity"));
					item.itemId = Tables.Int(row, "EvolutionItemID");
					item.itemClass = (byte)Tables.Int(Part(item.itemId), "i_Class");
					item.upgradeLevel = 1;
					evolved.EvolutionTreeID = Tables.Int(row, "EvolutionID");
					evolved.EvolutionItem = item;
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqItemCompose:
				{
					// The parts, each at its class's and type's price, make a part of the class that
					// the table names, of the same type.
					PacketCSRqItemCompose compose = (PacketCSRqItemCompose)request;
					List<KMUserItem> parts = compose.ComposeItemUIDList.Select(itemUid => m_player.Item(itemUid)).ToList();
					List<Dictionary<string, string>> rows = parts.Select(part => part == null ? null : Tables.Rows("CSV/cs_Alchemy").Find(row => Tables.Int(row, "ItemClass") == part.itemClass && Tables.Int(row, "PartsType") == Tables.Int(Part(part.itemId), "i_PartsType"))).ToList();
					if (parts.Count == 0 || rows.Contains(null))
					{
						SetRetCode(reply, ClientErrorMessage.ITEM_NOT_EXIST);
						break;
					}
					int price = 0;
					for (int i = 0; i < parts.Count; ++i)
					{
						bool rare = Tables.Int(Part(parts[i].itemId), "i_RareFlag") != 0;
						bool same = parts.Count(part => Tables.Int(Part(part.itemId), "i_PartsType") == Tables.Int(rows[i], "PartsType")) > 1;
						price += (int)Math.Floor(Tables.Int(rows[i], "DefaultPrice") * (rare ? Tables.Int(rows[i], "RareRate") : 1) * (same ? Tables.Int(rows[i], "SamePartsRate") : 1f));
					}
					KMGoodsType goods = GoodsOfBill(compose.byPriceType);
					if (!PayFor(reply, goods, goods == KMGoodsType.CASH ? StarPrice(price) : price, ClientErrorMessage.ITEM_BUY_NOT_ENOUGH_CURRNECY))
						break;
					Dictionary<string, string> made = Tables.Rows("Table/cs_CarParts").Find(row => Tables.Int(row, "i_Class") == Tables.Int(rows[0], "LimitedClass") && Tables.Int(row, "i_PartsType") == Tables.Int(rows[0], "PartsType"));
					m_player.Items.RemoveAll(parts.Contains);
					((PacketCSRsItemCompose)reply).ResultItem = m_player.AddItem(Tables.Int(made, "i_Index"), 1);
				}
				break;
			case C2SPacketEnum.CMD_PacketCSRqDecomposeItem:
				{
					// Each part gives the element of its class, as many as its decompose count.
					List<KMProductItem> elements = new List<KMProductItem>();
					foreach (KMUserItem part in ((PacketCSRqDecomposeItem)request).nItemUID.Select(itemUid => m_player.Item(itemUid)).Where(part => part != null).ToList())
					{
						Dictionary<string, string> element = Tables.Rows("Table/cs_Element").Find(row => Tables.Int(row, "i_Class") == part.itemClass);
						KMProductItem added = m_player.AddProduct(Tables.Int(element, "i_index"), Tables.Int(Part(part.itemId), "i_Decompose"), (byte)KMProductItemType.ELEMENT);
						elements.Add(new KMProductItem { ItemUID = added.ItemUID, ItemID = added.ItemID, Quantity = Tables.Int(Part(part.itemId), "i_Decompose"), ItemType = added.ItemType });
						m_player.Items.Remove(part);
					}
					((PacketCSRsDecomposedItem)reply).kResultElementItem = elements.ToArray();
				}
				break;
			default:
				return false;
			}
			return true;
		}

		// The part's row of the parts table, or null.
		private static Dictionary<string, string> Part(int itemId)
		{
			return Tables.Row("Table/cs_CarParts", "i_Index", itemId);
		}

		// What an equipped item takes the place of: a part of its type, a character, a costume of
		// its character.
		internal static string Kind(int itemId)
		{
			if (Part(itemId) != null)
				return "part " + Tables.Int(Part(itemId), "i_PartsType");
			if (Tables.Row("Table/cs_DefaultCharacter", "i_Index", itemId) != null)
				return "character";
			Dictionary<string, string> costume = Tables.Row("Table/cs_Costume", "i_Index", itemId);
			return costume != null ? "costume " + Tables.Int(costume, "i_AvartarType") : "item " + itemId;
		}

		// A price in silver as the garage offers it in stars: a star for each exchange ratio of
		// silver, at least one.
		private static int StarPrice(int price)
		{
			return Math.Max(1, price / ZpPrice.GetExchangeRatio);
		}
	}
}
