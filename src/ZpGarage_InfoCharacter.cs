/*
 * Fills the garage info panel for a character item: its name, icon texture, rarity and a skill
 * block built from the first entry of the item's property array. RefreshInfo chooses between the
 * default character, an empty skill view and RefreshUI. RefreshUI stores the item in m_itemInfo
 * and calls SetCharacterSkillInfoUI, which stores the exp-table row in m_tagAffectSkillExpInfo.
 * The unlock button reads both fields to build a Yes/No dialog that carries the
 * AffectSkillUpgradeConfirm name; that handler checks funds and sends the unlock packet.
 * ConfirmSkillUnlock then reloads the item from inventory and redraws.
 */
using UnityEngine;

/// <summary>
/// 아타치먼드(캐릭터) 정보 UI
/// </summary>
public class ZpGarage_InfoCharacter : ZpGarage_InfoBase
{
    #region --- Inspector

    [SerializeField]
    public UITexture m_textureCharacter;
    [SerializeField]
    public UILabel m_characterName;
    [SerializeField]
    public UISprite m_spriteCharacterSkillType;
    [SerializeField]
    public UILabel m_labelSkillNameTitle;
    [SerializeField]
    public UILabel m_labelSkillLevelTitle;
    [SerializeField]
    public UILabel m_labelSkillName;
    [SerializeField]
    public UILabel m_labelSkillLevel;
    [SerializeField]
    public UISlider m_sliderSkillExp;
    [SerializeField]
    public UILabel m_labelSkillExp;
    [SerializeField]
    public UIButton m_btnSkillUnlock;
    [SerializeField]
    public UISprite m_spriteSkillUnlockBG;
    [SerializeField]
    public UISprite m_spriteSkillUnlockPriceType;
    [SerializeField]
    public UILabel m_labelSkillBtnUnlock;
    [SerializeField]
    public UILabel m_labelSkillBtnUnlockPrice;
    [SerializeField]
    public UILabel m_labelSkillLockInfo;

	#endregion

    #region --- member

    /// <summary>
    /// Last item drawn by RefreshUI; the confirm and unlock handlers return early while it is null.
    /// </summary>
    AldaRo.KMUserItem m_itemInfo;
	/// <summary>
	/// Exp-table row for the shown skill level, or for the next level when a locked skill already
	/// has enough exp; its unlockPrice drives both the unlock dialog and the payment check.
	/// </summary>
	tagAffectSkillExpInfo m_tagAffectSkillExpInfo;

    #endregion

    #region --- Function

    
    /// <summary>
    /// Registers the two event names handled below and sets the fixed title texts, then resets the
    /// panel through the base release.
    /// </summary>
    void Awake()
    {
        ZpEventListener.AddListener("AffectSkillUpgradeConfirm", this);
        ZpEventListener.AddListener("ConfirmSkillUnlock", this);

        ZpUIHelper.AutoUILabelResize(m_labelSkillLevelTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("SkillLevelText"), true);
        ZpUIHelper.AutoUILabelResize(m_labelSkillBtnUnlock, ZpGlobals.s_ScriptCSVGlobalText.GetString("CharacterAffectUnLockTitle"), true);

        ReleaseInfoMenu();
    }

    /// <summary>
    /// Returns false without drawing when the base initialization rejects the id; otherwise draws
    /// the item through RefreshInfo.
    /// </summary>
    public override bool InitializeInfo(long _uID = 0)
	{
		if(!base.InitializeInfo(_uID))
		{
			return false;
		}
		
		RefreshInfo(_uID);

        return true;
    }

    public override void ReleaseInfoMenu()
    {
        base.ReleaseInfoMenu();
    }

    /// <summary>
    /// Only the skill block is reset here; the name and icon keep their last values.
    /// </summary>
    public override void EmptyItemInfoUI()
    {
        SetSkillEmptyInfoUI();
    }

    public override void RefreshInfo(long _uID)
	{
		BMAvatarClass eAvatarClass = ZpGlobals.s_ScriptInventoryM.getCurrentAvatarType;

		// The null id shows the default character unless the current avatar type is DISNEY; for
		// DISNEY it falls through to the inventory lookup like any other id.
		if(_uID == ZpGarage.CHECKED_ITTEM_ID_NULL && eAvatarClass != BMAvatarClass.DISNEY)
		{
			VisibleInfoUI(true);
	
			SetDefaultCharacterInfoUI();
		}
		else
		{
			AldaRo.KMUserItem item = null;
		
			// When the id is not in the user inventory, only the skill block is emptied and
			// base.RefreshInfo is skipped.
			if(!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(_uID, out item))
			{
				SetSkillEmptyInfoUI();

				return;
			}
	
			base.RefreshInfo(_uID);

			RefreshUI(item);
		}
	}

