/*
 * Runs a paint gacha slot-machine dialog. Awake registers for events, reads both prices from the
 * constants table and fills three tables of paint item IDs: total, normal and lucky. The spinning
 * slots take their icons from these tables. A confirmed purchase checks the balance and, offline,
 * charges a tiered discounted price and rolls a paint. It then calls
 * NET_TUNING_PAINTSHOP_GACHA_RESULT, which equips the vehicle, counts the buy, resets the slots
 * and enters Rotation. Update scrolls and slows the slots until Result, and GachaStateResult shows
 * the prize, updates the next discounted prices and returns to Wait.
 */
using UnityEngine;
using System.Collections;
using AldaRo;
using System;

public class ZpTuningShop_PaintGachaDialog : ZpGachaDialogBase
{
	/// <summary>
	/// Read cursor into RandomTableN; GetNextItemFromTable wraps it to 0 once it reaches
	/// MAX_RANDOM_ITEM_TABLE.
	/// </summary>
	protected int FocusRandomTableN;
	/// <summary>
	/// Read cursor into RandomTableL, wrapped the same way.
	/// </summary>
	protected int FocusRandomTableL;

	int[] RandomTableN = new int[MAX_RANDOM_ITEM_TABLE];
	int[] RandomTableL = new int[MAX_RANDOM_ITEM_TABLE];

	private void Awake()
	{
		// Base setup runs before the listeners and labels below.
		base.Awake();

		// These event names match methods in this class: the server result, RestoreOriginal and
		// the two purchase confirmations.
		ZpEventListener.AddListener(NETEVENT.NET_TUNING_PAINTSHOP_GACHA_RESULT.ToString(), this);
		ZpEventListener.AddListener("RestoreOriginal", this);
		ZpEventListener.AddListener("Comfirm_BuyPaintGachapon_Silver", this);
		ZpEventListener.AddListener("Comfirm_BuyPaintGachapon_Gold", this);

		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("paint_gacha_price_normal", out Price_Normal);
		ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("paint_gacha_price_lucky", out Price_Lucky);

		LabelSign.text = ZpGlobalText.Instance.GetString("Tuning_PaintShop_Sign");
		LabelTitle.text = ZpGlobalText.Instance.GetString("Tuning_PaintShop_Title") + " "
			+ ZpGlobalText.Instance.GetString("Gacha_Title");
		LabelMessage.text = ZpGlobalText.Instance.GetString("Tuning_PaintShop_Sign");

		// The tables are built once per Awake; Initialize and the spin only move cursors through
		// them.
		SetRandomTable();
	}

	public override void Show(bool isShow)
	{
		base.Show(isShow);
	}

