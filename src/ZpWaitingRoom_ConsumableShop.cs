/*
 * Drives the waiting-room panel for the random consumable: the price of the next draw, the icons,
 * the boost gauge label and the button that buys a draw. Initialize takes the game mode. It hides
 * the panel for TIMEATTACK and builds the slot-to-item map. Outside PRACTICE it also schedules a
 * refresh at the end of the frame. Buying creates the dialog prefab once and sends
 * REQ_BuyMagicItem. RefreshMagicItem resets the icons and price and pushes the update into an open
 * dialog. The SetRandomItemTexture event then shows the drawn item's icon, with speed modes going
 * through an id range check.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class ZpWaitingRoom_ConsumableShop : MonoBehaviour
{
	/// <summary>
	/// These values are the item ids that SetItemIDForGameMode casts into slot entries.
	/// </summary>
	[System.Serializable]
	private enum eWaitingRoomUseItemID
	{
		EXPBoost = 50000001,
		HitBooster = 50000002,
		LastSpurt = 50000003,
		GoldBoost_Item = 50000004,
		GoldBoost_Speed_Bronze = 50000005,
		GoldBOost_Speed_SilverNGold = 50000006,
		SlipStream = 50000007,
		RapBooster = 50000008
	}

	[System.Serializable]
	private enum ShopBalloon
	{
		Shop_Balloon_01 = 0,
		Shop_Balloon_02,
		Shop_Balloon_03,
		Shop_Balloon_04
	}

	/// <summary>
	/// CheckItem0 to CheckItem3 join this prefix with the slot's enum name, for example
	/// "_KEY_CHECK_PASSIVE_EXPBoost", because concatenating an enum uses its name.
	/// </summary>
	private const string m_strPassiveItemCheck = "_KEY_CHECK_PASSIVE_";

	public ZpWaitingRoom WaitingRoom;

	// Price
	public UILabel m_LabelBoostGaugeValue;

	// Item
	public UIButton MagicItem;

	// MagicItem
	public UILabel MagicItemPrice;
	/// <summary>
	/// Every element gets the default random icon in Start and in RefreshMagicItem. Only element 0
	/// receives the drawn item's icon, so the array needs at least one element.
	/// </summary>
	public UITexture[] MagicItemTexture;
	public UILabel MagicItemLabel;
	public UILabel ExplanLabel;

	public UISprite Shop_Balloon;
	public UISprite Shop_BalloonTail;

	public UILabel mLabel_EquipItemTitle;

	const string kNameMagicItemDialog = "prefabRandomUseItemBox";
	private bool m_bInit = false;
	/// <summary>
	/// Non-null while the dialog exists. It is set when the dialog is created here and cleared by
	/// the dialog's Close.
	/// </summary>
	public ZpWaitingRoom_ConsumableShoe_MagicItemDialog MagicItemDialog;

	/// <summary>
	/// Maps slot indexes 0 to 3 to item ids. It is rewritten on each SetItemIDForGameMode call.
	/// </summary>
	private Dictionary<int, eWaitingRoomUseItemID> m_dicItemIndex = new Dictionary<int, eWaitingRoomUseItemID>();
	public GameObject m_LockMessage2;

	private int[] ItemList;

	void OnDisable()
	{
	}

	public void Initialize(SolleNixMode InGameMode)
	{
		// TIMEATTACK hides the panel and skips everything else. PRACTICE builds the item ids but
		// skips the refresh and the price update.
		if (InGameMode == SolleNixMode.TIMEATTACK)
		{
			NGUITools.SetActive(this.gameObject, false);
			return;
		}
		else
		{
			NGUITools.SetActive(this.gameObject, true);
		}

		SetItemIDForGameMode(InGameMode);

		if (InGameMode == SolleNixMode.PRACTICE)
		{
			return;
		}

		// Stopping by name first means repeated calls within one frame leave only one pending
		// refresh.
		StopCoroutine("CoroutinePostInitialize");
		StartCoroutine("CoroutinePostInitialize");

		tagMagicItemPriceInfo priceinfo;
		// When the count has no entry, the label keeps its old text until the end-of-frame refresh
		// applies the default price.
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
		{
			ZpUIHelper.AutoUILabelResize(MagicItemPrice, priceinfo.Price.ToString(), true);
		}
		
		m_bInit = false;
		m_bInit = true;
	}

	IEnumerator CoroutinePostInitialize()
	{
		// Waits until the frame has finished before refreshing the icons and price.
		yield return new WaitForEndOfFrame();

		RefreshMagicItem();
		SetRandomItemTexture();
	}

	private void InitializePassiveConsume()
	{
	}

	private void SetPassiveCheckBox(int nIndex, bool IsCheck)
	{
	}

	private bool IsPassiveChecked(int nIndex)
	{
		return false;
	}

	/// <summary>
	/// Sums the item-table prices of GetConsumableItems and checks the total against the player's
	/// money, using the overload without the waiting-room silver. When the money falls short, the
	/// message only appears once initialization has run, and the slot is unchecked.
	/// </summary>
	private bool CheckAvailable(int _slotIndex, int _itemID)
	{
		int itemPrice = 0;
		int totalPrice = 0;
		int[] itemids = GetConsumableItems();
		for (int i = 0; i < itemids.Length; i++)
		{
			itemPrice = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemids[i], KEY_ITEMDB.i_ItemPrice.ToString());
			totalPrice += itemPrice;
		}
		if (ZpItemUtil.CheckEnoughGameMoney(totalPrice, false) == false)
		{
			if (m_bInit)
				ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver"), 3f);

			// 잔액 부족 시 체크 하려 했던건 해제 처리함
			SetPassiveCheckBox(_slotIndex, false);
			return false;
		}

		return true;
	}

	void CheckItem(int nSlot, string strCheckKey)
	{
	}

	void CheckItem0()
	{
		CheckItem(0, m_strPassiveItemCheck + TryGetItemID(0));
	}

	void CheckItem1()
	{
		CheckItem(1, m_strPassiveItemCheck + TryGetItemID(1));
	}

	void CheckItem2()
	{
		CheckItem(2, m_strPassiveItemCheck + TryGetItemID(2));
	}

	void CheckItem3()
	{
		CheckItem(3, m_strPassiveItemCheck + TryGetItemID(3));
	}

	public void showItemToolTip(int itemIndex)
	{
	}

	// Action BoosterItem
	public void PressButton_MagicItem()
	{
		// While a dialog exists, this button is ignored and the dialog's own rebuy button takes
		// over.
		if (MagicItemDialog)
		{
			return;
		}

		tagMagicItemPriceInfo priceinfo;
		int shoesCount = ZpGlobals.PlayerM.MagicItemCount;
		int price = 0;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(shoesCount, out priceinfo))
		{
			price = priceinfo.Price;
		}
		else
		{
			price = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo().Price;
		}

		int waitroomSilver = WaitingRoom.getWaitingRoomSilver;

		if (ZpItemUtil.CheckEnoughGameMoney(price, waitroomSilver, false) == false)
		{
			ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("Goods_NotEnough_Silver"), 3f);
			return;
		}

		if (null == MagicItemDialog)
		{
			// The loaded prefab is hidden by Initialize and stays hidden until Show is called.
			GameObject gameobject = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + kNameMagicItemDialog);

			ZpWaitingRoom_ConsumableShoe_MagicItemDialog popscript = gameobject.GetComponent<ZpWaitingRoom_ConsumableShoe_MagicItemDialog>();
			popscript.Initialize(WaitingRoom);
			MagicItemDialog = popscript;
		}

		// Animation ChangeMagic
		WaitingRoom.REQ_BuyMagicItem();
	}

	public void RefreshMagicItem()
	{
		foreach (UITexture texture in MagicItemTexture)
		{
			string path = "Icon/ActiveItems/WR_Random_01";
			texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
		}
		m_LabelBoostGaugeValue.text = string.Empty;

		tagMagicItemPriceInfo priceinfo;
		if (ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.TryGetValue(ZpGlobals.PlayerM.MagicItemCount, out priceinfo))
		{
			ZpUIHelper.AutoUILabelResize(MagicItemPrice, priceinfo.Price.ToString(), true);
		}
		else
		{
			tagMagicItemPriceInfo defaultPrice =
				ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.DefaultPriceInfo();
			ZpUIHelper.AutoUILabelResize(MagicItemPrice, defaultPrice.Price.ToString(), true);
		}

		// Popup이 열려 있을 경우 Popup도 강제로 변경
		if( null != MagicItemDialog )
		{
			MagicItemDialog.Show(true);
			// Item modes refresh the dialog's drawn item, and the speed modes show the speed item
			// instead.
			if ((WaitingRoom.GameMode != SolleNixMode.SPEED) &&
			    (WaitingRoom.GameMode != SolleNixMode.LEAGUE_SPEED) &&
			    (WaitingRoom.GameMode != SolleNixMode.TIMEATTACK))
			{
				MagicItemDialog.MagicItemDialog_RefreshMagicItem();
			}
			else
			{
				MagicItemDialog.SetTextureNitro();
			}
		}
	}

	void SetRandomItemTexture()
	{
		// Runs from the post-initialize coroutine and from the SetRandomItemTexture event that the
		// dialog broadcasts when it closes.
		if ((WaitingRoom.GameMode == SolleNixMode.SPEED) ||
		    (WaitingRoom.GameMode == SolleNixMode.LEAGUE_SPEED) ||
		    (WaitingRoom.GameMode == SolleNixMode.TIMEATTACK))
		{
			SetItemTextureForSpeedMode();
		}
		else		//// item mode
		{
			SetItemTextureForItemMode();
		}
	}

	void SetItemTextureForItemMode()
	{
		int itemIdConsumeRandom = ZpGlobals.PlayerM.GetConsumeRandomIDFirst();
		// An id of 0 means nothing has been drawn, so the default random icon stays.
		if (itemIdConsumeRandom != 0)
		{
			string item_IconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemIdConsumeRandom, KEY_ITEMDB.s_Icon.ToString());
			string path = ZpItemUtil.GetItemResourceLocalPath(itemIdConsumeRandom) + item_IconName;
			MagicItemTexture[0].mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
		}
	}

	void SetItemTextureForSpeedMode()
	{
		int itemId = ZpGlobals.PlayerM.GetConsumeRandomIDFirst();
		// Uses the same range test as the dialog: only ids from 52000000 to 103999999 pass. Any
		// other id logs an error and leaves the default icon.
		int itemType = itemId / 52000000;
		if (itemType != 1)
		{
			Debug.LogWarning("Not Speed Mode Item id       item_id is :" + itemId);
			ZpLog.Error(ZpLog.E_Category.None, "Is ConsumeRandom ID is not Speedmode Item   item_id is :" + itemId);
			return;
		}

		SetBoostGaugeValue(itemId);
	}

	public int[] GetConsumableItems()
	{
		List<int> items = new List<int>();

		items.Clear();

		return items.ToArray();
	}

	public void SetActiveItemLockMessage(bool _bActive, SolleNixMode _Gamemode = SolleNixMode.MAX)
	{
		string contentKey = "WaitingRoom_UseNotItem_Ready";
		// The default MAX, like any mode other than PRACTICE, selects the ready-state text.
		if (_Gamemode == SolleNixMode.PRACTICE)
		{
			contentKey = "WaitingRoom_UseNotItme_Practice";
		}

		if (m_LockMessage2 == null)
		{
			return;
		}

		UILabel contentLabel = m_LockMessage2.GetComponentInChildren<UILabel>();
		if (contentLabel != null)
		{
			contentLabel.text = ZpGlobalText.Instance.GetString(contentKey);
		}
		NGUITools.SetActive(m_LockMessage2, _bActive);
		if (_bActive)
		{
			// Shows the message by scaling it from zero to full size over 0.4 s with a bounce.
			TweenScale tw = TweenScale.Begin(m_LockMessage2, 0.4f, Vector3.one);
			tw.from = Vector3.zero;
			tw.method = UITweener.Method.BounceIn;
		}
	}

	private void SetItemIDForGameMode(SolleNixMode mode)
	{
		if (ItemList != null)
		{
			ItemList = null;
		}

		// The speed modes get ids 50000007 and 50000008 in slots 1 and 2, and item modes get
		// 50000002 and 50000003. When WaitingRoom is null, ItemList stays null and the map keeps
		// its old entries.
		if (mode == SolleNixMode.SPEED || mode == SolleNixMode.LEAGUE_SPEED || mode == SolleNixMode.TIMEATTACK)
		{
			if (WaitingRoom == null)
			{
				return;
			}

			// 속도전, 슈퍼속도전 이냐에 따라 슬립스트림, 랩부스트 보여주기
			ItemList = new int[]
    		{50000001 ,
			  50000007, // 아이템리스트의 2번쨰자리 슬립스트림 확률
			  50000008, // 3번쨰자리 랩부스트
			  50000004};
		}
		else
		{
			ItemList = new int[]
            {
                50000001 ,
                50000002 ,
                50000003 ,
                50000004
            };
		}

		if (m_dicItemIndex == null)
		{
			m_dicItemIndex = new Dictionary<int, eWaitingRoomUseItemID>();
		}

		for (int i = 0; i < ItemList.Length; i++)
		{
			// Overwrites slots 0 to 3, so earlier entries for those indexes are replaced.
			m_dicItemIndex[i] = (eWaitingRoomUseItemID)ItemList[i];
		}
	}

	private eWaitingRoomUseItemID TryGetItemID(int _nIndex)
	{
		if (m_dicItemIndex.ContainsKey(_nIndex))
		{
			return m_dicItemIndex[_nIndex];
		}

		// Any index without an entry maps to EXPBoost.
		return eWaitingRoomUseItemID.EXPBoost;
	}

	void SetBoostGaugeValue(int consumeRndId)
	{
		// For example, id 52000004 leaves a remainder of 4, which becomes 40, so the label shows
		// "40%". A remainder of 0 clears the label and keeps the current icon.
		int amountBooster = consumeRndId % 52000000;
		if (amountBooster > 0)
		{
			string resourcePath = ZpItemUtil.GetItemResourcePath(consumeRndId);
			string nameIcon = (string)ZpItemDB.Instance.GetItemDB(consumeRndId, KEY_ITEMDB.s_Icon.ToString());
			MagicItemTexture[0].mainTexture = ZpGlobals.AssetM.LoadIconTexture(resourcePath + nameIcon);

			ZpUIHelper.AutoUILabelResize(m_LabelBoostGaugeValue,
				ZpGlobals.s_ScriptCSVGlobalText.GetString("BoosterText") +
				((consumeRndId % 52000000) * 10).ToString() + "%", true);
		}
		else
		{
			m_LabelBoostGaugeValue.text = string.Empty;
		}
	}

	void Awake()
	{
		// Paired with RemoveListener in OnDestroy.
		ZpEventListener.AddListener("SetRandomItemTexture", this);

		SetActiveItemLockMessage(false);
		SetLabel();
	}

	void Start()
	{
		foreach (UITexture texture in MagicItemTexture)
		{
			string path = "Icon/ActiveItems/WR_Random_01";
			texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
		}
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public void SetLabel()
	{
		// Each label is optional and skipped when unassigned.
		if (MagicItemLabel != null)
		{
			ZpUIHelper.AutoUILabelResize(MagicItemLabel, ZpGlobals.s_ScriptCSVGlobalText.GetString("MagicItemtxt"), true);
		}

		if (ExplanLabel != null)
		{
			ZpUIHelper.AutoUILabelResize(ExplanLabel, ZpGlobals.s_ScriptCSVGlobalText.GetString("MagicExplan"), true);
		}

		if (mLabel_EquipItemTitle != null)
		{
			ZpUIHelper.AutoUILabelResize(mLabel_EquipItemTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("WaitingRoom_EquipItemTitle"), true);
		}
	}
}
