/*
 * Drives a store dialog that previews a car-part gacha. Opening it loads the part type's prices
 * and texts, fills a random icon table and seeds the reel slots. A purchase button checks the
 * discounted price and, offline, deducts currency, adds a random part to the inventory and feeds
 * NET_STORE_GACHA_RESULT, which loads the reel and switches to Rotation. Update scrolls the slots
 * each frame, decelerates over the last laps and switches to Result, whose coroutine plays
 * effects, shows the acquisition dialog, updates discount labels and returns to Wait.
 * BuyCount_Normal and BuyCount_Lucky carry the repeat-purchase discount between draws until the
 * next Initialize.
 */
using AldaRo;
using System.Collections;
using UnityEngine;

/// <summary>
/// 가차 상점의 프리뷰 가챠 창
/// </summary>
public class ZpStore_GachaDialog : ZpGachaDialogBase
{
	public enum STORE_GACHA_PATSTYPE
	{
		StoreGacha_Body = 1,
		StoreGacha_Spoiler = 2,
		StoreGacha_Wheel = 3,
		StoreGacha_End = 4,
	}
	/// <summary>
	/// Part type currently on sale; for StoreGacha_End, Initialize falls back to body prices and
	/// texts, while SetFocusID swaps no model.
	/// </summary>
	public STORE_GACHA_PATSTYPE m_GachaPartsType = STORE_GACHA_PATSTYPE.StoreGacha_End;

	/// <summary>
	/// Filled by NET_STORE_GACHA_RESULT from the inventory and read by GachaStateResult for the
	/// completion dialog.
	/// </summary>
	private KMUserItem m_ResultItem = null;		// 가챠의 결과 아이템 인스턴스