	public override void Initialize()
	{
		LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber(Price_Lucky);
		LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber(Price_Normal);
		// Buy counts restart at zero here, so the discount tiers start over each time the dialog
		// is initialized.
		BuyCount_Lucky = 0;
		BuyCount_Normal = 0;

		SetHaveCoupon(KMCouponType.GACHA_PAINT);

		// Every slot gets its icon first, then every slot is reset to its position, in two
		// separate passes.
		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			AItem.SetItemIcon(GetNextItemFromTable(), false);
		}
		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			AItem.ResetPosition();
		}

		// The base initialization runs after the slots and labels are prepared.
		base.Initialize();
	}

	private void ShowGachaDialog()
	{
		IsOpenGachaDialog = true;
		m_bChangeCoroutine = false;
		SetGachaState(E_GachaState.Wait);
		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	/// <summary>
	/// For each index it picks a random entry from each of the three lists. It redraws while the
	/// pick equals the previous index's entry, so neighbouring icons never repeat within a table.
	/// Example: with listN = {5, 7} and RandomTableN[0] = 5, index 1 must become 7. Entries further
	/// apart may still repeat.
	/// </summary>
	void SetRandomTable()
	{
		System.Collections.Generic.List<int> listN = ZpGlobals.s_ScriptCSVDataPool.IfPaintGachaChanceInfo.GetListNormal();
		System.Collections.Generic.List<int> listL = ZpGlobals.s_ScriptCSVDataPool.IfPaintGachaChanceInfo.GetListLucky();
		System.Collections.Generic.List<int> listT = ZpGlobals.s_ScriptCSVDataPool.IfPaintGachaChanceInfo.GetListTotal();

		for (int iTable = 0; iTable < MAX_RANDOM_ITEM_TABLE; ++iTable)
		{
			int SelectIndex = NGUITools.RandomRange(0, listT.Count - 1);
			RandomTableT[iTable] = listT[SelectIndex];

			if (0 < iTable)
			{
				while (RandomTableT[iTable] == RandomTableT[iTable - 1])
				{
					SelectIndex = NGUITools.RandomRange(0, listT.Count - 1);
					RandomTableT[iTable] = listT[SelectIndex];
				}
			}

			SelectIndex = NGUITools.RandomRange(0, listN.Count - 1);
			RandomTableN[iTable] = listN[SelectIndex];

			if (0 < iTable)
			{
				while (RandomTableN[iTable] == RandomTableN[iTable - 1])
				{
					SelectIndex = NGUITools.RandomRange(0, listN.Count - 1);
					RandomTableN[iTable] = listN[SelectIndex];
				}
			}

			SelectIndex = NGUITools.RandomRange(0, listL.Count - 1);
			RandomTableL[iTable] = listL[SelectIndex];

			if (0 < iTable)
			{
				while (RandomTableL[iTable] == RandomTableL[iTable - 1])
				{
					SelectIndex = NGUITools.RandomRange(0, listL.Count - 1);
					RandomTableL[iTable] = listL[SelectIndex];
				}
			}
		}
	}

	/// <summary>
	/// The table is chosen by state. Wait reads the total table, and Rotation with a Normal gacha
	/// reads the normal table. Every other case, including a Lucky rotation, reads the lucky table.
	/// Post-increment returns the current entry and then advances the cursor.
	/// </summary>
	int GetNextItemFromTable()
	{
		if (GachaState == E_GachaState.Wait)
		{
			if (MAX_RANDOM_ITEM_TABLE <= FocusRandomTableT) { FocusRandomTableT = 0; }
			return RandomTableT[FocusRandomTableT++];
		}

		if (GachaState == E_GachaState.Rotation && m_GachaType == E_GachaType.Normal)
		{
			if (MAX_RANDOM_ITEM_TABLE <= FocusRandomTableN) { FocusRandomTableN = 0; }
			return RandomTableN[FocusRandomTableN++];
		}

		if (MAX_RANDOM_ITEM_TABLE <= FocusRandomTableL) { FocusRandomTableL = 0; }
		return RandomTableL[FocusRandomTableL++];
	}

	/// <summary>
	/// Resets speed, rotation count and distance counters so each spin starts at full speed from
	/// zero. It also disables the buy and close buttons for the length of the spin.
	/// </summary>
	IEnumerator GachaStateRotation()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);
		GachaState = E_GachaState.Rotation;
		m_bRotation = true;

		CurrentRotationSpeed = RotationSpeed;
		CurrentRotationCount = 0;
		AccumulateMovement = 0.0f;
		AccumulateReduction = 0.0f;
		ShowResultEffect(false);

		ButtonGacha_Normal.isEnabled = false;
		ButtonGacha_Lucky.isEnabled = false;
		ButtonClose.isEnabled = false;

		yield break;
	}

	/// <summary>
	/// Plays the result sound, waits 0.5 s, and for a rare item adds the special effect and another
	/// 2.2 s. It then waits 1 s and shows the purchase dialog. The price labels are updated before
	/// the buttons are re-enabled.
	/// </summary>
	IEnumerator GachaStateResult()
	{
		GachaState = E_GachaState.Result;
		ShowResultEffect(true);

		if (Grade_Rare == (int)ZpItemDB.Instance.GetItemDB(ResultItemID, KEY_ITEMDB.i_RareFlag.ToString()))
		{ NGUITools.PlaySound(AudioResultSpecial); }
		else
		{ NGUITools.PlaySound(AudioResultNormal); }

		foreach (ZpGachaSlotItem AItem in SlotItems)
		{ AItem.ResetPosition(); }

		yield return new WaitForSeconds(0.5f);

		if (Grade_Rare == (int)ZpItemDB.Instance.GetItemDB(ResultItemID, KEY_ITEMDB.i_RareFlag.ToString()))
		{
			Instantiate(prefebSpecialEffect);
			yield return new WaitForSeconds(2.2f);
		}

		yield return new WaitForSeconds(1.0f);

		string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ResultItemID, KEY_ITEMDB.s_Name.ToString());
		string msg = string.Format(ZpGlobalText.Instance.GetString("Store_Buy_Complete"), itemName);

		ZpGlobals.GlobalGUI.CreateDialogWithSlot("ShowGachaDiscountEffect", null,
			ZpGlobalGUI.MsgBoxTitleIcon.None,
			ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"),
			msg, ResultItemID, 0, false, false);

		// The label shows the next charge: one prior buy uses Price_DiscountRatio and two or more
		// use Price_DiscountRatio2. These tiers match the ones the confirm methods charge. A
		// coupon spin hides the discount message.
		if (!m_bUseCoupon && BuyCount_Normal >= 2)
		{
			LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber((long)GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio2));
			ShowSilverDiscountMessage(true, Price_DiscountRatio2);
		}
		else if(!m_bUseCoupon && BuyCount_Normal == 1)
		{
			LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber((long)GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio));
			ShowSilverDiscountMessage(true, Price_DiscountRatio);
		}
		else
		{
			ShowSilverDiscountMessage(false, 0);
		}

		if (!m_bUseCoupon && BuyCount_Lucky >= 2)
		{
			LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber((long)GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2));
			ShowGoldDiscountMessage(true, Price_DiscountRatio2);
		}
		else if(!m_bUseCoupon && BuyCount_Lucky == 1)
		{
			LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber((long)GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio));
			ShowGoldDiscountMessage(true, Price_DiscountRatio);
		}
		else
		{
			ShowGoldDiscountMessage(false, 0);
		}

		// SetHaveCoupon's return decides whether the buy buttons come back enabled below.
		bool bHaveCoupon = SetHaveCoupon(KMCouponType.GACHA_PAINT);

		yield return new WaitForSeconds(1.0f);

		ZpGlobals.GlobalGUI.ActiveCollider(false);

		ButtonGacha_Normal.isEnabled = !bHaveCoupon;
		ButtonGacha_Lucky.isEnabled = !bHaveCoupon;
		ButtonClose.isEnabled = true;
		m_bRotation = false;

		// The result stays on screen for ResultShowTime before the dialog goes back to idle
		// scrolling.
		yield return new WaitForSeconds(ResultShowTime);
		SetGachaState(E_GachaState.Wait);
	}

	/// <summary>
	/// Calls the base first, then returns early when the ID is unchanged, so the avatar repaint and
	/// DB lookups run only on a real focus change.
	/// </summary>
	protected override void SetFocusID(int itemID)
	{
		base.SetFocusID(itemID);

		if (FocusItemID == itemID) return;
		ZpSingleton<ZpAvatar>.instance.OnChangePaint(itemID, true, true);
		FocusItemID = itemID;

		LabelItemName.text = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());

		// The stats are scaled down by integer division, so a MaxSpeed of 1 shows as 0 and falls
		// through to Accel.
		int TurboValue = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_Turbo.ToString()) / 3;
		int AccelValue = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_Acceleration.ToString()) / 3;
		int MaxSpeedValue = (int)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.i_MaxSpeed.ToString()) / 2;

		// Only one bonus is shown, checked in the order MaxSpeed, then Accel, then Turbo, each
		// prefixed with an NGUI colour tag.
		if (0 < MaxSpeedValue)
		{
			LabelItemDesc.text = "[F8FF00]"
			+ ZpGlobalText.Instance.GetString("MaxSpeed") + " +" + ZpUIHelper.GetValueToCommaNumber(MaxSpeedValue)
			+ ZpGlobalText.Instance.GetString("LevelIncressEffect");
		}
		else if (0 < AccelValue)
		{
			LabelItemDesc.text = "[F8FF00]"
			+ ZpGlobalText.Instance.GetString("Accel") + " +" + ZpUIHelper.GetValueToCommaNumber(AccelValue)
			+ ZpGlobalText.Instance.GetString("LevelIncressEffect");
		}
		else if (0 < TurboValue)
		{
			LabelItemDesc.text = "[F8FF00]"
			+ ZpGlobalText.Instance.GetString("Turbo") + " +" + ZpUIHelper.GetValueToCommaNumber(TurboValue)
			+ ZpGlobalText.Instance.GetString("LevelIncressEffect");
		}
		else
		{
			LabelItemDesc.text = ZpGlobalText.Instance.GetString("Tuning_PaintShop_NoBonus");
		}
	}

	/// <summary>
	/// Acts only while the dialog is open. If anything was bought this session, every current
	/// inventory value is restored from the original values before the base restore.
	/// </summary>
	protected override void RestoreOriginal()
	{
		if (!IsOpenGachaDialog)
		{
			return;
		}

		long originalVehicleUid = ZpGlobals.s_ScriptInventoryM.getOriginalBodyItemUID();

		if (0 < BuyCount_Normal || 0 < BuyCount_Lucky)
		{
			ZpGlobals.s_ScriptInventoryM.UpdateCurrentItemValueByOriginalItemValue(ZpInventory.UpdateType.ALL);
		}
		else
		{
			int originalPaintItemID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(originalVehicleUid);
		}

		base.RestoreOriginal();
	}

	protected override void ShowResultEffect(bool isShow)
	{
		base.ShowResultEffect(isShow);
	}

	void Update()
	{
		// Scrolling stops in Result and Stop; Wait and Rotation both scroll.
		if (GachaState == E_GachaState.Result || GachaState == E_GachaState.Stop) return;
		if (!IsOpenGachaDialog) return;

		AccumulateMovement += CurrentRotationSpeed;
		// Integer division of the truncated distance gives the count of full turns. Example:
		// MAX_ROTATION_DISTANCE 100 and AccumulateMovement 250.7 give 250 / 100 = 2.
		CurrentRotationCount = (int)AccumulateMovement / (int)MAX_ROTATION_DISTANCE;

		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			// Move returns true when the slot wraps. The new icon is then flagged during the final
			// turn, when CurrentRotationCount equals RotationCount - 1.
			bool newRotation = AItem.Move(-CurrentRotationSpeed);
			if (newRotation)
			{
				AItem.SetItemIcon(GetNextItemFromTable(),
				                    GachaState == E_GachaState.Rotation && CurrentRotationCount == RotationCount - 1);
			}
			if (AItem.IsFocus() && FocusSlotItem != AItem)
			{
				FocusSlotItem = AItem;
				SetFocusID(AItem.GetCurrentItemID());
			}
		}

		if (GachaState == E_GachaState.Rotation)
		{
			// Deceleration covers the last DecelerationCount turns plus RotationExtraDistance.
			// Example: distance 100, DecelerationCount 2 and extra 50 give 250. After 125 units, t
			// = 0.5 and the speed is halfway to RotationSpeedMin. Mathf.Lerp clamps t at 1.
			if (RotationCount - DecelerationCount <= CurrentRotationCount)
			{
				AccumulateReduction += CurrentRotationSpeed;
				float t = AccumulateReduction / (MAX_ROTATION_DISTANCE * DecelerationCount + RotationExtraDistance);
				CurrentRotationSpeed = Mathf.Lerp(RotationSpeed, RotationSpeedMin, t);
			}

			if (RotationCount <= CurrentRotationCount)
			{
				SetGachaState(E_GachaState.Result);
			}
		}
	}

	/// <summary>
	/// If the body item UID is not in the inventory, it returns with no state change, so no spin
	/// starts. Buy counts only grow for non-coupon purchases. ResultItemID is set before entering
	/// Rotation so the result step can read it.
	/// </summary>
	private void NET_TUNING_PAINTSHOP_GACHA_RESULT(long bodyItemUID, int paintItemID)
	{
		KMUserItem ANetUserItermVehicle;
		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(bodyItemUID, out ANetUserItermVehicle);

		if (ANetUserItermVehicle == null)
		{
			return;
		}
		int OriginalPaintItemID = ZpGlobals.s_ScriptInventoryM.GetPaintPartsItemID(ANetUserItermVehicle.itemUid);

		// Sets attachItemID to the vehicle's own item ID before equipping the original vehicle.
		ANetUserItermVehicle.attachItemID = ANetUserItermVehicle.itemId;
		ZpInventory.Instance.EquipOriginalVehicle(ANetUserItermVehicle);

		// Both grid cells are refreshed, the old paint and the new one, only when the paint
		// actually changed.
		if (paintItemID != OriginalPaintItemID)
		{
			ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.Category_PaintShop.RefreshGridOneItem(OriginalPaintItemID);
			ZpGlobals.SceneM.MainMenuScene.GUITuningShop.m_TuningShopM.Category_PaintShop.RefreshGridOneItem(paintItemID);
		}

		if (!m_bUseCoupon)
		{
			switch (m_GachaType)
			{
			case E_GachaType.Normal:
			{
				BuyCount_Normal++;
				m_bSilverResult = true;
				break;
			}
			case E_GachaType.Lucky:
			{
				BuyCount_Lucky++;
				m_bSilverResult = false;
				break;
			}
			}
		}

		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			AItem.Initialize(GetNextItemFromTable());
			AItem.ResetPosition();
		}

		ResultItemID = paintItemID;
		ResultItem.Initialize(ResultItemID);

		SetGachaState(E_GachaState.Rotation);
	}

	protected override void NET_COUPON_COUNT_UPDATE()
	{
		base.NET_COUPON_COUNT_UPDATE();
		SetHaveCoupon(KMCouponType.GACHA_PAINT);
	}

	/// <summary>
	/// Returns with a message, before any charge, when no body vehicle is equipped. CASH charges
	/// the lucky price from CashStar; any other type charges the normal price from GameMoneyGold.
	/// Each uses the same tiers: more than one prior buy uses ratio 2, exactly one uses ratio 1.
	/// </summary>
	private void buyGachaWithoutNetwork(KMGoodsType priceType)
	{
		KMUserItem ANetUserItermVehicle;
		ZpGlobals.s_ScriptInventoryM.GetCurrentVehicelValue(ZpInventory.VEHICLE_PARTS.BODY, out ANetUserItermVehicle);
		if (null == ANetUserItermVehicle)
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, null, null, "You should buy other car.", "Can't buy PaintItem", null);
			return;
		}

		if (priceType == KMGoodsType.CASH)
		{
			int nPrice = (int)Price_Lucky;
			if (BuyCount_Lucky > 1)
			{
				nPrice = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2);
			}
			else if (BuyCount_Lucky > 0)
			{
				nPrice = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio);
			}
			ZpGlobals.PlayerM.CashStar -= nPrice;
		}
		else
		{
			int nPrice = (int)Price_Normal;
			if (BuyCount_Normal > 1)
			{
				nPrice = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio2);
			}
			else if (BuyCount_Normal > 0)
			{
				nPrice = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio);
			}
			ZpGlobals.PlayerM.GameMoneyGold -= nPrice;
		}

		if (ZpGlobals.SceneM.MainMenuScene)
		{
			ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
		}

		// The random paint comes from the chance table for the same price type that was charged.
		tagPaintGachaChanceInfo Info = ZpGlobals.s_ScriptCSVDataPool.IfPaintGachaChanceInfo.GetRandomPaint(priceType);

		NET_TUNING_PAINTSHOP_GACHA_RESULT(ANetUserItermVehicle.itemUid, Info.itemID);
	}

	/// <summary>
	/// Computes the tiered normal price, and only continues if there is enough game money for it.
	/// StopAllCoroutines cancels any running result coroutine. Coupon use and gacha type are set
	/// before the purchase because the result handler reads them.
	/// </summary>
	private void Comfirm_BuyPaintGachapon_Silver()
	{
		int nPrice = (int)Price_Normal;
		if (BuyCount_Normal > 1)
		{
			nPrice = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio2);
		}
		else if (BuyCount_Normal > 0)
		{
			nPrice = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio);
		}
		if (ZpItemUtil.CheckEnoughGameMoney(nPrice, true))
		{
			StopAllCoroutines();
			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");
			m_bUseCoupon = false;
			m_GachaType = ZpGachaDialogBase.E_GachaType.Normal;

			if (ZpGlobals.UsingNetwork)
			{
			}
			else
			{
				buyGachaWithoutNetwork(KMGoodsType.GAMEMONEY);
			}
		}
	}

	/// <summary>
	/// Same flow as the silver purchase, but checks cash against the tiered lucky price and marks
	/// the gacha as Lucky.
	/// </summary>
	private void Comfirm_BuyPaintGachapon_Gold()
	{
		int nPrice = (int)Price_Lucky;
		if (BuyCount_Lucky > 1)
		{
			nPrice = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2);
		}
		else if (BuyCount_Lucky > 0)
		{
			nPrice = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio);
		}
		if (ZpItemUtil.CheckEnoughCash(nPrice, true))
		{
			StopAllCoroutines();
			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");
			m_bUseCoupon = false;
			m_GachaType = ZpGachaDialogBase.E_GachaType.Lucky;

			if (ZpGlobals.UsingNetwork)
			{
			}
			else
			{
				buyGachaWithoutNetwork(KMGoodsType.CASH);
			}
		}
	}

	#region UI Event Hanler

	/// <summary>
	/// Releases the gacha state over TCP when a network object exists, then broadcasts to hide the
	/// dialog.
	/// </summary>
	private void PressButton_Close()
	{
		if (ZpGlobals.Network != null)
		{
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		}
		ZpEventListener.Broadcast("ShowPaintGachaDialog", false);
	}

	private void PressButton_PaintGacha_Normal()
	{
		Comfirm_BuyPaintGachapon_Silver();
	}

	private void PressButton_PaintGacha_Lucky()
	{
		Comfirm_BuyPaintGachapon_Gold();
	}

	/// <summary>
	/// Only sets the coupon flags, using a Lucky-type gacha, when a paint gacha coupon is held and
	/// the network is in use.
	/// </summary>
	private void PressButton_Gachapon_Coupon()
	{
		if (ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_PAINT) && ZpGlobals.UsingNetwork)
		{
			m_bUseCoupon = true;
			m_GachaType = E_GachaType.Lucky;
		}
	}
	#endregion
}
