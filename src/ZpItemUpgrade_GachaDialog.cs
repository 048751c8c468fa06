/*
 * Runs the slot-machine dialog that draws a hidden skill for an item. Show opens or hides it, and
 * Initialize picks free, coupon or paid mode and fills the reel from a randomized table of the
 * body class's skills. A pull sends a network request. NET_SKILL_GACHA_RESULT stores the result
 * and switches to Rotation, Update counts laps until it switches to Result, and GachaStateResult
 * plays the reveal and sets the price shown for the next pull. BuyCount_Lucky and m_bUseCoupon
 * carry the paid-pull count and the coupon choice between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpItemUpgrade_GachaDialog : ZpGachaDialogBase
{
	AldaRo.KMUserItem m_ResultItem;

	public long itemUID = -1;

	int GachaCount = 0;

	/// <summary>
	/// True while the item's skill is not yet opened, so the next pull is labelled free; it is
	/// cleared once that pull's result is shown.
	/// </summary>
	bool is_free_gacha = false;

	void Awake()
	{
		base.Awake();

		ZpEventListener.AddListener("NET_SKILL_GACHA_RESULT" , this);
		ZpEventListener.AddListener("RestoreOriginal" , this);
		ZpEventListener.AddListener("Comfirm_BuyGachapon_Silver" , this);
		ZpEventListener.AddListener("Comfirm_BuyGachapon_Gold" , this);


		NGUITools.SetActiveSelf(ButtonGacha_Normal.gameObject , false);
	}

	public void Show(bool isShow , long item_UID , int body_class)
	{

		// The global collider blocks input while the dialog opens or closes; ShowGachaDialog
		// releases it once the dialog is shown.
		ZpGlobals.GlobalGUI.ActiveCollider(true);

		if( isShow )
		{
			NGUITools.SetActive(gameObject,isShow);
			
			base.Show
				(
					true 
					, ZpGlobals.SceneM.MainMenuScene.m_fDuration
					, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay
					, gameObject 
					, gameObject
					, "ShowGachaDialog"
					);

			// The reel is filled here, before ShowGachaDialog marks the dialog open and lets
			// Update move it.
			Initialize(body_class , item_UID);
			GachaCount = 0;
		}
		else
		{
			base.Show
				(
					false 
					, ZpGlobals.SceneM.MainMenuScene.m_fDuration
					, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay
					, gameObject 
					, gameObject
					, "Hide"
					);

			IsOpenGachaDialog = false;
			GachaCount = 0;
		}

		m_bChangeCoroutine = true;

	}

	/// <summary>
	/// This is the name passed to base.Show when opening. It marks the dialog open, which Update
	/// needs before it scrolls anything, and enters Wait.
	/// </summary>
	void ShowGachaDialog()
	{
		IsOpenGachaDialog = true;
		m_bChangeCoroutine = false;

		SetGachaState(E_GachaState.Wait);

		ZpGlobals.GlobalGUI.ActiveCollider(false);
	}


	public void Initialize(int body_class , long item_UID)
	{
		itemUID = item_UID;

		LabelTitle.text = ZpGlobalText.Instance.GetString("SkillGacha_Title");
		LabelMessage.text = ZpGlobalText.Instance.GetString("SkillGacha_Description");

		LabelItemDesc.text = string.Empty;

		#region 서브-공용

			// In free mode the coupon button is hidden, and the lucky button shows the free label
			// instead of a price.
			if(!ZpGlobals.s_ScriptInventoryM.IsOpenSkillForItemUID(item_UID))
			{	// 오픈 하지 않은 상태에서만 무료 가차 가능
				// 쿠폰 일단 감춤
				NGUITools.SetActiveSelf(m_CouponBtn , false);

				NGUITools.SetActiveSelf(ButtonGacha_Lucky.gameObject , true);
				LabelPrice_Lucky.text = ZpGlobalText.Instance.GetString("AffectSkillGachaFreePrice");		//무료
				is_free_gacha = true;
			}
			else
			{
				// 쿠폰 있으면 일단 쿠폰 사용
				SetHaveCoupon (KMCouponType.GACHA_HIDDEN_SKILL);	// 쿠폰 사용 가능 체크 

				is_free_gacha = false;
			}

			BuyCount_Lucky = 0;
		#endregion

		SetRandomTable(body_class);

		foreach(ZpGachaSlotItem item in SlotItems)
		{
			item.SetItemIconExpertSkill(GetNextItemFromTable(), false);
		}

		foreach(ZpGachaSlotItem item in SlotItems)
		{
			item.ResetPosition();
		}

		base.Initialize();
	}

	#region 랜덤 테이블

	/// <summary>
	/// Fills RandomTableT with random picks from the class's skill list, redrawing any pick equal
	/// to the one just before it, so neighbouring reel entries differ; the same id can still come
	/// back two or more places later.
	/// </summary>
	private void SetRandomTable(int Body_Class)
	{
		List<int> items = ZpGlobals.s_ScriptCSVDataPool.IfAffectGachaInfo.GetSkillItemListForClass (Body_Class);

		for(int i=0; i < MAX_RANDOM_ITEM_TABLE; ++i)
		{
			int randNum = NGUITools.RandomRange(0, items.Count - 1);
			RandomTableT[i] = items[randNum];

			if(i > 0)
			{
				while(RandomTableT[i] == RandomTableT[i - 1] )
				{
					// 이전 값들과 같을 경우 다시 돌림
					randNum = NGUITools.RandomRange(0, items.Count - 1);	
					if( (i-1) > 0 && RandomTableT[i-1] == items[randNum])
						continue;
					else
						RandomTableT[i] = items[randNum];
				}
			}
		}
	}
	
	
	/// <summary>
	/// Hands out entries round-robin. If the table held 10 entries and the cursor were at 10, it
	/// would wrap and return entry 0, leaving the cursor at 1.
	/// </summary>
	private int GetNextItemFromTable()
	{
		if ( MAX_RANDOM_ITEM_TABLE <= FocusRandomTableT)
			FocusRandomTableT = 0;
		
		return RandomTableT[FocusRandomTableT++];
	}
	
	#endregion


	/// <summary>
	/// Wait상태에서 Rotation 상태로 넘어가는 상태.
	/// 슬롯아이템이 돌아가기 시작하는 부분.
	/// </summary>
	IEnumerator GachaStateRotation()
	{
		// Resets laps, distance and slowdown totals so Update restarts at full RotationSpeed from
		// lap 0, and locks the buttons until the result is shown.
		GachaState = E_GachaState.Rotation;
		
		m_bRotation         = true; 
		CurrentRotationSpeed  = RotationSpeed;
		CurrentRotationCount  = 0;
		AccumulateMovement = 0.0f;
		AccumulateReduction = 0.0f;
		
		ShowResultEffect(false);
		
		SetButtonEnable(false);
		
		yield break;
	}
	
	/// <summary>
	/// 결과가 나오는 상태.
	/// 결과아이템을 표시해주는 부분.
	/// </summary>
	IEnumerator GachaStateResult()
	{
		// The reveal waits 0.5 s, then adds the special effect and 2.2 s for a rare item, then
		// waits 1 s more. The confirm window therefore opens after 1.5 s, or 3.7 s for a rare
		// item.
		GachaState = E_GachaState.Result;
		
		if(!m_bUseCoupon)
		{
			// Coupon pulls do not advance the discount ladder.
			BuyCount_Lucky++;
		}
		Debug.LogError("BuyCount_Lucky : " + BuyCount_Lucky);
		
		ShowResultEffect(true);

		if( (int)ZpItemDB.Instance.GetItemDB(ResultItemID , KEY_ITEMDB.i_RareFlag.ToString()) == Grade_Rare)
		{
			NGUITools.PlaySound(AudioResultSpecial);
		}
		else
		{
			NGUITools.PlaySound(AudioResultNormal);
		}

		foreach(var AItem in SlotItems)
		{
			AItem.ResetPosition();
		}
		
		
		yield return new WaitForSeconds(0.5f);
		
		
		if( (int)ZpItemDB.Instance.GetItemDB(ResultItemID , KEY_ITEMDB.i_RareFlag.ToString()) == Grade_Rare)
		{
			Instantiate(prefebSpecialEffect);
			
			yield return new WaitForSeconds(2.2f);
		}
		
		yield return new WaitForSeconds(1f);

		// 특기 전용 메시지 창 출력
		ZpGlobals.GlobalGUI.ConfirmExpertSkillGacha(ResultItemID , itemUID, true);

		// After the free pull, the next pull is paid at the base price, so the count drops back to
		// 0 even though it was just raised to 1.
		if(is_free_gacha)
		{
			LabelPrice_Lucky.text = ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaprice").ToString();
			is_free_gacha = false;

			BuyCount_Lucky = 0;
			SetHaveCoupon (KMCouponType.GACHA_HIDDEN_SKILL);	// 쿠폰 사용 가능 체크 
		}
		else
		{
			// The label matches Comfirm_BuyGachapon_Gold: after one paid pull the count is 1 and
			// the second price shows; from two pulls on, the max discount price shows.
			if(!m_bUseCoupon && BuyCount_Lucky > 1)
			{
				LabelPrice_Lucky.text = ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaMaxDiscountprice").ToString();
				ShowGoldDiscountMessage(true, Price_DiscountRatio2);
			}
			else if(!m_bUseCoupon && BuyCount_Lucky == 1)
			{
				LabelPrice_Lucky.text = ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaSecondprice").ToString();
				ShowGoldDiscountMessage(true, Price_DiscountRatio);
			}
			else	// 쿠폰일 경우
			{
				ShowGoldDiscountMessage(false, 0);
			}
		}


		yield return new WaitForSeconds(0.4f);
		// Upgrade buttons come back before ResultShowTime ends; the dialog's own buttons and Wait
		// follow after it.
		ZpEventListener.Broadcast("SetItemUpgradeBtnsEnable", true);
		
		m_bRotation = false;
		
		yield return new WaitForSeconds((float)ResultShowTime);
		
		SetButtonEnable(true);
		
		SetGachaState(E_GachaState.Wait);
		
		m_bUseCoupon = false;
		
		yield break;
	}
	
	protected override void SetFocusID(int itemID)
	{
		base.SetFocusID(itemID);

		// base.SetFocusID runs every time; only the name lookup is skipped for an unchanged id.
		if(FocusItemID == itemID)
			return;
		
		FocusItemID = itemID;
		LabelItemName.text 	= ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectItemNameForID(FocusItemID);
	}

	protected override void RestoreOriginal()
	{
		// Ignored while the dialog is hidden or still opening.
		if(IsOpenGachaDialog == false)
			return;
		base.RestoreOriginal();
	}


	protected override void ShowResultEffect(bool isShow)
	{
		base.ShowResultEffect(isShow);
	}

	public override void SetButtonEnable(bool _bEnable)
	{
		// Locks or unlocks the task bar and lobby together with the dialog.
		ZpTaskBar.TaskBar().SetButtonEnable(_bEnable);
		
		ZpLobby lobby = ZpGlobals.SceneM.MainMenuScene.Lobby;
		lobby.SetButtonEnable(_bEnable);
		
		base.SetButtonEnable(_bEnable);
	}
	
	void Update()
	{
		// The reel scrolls in Wait and Rotation, and only while the dialog is open.
		if(GachaState == E_GachaState.Result || GachaState == E_GachaState.Stop || !IsOpenGachaDialog)
		{
			return;
		}
		
		AccumulateMovement	+= CurrentRotationSpeed;
		// This is whole laps so far. For example, with a lap length of 100, a total of 250.7 gives
		// 250 / 100 = 2.
		CurrentRotationCount  = (int)AccumulateMovement / (int)MAX_ROTATION_DISTANCE;
		
		foreach(ZpGachaSlotItem slotItem in SlotItems)
		{
			// Move reports that a slot needs a new icon. The second argument is true only during
			// Rotation's final lap, when the count equals RotationCount - 1.
			bool bRequestNextItem = slotItem.Move(-CurrentRotationSpeed);
			if(bRequestNextItem)
			{
				// 스틱 할지 결정.		
				slotItem.SetItemIconExpertSkill(GetNextItemFromTable() , GachaState == E_GachaState.Rotation && (CurrentRotationCount==RotationCount-1)); 
			}
			
			if(slotItem.IsFocus() && FocusSlotItem != slotItem)
			{
				FocusSlotItem = slotItem;
				SetFocusID(slotItem.GetCurrentItemID());
			}
		}
		
		if(GachaState == E_GachaState.Rotation)
		{
			// Slowdown starts DecelerationCount laps before the end. fLerp grows from 0 over those
			// laps plus RotationExtraDistance, easing speed from RotationSpeed toward
			// RotationSpeedMin.
			if(RotationCount - DecelerationCount <= CurrentRotationCount)
			{
				AccumulateReduction  += CurrentRotationSpeed;
				
				float fLerp 	   = AccumulateReduction / (MAX_ROTATION_DISTANCE * DecelerationCount + RotationExtraDistance);
				CurrentRotationSpeed = Mathf.Lerp(RotationSpeed, RotationSpeedMin, fLerp);
			}
			
			// Reaching RotationCount laps moves to Result, which Update skips.
			if(RotationCount <= CurrentRotationCount)
			{
				SetGachaState(E_GachaState.Result);
			}
		}
	}

	/// <summary>
	/// 쿠폰 있는지 체크하고 버튼 상태값 설정
	/// </summary>
	protected override bool SetHaveCoupon(KMCouponType _type)
	{
		int nCount = ZpGlobals.PlayerM.GetCouponCount(_type);
		bool isHaveCouponCount = nCount > 0;
		
		// Only one of the lucky and coupon buttons shows, and the coupon button wins whenever any
		// coupons are held.
		NGUITools.SetActiveSelf(ButtonGacha_Lucky.gameObject , !isHaveCouponCount);
		NGUITools.SetActiveSelf(m_CouponBtn , isHaveCouponCount);
		
		if(isHaveCouponCount)
		{
			UILabel CouponCount = m_CouponBtn.GetComponentInChildren<UILabel>();
			if(CouponCount != null)
				CouponCount.text = nCount.ToString();
		}
		else
		{
			LabelPrice_Lucky.text = ((int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaprice")).ToString();
		}
		
		return isHaveCouponCount;
	}

	#region Network
	protected override void NET_COUPON_COUNT_UPDATE()
	{
		base.NET_COUPON_COUNT_UPDATE();
		
		SetHaveCoupon(KMCouponType.GACHA_HIDDEN_SKILL);
	}

	void NET_SKILL_GACHA_RESULT(long bodyItemUID, int ItemID)
	{
		ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(bodyItemUID, out m_ResultItem);

		m_GachaType = E_GachaType.Lucky;


		foreach(var AItem in SlotItems)
		{
			AItem.Initialize(GetNextItemFromTable());
			AItem.ResetPosition();
		}

		Debug.LogError("Gacha Set Result SkillID : " + ItemID);

		// GachaStateResult checks this id for rarity and passes it to the confirm window.
		ResultItemID = ItemID;
		ResultItem.Initialize(ResultItemID);

		SetGachaState(E_GachaState.Rotation);
	}

	#endregion

	#region Button


	/// <summary>
	/// The price comes from the paid-pull count: 0 gives the base price, 1 the second price, and 2
	/// or more the max discount. These three cases cover every count, so Price_Lucky is always
	/// replaced.
	/// </summary>
	void Comfirm_BuyGachapon_Gold()
	{
		int price = (int)Price_Lucky;
		if(BuyCount_Lucky < 1)
		{
			price = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaprice");
		}
		else if(BuyCount_Lucky == 1)
		{
			price = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaSecondprice");
		}
		else if(BuyCount_Lucky > 1)
		{
			price = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaMaxDiscountprice");
		}
		
		if(ZpItemUtil.CheckEnoughCash(price , true))
		{	// 현금 충분 - 뽑기 시도
			// Coroutines are stopped and buttons locked only after the cash check passes; the spin
			// itself waits for NET_SKILL_GACHA_RESULT.
			StopAllCoroutines();
			
			ZpEventListener.Broadcast("CloseSelectItemMessgaBox");
			
			SetButtonEnable(false);
			
			m_bUseCoupon = false;


			if(ZpGlobals.Network)
				ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill(itemUID , m_bUseCoupon);
		}
	}

	void PressButton_Gachapon_Lucky()
	{
		Debug.LogWarning("------------------------------------------");
		Debug.LogWarning("ItemUID : " + itemUID);
		Debug.LogWarning("------------------------------------------");

		Comfirm_BuyGachapon_Gold();
	}

	void PressButton_Gachapon_Coupon()
	{
		// Needs a held coupon and an active network; otherwise the press does nothing.
		if(ZpGlobals.PlayerM.IsHaveCoupon(KMCouponType.GACHA_HIDDEN_SKILL) == false
		   || ZpGlobals.UsingNetwork == false)
			return;

		m_bUseCoupon = true;
		ZpGlobals.Network.SendTCP_REQ_OpenHiddenSkill(itemUID , m_bUseCoupon);
	}


	void PressButton_Close()
	{
		// Releases the gacha state on the server, then broadcasts a request to hide the dialog.
		ZpGlobals.Network.SendTCP_ReleaseGachaState();
		ZpEventListener.Broadcast("ShowSkillGachaDialog", false, 0, 0);
	}

	#endregion
}
