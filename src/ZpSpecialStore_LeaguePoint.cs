/*
 * One special-store entry, built from a tagSpecialStoreInfo passed as the first parameter. It
 * first decides whether the entry's purchase condition is met, then fills the image, class, name,
 * price and condition text from that result. The flag bCompleted chooses the goods pair: the first
 * pair (shown with stars) while locked, the second pair once unlocked. That choice applies to the
 * display, the funds check and the buy packet. A purchase passes an inventory-space check, a check
 * for an already-maxed costume, a funds check and a yes/no dialog whose event names call back into
 * SendSpecailStorePacket or CancelButton.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpSpecialStore_LeaguePoint : ZpGeneralContents
{
	public UISprite	spr_class;
	public GameObject	spr_rare;
	public UISprite	spr_rock;
	public UISprite[]	spr_priceMark;

	public UITexture	tex_itemimg;
	public UILabel		lbl_name;
	public UILabel 		lbl_dec;
	public UILabel[]	lbl_price;

	/// <summary>
	///Help message
    /// </summary>
	public GameObject	go_helpIcon;
	public ZpItemTipHelp go_helpMessage;

	/// <summary>
	/// CashButton
	/// 0:살수없습니다 1:삽니다
	/// </summary>
	public GameObject[] go_BuyBtn;

	/// <summary>
	/// Set only by ChackAchievment and read by every later step of InitItem, so that call must come
	/// first.
	/// </summary>
	private bool		bCompleted;	// 구매가능여부
	private bool		bViewHelp;
	private tagSpecialStoreInfo m_Storeiteminfo;

	void Awake()
	{
		bViewHelp = false;
		go_helpMessage.gameObject.SetActive(false);
	}

	void OnDestroy()
	{
		// Drops any buy-dialog listeners still registered when the entry is destroyed.
		ZpEventListener.RemoveListener(this);
	}

	public override void Initialize(ZpParameter _param)
	{
		
		// 데이터 초기화
		if(null == _param || 1 > _param.Length())
		{
			// A null or empty parameter hides the entry instead of building it.
			NGUITools.SetActiveSelf(gameObject, false);
			return;
		}

		m_Storeiteminfo = (tagSpecialStoreInfo)_param[0];
		
		// The order inside matters: ChackAchievment sets bCompleted, which SetPrice and
		// SetAchievementInfo then read.
		InitItem(m_Storeiteminfo);
	}

	void InitItem(tagSpecialStoreInfo _Info)
	{
		// 달성여부를 결정1.
		ChackAchievment(_Info.Index);
		// 텍스쳐를 입힌다.
		SetTexter(_Info.i_SItemID);
		//클래스,레어를 나타낸다.
		SetClass(_Info.i_SItemID);
		//아이템의 이름
		SetName(_Info.i_SItemID);
		// 구매가격설정
		SetPrice();
		// 업적 내용설정
		SetAchievementInfo();
	}

	void SetAchievementInfo()
	{
		if (!bCompleted)
		{
			KEY_ACHIEVEMENT keyAchievementID = ZpAchievementDB.Instance.getKeyDefine(m_Storeiteminfo.i_SachievementID);
			AchievementInfo achievementInfo = ZpAchievementDB.Instance.getAchievementInfo(keyAchievementID);
			// Qualification type 2 is a level requirement, and i_SachievementID then holds the
			// required level, which is formatted into the title text.
			if (m_Storeiteminfo.i_QualificationType == 2)
			{
				string title = ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStore_LevelText");
				string desc = string.Format(ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStore_LevelTitle"), m_Storeiteminfo.i_SachievementID);
				lbl_dec.text = desc +  title;
			}
			else
			{
				// Without achievement data, the raw index and ID are shown in the description
				// instead.
				if (achievementInfo == null)
				{
					string idTitle = string.Format("Index, i_SachievementID");
					string idDesc = string.Format("{0}:{1}", m_Storeiteminfo.Index, m_Storeiteminfo.i_SachievementID);
					lbl_dec.text = idTitle + idDesc;
					return;
				}
				
				// The goal of the grade given by completedGrade is formatted into the achievement
				// description.
				tagAchievementGradeInfo gradeInfo = achievementInfo.getGradeInfo((ACHIEVEMENT_GRADE)achievementInfo.completedGrade);

				string title = string.Format("{0}\n", gradeInfo.title);
				string desc = string.Format(achievementInfo.desc, gradeInfo.goal);
				lbl_dec.text = title + desc;
			}
		}
		else
		{
			// Type 0 has no condition and gets its own text; any other met condition shows the
			// goal-reached text.
			if(m_Storeiteminfo.i_QualificationType == 0)
				ZpUIHelper.AutoUILabelResize(lbl_dec, ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStore_NoAchieve"), true);
			else
				ZpUIHelper.AutoUILabelResize(lbl_dec, ZpGlobals.s_ScriptCSVGlobalText.GetString("SpecialStore_AchieveTheGoal"), true);
		}
	}

	void SetPrice()
	{	// 구매하는 가격에 대한 수치 설정 
		// A locked entry shows the first goods value with star icons and shows the lock sprite.
		if (!bCompleted)
		{
			for (int i = 0; i < lbl_price.Length; ++i)
			{
				ZpUIHelper.AutoUILabelResize(lbl_price[i], ZpUtility.ConvertToString(m_Storeiteminfo.i_SGoodsValue01), true);
				spr_priceMark[i].spriteName = "icon_star_up";
			}
			spr_rock.gameObject.SetActive(true);
		}
		else
		{
			spr_rock.gameObject.SetActive(false);
			// Only goods IDs 2 and 5 switch the mark to gold or point; any other ID keeps the
			// sprite already set.
			switch (m_Storeiteminfo.i_SGoodsID02)
			{
				case 2:
					{
						foreach(UISprite spr in spr_priceMark)
						{
							spr.spriteName = "icon_gold_up";
						}
						break;
					}
				case 5:
					{
						foreach(UISprite spr in spr_priceMark)
						{
							spr.spriteName = "icon_point_up";
						}
						break;
					}
			}
			foreach(UILabel label in lbl_price)
			{
				ZpUIHelper.AutoUILabelResize(label, ZpUtility.ConvertToString(m_Storeiteminfo.i_SGoodsValue02), true);
			}
		}
	}

	void SetName(int itemId)
	{
		ZpUIHelper.AutoUILabelResize(lbl_name, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.s_Name.ToString()), true);
	}
	
	void SetClass(int itemId)
	{
		ZpItemUtil.SetItemClassIcon(ref spr_class, itemId, false);
		ZpItemUtil.SetRareItemIcon(spr_rare, itemId);
	}

	void SetTexter(int itemId)
	{
		ItemType type = ZpItemUtil.GetItemType(itemId);

		// Vehicle and costume items fill the help tip and show its icon; other types leave the
		// help icon as it is.
		switch(type)
		{
		case ItemType.VEHICLE:
		{
			go_helpMessage.SetText(itemId);
			go_helpIcon.SetActive(true);
		}
		break;
		case ItemType.COSTUME:
		{
			go_helpMessage.SetCharacterText(itemId);
			go_helpIcon.SetActive(true);
		}
		break;
		}

		string path = ZpItemUtil.GetItemResourcePath(type);
		string icon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(itemId, KEY_ITEMDB.s_Icon.ToString());
		
		path += icon;
		
		tex_itemimg.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
	}

	void SetBuyBtn(bool _onoff)
	{
		// Index 0 is the can't-buy button and index 1 the buy button, so exactly one of them is
		// active.
		go_BuyBtn[0].SetActive(!_onoff);
		go_BuyBtn[1].SetActive(_onoff);
	}

	void ChackAchievment(int index)
	{
		tagSpecialStoreInfo itemInfo = new tagSpecialStoreInfo();
		// The row is read again by index from the CSV. When it is not found, bCompleted and the
		// buttons stay unchanged. Type 0 always unlocks. Type 2 compares i_SachievementID with the
		// player level; for example, 20 unlocks at level 20 or higher. Any other type uses the
		// achievement's isAllCompleted, and missing achievement data counts as locked.
		if(ZpGlobals.s_ScriptCSVDataPool.IfCSVSpecialStore.GetItemInfo(index, out itemInfo))
		{
			if (0 == itemInfo.i_QualificationType)
			{
				bCompleted = true;
				SetBuyBtn(true);
			}
			else
			{
				if (itemInfo.i_QualificationType == 2)
				{
					if (itemInfo.i_SachievementID <= ZpGlobals.PlayerM.Level)
					{
						bCompleted = true;
						SetBuyBtn(true);
					}
					else
					{
						bCompleted = false;
						SetBuyBtn(false);
					}

					return;
				}

				KEY_ACHIEVEMENT keyAchievementID = ZpAchievementDB.Instance.getKeyDefine(itemInfo.i_SachievementID);
				AchievementInfo achievementInfo = ZpAchievementDB.Instance.getAchievementInfo(keyAchievementID);

				if (null == achievementInfo)
				{
					// 달성하지 못함
					bCompleted = false;
					SetBuyBtn(false);
					return;}

				bCompleted = achievementInfo.isAllCompleted;
				SetBuyBtn(bCompleted);
			}
		}
	}

	bool AvatartListCheck(int _ItemId)
	{
		// Returns true only when the item is in the DISNEY avatar list and its first property's
		// mastery level equals the maximum. The search stops at the first matching item.
		List<KMUserItem> myAvatarList = ZpGlobals.s_ScriptInventoryM.GetAvatarItemInventory_MyRoom(BMAvatarClass.DISNEY);
		for (int i = 0; i < myAvatarList.Count; ++i)
		{
			if (myAvatarList[i].itemId == _ItemId)
			{
				int maxSkillExpLevel = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel();

				if (myAvatarList[i].PropertyInfoArray[0].MasteryLevel == maxSkillExpLevel)
				{
					return true;
				}
				
				break;
			}
		}
		
		return false;
	}

	void ItemBuyButten()
	{
		//구매
		// 인벤토리 최대를 넘어가면 나타나는 메시지
		int inventorySlotIndex;
		// A full inventory shows the limit read from Item_Inventory_MAX (0 if the key is missing)
		// and stops the purchase.
		if (ZpGlobals.s_ScriptInventoryM.CheckInventoryItemMAX(1, out inventorySlotIndex))
		{
			long param = 0;			
			ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Item_Inventory_MAX", out param);

			string text = ZpGlobalText.Instance.GetString("Item_Purchase_Fail2");
			string notify = string.Empty;
			notify = string.Format(text, (int)param);

			ZpPopupDialogBase.m_bForceStartClickPos = true;
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
											 string.Empty,
											 string.Empty,
											 notify,
											 ZpGlobalText.Instance.GetString("Item_Purchase_Fail"),
											 null);
			return;
		}

		#region ADD CHECK ALREADY HAVE AVATAR LIST

		ItemType itemType = ZpItemUtil.GetItemType(m_Storeiteminfo.i_SItemID);
		if (itemType == ItemType.COSTUME)
		{
			if (AvatartListCheck(m_Storeiteminfo.i_SItemID))
			{
				GameObject dialogObj = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty,
																		ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterPackageWarring_3"),
																		string.Empty, null);
				return;
			}
		}
		#endregion
		if (CheckMoney() == false)
			return;

		// Both listeners are added before the dialog opens, and whichever of the two callbacks
		// runs removes both.
		ZpEventListener.AddListener("SendSpecailStorePacket", this);
		ZpEventListener.AddListener("CancelButton", this);

		string message = ZpGlobals.s_ScriptCSVGlobalText.GetString("InApp_BuyConfirm_Message2");
		message = string.Format(message, lbl_name.text);

		ZpPopupDialogBase.m_bForceStartClickPos = true;
		// The dialog's two event names must match the listener names above and the callback method
		// names below.
		GameObject dialogObj2 = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "SendSpecailStorePacket", "CancelButton",
																 message,//구매하시겠습니까
																 ZpGlobalText.Instance.GetString("InApp_BuyConfirm_Title"),// 구매
																 new ZpParameter(false));// info
	}

	void CancelButton(ZpParameter _param)
	{
		ZpEventListener.RemoveListener("SendSpecailStorePacket", this);
		ZpEventListener.RemoveListener("CancelButton", this);
	}

	void SendSpecailStorePacket(ZpParameter _param)
	{
		ZpEventListener.RemoveListener("SendSpecailStorePacket", this);
		ZpEventListener.RemoveListener("CancelButton", this);
		// An unlocked entry sends the second goods pair and a locked one the first; the goods ID
		// is narrowed to a byte.
		if (bCompleted)
		{
			// Item/RqBuySpecialItem
			ZpGlobals.Network.SendTCP_PacketCSRqBuySpecialItem(m_Storeiteminfo.i_SerialNumber, m_Storeiteminfo.i_SachievementID, bCompleted, (byte)m_Storeiteminfo.i_SGoodsID02, m_Storeiteminfo.i_SGoodsValue02);
		}
		else
		{
			ZpGlobals.Network.SendTCP_PacketCSRqBuySpecialItem(m_Storeiteminfo.i_SerialNumber, m_Storeiteminfo.i_SachievementID, bCompleted, (byte)m_Storeiteminfo.i_SGoodsID01, m_Storeiteminfo.i_SGoodsValue01);
		}
	}

	void ItemInfoData()
	{
		// Each call toggles the help tip.
		bViewHelp = !bViewHelp;
		go_helpMessage.gameObject.SetActive(bViewHelp);
	}

	bool CheckMoney()
	{
		// A locked entry is always checked as cash against the first value. An unlocked entry is
		// checked by goods ID: 3 is cash, 2 is game money, 5 is premium points, and any other ID
		// fails.
		if (!bCompleted)
		{
			if (ZpItemUtil.CheckEnoughCash(m_Storeiteminfo.i_SGoodsValue01, true))
			{
				return true;
			}
		}
		else
		{
			spr_rock.gameObject.SetActive(false);
			switch (m_Storeiteminfo.i_SGoodsID02)
			{
				case 3:
				{
					//cash
					if (ZpItemUtil.CheckEnoughCash(m_Storeiteminfo.i_SGoodsValue02, true))
					{
						return true;
					}
				}
				break;
				case 2:
				{
					//gameMoney
					if (ZpItemUtil.CheckEnoughGameMoney(m_Storeiteminfo.i_SGoodsValue02, true))
					{
						return true;
					}
				}
				break;
				case 5:
				{
					if (ZpItemUtil.CheckEnoughPremiumPoint(m_Storeiteminfo.i_SGoodsValue02, true))
					{
						return true;
					}
				}
				break;
			}
		}
		return false;
	}
}