	protected override void RefreshUI(object _itemInfo)
	{
		// Anything that is not a KMUserItem, null included, leaves the panel unchanged.
		AldaRo.KMUserItem info = _itemInfo as AldaRo.KMUserItem;
	
		if(info == null)
		{
			return;
		}
	
		m_itemInfo = info;	

		m_characterName.text = (string)ZpItemDB.Instance.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Name.ToString());

        // The icon path is the resource folder for the item's type joined with the icon name from
        // the item DB.
        string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(m_itemInfo.itemId, KEY_ITEMDB.s_Icon.ToString());
        m_textureCharacter.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath( ZpItemUtil.GetItemType(m_itemInfo.itemId) ) + strIconName);
        
        SetCharacterSkillInfoUI(m_itemInfo);

        SetRareInfo( m_itemInfo.itemId );
    }


    /// <summary>
    /// Only PropertyInfoArray[0] is read. An empty array, a non-positive affect id, an unknown
    /// affect or a mastery level missing from the exp table each fall back to the empty skill view.
    /// </summary>
    void SetCharacterSkillInfoUI(AldaRo.KMUserItem _itemInfo)
    {
        if (_itemInfo == null)
        { SetSkillEmptyInfoUI(); return; }

        if (_itemInfo.PropertyInfoArray.Length > 0)
        {
			int AffectID = _itemInfo.PropertyInfoArray[0].PropertyID;

            if (0 < AffectID)
            {
                tagAffect character_affect_data;
                if (!ZpGlobals.s_ScriptCSVDataPool.IfAffect.TryGetAffect(AffectID, out character_affect_data))
                {
                    SetSkillEmptyInfoUI();
                    return;
                }

                int UserSkillLevel = _itemInfo.PropertyInfoArray[0].MasteryLevel;
                if (false == ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.TryGetValue(UserSkillLevel, out m_tagAffectSkillExpInfo))
                {
                    SetSkillEmptyInfoUI();
                    return;
                }

				int nMaxlevel = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.GetMaxLevel();
            	
				NGUITools.SetActiveSelf(m_spriteCharacterSkillType.gameObject, true);

				m_spriteCharacterSkillType.spriteName = ZpItemUtil.GetCharacterPropertyTypeSpriteIcon(AffectID, false);

				ZpUIHelper.AutoUILabelResize(m_labelSkillName, character_affect_data.Name, true);
				ZpItemUtil.SetLabelForLevelInfo(ref m_labelSkillLevel, UserSkillLevel, string.Empty);

				ZpUIHelper.AutoUILabelResize(m_labelSkillNameTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Character_Traits"), true);
				m_labelSkillLevelTitle.enabled = true;

                NGUITools.SetActiveSelf(m_sliderSkillExp.gameObject, true);

				int nMasteryExp = 0;
            	int nMaxMasteryExp = 0;
	
				// Below max level the bar shows progress within the current level: the row's
				// TotalExpValue is subtracted from MasteryExp and divided by LevelMaxExpValue. For
				// example, MasteryExp 1500, TotalExpValue 1000 and LevelMaxExpValue 2000 give a
				// label of 500 over 2000 and a slider value of 0.25.
				if(UserSkillLevel != nMaxlevel)
				{
					NGUITools.SetActive(m_sliderSkillExp.gameObject, true);
					NGUITools.SetActive(m_labelSkillExp.gameObject, true);
				
					ZpUIHelper.AutoUILabelResize(m_labelSkillLockInfo, ZpGlobalText.Instance.GetString("CharacterAffectSkillLockDesc"), true);
				
					nMasteryExp	= (UserSkillLevel == nMaxlevel) ? 0 : _itemInfo.PropertyInfoArray[0].MasteryExp - m_tagAffectSkillExpInfo.TotalExpValue;
                    nMaxMasteryExp =  m_tagAffectSkillExpInfo.LevelMaxExpValue;

                    m_labelSkillExp.text = ZpUIHelper.GetValueToCommaNumber(nMasteryExp) + " / " + ZpUIHelper.GetValueToCommaNumber(nMaxMasteryExp);

                    m_sliderSkillExp.sliderValue = (float)nMasteryExp / (float)nMaxMasteryExp;
                }
                else
                {
					// At max level the bar and exp label are hidden, and the max text overwrites
					// the level number written above.
					NGUITools.SetActive(m_sliderSkillExp.gameObject, false);
					NGUITools.SetActive(m_labelSkillExp.gameObject, false);
				
					ZpUIHelper.AutoUILabelResize(m_labelSkillLevel, ZpGlobalText.Instance.GetString("CharacterAffectSkillLevelMax"), true);
					ZpUIHelper.AutoUILabelResize(m_labelSkillLockInfo, ZpGlobalText.Instance.GetString("CharacterAffectSkillLevelMax"), true);
				}

				// A locked skill shows the unlock button with its price; an unlocked one shows the
				// lock info label instead.
				bool bIsLocked = _itemInfo.PropertyInfoArray[0].IsLock;
				if(bIsLocked)
				{
					// Once MasteryExp reaches the current row's TotalExpValue, the stored row is
					// swapped for the next level's row, so the price shown and later charged is
					// that row's unlockPrice. With no next row the method returns before the
					// unlock button is updated.
					if(_itemInfo.PropertyInfoArray[0].MasteryExp >= m_tagAffectSkillExpInfo.TotalExpValue)
					{
						if(false == ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillExpInfo.TryGetValue(UserSkillLevel + 1, out m_tagAffectSkillExpInfo))
						{
							return;
						}
					}
					
					NGUITools.SetActiveSelf(m_labelSkillLockInfo.gameObject, false);
						
                    NGUITools.SetActiveSelf(m_labelSkillBtnUnlock.gameObject, true);
						
                    NGUITools.SetActiveSelf(m_btnSkillUnlock.gameObject, true);

					// GAMEMONEY prices use the gold icon; every other price type uses the star
					// icon.
					m_spriteSkillUnlockPriceType.spriteName = (m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.GAMEMONEY) ? "icon_gold_up" : "icon_star_up";

					ZpUIHelper.AutoUILabelResize(m_labelSkillBtnUnlockPrice, m_tagAffectSkillExpInfo.unlockPrice.Value.ToString(), true);
				}                
				else
				{
					NGUITools.SetActiveSelf(m_btnSkillUnlock.gameObject, false);
						
                    NGUITools.SetActiveSelf(m_labelSkillBtnUnlock.gameObject, false);
					
					NGUITools.SetActiveSelf(m_labelSkillLockInfo.gameObject, true);
				}
            }
			else
			{
				SetSkillEmptyInfoUI();
			}	         	
       }
        else
        {
            SetSkillEmptyInfoUI();
        }
    }
    

    /// <summary>
    /// Resets the skill block to its no-skill state. The title switches to the default text, the
    /// values are cleared, and the type sprite, slider, unlock button and button label are hidden.
    /// m_tagAffectSkillExpInfo is left as it was.
    /// </summary>
    void SetSkillEmptyInfoUI()
    {
		ZpUIHelper.AutoUILabelResize(m_labelSkillNameTitle, ZpGlobals.s_ScriptCSVGlobalText.GetString("Default_Character_Affect"), true);
			
		m_labelSkillLevelTitle.enabled = false;
			
		m_labelSkillName.text = string.Empty;
		m_labelSkillLevel.text = string.Empty;
		m_labelSkillExp.text = string.Empty;
			
		// 능력치가 없는 이유
		ZpUIHelper.AutoUILabelResize(m_labelSkillLockInfo, ZpGlobals.s_ScriptCSVGlobalText.GetString("Character_Beskillful_Warring"), true);

		NGUITools.SetActiveSelf(m_sliderSkillExp.gameObject, false);
		NGUITools.SetActiveSelf(m_btnSkillUnlock.gameObject, false);
		NGUITools.SetActiveSelf(m_spriteCharacterSkillType.gameObject, false);
        NGUITools.SetActiveSelf(m_labelSkillBtnUnlock.gameObject, false);
    }

    /// <summary>
    /// Shows the item ZpInventory.defaultTotoFace with an empty skill block; m_itemInfo is not
    /// changed.
    /// </summary>
    void SetDefaultCharacterInfoUI()
    {
		m_characterName.text = (string)ZpItemDB.Instance.GetItemDB(ZpInventory.defaultTotoFace, KEY_ITEMDB.s_Name.ToString());
		
        string strIconName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(ZpInventory.defaultTotoFace, KEY_ITEMDB.s_Icon.ToString());
        m_textureCharacter.mainTexture = ZpGlobals.AssetM.LoadIconTexture(ZpItemUtil.GetItemResourcePath( ZpItemUtil.GetItemType(ZpInventory.defaultTotoFace) ) + strIconName);

        SetSkillEmptyInfoUI();

        SetRareInfo( ZpInventory.defaultTotoFace );

	}


    /// <summary>
    /// Handles the AffectSkillUpgradeConfirm name registered in Awake and given to the unlock
    /// dialog. It stops when there is no item, the price type is NONE or the money check fails, and
    /// otherwise asks the server to unlock the item's first property.
    /// </summary>
    void AffectSkillUpgradeConfirm()
	{
		if(m_itemInfo == null || m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.NONE)
		{
			return;
		}
		
		// 보석 구매 진행.
		if(!ZpItemUtil.CheckEnoughMoney(m_tagAffectSkillExpInfo.unlockPrice, true))
		{
			return;
		}

		ZpGlobals.Network.SendTCPPacketCSRqUnLockProperty(m_itemInfo.itemUid, m_itemInfo.PropertyInfoArray[0].PropertyID); 	
	}
	
    /// <summary>
    /// Handles the ConfirmSkillUnlock event. It shows the completion message, reloads the item by
    /// its uid so the redraw uses fresh inventory data, and broadcasts RefreshGridElementItem with
    /// that uid.
    /// </summary>
    void ConfirmSkillUnlock()
	{
		if(m_itemInfo == null)
		{
			return;
		}

        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, null, null, ZpGlobalText.Instance.GetString("CharacterAffectUnLockCompleteDesc"), ZpGlobalText.Instance.GetString("CharacterAffectUnLockCompleteTitle"), null);
        
		// Because m_itemInfo is the out argument, it takes whatever the lookup assigns even when
		// the lookup fails; the redraw and broadcast run only on success.
		if(!ZpGlobals.s_ScriptInventoryM.TryGetValueUserInvetory(m_itemInfo.itemUid, out m_itemInfo))
		{
			return;
		}
	
		RefreshUI(m_itemInfo);	

		ZpEventListener.Broadcast("RefreshGridElementItem", m_itemInfo.itemUid);
	}
	


   

	/// <summary>
	/// Builds the unlock dialog from the stored exp row. The description is formatted with the
	/// comma-grouped price and a currency word: the RaceResultSilver text for GAMEMONEY, Star for
	/// CASH, and empty for other types.
	/// </summary>
	void PressButton_CharacterSkillUnlock()
	{
		if(m_itemInfo == null || m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.NONE)
		{
			return;
		}
		
		string strUnlockMoneyType = string.Empty;
		if(m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.GAMEMONEY)
		{
			strUnlockMoneyType = ZpGlobalText.Instance.GetString("RaceResultSilver");
		}
		else if(m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.CASH)
		{
			strUnlockMoneyType = ZpGlobalText.Instance.GetString("Star");
		}
		
		string strDesc = string.Format(ZpGlobalText.Instance.GetString("CharacterAffectUnLockDesc"), ZpUIHelper.GetValueToCommaNumber(m_tagAffectSkillExpInfo.unlockPrice.Value), strUnlockMoneyType);
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		// The callback name AffectSkillUpgradeConfirm matches the listener registered in Awake.
		GameObject pObj = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "AffectSkillUpgradeConfirm", null, strDesc, ZpGlobalText.Instance.GetString("CharacterAffectUnLockTitle"));
		if(pObj != null)
		{
			ZpMessageBox pMB = pObj.GetComponent<ZpMessageBox>();
			if(pMB != null)
			{
				// Adds the currency icon and price value to the message box; CASH uses the star
				// icon, any other type the gold icon.
				pMB.SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, ZpUtility.ConvertToString((m_tagAffectSkillExpInfo.unlockPrice.GetPriceType() == KMGoodsType.CASH) ? ZpMessageBox.ICON_NAME.icon_star_up : ZpMessageBox.ICON_NAME.icon_gold_up), null, ZpUtility.ConvertToString(m_tagAffectSkillExpInfo.unlockPrice.Value)));
			}
		}
	}
		
	void PressButton_GetCharacterPopup()
	{
        Debug.Log("-- PressButton_GetCharacterPopup--");
		ZpEventListener.Broadcast("CallGetChracterPopup", m_itemInfo ,1);
	}

    #endregion

}