	/// <summary>
	/// The global collider is switched on first and released by ShowGachaDialog once the show
	/// animation calls it back, so input is blocked during the transition. Hiding clears
	/// IsOpenGachaDialog at once, which stops Update from scrolling.
	/// </summary>
	public void Show(bool isShow, STORE_GACHA_PATSTYPE _Type = STORE_GACHA_PATSTYPE.StoreGacha_End)
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);

		if (isShow)
		{
			NGUITools.SetActive(this.gameObject, isShow);
			this.Show(true, ZpGlobals.SceneM.MainMenuScene.m_fDuration,
				ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, this.gameObject, this.gameObject, "ShowGachaDialog");

			Initialize(_Type);
		}
		else
		{
			this.Show(false, ZpGlobals.SceneM.MainMenuScene.m_fDuration,
				ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, this.gameObject, this.gameObject, "Hide");

			IsOpenGachaDialog = false;
		}
		m_bChangeCoroutine = true;
	}

	/// <summary>
	/// Callback named in Show's animation call; it marks the dialog open for Update and
	/// RestoreOriginal and puts the reel into Wait.
	/// </summary>
	private void ShowGachaDialog()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(false);
		IsOpenGachaDialog = true;
		m_bChangeCoroutine = false;
		SetGachaState(E_GachaState.Wait);

		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}

	public void Initialize(STORE_GACHA_PATSTYPE _Type)
	{
		m_GachaPartsType = _Type;

		// Each part type reads its own normal and rare price keys and texts; any other value,
		// StoreGacha_End included, uses the body entries.
		switch (m_GachaPartsType)
		{
			case STORE_GACHA_PATSTYPE.StoreGacha_Body:
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarBody_gacha_price_normal", out base.Price_Normal);
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarBody_gacha_price_rare", out base.Price_Lucky);

				// 타이틀
				LabelTitle.text = ZpGlobalText.Instance.GetString("Store_BodyTitle") + " " +
									ZpGlobalText.Instance.GetString("Gacha_Title");

				// 설명 텍스트
				LabelMessage.text = ZpGlobalText.Instance.GetString("Store_BodyGacha_Description");
				break;
			case STORE_GACHA_PATSTYPE.StoreGacha_Spoiler:
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarSpoiler_gacha_price_normal", out base.Price_Normal);
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarSpoiler_gacha_price_rare", out base.Price_Lucky);

				// 타이틀
				LabelTitle.text = ZpGlobalText.Instance.GetString("Store_SpoilerTitle") + " " +
									ZpGlobalText.Instance.GetString("Gacha_Title");

				// 설명 텍스트
				LabelMessage.text = ZpGlobalText.Instance.GetString("Store_SpoilerGacha_Description");
				break;
			case STORE_GACHA_PATSTYPE.StoreGacha_Wheel:
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarWheel_gacha_price_normal", out base.Price_Normal);
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarWheel_gacha_price_rare", out base.Price_Lucky);

				// 타이틀
				LabelTitle.text = ZpGlobalText.Instance.GetString("Store_WheelTitle") + " " +
									ZpGlobalText.Instance.GetString("Gacha_Title");

				// 설명 텍스트
				LabelMessage.text = ZpGlobalText.Instance.GetString("Store_WheelGacha_Description");
				break;
			default:
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarBody_gacha_price_normal", out base.Price_Normal);
				ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("CarBody_gacha_price_rare", out base.Price_Lucky);

				// 타이틀
				LabelTitle.text = ZpGlobalText.Instance.GetString("Store_BodyTitle") + " " +
									ZpGlobalText.Instance.GetString("Gacha_Title");

				// 설명 텍스트
				LabelMessage.text = ZpGlobalText.Instance.GetString("Store_BodyGacha_Description");
				break;
		}

		LabelItemDesc.text = string.Empty;
		LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber(Price_Lucky);
		LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber(Price_Normal);

		// Resetting both counts drops any repeat-purchase discount whenever the dialog is opened.
		BuyCount_Lucky = 0;
		BuyCount_Normal = 0;

		// The table has to be filled before the slots below draw icons from it.
		SetRandomTable(_Type);

		SetHaveCoupon(KMCouponType.GACHA_CAR_PARTS);
		foreach (ZpGachaSlotItem a in SlotItems) {
			a.SetItemIcon(GetNextItemFromTable(), false);
		}
		foreach (ZpGachaSlotItem slotItem in SlotItems) {
			slotItem.ResetPosition();
		}

		base.Initialize();
	}

	/// <summary>
	/// Fills RandomTableT with part ids for this part type, redrawing any pick equal to the one
	/// before it, so neighbouring entries differ while entries further apart may repeat, e.g. A, B,
	/// A.
	/// </summary>
	private void SetRandomTable(STORE_GACHA_PATSTYPE _Type)
	{
		System.Collections.Generic.List<int> RandomList = ZpGlobals.s_ScriptCSVDataPool.IfCarPartsGachaInfo.GetListWithPartsTypeID((int)_Type);

		for (int i = 0; i < MAX_RANDOM_ITEM_TABLE; ++i)
		{
			int _iSeed = NGUITools.RandomRange(0, RandomList.Count - 1);
			RandomTableT[i] = RandomList[_iSeed];

			// 이전 테이블의 아이디와 비교해서 중복부분 잡아줌.
			if (0 < i)
			{
				while (RandomTableT[i] == RandomTableT[i - 1])
				{
					_iSeed = NGUITools.RandomRange(0, RandomList.Count - 1);
					RandomTableT[i] = RandomList[_iSeed];
				}
			}
		}
	}

	/// <summary>
	/// 랜덤 테이블에서 순서대로 나오는 아이템 정보 가져옴.
	/// </summary>
	/// <returns></returns>
	private int GetNextItemFromTable()
	{
		// The table is read as a ring: if MAX_RANDOM_ITEM_TABLE were 10, the call after index 9
		// returns entry 0 and leaves the cursor at 1.
		if (MAX_RANDOM_ITEM_TABLE <= FocusRandomTableT)
		{
			FocusRandomTableT = 0;
		}
		return RandomTableT[FocusRandomTableT++];
	}

	/// <summary>
	/// Starts a spin by resetting the speed and the lap and distance accumulators that Update
	/// relies on, then hides the result effect and disables the buttons; the collider stays on
	/// until GachaStateResult releases it.
	/// </summary>
	private IEnumerator GachaStateRotation()
	{
		ZpGlobals.GlobalGUI.ActiveCollider(true);

		GachaState = E_GachaState.Rotation;

		m_bRotation = true;
		CurrentRotationSpeed = RotationSpeed;
		CurrentRotationCount = 0;
		AccumulateMovement = 0f;
		AccumulateReduction = 0f;

		ShowResultEffect(false);
		SetButtonEnable(false);

		yield break;
	}

	private IEnumerator GachaStateResult()
	{
		GachaState = E_GachaState.Result;
		ShowResultEffect(true);

		// The item database's rarity flag picks the sound here and, later, the extra rare effect
		// and its delay.
		if ((int)ZpItemDB.Instance.GetItemDB(ResultItemID, KEY_ITEMDB.i_RareFlag.ToString()) == Grade_Rare)
		{
			NGUITools.PlaySound(AudioResultSpecial);
		}
		else
		{
			NGUITools.PlaySound(AudioResultNormal);
		}

		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			AItem.ResetPosition();
		}

		// Input returns after 0.5 + 1.0 + 0.4 seconds, or 4.1 seconds for a rare draw, and the
		// buttons after a further ResultShowTime.
		yield return new WaitForSeconds(0.5f);

		// 레어뽑았을때 (밤하늘에 별쏘기 이펙트)
		if ((int)ZpItemDB.Instance.GetItemDB(ResultItemID, KEY_ITEMDB.i_RareFlag.ToString()) == Grade_Rare)
		{
			Instantiate(prefebSpecialEffect);
			yield return new WaitForSeconds(2.2f);
		}

		yield return new WaitForSeconds(1.0f);

		// 획득 완료
		string itemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_ResultItem.itemId, KEY_ITEMDB.s_Name.ToString());
		string msg = string.Format(m_ResultItem.isEquip ? ZpGlobalText.Instance.GetString("Store_Buy_CompleteAndEquiped") : ZpGlobalText.Instance.GetString("Store_Buy_Complete"), itemName);
		ZpGlobals.GlobalGUI.CreateDialogWithSlot("ShowGachaDiscountEffect", null, ZpGlobalGUI.MsgBoxTitleIcon.None,
												ZpGlobalText.Instance.GetString("Store_Buy_Complete_Title"), msg, this.m_ResultItem.itemId, this.m_ResultItem.itemUid, false, false);

		// 획득 완료 후 할인 여부 표시를 위해 뽑기 횟수 검사
		if (false == m_bUseCoupon && 2 <= BuyCount_Normal)
		{
			// One paid normal draw shows the Price_DiscountRatio price and two or more the
			// Price_DiscountRatio2 price; a coupon draw hides the message. buyGachaWithoutNetwork
			// charges with the same thresholds, and the lucky price below follows the same rule.
			LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber(GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio2));
			ShowSilverDiscountMessage(true, Price_DiscountRatio2);
		}
		else if (false == m_bUseCoupon && 1 == BuyCount_Normal)
		{
			LabelPrice_Normal.text = ZpUIHelper.GetValueToCommaNumber(GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio));
			ShowSilverDiscountMessage(true, Price_DiscountRatio);
		}
		else
		{
			ShowSilverDiscountMessage(false, 0);
		}

		if (false == m_bUseCoupon && 2 <= BuyCount_Lucky)
		{
			LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber(GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2));
			ShowGoldDiscountMessage(true, Price_DiscountRatio2);
		}
		else if (false == m_bUseCoupon && 1 == BuyCount_Lucky)
		{
			LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber(GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio));
			ShowGoldDiscountMessage(true, Price_DiscountRatio);
		}
		else
		{
			ShowGoldDiscountMessage(false, 0);
		}

		// 쿠폰보유 여부
		bool bHaveCoupon = SetHaveCoupon(KMCouponType.GACHA_CAR_PARTS);

		yield return new WaitForSeconds(0.4f);
		ZpGlobals.GlobalGUI.ActiveCollider(false);
		m_bRotation = false;

		yield return new WaitForSeconds(ResultShowTime);
		SetButtonEnable(true);

		SetGachaState(E_GachaState.Wait);

		// The coupon flag is cleared only here, after the discount labels above have read it.
		m_bUseCoupon = false;
	}

	/// <summary>
	/// When the id differs from FocusItemID, the avatar part for the current part type is swapped
	/// and the name label updated; StoreGacha_End sets only the name.
	/// </summary>
	protected override void SetFocusID(int itemID)
	{
		base.SetFocusID(itemID);

		// 아이템이 바뀌었다. 모델링 바꾸고
		if (FocusItemID != itemID)
		{
			FocusItemID = itemID;

			switch (m_GachaPartsType)
			{
				case STORE_GACHA_PATSTYPE.StoreGacha_Body:
					{
						ZpSingleton<ZpAvatar>.instance.OnChangeBody(this.FocusItemID, true, true, false);
					}
					break;
				case STORE_GACHA_PATSTYPE.StoreGacha_Spoiler:
					{
						ZpSingleton<ZpAvatar>.instance.OnChangeSpoiler(this.FocusItemID, true, true);
					}
					break;
				case STORE_GACHA_PATSTYPE.StoreGacha_Wheel:
					{
						ZpSingleton<ZpAvatar>.instance.OnChangeWheel(this.FocusItemID, true, true);
					}
					break;
			}

			LabelItemName.text = (string)ZpItemDB.Instance.GetItemDB(itemID, KEY_ITEMDB.s_Name.ToString());
		}
	}

	protected override void RestoreOriginal()
	{
		// A broadcast RestoreOriginal is ignored while the dialog is closed.
		if (!IsOpenGachaDialog)
			return;

		base.RestoreOriginal();
	}

	/// <summary>
	/// 결과 아이템 이펙트 보여줌.
	/// </summary>
	protected override void ShowResultEffect(bool isShow)
	{
		base.ShowResultEffect(isShow);
	}

	void Update()
	{
		// Result and Stop freeze the reel; in Wait the slots keep moving at CurrentRotationSpeed,
		// with no deceleration or end.
		if (E_GachaState.Result == GachaState ||
			E_GachaState.Stop == GachaState ||
			false == IsOpenGachaDialog)
		{
			return;
		}

		AccumulateMovement += CurrentRotationSpeed;
		// Both operands are truncated before dividing, so this counts whole laps: with a lap of
		// 100, an accumulated 350.7 gives 3.
		CurrentRotationCount = (int)AccumulateMovement / (int)MAX_ROTATION_DISTANCE;

		foreach (ZpGachaSlotItem AItem in SlotItems)
		{
			// A slot that wraps takes the next table id; the flag is true only in the last lap of
			// a Rotation spin.
			bool bLoop = AItem.Move(-CurrentRotationSpeed);

			if (bLoop)
			{
				AItem.SetItemIcon(GetNextItemFromTable(), (E_GachaState.Rotation == GachaState) && (CurrentRotationCount == RotationCount - 1));
			}

			if (AItem.IsFocus() && FocusSlotItem != AItem)
			{
				FocusSlotItem = AItem;
				SetFocusID(AItem.GetCurrentItemID());
			}
		}

		// 감속 체크
		if (E_GachaState.Rotation == GachaState)
		{
			// Deceleration spans the last DecelerationCount laps plus RotationExtraDistance. With
			// RotationCount 10, DecelerationCount 3, lap 100 and extra 50, it starts at lap 7 over
			// 350 units, and after 175 units the speed is halfway to RotationSpeedMin; Mathf.Lerp
			// clamps t at 1.
			if ((RotationCount - DecelerationCount) <= CurrentRotationCount)
			{
				AccumulateReduction += CurrentRotationSpeed;

				float fT = AccumulateReduction / (MAX_ROTATION_DISTANCE * DecelerationCount + RotationExtraDistance);
				CurrentRotationSpeed = Mathf.Lerp(RotationSpeed, RotationSpeedMin, fT);
			}

			// 스핀종료
			if (RotationCount <= CurrentRotationCount)
			{
				SetGachaState(E_GachaState.Result);
			}
		}//if (GachaState == E_GachaState.Rotation)
	}

	#region Network Event Functions

	/// <summary>
	/// Resolves the drawn item by uid and stops if the inventory has none. Only paid draws raise a
	/// buy count. It then refills the slots, loads ResultItem with the returned id and starts
	/// Rotation.
	/// </summary>
	private void NET_STORE_GACHA_RESULT(long bodyItemUID, int ItemID)
	{
		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(bodyItemUID, out this.m_ResultItem);
		if (null == this.m_ResultItem)
			return;

		// 쿠폰 사용이 아니면
		if (!m_bUseCoupon)
		{
			switch (m_GachaType)
			{
				case E_GachaType.Normal:
					{
						++BuyCount_Normal;

						// 은별
						m_bSilverResult = true;
					}
					break;
				case E_GachaType.Lucky:
					{
						++BuyCount_Lucky;

						m_bSilverResult = false;
					}
					break;
			}
		}

		//랜덤 테이블 세팅
		foreach (var a in SlotItems)
		{
			a.Initialize(GetNextItemFromTable());
			a.ResetPosition();
		}

		//결과 값 세팅
		ResultItemID = ItemID;		// 결과 찾기
		ResultItem.Initialize(ResultItemID);


		// 시작을 신호를 보낸다
		SetGachaState(E_GachaState.Rotation);
	}

	protected override void NET_COUPON_COUNT_UPDATE()
	{
		base.NET_COUPON_COUNT_UPDATE();

		// 쿠폰 개수가 갱신될 때마다 보유상태 갱신
		SetHaveCoupon(KMCouponType.GACHA_CAR_PARTS);
	}
	#endregion

	#region Local Functions
	/// <summary>
	/// CASH pays the lucky price from CashStar, and any other type pays the normal price from
	/// GameMoneyGold, with the same discount thresholds as the labels. It then adds a random part
	/// for this part type and price type under a dummy uid and passes it to NET_STORE_GACHA_RESULT.
	/// </summary>
	private void buyGachaWithoutNetwork(int partsType, KMGoodsType priceType) {
		if (priceType == KMGoodsType.CASH) { //은별
			int temp = (int)Price_Lucky;
			if (BuyCount_Lucky > 1) {
				temp = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2); //10배할인
			} else if (BuyCount_Lucky > 0) {
				temp = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio); //2배할인
			}
			ZpGlobals.PlayerM.CashStar -= temp;
		} else { //금화
			int temp = (int)this.Price_Normal;
			if (BuyCount_Normal > 1) {
				temp = GetGachaDiscountPrice(this.Price_Normal, Price_DiscountRatio2); //10배할인
			} else if (BuyCount_Normal > 0) {
				temp = GetGachaDiscountPrice(this.Price_Normal, Price_DiscountRatio); //2배할인
			}
			ZpGlobals.PlayerM.GameMoneyGold -= temp;
		}

		if (ZpGlobals.SceneM.MainMenuScene) {
			ZpGlobals.SceneM.MainMenuScene.TaskBar_RefreshUI();
			ZpGlobals.SceneM.MainMenuScene.Store.StoreManager.Grid.RefreshGridItems();
		}

		tagCarPartsGachaInfo info = ZpGlobals.s_ScriptCSVDataPool.IfCarPartsGachaInfo.GetRandomItem(partsType, (int)priceType);
		int defaultColor = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(info.ItemID, KEY_ITEMDB.i_DefaultPaint);
		int itemClass = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(info.ItemID, KEY_ITEMDB.i_Class);

		KMUserItem userItem = new KMUserItem();
		userItem.itemUid = ZpItemUtil.GetDummyItemUID();
		userItem.itemId = info.ItemID;
		userItem.attachItemID = info.ItemID;
		userItem.isEquip = false;
		userItem.upgradeLevel = 0;
		userItem.itemClass = (byte)itemClass;
		ZpGlobals.s_ScriptInventoryM.RES_AddInventoryItem(userItem);

		NET_STORE_GACHA_RESULT(userItem.itemUid, userItem.itemId);
	}

	/// <summary>
	/// Only when game money covers the discounted normal price does it stop coroutines, close the
	/// selection box and set Normal, which NET_STORE_GACHA_RESULT reads to choose the count it
	/// raises; only offline does the purchase happen here.
	/// </summary>
	private void Comfirm_BuyGachapon_Silver() {
		int temp = (int)Price_Normal;
		if (BuyCount_Normal > 1) {
			temp = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio2); //10배할인
		} else if (BuyCount_Normal > 0) {
			temp = GetGachaDiscountPrice(Price_Normal, Price_DiscountRatio); //2배할인
		}
		if (ZpItemUtil.CheckEnoughGameMoney(temp, true)) {
			StopAllCoroutines();
			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");

			m_bUseCoupon = false;
			m_GachaType = E_GachaType.Normal;

			if (!ZpGlobals.UsingNetwork) {
				// 로컬에 요청 (결과도 여기서)
				buyGachaWithoutNetwork((int)this.m_GachaPartsType, KMGoodsType.GAMEMONEY);
			}
		}
	}

	/// <summary>
	/// Same flow as the normal purchase, but for the lucky price, checked against cash and paid
	/// with CASH.
	/// </summary>
	private void Comfirm_BuyGachapon_Gold() {
		int temp = (int)this.Price_Lucky;
		if (BuyCount_Lucky > 1) {
			temp = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio2); //10배할인
		} else if (BuyCount_Lucky > 0) {
			temp = GetGachaDiscountPrice(Price_Lucky, Price_DiscountRatio); //2배할인
		}
		if (ZpItemUtil.CheckEnoughCash(temp, true)) {
			StopAllCoroutines();
			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");

			m_bUseCoupon = false;
			m_GachaType = E_GachaType.Lucky;

			if (!ZpGlobals.UsingNetwork) {
				// 로컬에 요청 (결과도 여기서)
				buyGachaWithoutNetwork((int)this.m_GachaPartsType, KMGoodsType.CASH);
			}
		}
	}

	#endregion

	#region Button Event Functions
	private void PressButton_Gachapon_Normal()
	{
		Comfirm_BuyGachapon_Silver();
	}

	private void PressButton_Gachapon_Lucky()
	{
		Comfirm_BuyGachapon_Gold();
	}

	/// <summary>
	/// A coupon draw is armed only while the network is in use, marking it as Lucky so the result
	/// skips the buy counts.
	/// </summary>
	private void PressButton_Gachapon_Coupon()
	{
		// 보유 쿠폰이 있으면 쿠폰 사용
		if (ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_CAR_PARTS) && ZpGlobals.UsingNetwork) {
			m_bUseCoupon = true;
			m_GachaType = E_GachaType.Lucky;
		}
	}

	private void PressButton_Close()
	{
		if (ZpGlobals.Network != null) {
			ZpGlobals.Network.SendTCP_ReleaseGachaState();
		}
		ZpEventListener.Broadcast("ShowGachaDialog", false, STORE_GACHA_PATSTYPE.StoreGacha_End);
	}
	#endregion

	/// <summary>
	/// Registers this object for the named broadcasts, after the base setup has run.
	/// </summary>
	void Awake() {
		base.Awake();

		// 리스너 초기화
		ZpEventListener.AddListener("NET_STORE_GACHA_RESULT", this);
		ZpEventListener.AddListener("RestoreOriginal", this);
		ZpEventListener.AddListener("Comfirm_BuyGachapon_Silver", this);
		ZpEventListener.AddListener("Comfirm_BuyGachapon_Gold", this);
	}
}
