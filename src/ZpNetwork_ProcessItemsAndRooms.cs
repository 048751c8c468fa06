/*
 * Applies the server's replies and notices for the garage, store, room and career areas to the
 * client's state. Each Process…Packet method switches on the packet code and casts the body to
 * that code's packet type. It returns false only from its default case, so the caller can offer
 * the code to another area; true means the code was taken, even when the reply was a refusal.
 * Replies to a request pass the request's code and the retCode to CheckReply, while notices and
 * some replies pass only the retCode to CheckAndHandleErrorMessage. On success a case updates the
 * shared inventory (ZpGlobals.s_ScriptInventoryM), the player in ZpGlobals.PlayerM, the room or
 * the career manager, and only then broadcasts through ZpEventListener so the screens read the new
 * values. Small helpers after each switch hold the steps that several cases share.
 */
using UnityEngine;
using AldaRo;

/// <summary>
/// The replies of the garage, store, room and career areas, handed on by ProcessPacketTCP. Each
/// method returns false for a code it does not handle. A reply stores what it carries where the
/// screens read it, then raises the event its screen waits for; a failed retCode shows the server's
/// error and takes the failure branch of that screen.
/// </summary>
public partial class ZpNetwork : MonoBehaviour
{
	#region Garage
	/// <summary>
	/// Takes inventory notices and the replies for equipping, selling, decomposing, composing,
	/// making, exchanging, upgrading and painting. The inventory is fetched once before the switch
	/// and shared by every case. Every listed code returns true, whether or not its retCode was a
	/// success.
	/// </summary>
	private bool ProcessGaragePacket(C2SPacketEnum InCode, object InBody)
	{
		ZpInventory inventory = ZpGlobals.s_ScriptInventoryM;
		switch (InCode)
		{
		// A plain add notice carries only new items; AddUserItems does nothing when the array is
		// null.
		case C2SPacketEnum.CMD_PacketCSNtAddInventory:
			AddUserItems((InBody as PacketCSNtAddInventory).AddItemArray);
			break;

		case C2SPacketEnum.CMD_PacketCSNtGainItem:
			{
				PacketCSNtGainItem packet = InBody as PacketCSNtGainItem;
				// New items go in first; the changed counts of items already held then go through
				// UpdateProductItem one at a time, and a null modify list is skipped.
				AddUserItems(packet.AddItems);
				if (packet.modifyItemsInfo != null)
				{
					foreach (KMModifyItemInfo modify in packet.modifyItemsInfo)
						inventory.UpdateProductItem(modify);
				}
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtChangeInventoryInfo:
			{
				PacketCSNtChangeInventoryInfo packet = InBody as PacketCSNtChangeInventoryInfo;
				// A refused change leaves the inventory untouched: nothing is added or removed.
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// Additions run before deletions, so a uid that appears in both arrays ends up
				// removed.
				AddUserItems(packet.AddItems);
				if (packet.DelItems != null)
				{
					foreach (KMUserItem item in packet.DelItems)
						inventory.RemoveInventoryItem(item.itemUid);
				}
			}
			break;

		case C2SPacketEnum.CMD_PacketCSSnUserItem:
			{
				PacketCSSnUserItem packet = InBody as PacketCSSnUserItem;
				// A null array ends the case with nothing changed, and the method still returns
				// true.
				if (packet.itemArr == null)
					break;
				// A known item is replaced by the server's copy, a new one is added.
				foreach (KMUserItem item in packet.itemArr)
				{
					if (inventory.IsContainsUserInventoryByUid(item.itemUid))
						inventory.ChangeUserItem(item);
					else
						inventory.RES_AddInventoryItem(item);
				}
			}
			break;

		case C2SPacketEnum.CMD_PacketCSSnUserProductItem:
			// Three codes share one step: the product arrays they carry go straight to
			// ChangeProductItem.
			inventory.ChangeProductItem((InBody as PacketCSSnUserProductItem).productItemArr);
			break;

		case C2SPacketEnum.CMD_PacketCSNtModifyElementItemStatus:
			inventory.ChangeProductItem((InBody as PacketCSNtModifyElementItemStatus).kProducts);
			break;

		case C2SPacketEnum.CMD_PacketCSNtModifyRecipeItemStatus:
			inventory.ChangeProductItem((InBody as PacketCSNtModifyRecipeItemStatus).kProducts);
			break;

		case C2SPacketEnum.CMD_PacketCSNotiItemExpired:
			{
				PacketCSNotiItemExpired packet = InBody as PacketCSNotiItemExpired;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// An expired item that was worn is replaced by the equipment the server names, and
				// the screens rebuild their models.
				bool wasEquipped = inventory.IsContainOriginalVehicleParts(packet.ExpireItemUID) || inventory.IsContainOriginalAvatar(packet.ExpireItemUID);
				inventory.RemoveInventoryItem(packet.ExpireItemUID);
				if (packet.EquipItemUids != null)
					inventory.EquipOriginalItems(packet.EquipItemUids);
				// After the swap, the current equipment is copied back from the original equipment
				// so that both agree.
				inventory.UpdateCurrentItemValueByOriginalItemValue();
				ZpEventListener.Broadcast(NETEVENT.NET_PERIOD_ITEM_DELETE.ToString(), wasEquipped);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsEquipOneItem:
			{
				PacketCSRsEquipOneItem packet = InBody as PacketCSRsEquipOneItem;
				// REQ_ChangeEquipItems sends one change at a time; the screens go on once no change
				// is left to send, or when the server refused one.
				bool isEquipped = CheckReply(C2SPacketEnum.CMD_PacketCSRqEquipOneItem, packet.retCode);
				// The garage's grid moves its equipped mark from the item worn before.
				if (isEquipped)
				{
					ZpEventListener.Broadcast("SetEquipedItemMarkInGarageItemList", packet.itemUID);
					inventory.EquipOriginalItem(packet.itemUID);
				}
				// The || short-circuits, so after a refusal REQ_ChangeEquipItems is never called.
				// After a success it sends the next change, and the completion fires only when it
				// returns false. With three queued changes, the first two replies each send the
				// next one and the third reply broadcasts CompleteChangeEquipItems.
				if (!isEquipped || !inventory.REQ_ChangeEquipItems())
					ZpEventListener.Broadcast("CompleteChangeEquipItems");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsEquipItem:
			// The whole equipment that SendPacketChangeEquipItems sent is now the saved one.
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqEquipItem, (InBody as PacketCSRsEquipItem).retCode))
				inventory.UpdateOriginalItemValueByCurrentItemValue();
			// CompleteChangeEquipItems is broadcast on success and on refusal alike, so the
			// equipment screen always hears the end; only the saved equipment differs between the
			// two.
			ZpEventListener.Broadcast("CompleteChangeEquipItems");
			break;

		case C2SPacketEnum.CMD_PacketCSRsSellItems:
			{
				PacketCSRsSellItems packet = InBody as PacketCSRsSellItems;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqSellItems, packet.retCode))
					break;
				// The sale price is added to the current GameMoneyGold instead of replacing it
				// with a balance, as the upgrade replies do. For example, 1,200 before and a
				// TotalSellPrice of 300 leave 1,500.
				inventory.RemoveInventoryItems(packet.SellItems);
				ZpGlobals.PlayerM.GameMoneyGold += packet.TotalSellPrice;
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_PARTSITEM_SELL_RESULT.ToString(), packet.TotalSellPrice);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsDecomposedItem:
			{
				PacketCSRsDecomposedItem packet = InBody as PacketCSRsDecomposedItem;
				// This reply and the composing, enhancing and evolution replies below store
				// nothing here: on success the whole packet goes to the listening screen.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqDecomposeItem, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_DISASSEMBLE_RESULT.ToString(), packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCompleteDecomposeTutorial:
			{
				PacketCSRsCompleteDecomposeTutorial packet = InBody as PacketCSRsCompleteDecomposeTutorial;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCompleteDecomposeTutorial, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_TUTORIAL_DISASSEMBLE_RESULT.ToString(), packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsElementCompose:
			{
				PacketCSRsElementCompose packet = InBody as PacketCSRsElementCompose;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqElementCompose, packet.retCode))
					ZpEventListener.Broadcast("SuccesCompose", packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsItemCompose:
			{
				PacketCSRsItemCompose packet = InBody as PacketCSRsItemCompose;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqItemCompose, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_PARTSALCHEMY_RESULT.ToString(), packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsItemEnhance:
			{
				PacketCSRsItemEnhance packet = InBody as PacketCSRsItemEnhance;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqItemEnhance, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_STAT_ENHANCE_RESULT.ToString(), packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsItemEvolution:
			{
				PacketCSRsItemEvolution packet = InBody as PacketCSRsItemEvolution;
				// This packet carries its result in a field named Result, which is passed to
				// CheckReply in place of a retCode.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqItemEvolution, packet.Result))
					ZpEventListener.Broadcast(NETEVENT.NET_PARTS_EVOLUTION_RESULT.ToString(), packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsMakeProduct:
			{
				PacketCSRsMakeProduct packet = InBody as PacketCSRsMakeProduct;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqMakeProduct, packet.retCode))
					break;
				// The garage takes the whole reply; the tuning shop's making tab takes the part made,
				// once the recipe and its ingredients are used.
				ZpMainMenuScene mainMenu = ZpGlobals.SceneM.MainMenuScene;
				// A null main menu scene takes the else branch, so the whole packet is broadcast
				// as it is for the garage.
				if (mainMenu != null && mainMenu.InInTuning())
				{
					// The consumed recipe and ingredients update their counts before the tab hears
					// only the produced item.
					inventory.ChangeProductItem(packet.consumedItems);
					ZpEventListener.Broadcast("MakePartsConfirm", packet.producedItem);
				}
				else
					ZpEventListener.Broadcast("MakePartsConfirm", packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCompleteMakePartsTutorial:
			{
				PacketCSRsCompleteMakePartsTutorial packet = InBody as PacketCSRsCompleteMakePartsTutorial;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCompleteMakePartsTutorial, packet.retCode))
					ZpEventListener.Broadcast("TutorialMakePartsConfirm", packet);
			}
			break;

		case C2SPacketEnum.CMD_PacketS2CResExchangeItem:
			{
				PacketS2CResExchangeItem packet = InBody as PacketS2CResExchangeItem;
				if (!CheckReply(C2SPacketEnum.CMD_PacketC2SReqExchangeItem, packet.retCode))
					break;
				// Three lists are applied in order: gained items are added, replaced items
				// overwrite their local copies through ChangeUserItem, and product counts are
				// updated. Each null list is skipped.
				AddUserItems(packet.GainItems);
				if (packet.ReplaceItems != null)
				{
					foreach (KMUserItem item in packet.ReplaceItems)
						inventory.ChangeUserItem(item);
				}
				if (packet.ModifyItems != null)
				{
					foreach (KMModifyItemInfo modify in packet.ModifyItems)
						inventory.UpdateProductItem(modify);
				}
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUnLockProperty:
			{
				PacketCSRsUnLockProperty packet = InBody as PacketCSRsUnLockProperty;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUnLockProperty, packet.retCode))
					break;
				// The server returns the whole item with its property unlocked; it overwrites the
				// local copy before the screen confirms.
				inventory.ChangeUserItem(packet.item);
				ZpEventListener.Broadcast("ConfirmSkillUnlock");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeItemBySilver:
			{
				PacketCSRsUpgradeItemBySilver packet = InBody as PacketCSRsUpgradeItemBySilver;
				// On refusal the touch is given back through ReleaseGUICollider before the case
				// ends. The other refused upgrade replies below follow the same pattern.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeItemBySilver, packet.retCode))
				{
					ReleaseGUICollider();
					break;
				}
				// The silver upgrade runs on a timer. Its start and completion ticks go to the
				// item, the element used is taken from stock by id and quantity, and GameMoneyGold
				// is set to remainSilver rather than reduced.
				inventory.RES_StartUpgradeTick(packet.targetItemUid, packet.UpgradeStartTicks, packet.UpgradeComleteTicks);
				inventory.DeleteItem_ToCount_ID(packet.useElementItemID, packet.useElementItemQty);
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainSilver;
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), new ZpParameter(packet.targetItemUid));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeItemByGold:
			{
				PacketCSRsUpgradeItemByGold packet = InBody as PacketCSRsUpgradeItemByGold;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeItemByGold, packet.retCode))
				{
					ReleaseGUICollider();
					break;
				}
				// The gold upgrade finishes at once. The element is taken from stock first, then
				// ReceiveItemUpgrade raises the level and sets the balance.
				inventory.DeleteItem_ToCount_ID(packet.useElementItemID, packet.useElementItemQty);
				ReceiveItemUpgrade(packet.targetItemUid, packet.targetItemLevel, packet.targetItemId, packet.remainGold);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeItem:
			{
				PacketCSRsUpgradeItem packet = InBody as PacketCSRsUpgradeItem;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeItem, packet.retCode))
				{
					ReleaseGUICollider();
					break;
				}
				// This path is the same as the gold upgrade, except that no element is spent.
				ReceiveItemUpgrade(packet.targetItemUid, packet.targetItemLevel, packet.targetItemId, packet.remainGold);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeItemImmediately:
			{
				PacketCSRsUpgradeItemImmediately packet = InBody as PacketCSRsUpgradeItemImmediately;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeItemImmediately, packet.retCode))
				{
					ReleaseGUICollider();
					break;
				}
				// Passing 0 for both ticks clears the item's upgrade timer before the level is
				// raised.
				inventory.RES_StartUpgradeTick(packet.targetItemUid, 0, 0);
				ReceiveItemUpgrade(packet.targetItemUid, packet.targetItemLevel, packet.targetItemId, packet.remainGold);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeConfirm:
			{
				PacketCSRsUpgradeConfirm packet = InBody as PacketCSRsUpgradeConfirm;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeConfirm, packet.retCode))
					break;
				// Confirming a timed upgrade sets the start tick to 0 and keeps the server's
				// completion tick, then raises the level. This path changes no balance, and it
				// plays the same effect as ReceiveItemUpgrade.
				inventory.RES_StartUpgradeTick(packet.targetItemUid, 0, packet.UpgradeComleteTicks);
				inventory.RES_UpgradeInventoryItemLv(packet.targetItemUid, packet.targetItemLevel, packet.targetItemId);
				ZpEventListener.Broadcast(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), new ZpParameter(packet.targetItemUid));
				ZpEventListener.Broadcast("StartPartsUpgradeEffectCoroutine", packet.targetItemUid);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeCharacter:
			{
				PacketCSRsUpgradeCharacter packet = InBody as PacketCSRsUpgradeCharacter;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeCharacter, packet.retCode))
					break;
				// remainRara is given to the character upgrade and is also written to
				// GameMoneyGold before the balance display refreshes.
				inventory.RES_UpgradeCharacter(packet.targetItemUid, packet.targetItemLevel, packet.targetItemId, packet.remainRara);
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainRara;
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), new ZpParameter(packet.targetItemUid));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradeItemClass:
			{
				PacketCSRsUpgradeItemClass packet = InBody as PacketCSRsUpgradeItemClass;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradeItemClass, packet.retCode))
					break;
				// Like the character upgrade, but the item's class changes along with its level
				// and id; GameMoneyGold again takes remainRara.
				inventory.RES_UpgradeInventoryItemClass(packet.targetItemUid, packet.targetItemLevel, packet.targetItemClass, packet.targetItemId, packet.remainRara);
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainRara;
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), new ZpParameter(packet.targetItemUid));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsOpenHiddenSkill:
			{
				PacketCSRsOpenHiddenSkill packet = InBody as PacketCSRsOpenHiddenSkill;
				// RES_OpenHiddenSkill raises NET_OPEN_HIDDEN_SKILL_RESULT or plays the gacha effect.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqOpenHiddenSkill, packet.retCode))
					inventory.RES_OpenHiddenSkill(packet.itemUid, packet.skillID, packet.bGacha);
				else
					ReleaseGUICollider();
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradePartsSkillByGold:
			{
				PacketCSRsUpgradePartsSkillByGold packet = InBody as PacketCSRsUpgradePartsSkillByGold;
				// The gold and star paths start a timed skill upgrade and spend the element they
				// name. The immediate and confirm paths pass 0 for both element arguments and
				// true, which plays the finish effect.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByGold, packet.retCode))
					ReceiveSkillUpgrade(packet.TargetItemUID, packet.SkillInfo, packet.ElementItemID, packet.ElementQty, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradePartsSkillByStar:
			{
				PacketCSRsUpgradePartsSkillByStar packet = InBody as PacketCSRsUpgradePartsSkillByStar;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillByStar, packet.retCode))
					ReceiveSkillUpgrade(packet.TargetItemUID, packet.SkillInfo, packet.ElementItemID, packet.ElementQty, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradePartsSkillImmediately:
			{
				PacketCSRsUpgradePartsSkillImmediately packet = InBody as PacketCSRsUpgradePartsSkillImmediately;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillImmediately, packet.retCode))
					ReceiveSkillUpgrade(packet.TargetItemUID, packet.SkillInfo, 0, 0, true);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpgradePartsSkillConfirm:
			{
				PacketCSRsUpgradePartsSkillConfirm packet = InBody as PacketCSRsUpgradePartsSkillConfirm;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUpgradePartsSkillConfirm, packet.retCode))
					ReceiveSkillUpgrade(packet.TargetItemUID, packet.SkillInfo, 0, 0, true);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsEnterPaintShop:
			// Entering the paint shop only ends the wait for its request; the body is not read and
			// no retCode is checked.
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqEnterPaintShop);
			ZpEventListener.Broadcast(NETEVENT.NET_TUNING_PAINTSHOP_ENTER_GACHA_RESULT.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyPaint:
			{
				PacketCSRsBuyPaint packet = InBody as PacketCSRsBuyPaint;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyPaint, packet.retCode))
					break;
				// A paint purchase changes no inventory here: the balances refresh, and the body
				// uid and the paint acquired go to the screen.
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), packet.bodyItemUID, packet.acquirePaintItemID);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsGachaPaint:
			{
				PacketCSRsGachaPaint packet = InBody as PacketCSRsGachaPaint;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqGachaPaint, packet.retCode))
					break;
				RefreshGoodsUI();
				ZpEventListener.Broadcast("ConfirmPaintGachaResult", packet.bodyItemUID, packet.acqurePaintItemID);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCompletePaintTutorial:
			{
				PacketCSRsCompletePaintTutorial packet = InBody as PacketCSRsCompletePaintTutorial;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCompletePaintTutorial, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_TUNING_PAINTSHOP_BUY_RESULT.ToString(), packet.bodyItemUID, packet.acquirePaintItemID);
			}
			break;

		default:
			// Codes not listed here fall through to false, so the dispatcher can try another
			// area's method.
			return false;
		}
		return true;
	}

	/// <summary>
	/// A refused upgrade gives the screen back its touch, which the upgrade screens take while they
	/// wait for the reply.
	/// </summary>
	private void ReleaseGUICollider()
	{
		// The collider call is made only when the global GUI exists; in a scene without it, this
		// does nothing.
		if (!ZpGlobals.GlobalGUIIsNull())
			ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	/// <summary>
	/// A part's level the server raised: the level goes to the item, the remaining gold to the
	/// player, and the upgrade screen plays its effect.
	/// </summary>
	private void ReceiveItemUpgrade(long InItemUID, int InLevel, int InItemID, int InRemainGold)
	{
		// The level is set before the events fire, so the screens read the new level. CashStar
		// takes InRemainGold as an absolute balance, not as a difference.
		ZpGlobals.s_ScriptInventoryM.RES_UpgradeInventoryItemLv(InItemUID, InLevel, InItemID);
		ZpGlobals.PlayerM.CashStar = InRemainGold;
		RefreshGoodsUI();
		ZpEventListener.Broadcast(NETEVENT.NET_UPGRADE_ITEM_RESULT.ToString(), new ZpParameter(InItemUID));
		ZpEventListener.Broadcast("StartPartsUpgradeEffectCoroutine", InItemUID);
	}

	/// <summary>
	/// Items the server added to the inventory.
	/// </summary>
	private void AddUserItems(KMUserItem[] InItems)
	{
		// A null array is a no-op, which lets callers pass packet fields as they arrive. Each item
		// goes through RES_AddInventoryItem; the case that replaces items already held is
		// CSSnUserItem.
		if (InItems == null)
			return;

		foreach (KMUserItem item in InItems)
			ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(item);
	}

	/// <summary>
	/// A skill upgrade the server started or finished: the skill and its timer go to the item, the
	/// spent element leaves the stock, and a finished one plays the upgrade effect.
	/// </summary>
	private void ReceiveSkillUpgrade(long InItemUID, KMSkillInfo InSkillInfo, int InElementID, int InElementQty, bool IsFinished)
	{
		// Skill and timer first, then the element stock, then the balances, so both events see the
		// final state. The finishing paths pass 0 as both the element id and the quantity.
		ZpGlobals.s_ScriptInventoryM.RES_UpdateSkillUpgrade(InItemUID, InSkillInfo);
		ZpGlobals.s_ScriptInventoryM.DeleteItem_ToCount_ID(InElementID, InElementQty);
		RefreshGoodsUI();
		ZpEventListener.Broadcast(NETEVENT.NET_SKILL_UPGRADE_RESULT.ToString(), new ZpParameter(InItemUID));
		if (IsFinished)
			ZpEventListener.Broadcast("StartPartsSkillUpgradeEffectCoroutine", InItemUID);
	}
	#endregion

	#region Store
	/// <summary>
	/// Takes store purchases, gacha draws and their gauge, magic boxes, the steps of an in-app
	/// purchase, VIP notices and sale tags. The balances are set from the server's values before
	/// any shared helper refreshes the display.
	/// </summary>
	private bool ProcessStorePacket(C2SPacketEnum InCode, object InBody)
	{
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsBuyItemSilver:
			{
				PacketCSRsBuyItemSilver packet = InBody as PacketCSRsBuyItemSilver;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyItemSilver, packet.retCode))
					break;
				// The balance is replaced with the server's remaining value before
				// ReceiveBoughtItems refreshes the display, so the refreshed figure is already the
				// new one.
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainSilver;
				ReceiveBoughtItems(packet.items, packet.buyItemID);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyItemGold:
			{
				PacketCSRsBuyItemGold packet = InBody as PacketCSRsBuyItemGold;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyItemGold, packet.retCode))
					break;
				ZpGlobals.PlayerM.CashStar = packet.remainGold;
				ReceiveBoughtItems(packet.items, packet.buyItemID);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyPackageItem:
			{
				PacketCSRsBuyPackageItem packet = InBody as PacketCSRsBuyPackageItem;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyPackageItem, packet.retCode))
					break;
				ZpGlobals.PlayerM.CashStar = packet.remainGold;
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainSilver;
				// A package has no single bought id, so the first item's id names the dialog. A
				// null or empty item list gives 0, which makes ReceiveBoughtItems skip the dialog.
				ReceiveBoughtItems(packet.items, (packet.items != null && packet.items.Length > 0) ? packet.items[0].itemID : 0);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyPeriodItem:
			{
				PacketCSRsBuyPeriodItem packet = InBody as PacketCSRsBuyPeriodItem;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem, packet.retCode))
					break;
				// cashType decides which balance remainMoney replaces; any other type leaves both
				// balances as they were.
				SetRemainGoods((KMGoodsType)packet.cashType, packet.remainMoney);
				ReceiveBoughtItems(packet.items, packet.buyItemID);
				ZpEventListener.Broadcast("OnNoticePeriodItemBuyComplete");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpdatePeriodItem:
			{
				PacketCSRsUpdatePeriodItem packet = InBody as PacketCSRsUpdatePeriodItem;
				// An extension is asked for with the period item purchase.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyPeriodItem, packet.retCode))
					break;
				ZpGlobals.s_ScriptInventoryM.PeriodItemUpdate(packet.ItemUID, packet.UpdateExpirationTick);
				SetRemainGoods((KMGoodsType)packet.cashType, packet.remainMoney);
				RefreshGoodsUI();
				ZpEventListener.Broadcast("OnNoticePeriodItemBuyComplete");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuySpecialItem:
			{
				PacketCSRsBuySpecialItem packet = InBody as PacketCSRsBuySpecialItem;
				// A success without a SpecialItem changes nothing. Otherwise the single item is
				// wrapped in an array so that it takes the ordinary purchase path.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqBuySpecialItem, packet.retCode) && packet.SpecialItem != null)
					ReceiveBoughtItems(new KMBuyItemInfo[] { packet.SpecialItem }, packet.SpecialItem.itemID);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyRecommandItem:
			// This reply is checked by retCode alone, with no request code, and its body adds no
			// items here.
			if (CheckAndHandleErrorMessage((InBody as PacketCSRsBuyRecommandItem).retCode))
			{
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_RECOMMEND_BUY_COMPLATE.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyEnterTicket:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyEnterTicket, (InBody as PacketCSRsBuyEnterTicket).retCode))
			{
				RefreshGoodsUI();
				ZpEventListener.Broadcast("setTicketText");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsTotalGacha:
			{
				PacketCSRsTotalGacha packet = InBody as PacketCSRsTotalGacha;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqTotalGacha, packet.retCode))
					break;
				// Each gacha reply sets the gauge before the items arrive, and a refusal leaves
				// the gauge as it was.
				SetGachaGauge(packet.GuagePoint, packet.OneLevelGachaCount, packet.TwoLevelGachaCount, packet.TriLevelGachaCount);
				ReceiveGachaItems(packet.GachaItemArray, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsTotalGachaTenPull:
			{
				PacketCSRsTotalGachaTenPull packet = InBody as PacketCSRsTotalGachaTenPull;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqTotalGachaTenPull, packet.retCode))
					break;
				SetGachaGauge(packet.GuagePoint, packet.OneLevelGachaCount, packet.TwoLevelGachaCount, packet.TriLevelGachaCount);
				// true selects the list form for the store's draw card.
				ReceiveGachaItems(packet.GachaItemArray, true);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsGacha:
			{
				PacketCSRsGacha packet = InBody as PacketCSRsGacha;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqGacha, packet.retCode))
					break;
				SetGachaGauge(packet.GuagePoint, packet.OneLevelGachaCount, packet.TwoLevelGachaCount, packet.TriLevelGachaCount);
				ReceiveGachaItems(packet.GachaItemArray, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsGachaGuageBonus:
			{
				PacketCSRsGachaGuageBonus packet = InBody as PacketCSRsGachaGuageBonus;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqGachaGuageBonus, packet.retCode))
					break;
				SetGachaGauge(packet.GuagePoint, packet.OneLevelGachaCount, packet.TwoLevelGachaCount, packet.TriLevelGachaCount);
				// The gauge is updated even when no bonus item came back; an empty draw then ends
				// the case without a dialog.
				if (packet.GachaItemArray == null || packet.GachaItemArray.Length == 0)
					break;
				// The bonus drawn joins the inventory, and the gauge that asked for it shows it.
				ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(packet.GachaItemArray);
				RefreshGoodsUI();
				// The trailing form argument is always 0 here, whatever the length of the bonus
				// array.
				ZpEventListener.Broadcast("ConfirmGachaBonusResult", new ZpParameter(new object[] { packet.GachaItemArray }), 0);
			}
			break;

		case C2SPacketEnum.CMD_PacketCsRsGachaGuagePoint:
			{
				PacketCsRsGachaGuagePoint packet = InBody as PacketCsRsGachaGuagePoint;
				if (CheckReply(C2SPacketEnum.CMD_PacketCsRqGachaGuagePoint, packet.retCode))
					SetGachaGauge(packet.GuagePoint, packet.OneLevelGachaCount, packet.TwoLevelGachaCount, packet.TriLevelGachaCount);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsGachaByCoupon:
			{
				PacketCSRsGachaByCoupon packet = InBody as PacketCSRsGachaByCoupon;
				// Coupon draws leave the gauge alone; only the drawn items are received.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqGachaByCoupon, packet.retCode))
					ReceiveGachaItems(packet.GachaItemArray, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCompleteGachaTutorial:
			{
				PacketCSRsCompleteGachaTutorial packet = InBody as PacketCSRsCompleteGachaTutorial;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCompleteGachaTutorial, packet.retCode) && packet.GachaItem != null)
					ReceiveGachaItems(new KMBuyItemInfo[] { packet.GachaItem }, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyMagicBox:
			{
				PacketCSRsBuyMagicBox packet = InBody as PacketCSRsBuyMagicBox;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyMagicBox, packet.retCode))
					break;
				// MagicPoint takes the server's current value. The first reward id goes with the
				// result event, and the whole reward array goes with the open dialog together with
				// the price type.
				ZpGlobals.PlayerM.MagicPoint = packet.currentMagicPoint;
				ZpEventListener.Broadcast(KMEventIDTable.OnRefreshMagicPoint.ToString());
				ZpEventListener.Broadcast(NETEVENT.NET_MAGICBOX_BUY_BY_MAGICPOINT_RESULT.ToString(), new ZpParameter(packet._rewardItemID[0]));
				ZpEventListener.Broadcast("ConfirmMagicBoxOpen", packet._rewardItemID, eMAGICBOX_PRICE_TYPE.point);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyMagicBoxByGold:
			{
				PacketCSRsBuyMagicBoxByGold packet = InBody as PacketCSRsBuyMagicBoxByGold;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxByGold, packet.retCode))
					break;
				// The gold and silver boxes subtract openPrice locally instead of taking a
				// remaining balance. For example, CashStar 500 with an openPrice of 120 leaves
				// 380.
				ZpGlobals.PlayerM.CashStar -= packet.openPrice;
				ZpEventListener.Broadcast(NETEVENT.NET_MAGICBOX_BUY_BY_STAR_RESULT.ToString(), new ZpParameter(packet.countOpenByGold, packet._rewardItemID[0]));
				ZpEventListener.Broadcast("ConfirmMagicBoxOpen", packet._rewardItemID, eMAGICBOX_PRICE_TYPE.gold);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyMagicBoxBySilver:
			{
				PacketCSRsBuyMagicBoxBySilver packet = InBody as PacketCSRsBuyMagicBoxBySilver;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyMagicBoxBySilver, packet.retCode))
					break;
				ZpGlobals.PlayerM.GameMoneyGold -= packet.openPrice;
				ZpEventListener.Broadcast(NETEVENT.NET_MAGICBOX_BUY_BY_GOLD_RESULT.ToString(), new ZpParameter(packet.countOpenBySilver, packet._rewardItemID[0]));
				ZpEventListener.Broadcast("ConfirmMagicBoxOpen", packet._rewardItemID, eMAGICBOX_PRICE_TYPE.silver);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsResetMagicBoxOpenCount:
			// Only the wait ends; nothing in the reset reply is read.
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqResetMagicBoxOpenCount);
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyInAppItem:
			// CheckReply's result is broadcast, so the in-app screen hears both success and
			// refusal.
			ZpEventListener.Broadcast(NETEVENT.NET_INAPP_BUY_RESULT.ToString(), CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyInAppItem, (InBody as PacketCSRsBuyInAppItem).retCode));
			break;

		case C2SPacketEnum.CMD_PacketCSRsInAppPurchaseTransactionID:
			{
				// The waiting circle stays up while the store purchases; the screens close it.
				PacketCSRsInAppPurchaseTransactionID packet = InBody as PacketCSRsInAppPurchaseTransactionID;
				// Both outcomes are broadcast, together with the sale, transaction and application
				// ids the listener needs.
				ZpEventListener.Broadcast(NETEVENT.NET_INAPP_TRANSACTION_RESULT.ToString(), CheckAndHandleErrorMessage(packet.retCode),
				                          packet.saleId, packet.transactionId, packet.applicationId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsInAppGiftPurchaseTransactionID:
			{
				PacketCSRsInAppGiftPurchaseTransactionID packet = InBody as PacketCSRsInAppGiftPurchaseTransactionID;
				ZpEventListener.Broadcast(NETEVENT.NET_INAPP_GIFT_TRANSACTION_RESULT.ToString(), CheckAndHandleErrorMessage(packet.retCode),
				                          packet.saleId, packet.transactionId, packet.applicationId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsInAppPurchaseVerify:
			// The verify replies read no retCode here. The transaction id is wrapped in an object
			// array inside ZpParameter.
			ZpEventListener.Broadcast(NETEVENT.NET_INAPP_VERIFY_RESULT.ToString(), new ZpParameter(new object[] { (InBody as PacketCSRsInAppPurchaseVerify).transactionID }));
			break;

		case C2SPacketEnum.CMD_PacketCSRsInAppGiftPurchaseVerify:
			ZpEventListener.Broadcast(NETEVENT.NET_INAPP_GIFT_VERIFY_RESULT.ToString(), new ZpParameter(new object[] { (InBody as PacketCSRsInAppGiftPurchaseVerify).transactionID }));
			break;

		case C2SPacketEnum.CMD_PacketCSRsStarFriendShip:
			{
				PacketCSRsStarFriendShip packet = InBody as PacketCSRsStarFriendShip;
				// The success flag and the friendship bonus go out together, so a refusal is
				// broadcast as well.
				ZpEventListener.Broadcast(NETEVENT.NET_INAPP_FRIENDSHIP_RESULT.ToString(), new ZpParameter(CheckAndHandleErrorMessage(packet.retCode), packet.friendShipBonus));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtFirstBuyCheckForAndroid:
			// The flag is only stored on the player; no screen is told.
			ZpGlobals.PlayerM.IsFirstBuy = (InBody as PacketCSNtFirstBuyCheckForAndroid).isFirstBuy;
			break;

		case C2SPacketEnum.CMD_PacketCSRsEventCharacterPackagePurchaseCount:
			{
				PacketCSRsEventCharacterPackagePurchaseCount packet = InBody as PacketCSRsEventCharacterPackagePurchaseCount;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqEventCharacterPackagePurchaseCount, packet.retCode))
					ZpEventListener.Broadcast("OnButtonFuntion", packet.PurchaseCount);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtMonthlyPackagePurchaseCount:
			// The monthly package counts replace the player's package info before the purchase
			// counts redraw.
			ZpGlobals.PlayerM.UpdatePackageItemInfo((InBody as PacketCSNtMonthlyPackagePurchaseCount).MonthlyPackageInfoArray);
			ZpEventListener.Broadcast("RefreshPurchaseCount");
			break;

		case C2SPacketEnum.CMD_PacketCSRsUserVIPShopInfo:
			{
				PacketCSRsUserVIPShopInfo packet = InBody as PacketCSRsUserVIPShopInfo;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUserVIPShopInfo, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_VIP_STORE_ITEMLIST_UPDATE.ToString(), new ZpParameter(packet.RefreshTime, packet.SaleIDList));
			}
			break;

		case C2SPacketEnum.CMD_PacketNtVIPInfo:
			{
				// The new grade waits in m_VIPPrevInfo: the lobby's notice tells the grade before it,
				// then makes it current.
				PacketNtVIPInfo packet = InBody as PacketNtVIPInfo;
				ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_VIPPrevInfo = new ZpPlayerManager.SocialUserInfo.tagUserVIPInfo(packet);
				// vipUpgrade is cast to VIPUpgrade and kept on the player for the lobby's notice.
				ZpGlobals.PlayerM.VIPGradeChange = (VIPUpgrade)packet.vipUpgrade;
				ZpEventListener.Broadcast(NETEVENT.NET_VIP_GRADE_CHANGE_NOTICE.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsItemSaleEvent:
			{
				PacketCSRsItemSaleEvent packet = InBody as PacketCSRsItemSaleEvent;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqItemSaleEvent, packet.retCode))
					ZpEventListener.Broadcast("SetItemTagInfo", packet);
			}
			break;

		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// Copies the gauge point and the three level counts from any gacha reply onto the player, then
	/// asks the gauge to redraw. The draw cases call it before the items are received.
	/// </summary>
	private void SetGachaGauge(int InPoint, int InOneLevelCount, int InTwoLevelCount, int InTriLevelCount)
	{
		ZpGlobals.PlayerM.BonusGachaGagePoint = InPoint;
		ZpGlobals.PlayerM.BonusGachaPoint1LvCount = InOneLevelCount;
		ZpGlobals.PlayerM.BonusGachaPoint2LvCount = InTwoLevelCount;
		ZpGlobals.PlayerM.BonusGachaPoint3LvCount = InTriLevelCount;
		ZpEventListener.Broadcast("RefreshGachyaGauge");
	}

	/// <summary>
	/// The drawn items join the inventory; each gacha screen shows them in the form it takes: the
	/// store's draw card the list (0 for one item, 1 for several), the others the first item.
	/// </summary>
	private void ReceiveGachaItems(KMBuyItemInfo[] InItems, bool IsTenPull)
	{
		// A null or empty draw returns before anything changes, so no screen is told and the
		// balances are not refreshed.
		if (InItems == null || InItems.Length == 0)
			return;

		ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(InItems);
		RefreshGoodsUI();
		// For a ten-pull of ten items, the calls send the list with form 1, then the first item,
		// then the first item's id and upgrade level.
		ZpEventListener.Broadcast("ConfirmGachaResult", new ZpParameter(new object[] { InItems }), IsTenPull ? 1 : 0);
		ZpEventListener.Broadcast("ConfirmGachaResult", InItems[0]);
		ZpEventListener.Broadcast("ConfirmGachaResult", InItems[0].itemID, (int)InItems[0].upgradeLevel);
	}

	/// <summary>
	/// A shop purchase the server granted: the items join the inventory and the shop says what was
	/// bought, as the purchase without network does.
	/// </summary>
	private void ReceiveBoughtItems(KMBuyItemInfo[] InItems, int InItemID)
	{
		// A null item list still refreshes the balances and the grid icons.
		if (InItems != null)
			ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(InItems);
		RefreshGoodsUI();
		ZpEventListener.Broadcast("OnRefreshGridItemsHaveIcon");

		// An id of 0 or a missing global GUI stops here without a dialog; the package path relies
		// on this when its item list is empty.
		if (InItemID == 0 || ZpGlobals.GlobalGUIIsNull())
			return;

		// Only the first item's isEquip flag picks between the two message keys.
		bool isEquip = InItems != null && InItems.Length > 0 && InItems[0].isEquip;
		// The name is read from the item table by id and formatted into the chosen localised
		// message, which the dialog shows beside the item's slot.
		string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(InItemID, KEY_ITEMDB.s_Name.ToString());
		string message = string.Format(ZpGlobalText.Instance.GetString(isEquip ? "Store_Buy_CompleteAndEquiped" : "Store_Buy_Complete"), itemName);
		ZpGlobals.GlobalGUI.CreateDialogWithSlot(ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None, ZpGlobalGUI.MsgBoxTitleIcon.None,
		                                         ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"), InItemID, message, false, false);
	}

	/// <summary>
	/// Only GAMEMONEY and CASH change a balance; any other type leaves both balances as they were.
	/// </summary>
	private void SetRemainGoods(KMGoodsType InType, int InRemain)
	{
		if (InType == KMGoodsType.GAMEMONEY)
			ZpGlobals.PlayerM.GameMoneyGold = InRemain;
		else if (InType == KMGoodsType.CASH)
			ZpGlobals.PlayerM.CashStar = InRemain;
	}
	#endregion

	#region Room
	/// <summary>
	/// Takes the waiting room's life from entry to the race and back. room is read once before the
	/// switch and may be absent, so the cases that need it test it through its bool conversion
	/// first. The room info case builds a new room and replaces the local variable.
	/// </summary>
	private bool ProcessRoomPacket(C2SPacketEnum InCode, object InBody)
	{
		ZpRoomData room = ZpGlobals.PlayerM.GetRoomData();
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsCreateGameRoom:
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom);
			CheckEnterRoomResult((InBody as PacketCSRsCreateGameRoom).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCSRsQuickJoinGameRoom:
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom);
			CheckEnterRoomResult((InBody as PacketCSRsQuickJoinGameRoom).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCsRsCreatePracticeGameRoom:
			StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom);
			CheckEnterRoomResult((InBody as PacketCsRsCreatePracticeGameRoom).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCSRsJoinGameRoom:
			// Joining and answering an invite end no wait here; only a refusal is acted on.
			CheckEnterRoomResult((InBody as PacketCSRsJoinGameRoom).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCSRsResponseInviteFriend:
			CheckEnterRoomResult((InBody as PacketCSRsResponseInviteFriend).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCSRsGameRoomInfo:
			{
				// Creating, quick joining and practice rooms are answered with the room itself.
				PacketCSRsGameRoomInfo packet = InBody as PacketCSRsGameRoomInfo;
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqCreateGameRoom);
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqQuickJoinGameRoom);
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqCreatePracticeGameRoom);
				// The room is built from the packet, and the track id fills both the current and
				// the selected track.
				room = new ZpRoomData();
				room.m_RoomID = packet.ulGameRoomUID;
				room.m_SlotLocal = packet.byMySlotID;
				room.m_SlotHost = packet.byOwnerSlotID;
				room.m_TrackID = room.m_SelectedTrackID = packet.nTrackID;
				room.m_GameMode = (SolleNixMode)packet.byGameMode;
				room.m_CreateMode = (KMCreateMode)packet.byCreateMode;
				room.m_ChannelType = (KMChannelType)packet.byChannelType;
				room.m_TrackInfoArray = packet.kTrackInfoArray;

				// The old room and its players are cleared before the new room is set, so
				// AddRoomPlayer fills an empty list.
				ZpGlobals.PlayerM.ClearRoom();
				ZpGlobals.PlayerM.SetRoomData(room);
				if (packet.arrPlayerInfo != null)
				{
					foreach (KMPlayerInfo info in packet.arrPlayerInfo)
						AddRoomPlayer(info, room);
				}
				ZpGlobals.PlayerM.SetConsumeItem_RANDOM(packet.nFirstGachaItem, packet.nSecondGachaItem);
				ZpGlobals.PlayerM.MagicItemCount = packet.nCountGacha;

				// A friend room gets ROOM_FRIEND; any other create mode counts as ROOM_TOGEHTER.
				SetNetState((room.m_CreateMode == KMCreateMode.WITH_FRIEND) ? NET_STATE.ROOM_FRIEND : NET_STATE.ROOM_TOGEHTER);
				// The room is entered once the relay's address arrives.
				StopCoroutine("CoroutineWaitRelayInfo");
				// The wait is stopped by name before it starts, so only one wait runs if the room
				// info arrives twice.
				StartCoroutine("CoroutineWaitRelayInfo");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtRelayServerInfo:
			{
				PacketCSNtRelayServerInfo packet = InBody as PacketCSNtRelayServerInfo;
				// The wait is stopped even when no room is held, so a late relay notice still ends
				// it.
				StopCoroutine("CoroutineWaitRelayInfo");
				if (!room)
					break;
				// The relay connection takes the local slot and the room id cast to int. UDP
				// starts before the screens hear that the room was entered.
				SetConnectionInfoUDP(packet.relayServerIp, packet.relayServerUdpPort, room.m_SlotLocal, (int)room.m_RoomID);
				StartUDP();
				ZpEventListener.Broadcast((room.m_CreateMode == KMCreateMode.WITH_FRIEND) ? NETEVENT.NET_ROOM_ENTER_FRIEND.ToString() : NETEVENT.NET_ROOM_ENTER_TOGETHER.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsLeaveGameRoom:
			// A refused leave goes back to the previous net state and keeps the room.
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqLeaveGameRoom, (InBody as PacketCSRsLeaveGameRoom).retCode))
				LeaveRoom(false);
			else
				SetNetState(GetNetPrevState());
			break;

		case C2SPacketEnum.CMD_PacketCSNtUserKick:
		case C2SPacketEnum.CMD_PacketCSNtRoomBanned:
			// A kick and a ban share LeaveRoom with IsKick set to true.
			LeaveRoom(true);
			break;

		case C2SPacketEnum.CMD_PacketCSRsRoomBan:
			// The ban request's reply only shows an error on refusal.
			CheckAndHandleErrorMessage((InBody as PacketCSRsRoomBan).retCode);
			break;

		case C2SPacketEnum.CMD_PacketCSNtEnterRoomPlayer:
			{
				KMPlayerInfo info = (InBody as PacketCSNtEnterRoomPlayer).playerInfo;
				// The player info is read before the room test, but nothing is stored without a
				// room.
				if (!room)
					break;
				AddRoomPlayer(info, room);
				// The slot id tells the player list which row to redraw, and the join sound
				// follows.
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_REFRESH_PLAYERS.ToString(), (int)info.slotId);
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_PLAYSOUND_ANYONE_JOIN.ToString());
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtLeaveRoomPlayer:
			{
				PacketCSNtLeaveRoomPlayer packet = InBody as PacketCSNtLeaveRoomPlayer;
				// The player is removed by slot whether or not a room is held.
				ZpGlobals.PlayerM.DeleteRoomPlayerFromSlot(packet.slotId);
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_REFRESH_PLAYERS.ToString(), (int)packet.slotId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtChangeMaster:
			if (!room)
				break;
			// Only the host slot changes; the buttons redraw, and the player refresh is sent -1 in
			// place of a slot id.
			room.m_SlotHost = (InBody as PacketCSNtChangeMaster).slotId;
			ZpEventListener.Broadcast("OnRefreshButtons_WaitingRoom");
			ZpEventListener.Broadcast(NETEVENT.NET_ROOM_REFRESH_PLAYERS.ToString(), -1);
			break;

		case C2SPacketEnum.CMD_PacketCSRsReadyGameRoom:
			// Only a refused ready is broadcast; a success does nothing here.
			if (!CheckAndHandleErrorMessage((InBody as PacketCSRsReadyGameRoom).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_READY_FAILD.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSSnChangeReadyState:
			{
				PacketCSSnChangeReadyState packet = InBody as PacketCSSnChangeReadyState;
				// A slot with no player keeps nothing, but its row is still refreshed.
				ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(packet.slotId);
				if (player)
					player.m_State = (PlayerState)packet.state;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_REFRESH_PLAYERS.ToString(), (int)packet.slotId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSSnEnableGameStart:
			{
				bool enableStart = (InBody as PacketCSSnEnableGameStart).enableStart;
				// The flag is broadcast even when no room is held.
				if (room)
					room.m_StartEnabled = enableStart;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_START_ENABLE.ToString(), enableStart);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtWarningGameRoom:
			ZpEventListener.Broadcast(NETEVENT.NET_ROOM_WARNING_KICK.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsTeamChange:
			{
				PacketCSRsTeamChange packet = InBody as PacketCSRsTeamChange;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqTeamChange, packet.retCode))
					break;
				ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(packet.slotId);
				// The team is set only after a success and only for a slot that holds a player.
				if (player)
					player.m_Team = (BMTeamColor)packet.teamType;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_REFRESH_PLAYERS.ToString(), (int)packet.slotId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsChangeTrack:
			{
				PacketCSRsChangeTrack packet = InBody as PacketCSRsChangeTrack;
				// The wait ends before the room test. The new track becomes both current and
				// selected, and the time-attack records go out in an object array.
				StopReplyWaiting(C2SPacketEnum.CMD_PacketCSRqChangeTrack);
				if (!room)
					break;
				room.m_TrackID = room.m_SelectedTrackID = packet.trackId;
				ZpEventListener.Broadcast("OnRefreshTrackUI_WaitingRoom");
				ZpEventListener.Broadcast("SetWaitingRoomTimeAttackInfo", new ZpParameter(new object[] { packet.RecordArray }));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsPublicGameRoom:
			// The host's own successful reply makes the room public.
			if (CheckAndHandleErrorMessage((InBody as PacketCSRsPublicGameRoom).retCode))
				SetRoomPublic(room);
			break;

		case C2SPacketEnum.CMD_PacketCSNtGameRoomPublicState:
			// The host hears it from its own request's reply.
			if (room && !room.IsLocalHost())
				SetRoomPublic(room);
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyConsumableGacha:
			{
				PacketCSRsBuyConsumableGacha packet = InBody as PacketCSRsBuyConsumableGacha;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyConsumableGacha, packet.retCode))
					break;
				// The two drawn items replace the room's random consumables, the buy count rises
				// by one, and GameMoneyGold takes remainGold.
				ZpGlobals.PlayerM.SetConsumeItem_RANDOM(packet.firstGacha, packet.secondGacha);
				ZpGlobals.PlayerM.IncreaseBuyMagicItemCount();
				ZpGlobals.PlayerM.GameMoneyGold = packet.remainGold;
				RefreshGoodsUI();
				ZpEventListener.Broadcast("OnRefreshMagicItem_WaitingRoom");
				ZpEventListener.Broadcast("MagicItemDialog_RefreshMagicItem");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsStartGame:
			// A refused start goes back to the previous net state; a success changes nothing here.
			if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqStartGame, (InBody as PacketCSRsStartGame).retCode))
				SetNetState(GetNetPrevState());
			break;

		case C2SPacketEnum.CMD_PacketCSNtStartGame:
			{
				PacketCSNtStartGame packet = InBody as PacketCSNtStartGame;
				if (!room)
					break;
				room.m_TrackID = packet.trackId;
				// The server's vehicle stats come in slot order.
				for (int slot = 0; packet.VehicleStatusArray != null && slot < packet.VehicleStatusArray.Length; ++slot)
				{
					// Index i of the array is slot i, and a null array skips the loop. For
					// example, stats for four slots in a two-player room set only the two held
					// slots.
					ZpRoomPlayer player = ZpGlobals.PlayerM.GetRoomPlayerFromSlot(slot);
					if (player)
					{
						player.MaxSpeed = packet.VehicleStatusArray[slot].MaxSpeed;
						player.Accel = packet.VehicleStatusArray[slot].Accel;
						player.Turbo = packet.VehicleStatusArray[slot].Turbo;
					}
				}
				// The state becomes GAME before the start is broadcast, so the listeners see it.
				SetNetState(NET_STATE.GAME);
				// The room's race is the server's: its laps, ranks and end come from the room.
				ZpGameGlobals.SetMultiPlay(true);
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_START_GAME.ToString(), packet.trackId);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtMoveWaitRoom:
			{
				// After the race the server sends each player back to the waiting room.
				PacketCSNtMoveWaitRoom packet = InBody as PacketCSNtMoveWaitRoom;
				// Only the notice for the local slot moves this client; notices for other slots
				// are ignored.
				if (!room || packet.slotId != room.m_SlotLocal)
					break;
				// The room's players are reset before the scene change, so the waiting room opens
				// with them reset.
				ZpGlobals.PlayerM.ResetRoomPlayers();
				ZpEventListener.Broadcast("EnterSceneFromGame", ZpSceneManager.RMScene.WAITING_ROOM);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsWinningStreakGuardTicket:
			{
				PacketCSRsWinningStreakGuardTicket packet = InBody as PacketCSRsWinningStreakGuardTicket;
				if (!CheckAndHandleErrorMessage(packet.retCode))
					break;
				// The streak is set on the player and, when a local room player exists, on that
				// player too.
				ZpGlobals.PlayerM.WinStrait = packet.winningStreakCount;
				ZpRoomPlayer local = ZpGlobals.PlayerM.GetRoomPlayerLocal();
				if (local)
					local.m_WinStrait = packet.winningStreakCount;
				RefreshGoodsUI();
			}
			break;

		case C2SPacketEnum.CMD_PacketCSCnInviteFriendInGameRoom:
			// The send result is always true here; nothing in the body is read.
			ZpEventListener.Broadcast("EVENT_WAITINGROOM_INVITE_SEND_RESULT", true);
			break;

		case C2SPacketEnum.CMD_PacketCSSnInviteFriendInGameRoom:
			{
				PacketCSSnInviteFriendInGameRoom packet = InBody as PacketCSSnInviteFriendInGameRoom;
				// The invite is packed with is_invite set, and its channel id comes from
				// roomGroup.
				ZpInviteGameInfo inviteInfo = new ZpInviteGameInfo();
				inviteInfo.is_invite = true;
				inviteInfo.m_FriendUserUID = packet.friendUserUID;
				inviteInfo.m_FromUserName = packet.fromUserName;
				inviteInfo.m_RoomID = packet.roomID;
				inviteInfo.m_ChannelID = packet.roomGroup;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_INVITE_FRIEND.ToString(), inviteInfo);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtResponseInviteFriend:
			{
				PacketCSNtResponseInviteFriend packet = InBody as PacketCSNtResponseInviteFriend;
				// An accepted invite cancels the invite count; a denial tells the screen the
				// friend's name.
				if (packet.IsAccept)
					ZpEventListener.Broadcast("EVENT_WAITINGROOM_INVITE_COUNT_CANCEL", packet.friendName);
				else
					ZpEventListener.Broadcast(NETEVENT.NET_ROOM_INVITE_FRIEND_DENIAL.ToString(), packet.friendName);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRoomBroadcastPing:
			{
				PacketCSRsRoomBroadcastPing packet = InBody as PacketCSRsRoomBroadcastPing;
				// The slot and status are cast to int for the listeners; the chat cases below do
				// the same with the emoticon and the message.
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_BROADCAST_PING.ToString(), (int)packet.slotId, (int)packet.status);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRoomChat:
			{
				PacketCSRsRoomChat packet = InBody as PacketCSRsRoomChat;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_BROADCAST_CHAT.ToString(), (int)packet.slotId, (int)packet.emoticon);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsRoomChatMessage:
			{
				PacketCSRsRoomChatMessage packet = InBody as PacketCSRsRoomChatMessage;
				ZpEventListener.Broadcast(NETEVENT.NET_ROOM_BROADCAST_CHATTING.ToString(), (int)packet.slotid, packet.Message);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsChannelPlayRewardChoice:
			{
				PacketCSRsChannelPlayRewardChoice packet = InBody as PacketCSRsChannelPlayRewardChoice;
				// On success the reward candidates open the reward gacha popup directly, with no
				// broadcast.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardChoice, packet.retCode))
					ZpGUIRaceResult_RewardGacha.CreateRaceRewardGachaPop(packet.RewardCandidateArray);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsChannelPlayRewardMoreChoiceUseCash:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqChannelPlayRewardMoreChoiceUseCash, (InBody as PacketCSRsChannelPlayRewardMoreChoiceUseCash).retCode))
			{
				// Paying with cash for more choices refreshes the balances, then lets the popup
				// pick again.
				RefreshGoodsUI();
				ZpEventListener.Broadcast("InitializeRepick");
			}
			break;

		default:
			return false;
		}
		return true;
	}

	/// <summary>
	/// The reply to a request to enter a room: the room itself follows in CSRsGameRoomInfo, so only
	/// a refusal is handled here. It ends the request so that another can be sent.
	/// </summary>
	private void CheckEnterRoomResult(int InRetCode)
	{
		// A success returns at once, since the room data follows. A refusal ends the invite state
		// and puts the net state back to LOBBY.
		if (CheckAndHandleErrorMessage(InRetCode))
			return;

		ZpInviteGameInfo.EndInvitingState();
		SetNetState(NET_STATE.LOBBY);
	}

	private void AddRoomPlayer(KMPlayerInfo InInfo, ZpRoomData InRoom)
	{
		// The local slot is tested first, then an aiTableID above 0 marks an AI, and anything else
		// is remote. For example, slot 2 with a local slot of 2 is LOCAL even when it has an AI
		// table id.
		BMPlayerType type = (InInfo.slotId == InRoom.m_SlotLocal) ? BMPlayerType.LOCAL : (InInfo.aiTableID > 0) ? BMPlayerType.AI : BMPlayerType.REMOTE;
		ZpGlobals.PlayerM.AddRoomPlayer(ZpRoomPlayer.CreateFrom_SERVER(InInfo, type));
	}

	/// <summary>
	/// Leaving the room, by request or by a kick: the room and the relay are dropped before the
	/// waiting room goes back to the lobby.
	/// </summary>
	// The room is told first: its panels read the room's mode as they slide out.
	private void LeaveRoom(bool IsKick)
	{
		// UDP stops and the net state returns to LOBBY before the screens hear NET_ROOM_LEAVE with
		// IsKick.
		StopUDP();
		SetNetState(NET_STATE.LOBBY);
		ZpEventListener.Broadcast(NETEVENT.NET_ROOM_LEAVE.ToString(), IsKick);
		ZpGlobals.PlayerM.ClearRoom();
	}

	private void SetRoomPublic(ZpRoomData InRoom)
	{
		// The state and the broadcast happen even without a room; only the create mode depends on
		// one.
		if (InRoom)
			InRoom.m_CreateMode = KMCreateMode.WITH_TOGETHER;
		SetNetState(NET_STATE.ROOM_TOGEHTER);
		ZpEventListener.Broadcast(NETEVENT.NET_ROOM_PUBLIC.ToString());
	}
	#endregion

	#region Career
	/// <summary>
	/// Takes episode maps, stage results, favours between friends, career rewards and daily stage
	/// purchases. The career manager singleton is fetched once and shared by the cases.
	/// </summary>
	private bool ProcessCareerPacket(C2SPacketEnum InCode, object InBody)
	{
		ZpCareerManager careerM = ZpSingleton<ZpCareerManager>.instance;
		switch (InCode)
		{
		case C2SPacketEnum.CMD_PacketCSRsCareerEpisodeMap:
			{
				PacketCSRsCareerEpisodeMap packet = InBody as PacketCSRsCareerEpisodeMap;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerEpisodeMap, packet.retCode))
					break;
				// The new stages are added and the daily limited stages replaced before the world
				// map is told to open.
				careerM.AddNewOpenStage(packet.stageInfo);
				careerM.SetPlayCountLimitedStageInfo(packet.DailyStageList);
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_ENTER_WORLDMAP.ToString());
			}
			break;
		case C2SPacketEnum.CMD_PacketCSNtDailyStageInfo:
			{
				PacketCSNtDailyStageInfo packet = InBody as PacketCSNtDailyStageInfo;
				// The daily stage notice replaces the limited stage info only when its retCode
				// succeeds.
				if (CheckAndHandleErrorMessage(packet.retCode))
					careerM.SetPlayCountLimitedStageInfo(packet.DailyStage);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsUpdateCareerResult:
			{
				PacketCSRsUpdateCareerResult packet = InBody as PacketCSRsUpdateCareerResult;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqUpdateCareerResult, packet.retCode))
					careerM.AddNewOpenStage(packet.stageInfo);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerFriendsStageInfo:
			{
				PacketCSRsCareerFriendsStageInfo packet = InBody as PacketCSRsCareerFriendsStageInfo;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerFriendsStageInfo, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_CAREER_FRIENDS_STAGE_INFO.ToString(), new ZpParameter(new object[] { packet.lFriendsStageInfos }));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsLeaveCareerMap:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqLeaveCareerMap, (InBody as PacketCSRsLeaveCareerMap).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_LEAVE_LOBBY.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerRaceStart:
			// CheckReply's result is broadcast under the room's start event, so the career screen
			// hears both success and refusal.
			ZpEventListener.Broadcast(NETEVENT.NET_ROOM_START_GAME.ToString(), CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerRaceStart, (InBody as PacketCSRsCareerRaceStart).retCode));
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerForcedOpen:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerForcedOpen, (InBody as PacketCSRsCareerForcedOpen).retCode))
			{
				RefreshGoodsUI();
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_OPEN_NEXT_STAGE.ToString());
			}
			else
			{
				// A refused forced open resets the stage selection.
				ZpEventListener.Broadcast("ResetSelectedStage");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerAskFavor:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerAskFavor, (InBody as PacketCSRsCareerAskFavor).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_FAVOR_REFRESH_FRIENDSLIST.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerAcceptFavor:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerAcceptFavor, (InBody as PacketCSRsCareerAcceptFavor).retCode))
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_FAVOR_REFRESH_REQUESTLIST.ToString());
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerFavorAskList:
			{
				PacketCSRsCareerFavorAskList packet = InBody as PacketCSRsCareerFavorAskList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerFavorAskList, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_CAREER_SHOW_FAVORGIVE_DIALOG.ToString(), new ZpParameter(new object[] { packet.FriendsProfileArray }));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerFavorAcceptList:
			{
				PacketCSRsCareerFavorAcceptList packet = InBody as PacketCSRsCareerFavorAcceptList;
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerFavorAcceptList, packet.retCode))
					ZpEventListener.Broadcast(NETEVENT.NET_CAREER_SHOW_FAVOR_DIALOG.ToString(), new ZpParameter(packet.FriendsProfileArray, packet.CareerAutoOpenTick));
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerNewFavorAskCheck:
			{
				PacketCSRsCareerNewFavorAskCheck packet = InBody as PacketCSRsCareerNewFavorAskCheck;
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerNewFavorAskCheck, packet.retCode))
					break;
				// The flag is stored statically and sent with true as the second value; the
				// receive-favour notice sends false.
				ZpCareerManager.SetCareerFavorRequestExistNoti(packet.IsNewFavorRequest);
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(), packet.IsNewFavorRequest, true);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSNtCareerReceiveFavor:
			// Friends' favours opened the next episode.
			ZpCareerManager.SetCareerNewEpisodNoti((InBody as PacketCSNtCareerReceiveFavor).EpisodeNumber);
			// The next episode is marked as openable, and the notice is sent with true and false.
			careerM.SetPossibleOpenNextEpisod();
			ZpEventListener.Broadcast(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(), true, false);
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerFavorOpenTime:
			{
				PacketCSRsCareerFavorOpenTime packet = InBody as PacketCSRsCareerFavorOpenTime;
				// An episode number of 0 or below means nothing opened, and the case ends with
				// nothing changed.
				if (!CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerFavorOpenTime, packet.retCode) || packet.OpenEpisodeNumber <= 0)
					break;
				ZpCareerManager.SetCareerNewEpisodNoti(packet.OpenEpisodeNumber);
				ZpEventListener.Broadcast(NETEVENT.NET_CAREER_NEWREQUEST_FAVOR_NOTICE.ToString(), true, false);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerPlayRewardChoice:
			{
				PacketCSRsCareerPlayRewardChoice packet = InBody as PacketCSRsCareerPlayRewardChoice;
				// Career rewards open the same reward gacha popup as the room's channel rewards.
				if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardChoice, packet.retCode))
					ZpGUIRaceResult_RewardGacha.CreateRaceRewardGachaPop(packet.RewardCandidateArray);
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsCareerPlayRewardMoreUseCash:
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqCareerPlayRewardMoreUseCash, (InBody as PacketCSRsCareerPlayRewardMoreUseCash).retCode))
			{
				RefreshGoodsUI();
				ZpEventListener.Broadcast("InitializeRepick");
			}
			break;

		case C2SPacketEnum.CMD_PacketCSRsBuyDailyStage:
			// A daily stage purchase only refreshes the balances.
			if (CheckReply(C2SPacketEnum.CMD_PacketCSRqBuyDailyStage, (InBody as PacketCSRsBuyDailyStage).retCode))
				RefreshGoodsUI();
			break;

		default:
			return false;
		}
		return true;
	}
	#endregion
}
