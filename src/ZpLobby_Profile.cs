/*
 * Fills a profile popup with either the local player's data or another user's social data, and
 * turns that popup's buttons into actions. SetMyProfileInfo and SetUserProfileInfo both fill the
 * labels and start the experience, VIP and equipment-reveal coroutines. SetUserProfileInfo also
 * picks the friend, non-friend or channel-friend button set through SetFriendMenu, which rebinds
 * each UIButtonMessage.functionName to one of the PressButton_ handlers. The static m_UID and
 * m_PlatformID hold the last viewed other user, and the friend, gift and room actions read them
 * later. Listeners registered in Awake bring in network results, dialog answers and device
 * pictures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using NorlaNix;
using AldaRo;

public class ZpLobby_Profile : ZpPopupDialogBase
{
	public UILabel m_LabelName;
	public UILabel m_LabelRankingPoint;

	public UILabel m_LabelWinningRate;
	public UILabel m_LabelTotalItemRace;
	public UILabel m_LabelTotalSpeedRace;
	public UILabel m_LabelTotalGetSilver;
	public UILabel m_LabelTotalExpenseGold;
    public UILabel m_LabelTotalExp;
	
	public UILabel m_LabelWinningRateValue;
	public UILabel m_LabelTotalItemRaceValue;
	public UILabel m_LabelTotalSpeedRaceValue;
	public UILabel m_LabelTotalGetSilverValue;
	public UILabel m_LabelTotalExpenseGoldValue;
    public UILabel m_LabelTotalExpValue;

    public UILabel m_LabelLeaguetitle;
    public UILabel m_LabelLeagueButton;
    public UILabel m_Labelgilde;

    public UISprite spr_VIP_icon;

	public UIInput m_inputIntroduce;
    public UISprite m_SpriteT;
	
	public UILabel m_LabelLevel;
	public UILabel m_LabelExp;
	public UILabel m_LabelExpValue;
	public UISlider m_ProgressExp;
	public UILabel m_LabelVIPPoint;
	public UILabel m_LabelVIPpointValue;
	public UISlider m_ProgressVIPPoint;
	
	public UILabel m_LabelLoginID;
	public UITexture m_TexturePhoto;
	public UITexture[] m_SelPhotoList;
	
	public ZpLobby_ProfileEquipment[] m_EquipItems;
	
	public ZpUIFoldingEffect m_SelectPhotoMenu;
	public UIButton m_BtnPhotoChange;
	public GameObject m_PhotoChangeImage;
	public GameObject m_NickNameChangeBtn;
	public GameObject m_NoticeChangeBtn;
	
	public UIButtonMessage m_FriendBtnMessage;
	public GameObject m_UnFriendMenu;
    public ZpUIButton m_BtnUnfriendPresent;
	public ZpUIButton m_BtnAddFriend;
    public ZpUIButton m_BtnViewUserRoom;
    public UISprite m_SpriteAddDeleteIcon;

    public GameObject m_FriendMenu;
    public ZpUIButton m_BtnFriendPresent;
    public ZpUIButton m_BtnFriendRequest;
    public ZpUIButton m_BtnDeleteFriend;
    public ZpUIButton m_BtnViewFriendRoom;
    public ZpUIButton m_BtnViewMyRoom;
    public ZpUIButton m_BtnLogOut;
    
    public GameObject m_KaKaoFriendMenu;
    public ZpUIButton m_BtnKaKaoView;
    public ZpUIButton m_BtnKaKaoPresent;

    public GameObject m_PlatformInfoMenu;

	/// <summary>
	/// Base name for the built-in photo icons. The photo index is appended as text, so index 2
	/// loads this path followed by "2".
	/// </summary>
	public static string IMG_ROOT_PATH = ZpItemUtil.GetTexturePath(TexturePath.PROFILE) + "icon_photo_0";
    public static string IMG_League_PATH = ZpItemUtil.GetTexturePath(TexturePath.PROFILE);

	/// <summary>
	/// Static, so the value is shared by every instance and outlives the popup. Only
	/// SetUserProfileInfo writes it, and opening your own profile leaves the last viewed user's
	/// value in place.
	/// </summary>
	static long m_UID;
	static string m_PlatformID;
	
	/// <summary>
	/// Set by PressButton_RequestingFriend so that both close paths can dismiss the tweet box along
	/// with the popup.
	/// </summary>
	private ZpTweetBox m_TweetBox;
	/// <summary>
	/// Stored by CoroutineVIPProgressFill and passed to the VIP info dialog when that button is
	/// pressed.
	/// </summary>
	private ZpPlayerManager.SocialUserInfo.tagUserVIPInfo m_eVIPInfo;
    public UILabel m_LabelIntroduce;

    // CSV
    private ZpCSVLeague csv
    {
        // League table that supplies the league label texts in Awake and the league icon and
        // profile index lookups.
        get { return ZpCSVDataPool.Instance.IfLeague; }
    }

    // profile type
	private enum PROFILE_TYPE
	{
		MINE,
		FRIEND,
		USER,
	}
	
	/// <summary>
	/// Chosen by SetMyProfileInfo or SetUserProfileInfo. PressButton_ViewRoom reads it to choose
	/// between showing your own model and restoring another user's.
	/// </summary>
	private PROFILE_TYPE m_ProfileType;
    private ZpPlayerManager.ZpSocialUser m_SocialInfo;

    public GameObject m_GoVip;
	
	/// <summary>
	/// Values of m_ProfileIndex. DEFAULT through TOTO select built-in icons, KAKAO means a picture
	/// loaded from a URL, and LEAGUE or above means a league award icon.
	/// </summary>
	public enum PROFILE_DEFAULT_IMG_TYPE
	{
		DEFAULT = 0,
		RIO,
		VANILLA,
		TOTO,
		KAKAO,
        LEAGUE,
		END,
	}
	
	// Use this for initialization
	void Awake () {
		// Registers for events and dialog answers; several registered names match methods below,
		// such as LogoutGame, ShowChangeNickName, LoadPictureWithPath and NET_ADD_FRIEND. After
		// that it sets localized titles and hooks the introduction input's submit.
		Initialize (true);
		ZpEventListener.AddListener("InputFromDevice", this);
        
        ZpEventListener.AddListener("LogoutGame", this);
		
        ZpEventListener.AddListener("ShowChangeNickName", this);
		
		ZpEventListener.AddListener("LoadPictureWithPath", this);
		
        ZpEventListener.AddListener("ChannelLogoutResult", this);
        
        ZpEventListener.AddListener(NETEVENT.NET_PROFILE_EDIT_MESSAGE_RESULT.ToString(), this);
        
        ZpEventListener.AddListener(NETEVENT.NET_ADD_FRIEND.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_DELETE_FRIEND.ToString(), this);
        ZpEventListener.AddListener(NETEVENT.NET_RESPONSE_FRIEND.ToString(), this);

		ZpEventListener.AddListener("RequestGiftCunfirm", this);

        ZpEventListener.AddListener("LogoutResult", this);

        ZpUIHelper.AutoUILabelResize(m_LabelTitle, ZpGlobalText.Instance.GetString("Profile_Popup_Title"));
        ZpUIHelper.AutoUILabelResize(m_LabelExp, ZpGlobalText.Instance.GetString("LevelExp_Point_info"));
        ZpUIHelper.AutoUILabelResize(m_LabelVIPPoint, ZpGlobalText.Instance.GetString("Vip_Point_info"));
		
		ZpUIHelper.AutoUILabelResize( m_LabelWinningRate, ZpGlobalText.Instance.GetString( "MyInfoWinPercent" ) );
		ZpUIHelper.AutoUILabelResize( m_LabelTotalItemRace, ZpGlobalText.Instance.GetString( "MyInfoItemTotalPlay" ) );
		ZpUIHelper.AutoUILabelResize( m_LabelTotalSpeedRace, ZpGlobalText.Instance.GetString( "MyInfoTotalSpeedPlay" ) );
		ZpUIHelper.AutoUILabelResize( m_LabelTotalGetSilver, ZpGlobalText.Instance.GetString( "MyInfoTotalSilver" ) );
		ZpUIHelper.AutoUILabelResize( m_LabelTotalExpenseGold, ZpGlobalText.Instance.GetString( "MyInfoSpendTotalGold" ) );
        ZpUIHelper.AutoUILabelResize(m_LabelTotalExp, ZpGlobalText.Instance.GetString("MyInfoTotalExp"));

        ZpUIHelper.AutoUILabelResize(m_LabelLeaguetitle, csv.GetTextIndexData("Profile_League01"));
        ZpUIHelper.AutoUILabelResize(m_LabelLeagueButton, csv.GetTextIndexData("Profile_League02"));
        ZpUIHelper.AutoUILabelResize(m_Labelgilde, csv.GetTextIndexData("Profile_League03"));

        // Pressing submit in the introduction box sends the text to the server. The stored message
        // changes only when NET_PROFILE_EDIT_MESSAGE_RESULT reports success.
        m_inputIntroduce.onSubmit += OnSubmit;
        
		// The photo menu object is activated here so PressButton_Photo can fill its textures and
		// fold it open later.
		NGUITools.SetActive(m_SelectPhotoMenu.gameObject, true);

        // 표창이 없을 경우, 리그 이미지 숨기기
        // Hide the league image if there is no award
        // Se escondo la imagen de la liga si no hay premio
        if (ZpGlobals.PlayerM.LeagueInfos.GetMaxClass() == 0)
        {
            // The last selectable photo slot is the league icon, so its parent is hidden when the
            // player has no league class.
            NGUITools.SetActive(m_SelPhotoList[m_SelPhotoList.Length - 1].transform.parent.gameObject, false);
        }
	}
	
	/// <summary>
	/// Fills the popup from ZpGlobals.PlayerM. Friend menus are hidden and the logout and my-room
	/// buttons are shown. The room button is rebound to PressButton_ViewRoom. Nothing happens when
	/// PlayerM is null.
	/// </summary>
	public void SetMyProfileInfo()
    {
		if(ZpGlobals.PlayerM != null)
        {
			m_ProfileType = PROFILE_TYPE.MINE;
			
			NGUITools.SetActive(m_UnFriendMenu, false);
			NGUITools.SetActive(m_FriendMenu, false);

            NGUITools.SetActive(m_BtnLogOut.gameObject, true);
            NGUITools.SetActive(m_BtnViewMyRoom.gameObject, true);
			NGUITools.SetActive(m_KaKaoFriendMenu.gameObject, false);

            NGUITools.SetActive(m_GoVip, false);

            SetBtnChildLabelText(m_BtnLogOut.gameObject, "Informaition_Popup_Btn_SNS_Logout");

            if (m_BtnViewMyRoom != null)
            {
                SetBtnChildLabelText(m_BtnViewMyRoom.gameObject, "Profile_MyRoom");
                UIButtonMessage viewMyRoom = m_BtnViewMyRoom.GetComponentInChildren<UIButtonMessage>();
                if (viewMyRoom != null)
                {
                    viewMyRoom.functionName = "PressButton_ViewRoom";
                }
            }

			ZpPlayerManager pm = ZpGlobals.PlayerM;
            
            ZpPlayerManager.ZpSocialUser socialUser = pm.SocialUser;

            LoadVIPTexture(socialUser.m_UserInfo.m_VIPInfo.m_VipGrade);

            ZpUIHelper.AutoUILabelResize(m_LabelName, socialUser.m_UserInfo.m_NickName, false);

            // A score of zero or less shows the no-score text instead of a formatted number.
            if (socialUser.m_RankingInfo.m_CurrentScore > 0)
            {
                ZpUIHelper.AutoUILabelResize(m_LabelRankingPoint, ZpUtility.ScoreIntToString(socialUser.m_RankingInfo.m_CurrentScore));
            }
            else
            {
                ZpUIHelper.AutoUILabelResize(m_LabelRankingPoint, ZpGlobalText.Instance.GetString("Weekly_NoScore"));
            }

            // Level & Exp
            ZpCSVLevelExpInfo csvExp = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

			// The level comes from total experience through the level table. The bar then shows
			// progress within that level: the gained delta out of the level's total.
			int nLevel = csvExp.CalculateLevel(pm.Exp);
			SetLevel(m_LabelLevel, nLevel);
			
			int nTotalExp		= csvExp.GetExpTotal(nLevel);
			int nGainExpDelta	= csvExp.GetExpDelta(pm.Exp);
			
			StartCoroutine(CoroutineExpProgressFill(nTotalExp, nGainExpDelta));

            // Vip
            StartCoroutine("CoroutineVIPProgressFill", socialUser.m_UserInfo.m_VIPInfo);

			// The rate is wins divided by play count, as a percentage clamped to 0–100 and then
			// floored to one decimal. For example, 7 wins in 30 plays gives 23.333…, then
			// floor(233.33)/10 = 23.3. Zero plays shows "0 %" and skips the division.
			float fWinningRate = pm.PlayCount == 0 ? 0.0f : 
                                 Mathf.Clamp((float)pm.SocialUser.m_RaceInfo.m_WinCount / (float)pm.PlayCount * 100.0f, 0.0f, 100.0f);
			fWinningRate = Mathf.Floor(fWinningRate * 10.0f) / 10.0f;
			
			ZpUIHelper.AutoUILabelResize(m_LabelWinningRateValue, (pm.PlayCount == 0 ? "0" : fWinningRate.ToString()) + " %");
			ZpUIHelper.AutoUILabelResize(m_LabelTotalItemRaceValue, socialUser.m_RaceInfo.m_ItemRaceCount.ToString());
			ZpUIHelper.AutoUILabelResize(m_LabelTotalSpeedRaceValue, socialUser.m_RaceInfo.m_SpeedRaceCount.ToString());
			ZpUIHelper.AutoUILabelResize(m_LabelTotalGetSilverValue, socialUser.m_UserInfo.m_TotalGainGameMoneyGold.ToString());
            ZpUIHelper.AutoUILabelResize(m_LabelTotalExpenseGoldValue, socialUser.m_UserInfo.m_TotalUseCashStar.ToString());
            ZpUIHelper.AutoUILabelResize(m_LabelTotalExpValue, pm.Exp.ToString());

			setPhoto();

            string strNoticeMsg = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_NoticeMsg;
            // A null or empty introduction is replaced with the localized no-comment text before
            // it goes into the input box.
            if(strNoticeMsg == null || strNoticeMsg.Length <= 0){
                strNoticeMsg = ZpGlobalText.Instance.GetString("MyInfo_MyMessage_NoComment");
            }
			m_inputIntroduce.text = strNoticeMsg;

			// Equipment slots map by array position onto EquipmentType values, so the order of
			// m_EquipItems in the scene must match that enum.
			for(int i = 0; i < m_EquipItems.Length; ++i)
            {
				m_EquipItems[i].SetMyEquipInfo((ZpLobby_ProfileEquipment.EquipmentType)i);
			}
			
			StartCoroutine("CoroutineShowEquipItems");
			
			// Outside the main lobby scene the my-room button is disabled, because room viewing
			// goes through MainMenuScene.
			if(ZpGlobals.SceneM.m_SceneCurrent != ZpSceneManager.RMScene.LOAD_MAIN){
				SetMineMenuButtonOutMainMenu();
			}
		}
	}

	/// <summary>
	/// Fills the popup from another user's data and stores it in m_SocialInfo and the static UID
	/// and platform ID for later button actions.
	/// </summary>
	public void SetUserProfileInfo(ZpPlayerManager.ZpSocialUser socialUser)
    {
        m_SocialInfo = socialUser;

        // If the passed user is the local player, the player's SocialUser is replaced with this
        // data and the own-profile path is used instead, so no friend menu appears.
        if (socialUser.m_UserInfo.m_UserUID == ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID) 
        {
			ZpGlobals.PlayerM.SocialUser = m_SocialInfo;
			SetMyProfileInfo();
			
			return;
		}

		bool bFriend = socialUser.m_FriendState == FriendState.FRIEND;
		
		m_ProfileType = bFriend ? PROFILE_TYPE.FRIEND : PROFILE_TYPE.USER;
		
		SetFriendMenu(bFriend, socialUser.m_FriendState);

        LoadVIPTexture(socialUser.m_UserInfo.m_VIPInfo.m_VipGrade);

        m_UID = socialUser.m_UserInfo.m_UserUID;
        m_PlatformID = socialUser.m_UserInfo.m_UserPlatformID;
		
        ZpUIHelper.AutoUILabelResize(m_LabelName, socialUser.m_UserInfo.m_NickName, false);
		
        if (socialUser.m_RankingInfo.m_CurrentScore > 0)
        {
            ZpUIHelper.AutoUILabelResize(m_LabelRankingPoint, ZpUtility.ScoreIntToString(socialUser.m_RankingInfo.m_CurrentScore));
        }
        else
        {
            ZpUIHelper.AutoUILabelResize(m_LabelRankingPoint, ZpGlobalText.Instance.GetString("Weekly_NoScore"));
        }
        
        // Level & Exp
        ZpCSVLevelExpInfo csvExp = ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo;

        int nLevel = csvExp.CalculateLevel(socialUser.m_UserInfo.m_Exp);
        SetLevel(m_LabelLevel, nLevel);

        int nTotalExp = csvExp.GetExpTotal(nLevel);
        int nGainExpDelta = csvExp.GetExpDelta(socialUser.m_UserInfo.m_Exp);
        
        StartCoroutine(CoroutineExpProgressFill(nTotalExp, nGainExpDelta));
        
        // Vip
        StartCoroutine("CoroutineVIPProgressFill", socialUser.m_UserInfo.m_VIPInfo);

        // This path divides by the user's own total race count, not PlayerM.PlayCount. When the
        // total is zero the label shows "0" in place of the computed rate.
        float fWinningRate = Mathf.Clamp((float)socialUser.m_RaceInfo.m_WinCount / (float)socialUser.m_RaceInfo.m_TotalPlayRaceCount * 100.0f, 0.0f, 100.0f);
        fWinningRate = Mathf.Floor(fWinningRate * 10.0f) / 10.0f;
        
        ZpUIHelper.AutoUILabelResize(m_LabelWinningRateValue, (socialUser.m_RaceInfo.m_TotalPlayRaceCount == 0 ? "0" : fWinningRate.ToString()) + " %");
        ZpUIHelper.AutoUILabelResize(m_LabelTotalItemRaceValue, socialUser.m_RaceInfo.m_ItemRaceCount.ToString());
        ZpUIHelper.AutoUILabelResize(m_LabelTotalSpeedRaceValue, socialUser.m_RaceInfo.m_SpeedRaceCount.ToString());
        ZpUIHelper.AutoUILabelResize(m_LabelTotalGetSilverValue, socialUser.m_UserInfo.m_TotalGainGameMoneyGold.ToString());
        ZpUIHelper.AutoUILabelResize(m_LabelTotalExpenseGoldValue, socialUser.m_UserInfo.m_TotalUseCashStar.ToString());
        ZpUIHelper.AutoUILabelResize(m_LabelTotalExpValue, socialUser.m_UserInfo.m_Exp.ToString());

        setPhoto(socialUser);

        string strNoticeMsg = socialUser.m_ProfileInfo.m_NoticeMsg;

        // Other users get a read-only label instead of the editable input. Its x position is reset
        // to 0.
        if(m_LabelIntroduce != null){
            m_LabelIntroduce.text = strNoticeMsg;
            if(m_LabelIntroduce != null)
            {
                Vector3 vPostion = m_LabelIntroduce.transform.localPosition;
                vPostion.x = 0;
                m_LabelIntroduce.transform.localPosition = vPostion;
            }
        }
		
		// Slot order is character, body, spoiler, wheel, and it pairs by index with itemGradeList
		// and with m_EquipItems.
		int[] itemIDList = new int[]
		{
			socialUser.m_EquipInfo.m_CharacterID,
			socialUser.m_EquipInfo.m_CarBodyItemID,
			socialUser.m_EquipInfo.m_CarSpoilerItemID,
			socialUser.m_EquipInfo.m_CarWheelItemID
		};
		
		int[] itemGradeList = new int[]
		{
			socialUser.m_EquipInfo.m_CharacterSkillLevel,
			socialUser.m_EquipInfo.m_CarBodyLevel,
			socialUser.m_EquipInfo.m_CarSpoilerLevel,
			socialUser.m_EquipInfo.m_CarWheelLevel
		};
		
		int nItemID = 0;
		int nItemGradeID = 0;
        int nItemLevel = 0;
		
		for(int i = 0; i < m_EquipItems.Length; ++i)
        {
			// Any slot past the four listed gets item ID -1 and grade 0. The level keeps whatever
			// the previous iteration set.
			if(i < itemIDList.Length && i < itemGradeList.Length)
            {
				nItemID = itemIDList[i];
				nItemGradeID = itemGradeList[i];
                nItemLevel = itemGradeList[i];
			}else{
				nItemID = -1;
				nItemGradeID = 0;
			}
			
			m_EquipItems[i].SetOtherUserEquipInfo((ZpLobby_ProfileEquipment.EquipmentType)i, nItemID, nItemGradeID, nItemLevel);
		}
		
		StartCoroutine("CoroutineShowEquipItems");
		
		// Outside the main lobby scene the room-view button is hidden and the remaining button is
		// repositioned.
		if(ZpGlobals.SceneM.m_SceneCurrent != ZpSceneManager.RMScene.LOAD_MAIN){
			SetUserMenuButtonOutMainMenu(bFriend);
		}
	}

	/// <summary>
	/// Turns off every self-edit control, then shows the friend or non-friend menu. Each button's
	/// UIButtonMessage.functionName is pointed at a handler in this class, which decides what a
	/// press does.
	/// </summary>
	void SetFriendMenu(bool _bFriend, FriendState _FriendState = FriendState.NONE)
    {
		m_BtnPhotoChange.isEnabled = false;
		NGUITools.SetActive(m_PhotoChangeImage, false);
		NGUITools.SetActive(m_NickNameChangeBtn, false);
		NGUITools.SetActive(m_NoticeChangeBtn, false);
		
        NGUITools.SetActive(m_UnFriendMenu, !_bFriend);
		NGUITools.SetActive(m_FriendMenu, _bFriend);
		
        NGUITools.SetActive(m_BtnLogOut.gameObject, false);
        NGUITools.SetActive(m_BtnViewMyRoom.gameObject, false);
		NGUITools.SetActive(m_KaKaoFriendMenu.gameObject, false);

        // Gift is offered to friends and channel friends. Requesting a gift is offered to channel
        // friends only.
        NGUITools.SetActive(m_BtnFriendPresent.gameObject, _FriendState == FriendState.FRIEND || _FriendState == FriendState.KAKAO_FRIEND);
        NGUITools.SetActive(m_BtnFriendRequest.gameObject, _FriendState == FriendState.KAKAO_FRIEND);

        bool isKaKaoMode = false;

        // Channel-friend mode is read from the lobby friends dialog and stays false when that
        // dialog or the main menu scene is absent.
        if(ZpGlobals.SceneM.MainMenuScene != null && ZpGlobals.SceneM.MainMenuScene.FriendsDialog != null)
        {
            isKaKaoMode = ZpGlobals.SceneM.MainMenuScene.FriendsDialog.KaKAoFriendMode;
        }

		if(_bFriend == false)
        {
            // In channel-friend mode a separate menu with view and gift buttons replaces both the
            // friend and non-friend menus.
            if(isKaKaoMode == true)
            {
                NGUITools.SetActive(m_KaKaoFriendMenu.gameObject, true);
                NGUITools.SetActive(m_UnFriendMenu, false);
                NGUITools.SetActive(m_FriendMenu, false);
                
                SetBtnChildLabelText(m_BtnKaKaoView.gameObject, "Profile_Watch");
                UIButtonMessage kakaoView = m_BtnKaKaoView.GetComponentInChildren<UIButtonMessage>();
                if (kakaoView != null)
                    kakaoView.functionName = "PressButton_ViewRoom";

                SetBtnChildLabelText(m_BtnKaKaoPresent.gameObject, "MyInfo_GiftMenu");
                UIButtonMessage kakaoPresent = m_BtnKaKaoPresent.GetComponentInChildren<UIButtonMessage>();
                if (kakaoPresent != null)
                    kakaoPresent.functionName = "PressButton_SendGift";
            }

            m_SpriteAddDeleteIcon.spriteName = "Profile_Icon_FriendAdd";

            m_FriendBtnMessage = m_BtnAddFriend.GetComponentInChildren<UIButtonMessage>();

            if (m_BtnUnfriendPresent != null)
            {
                SetBtnChildLabelText(m_BtnUnfriendPresent.gameObject, "MyInfo_GiftMenu");
                UIButtonMessage sendGift = m_BtnUnfriendPresent.GetComponentInChildren<UIButtonMessage>();
                if (sendGift != null)
                {
                    sendGift.functionName = "PressButton_SendGift";
                }
            }

            // The add-friend button follows the pending state. With a request already sent it
            // shows the inviting text and a press only shows a notice. With an incoming request a
            // press accepts it. Otherwise a press opens the add-friend popup.
            if (_FriendState == FriendState.ADD_FRIEND)
            {
                SetBtnChildLabelText(m_BtnAddFriend.gameObject, "MyInfo_Inviting");
                SetButtonMessageRequestingFriend();
            }
            else if (_FriendState == FriendState.REQUEST_FRIEND)
            {
                SetBtnChildLabelText(m_BtnAddFriend.gameObject, "Friend_ApplyList_Accept");
                if (m_FriendBtnMessage != null)
                {
                    m_FriendBtnMessage.functionName = "PressButton_AcceptFriend";
                }
            }
            else
            {
                SetBtnChildLabelText(m_BtnAddFriend.gameObject, "MyInfo_InviteFriend");
                if (m_FriendBtnMessage != null)
                {
                    m_FriendBtnMessage.functionName = "PressButton_RequestAddFriend";
                }                
            }

            if (m_BtnViewUserRoom != null)
            {
                SetBtnChildLabelText(m_BtnViewUserRoom.gameObject, "Profile_Watch");
                UIButtonMessage viewUserRoom = m_BtnViewUserRoom.GetComponentInChildren<UIButtonMessage>();
                if (viewUserRoom != null)
                {
                    viewUserRoom.functionName = "PressButton_ViewRoom";
                }
            }
		}
        else
        {
            // For a friend the shared icon switches to the delete image and m_FriendBtnMessage is
            // rebound to the delete button.
            SetBtnChildLabelText(m_BtnDeleteFriend.gameObject, "MyInfo_DeleteFriend");
            m_SpriteAddDeleteIcon.spriteName = "Profile_Icon_FriendDelete";
            
            m_FriendBtnMessage = m_BtnDeleteFriend.GetComponentInChildren<UIButtonMessage>();
            if (m_FriendBtnMessage != null)
            {
                m_FriendBtnMessage.functionName = "PressButton_RequestRemoveFriend";
            }

            if (m_BtnFriendPresent != null)
            {
                SetBtnChildLabelText(m_BtnFriendPresent.gameObject, "MyInfo_GiftMenu");
                UIButtonMessage sendGift = m_BtnFriendPresent.GetComponentInChildren<UIButtonMessage>();
                if (sendGift != null)
                {
                    sendGift.functionName = "PressButton_SendGift";
                }
            }

            if (m_BtnFriendRequest != null)
            {
                SetBtnChildLabelText(m_BtnFriendRequest.gameObject, "MyInfo_RequestMenu");
                UIButtonMessage requestGift = m_BtnFriendRequest.GetComponentInChildren<UIButtonMessage>();
                if (requestGift != null)
                {
                    requestGift.functionName = "PressButton_RequestGift";
                }                
            }

            if (m_BtnViewFriendRoom != null)
            {
                SetBtnChildLabelText(m_BtnViewFriendRoom.gameObject, "Profile_Watch");
                UIButtonMessage viewFriendRoom = m_BtnViewFriendRoom.GetComponentInChildren<UIButtonMessage>();
                if (viewFriendRoom != null)
                {
                    viewFriendRoom.functionName = "PressButton_ViewRoom";
                }
            }
		}
	}
	
	/// <summary>
	/// Sends the introduction text to the server. The local copy is updated only in
	/// NET_PROFILE_EDIT_MESSAGE_RESULT.
	/// </summary>
	void OnSubmit(string _strText)
    {
		ZpGlobals.Network.SendTCP_Profile_ChangeMessage(_strText);
	}
	
	/// <summary>
	/// With no argument it shows the local player's photo, otherwise the given user's. A negative
	/// profile index leaves the texture untouched.
	/// </summary>
	void setPhoto(ZpPlayerManager.ZpSocialUser socialUser = null)
    {
        bool bIsMine = socialUser == null ? true : false;

        int nResult = 0;

        if(bIsMine) {
            nResult = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex; 
        }else{
            nResult = socialUser.m_ProfileInfo.m_ProfileIndex; 
        }
        
        Debug.Log("ZpLobby_Profile::setPhoto() => photo index : " + nResult);

        if(nResult >= 0)
        {
            string strTexturePath = string.Empty;

            // For the KAKAO index the picture comes from the stored URL. For the other indexes a
            // texture is loaded here, and the path stays empty.
            if((PROFILE_DEFAULT_IMG_TYPE)nResult == PROFILE_DEFAULT_IMG_TYPE.KAKAO)
            {
                if( bIsMine ){
                    strTexturePath = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL;
                }
                else
                    strTexturePath = socialUser.m_ProfileInfo.m_ProfileURL;
            }
            else if((PROFILE_DEFAULT_IMG_TYPE)nResult >= PROFILE_DEFAULT_IMG_TYPE.LEAGUE)
            {
                // The league icon name comes from the local player's highest class and tier, even
                // when another user's profile is shown.
                string strResourcePath = IMG_League_PATH;
                ZpPlayerManager pm = ZpGlobals.PlayerM;
                m_TexturePhoto.mainTexture = ZpGlobals.AssetM.LoadIconTexture(
                    strResourcePath + ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(pm.LeagueInfos.GetMaxClass(), pm.LeagueInfos.GetMaxTier()));

                m_TexturePhoto.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResourcePath + 2);
                
            }
            else
            {
                string strResourcePath = IMG_ROOT_PATH;
                
                m_TexturePhoto.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResourcePath + nResult.ToString());
            }

            // The global GUI receives both the URL and the index and has the final say on what
            // m_TexturePhoto shows.
            ZpGlobals.GlobalGUI.SetProfilePhoto(strTexturePath, nResult, ref m_TexturePhoto);
        }
	}
	
	void SetLevel(UILabel _label, int _nLevel)
    {
		ZpItemUtil.SetLabelForLevelInfo(ref _label, _nLevel);
	}

    /// <summary>
    /// After the base close, the lobby's reference to this profile is cleared so it does not point
    /// at a closed popup.
    /// </summary>
    protected override void Close()
    {
		base.Close();
		
		if (ZpGlobals.SceneM && ZpGlobals.SceneM.MainMenuScene)
        {
			ZpGlobals.SceneM.MainMenuScene.Lobby.Profile = null;
		}
	}
	
    /// <summary>
    /// Button entry points that pass the slot position, 0 to 4, to SelectPhoto.
    /// </summary>
    public void SelectPhoto_1 () { SelectPhoto( 0 ); }
    public void SelectPhoto_2 () { SelectPhoto( 1 ); }
    public void SelectPhoto_3 () { SelectPhoto( 2 ); }
    public void SelectPhoto_4 () { SelectPhoto( 3 ); }
    public void SelectPhoto_5 () { SelectPhoto( 4 ); }

	/// <summary>
	/// The menu lists every picture except the current one. So a slot position at or above the
	/// current index is shifted up by one. With current index 2, slot 3 selects 4 and slot 1
	/// selects 1. An index of 5 or more becomes the league profile index from the player's highest
	/// class and tier.
	/// </summary>
	void SelectPhoto( int index )
    {

        int currentIndex = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex;

        if(currentIndex <= index)
        {
            index++;
        }

        if(index >= 5)
        {
            ZpPlayerManager pm = ZpGlobals.PlayerM;
            index = ZpCSVDataPool.Instance.IfLeague.GetSystemProfileIndex(pm.LeagueInfos.GetMaxClass(), pm.LeagueInfos.GetMaxTier());
        }

		// The local index is updated first, so the refreshed photo and the regenerated menu
		// textures use the new choice before the server confirms it.
		ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex = index;
		setPhoto();
		PressButton_Photo();
		
		string NewImageUrl = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL;
		
		// A non-empty URL is encrypted with ACECryptor before sending. An empty or null URL, or an
		// empty encryption result, is sent as an empty string.
		if (string.IsNullOrEmpty(NewImageUrl)) {
			NewImageUrl = string.Empty;
		}else{
			NewImageUrl = ACECryptor.Encrypt(NewImageUrl, "YOUR_16_BYTE_KEY");

			if (string.IsNullOrEmpty(NewImageUrl)) {
				NewImageUrl = string.Empty;
			}
		}

		ZpGlobals.Network.SendTCP_Profile_ChangeImg(index, NewImageUrl);
	}
	
	/// <summary>
	/// Called for the LoadPictureWithPath event with a device file path, and starts the
	/// load-and-upload chain.
	/// </summary>
	public void LoadPictureWithPath(string path)
    {
        StartCoroutine(CoroutineLoadPicture(path));
	}

    /// <summary>
    /// Builds a mipmapped texture of the target size by sampling the source bilinearly at
    /// normalized coordinates. Destination pixel px maps to x = px % width, y = px / width. With
    /// width 116, px 117 samples (1/116, 1/116).
    /// </summary>
    Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight) 
    {
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);
        Color[] rpixels = result.GetPixels(0);
        float incX = (1.0f / (float)targetWidth);
        float incY = (1.0f / (float)targetHeight);
        for(int px=0; px<rpixels.Length; px++) {
            rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth), incY*(Mathf.Floor((float)(px/targetWidth))));
        }
        result.SetPixels(rpixels,0);
        result.Apply();
        return result;
    }
	
	private IEnumerator CoroutineLoadPicture(string path)
    {
        Debug.Log("load picture on device. [path : " + path + "]");

        WWW www = new WWW("file://" + path);
        
        yield return www;

        if (www.error == null)
        {
            // The texture is created at 116×116, LoadImageIntoTexture fills it, and it is
            // resampled at that size before use.
            Texture2D texture = new Texture2D(116, 116);

            www.LoadImageIntoTexture(texture);

            Texture2D newTex = ScaleTexture(texture, 116, 116);

            m_TexturePhoto.mainTexture = newTex;
            
            // The scaled picture is saved as "<UID>.png", the name CoroutineUploadPicture reads
            // back before uploading.
            string strFilename = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID.ToString() + ".png";
            ZpUtility.SaveTextureToFile(newTex, strFilename);

            // Started by name so stopUploadPictureCoroutine can cancel it.
            StartCoroutine("CoroutineUploadPicture");
        }
        else
        {
            Debug.Log("load picture failed. [path : " + path + "]");
            Debug.Log("error : " + www.error);
        }
	}
    
    public void stopUploadPictureCoroutine() {
        StopCoroutine("CoroutineUploadPicture");
    }

    /// <summary>
    /// Reads "&lt;UID&gt;.png" from the Picture folder under the temporary cache path and posts it
    /// with the UID, channel user ID and token to the profile URL. On a "success" result it
    /// switches the local profile to the returned URL.
    /// </summary>
    private IEnumerator CoroutineUploadPicture()
    {
		string strUID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID.ToString();
		
		string filePath = "file:///" + Application.temporaryCachePath + "/Picture/" + strUID + ".png";
		
        Debug.Log("Profile image path : " + filePath);
        
        WWW file = new WWW(filePath);
        
        yield return file;

        if (file.error == null)
        {
            Debug.Log("ZpLobby_Profile::CoroutineUploadPicture => Loaded file successfully");
        }
        else
        {
            Debug.Log("ZpLobby_Profile::CoroutineUploadPicture => Loaded file failed");
            Debug.Log("error: " + file.error);

			// A failed read stops the waiting circle before leaving, because the closing stop at
			// the end is not reached.
			if(ZpGlobals.GlobalGUIIsNull() == false){
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX);
			}
            
            yield break;
        }
		
        WWWForm postForm = new WWWForm();
		
		postForm.AddField("UserUID", strUID);
		postForm.AddField("PlatformID", ZpGlobals.PlayerM.getChannelUserId());
		postForm.AddField("token", ZpGlobals.PlayerM.getChannelToken());
		postForm.AddBinaryData(strUID, file.bytes, strUID + ".png", "multipart/form-data");

		Debug.Log("userUID : " + strUID);
		Debug.Log("PlatformID : " + ZpGlobals.PlayerM.getChannelUserId());
		// The token is logged only as a mask, or as empty when absent.
		Debug.Log("token : " + (string.IsNullOrEmpty(ZpGlobals.PlayerM.getChannelToken()) ? string.Empty : "***"));


		WWW upload = new WWW(ZpGlobals.Network.m_ProfileURLAddress, postForm);
        yield return upload;
		
		if(upload.error == null)
        {
            Debug.Log("ZpLobby_Profile::CoroutineUploadPicture => upload done.");
            Debug.Log(upload.text);

			IDictionary dict = MiniJSON.Json.Deserialize(upload.text) as IDictionary;
			
			bool bResult = false;

			// Success requires a JSON object whose "result" value is exactly "success". A missing
			// key or a non-object response counts as failure and shows the update-failed box.
			if(dict != null && dict.Contains("result")){
				string strResult = (string)dict["result"];
				
				if(strResult.CompareTo("success") == 0){
					bResult = true;
				}
			}
			
			if(bResult){
                Debug.Log("ZpLobby_Profile::CoroutineUploadPicture => completed.");

				// A successful result without a "url" key leaves the profile index and URL
				// unchanged.
				if(dict.Contains("url")){
					string strUrl = (string)dict["url"];
					
					ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex = (int)PROFILE_DEFAULT_IMG_TYPE.KAKAO;
					ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL = strUrl;
				}
			}else{
				ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.TweetBox,
				                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
				                                 ZpGlobalText.Instance.GetString("Profile_Image_UpdateFail"));
			}
		}
        else
        {
			Debug.Log("ZpLobby_Profile::CoroutineUploadPicture => upload failed : " + upload.error);
		}
		
		// Reached after every non-early path, including a failed upload, so the waiting circle is
		// dismissed in each of them.
		if(ZpGlobals.GlobalGUIIsNull() == false){
			ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_MAX);
		}
	}
	
	/// <summary>
	/// Server answer to OnSubmit. On success the input text becomes the stored introduction. On
	/// failure the input's default text is reset to the stored one.
	/// </summary>
	void NET_PROFILE_EDIT_MESSAGE_RESULT(bool _bSuccess)
    {
		if (_bSuccess)
        {
			ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_NoticeMsg = m_inputIntroduce.text;
		}else{
			m_inputIntroduce.defaultText = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_NoticeMsg;
		}
	}
	
    /// <summary>
    /// Both this and ChangePlatform open a yes/no box under the name "LogoutGame", which matches
    /// the logout method below. Only the texts differ.
    /// </summary>
    void LogoutPlatform()
    {
        ZpPopupDialogBase.m_bForceStartClickPos = true;
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "LogoutGame",
                                         null, ZpGlobalText.Instance.GetString("PlatformLogout_Message"), ZpGlobalText.Instance.GetString("PlatformLogout_Title"));
    }

    void ChangePlatform()
    {
        ZpPopupDialogBase.m_bForceStartClickPos = true;
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "LogoutGame",
                                         null, ZpGlobalText.Instance.GetString("PlatformChange_Message"), ZpGlobalText.Instance.GetString("PlatformChange_Title"));
	}
	
	/// <summary>
	/// After a successful channel logout this drops the TCP and UDP connections, sends the GUI back
	/// toward the title, closes this popup and clears all popups.
	/// </summary>
	void ChannelLogoutResult(bool isSuccess)
    {
        if (isSuccess)
        {
            ZpGlobals.Network.DisconnectTCP();
            ZpGlobals.Network.StopUDP();
            ZpGlobals.GlobalGUI.GUI_Comfirm(ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title);
			Close();
			ZpGlobals.GlobalGUI.ClearPopupList();
        }
	}

    /// <summary>
    /// Shows a waiting circle, then disconnects from the channel. The callback stops the circle and
    /// either resets the session and opens a box named "LogoutResult", or shows the failure box.
    /// </summary>
    void LogoutGame()
    {
		if(ZpGlobals.GlobalGUIIsNull() == false){
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2f, 15f, 0.0f, true, true, null);
		}
		
        NMSession.GetInstance().DisconnectFromChannel(NMChannel.Kakao, delegate(NMResult result) 
        {
			Debug.Log("[Callback] OnDisconnectFromKAKAO : " + result);

			if(ZpGlobals.GlobalGUIIsNull() == false){
				ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE);
			}
			
			// In guest mode the flow continues to reset and log out even when the disconnect
			// result reports failure.
			if (result.IsSuccess() || ZpConst.GUEST)
            {
                Debug.Log("DisconnectFromKAKAO OK.");
                NMSession.GetInstance().ResetSession();

                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "LogoutResult", "LogoutResult", ZpGlobalText.Instance.GetString("Logout_Success"));
            }
            else
            {
                Debug.Log("DisconnectFromKAKAO Failed.");
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, "", "", ZpGlobalText.Instance.GetString("Logout_Failed"), ZpGlobalText.Instance.GetString("Logout_Failed_Title"));
            }
        });
    
    }

    /// <summary>
    /// Destroys the popup, resets logged-out data through ZpConst, and enters the title scene.
    /// </summary>
    void LogoutResult()
    {
        Destroy(this.gameObject);
        ZpConst.LogOutInitData();
        ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.TITLE);
    }
	
	/// <summary>
	/// Loads a car part's icon and name. It returns false for non-part IDs or when the icon texture
	/// fails to load, and then the label is left unchanged.
	/// </summary>
	bool SetPartsItemResources(int _nItemID, UITexture _Texture, UILabel _Label)
    {
		if(ZpItemUtil.IsCarParts(_nItemID))
        {
			string strResourcePath = ZpItemUtil.GetItemResourcePath(_nItemID);
			strResourcePath += (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Icon.ToString());
			
			_Texture.mainTexture = ZpGlobals.AssetM.LoadIconTexture(strResourcePath);
			
			if(_Texture.mainTexture == null){
				return false;
			}
			
			ZpUIHelper.AutoUILabelResize(_Label, (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString()));

			return true;
		}

		return false;
	}

	/// <summary>
	/// After a 0.1 s delay, each active equipment slot's TweenScale is enabled to grow to (1,1,1)
	/// over 0.3 s ease-in. Active slots are staggered by 0.05 s, and inactive ones add no delay.
	/// </summary>
	IEnumerator CoroutineShowEquipItems()
    {
		yield return new WaitForSeconds(0.1f);

		Vector3 vTo = new Vector3(1, 1, 1);

		for(int i = 0; i < m_EquipItems.Length; i++)
        {
			if(m_EquipItems[i].gameObject.activeInHierarchy)
            {
				TweenScale tweenScale = m_EquipItems[i].gameObject.GetComponent<TweenScale>();
				
				if(tweenScale){
					tweenScale.enabled = true;

					tweenScale.to = vTo;
					tweenScale.duration = 0.3f;
					tweenScale.method = UITweener.Method.EaseIn;
				}
				
				yield return new WaitForSeconds(0.05f);
			}
		}
	}
	
	/// <summary>
	/// Called for the "ShowChangeNickName" answer from PressButton_ChangeNickName's box. It does
	/// nothing when the player manager is missing.
	/// </summary>
	void ShowChangeNickName()
    {
		if(ZpGlobals.PlayerManagerIsNull())
        {
			return;
		}
		
		StartCoroutine("CoroutineShowChangeNickName");
	}
	
	IEnumerator CoroutineShowChangeNickName()
    {
		yield return new WaitForSeconds(0.1f);

		long gold = 0;
		// Without a "Nickname_Change_GoldPrice" constant the coroutine ends quietly. The input
		// dialog opens only when CheckEnoughCash accepts the price.
		if (!ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Nickname_Change_GoldPrice", out gold)) {
			yield break;
		}

		if (ZpItemUtil.CheckEnoughCash((int)gold))
        {
			ZpGlobals.GlobalGUI.CreateDialogInputNickName(true);
		}
	}
	
	/// <summary>
	/// Sets the first child UILabel's text from the global text table. A null button or a button
	/// with no label is ignored.
	/// </summary>
	void SetBtnChildLabelText(GameObject _Btn, string _strTableKey)
    {
		if(_Btn != null){
			UILabel Label = _Btn.GetComponentInChildren<UILabel>();
			
			if(Label != null){
				ZpUIHelper.AutoUILabelResize(Label, ZpGlobalText.Instance.GetString(_strTableKey));
			}
		}
	}

    /// <summary>
    /// Picks the VIP sprite for the grade. MakePixelPerfect resizes the sprite to that image.
    /// </summary>
    void LoadVIPTexture(VIP_GRADE _eGrade)
    {
        if (spr_VIP_icon != null) 
        {
            spr_VIP_icon.spriteName = ZpItemUtil.GetVIPIconName(_eGrade);
            
            if (spr_VIP_icon.spriteName == null) 
            {
                spr_VIP_icon.gameObject.SetActive(false);
            }else
            {
                spr_VIP_icon.MakePixelPerfect();
            }
        }
    }
    
    /// <summary>
    /// Resets the bar and "0 / total", waits 0.2 s, then grows both over about 0.2 s toward
    /// gain/total. For example, 50 of 200 fills to 0.25 while the label counts up to 50. A zero
    /// total uses 0 instead of dividing.
    /// </summary>
    IEnumerator CoroutineExpProgressFill(int _nTotalExp, int _nGainExp)
    {
        string strTotalExp = " / " + _nTotalExp.ToString();
        
        m_ProgressExp.sliderValue = 0.0f;
        ZpUIHelper.AutoUILabelResize(m_LabelExpValue, "0" + strTotalExp);

        yield return new WaitForSeconds(0.2f);

        float fExpPercent = Mathf.Clamp(_nTotalExp == 0 ? 0.0f : (float)_nGainExp / (float)_nTotalExp, 0, 1);

        float fDuration = 0.2f;
        float fDelta = 0.0f;
        int nGainExp = 0;

        while (true)
        {
            fDelta += Time.deltaTime;

            float fRatio = fDelta / fDuration;

            m_ProgressExp.sliderValue = fExpPercent * fRatio;
            nGainExp = (int)(_nGainExp * fRatio);

            // Once the scaled value passes the target it snaps to the exact target and shows the
            // exact gained value, since the per-frame ratio overshoots.
            if(m_ProgressExp.sliderValue > fExpPercent)
            {
                m_ProgressExp.sliderValue = fExpPercent;
                ZpUIHelper.AutoUILabelResize(m_LabelExpValue, _nGainExp.ToString() + strTotalExp);
                break;
            }

            ZpUIHelper.AutoUILabelResize(m_LabelExpValue, nGainExp.ToString() + strTotalExp);

            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Shows progress between the current grade's threshold and the next one. For example,
    /// thresholds 1000 and 2000 with 1350 points show 350 / 1000, which is 0.35. At the top grade
    /// the previous and current grades are used instead.
    /// </summary>
    IEnumerator CoroutineVIPProgressFill(ZpPlayerManager.SocialUserInfo.tagUserVIPInfo _VIPInfo)
    {
        m_eVIPInfo = _VIPInfo;

        VIP_GRADE currentGrade = _VIPInfo.m_VipGrade;
        VIP_GRADE netxGrade = _VIPInfo.m_VipGrade + 1;

        if(netxGrade == VIP_GRADE.END)
        {
            netxGrade = _VIPInfo.m_VipGrade;
            currentGrade = _VIPInfo.m_VipGrade - 1;
        }

        int nPrevVIPGradePoint = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPGradeStandardPoint(currentGrade);
        int nVIPTotalPoint = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPGradeStandardPoint(netxGrade) - nPrevVIPGradePoint;

        string strTotalPoint = " / " + nVIPTotalPoint.ToString();

        ZpUIHelper.AutoUILabelResize(m_LabelVIPpointValue, "0" + strTotalPoint);

        m_ProgressVIPPoint.sliderValue = 0;

        yield return new WaitForSeconds(0.2f);

        // Points below the current threshold count as 0, and points past the next threshold count
        // as the full band.
        int nVIPPoint = Mathf.Clamp((_VIPInfo.m_VipPoint - nPrevVIPGradePoint), 0, nVIPTotalPoint);

        float fProgressValue = (float)nVIPPoint / (float)nVIPTotalPoint;
        
        float fDuration = 0.2f;
        float fDelta = 0.0f;

        // With no progress the animation is skipped, and the bar and label stay at zero as set
        // above.
        if(fProgressValue > 0.0f)
        {
            while (true)
            {
                fDelta += Time.deltaTime;
                
                float fRatio = fDelta / fDuration;
                
                m_ProgressVIPPoint.sliderValue = fProgressValue * fRatio;
                
                if(m_ProgressVIPPoint.sliderValue >= fProgressValue)
                {
                    m_ProgressVIPPoint.sliderValue = fProgressValue;
                    ZpUIHelper.AutoUILabelResize(m_LabelVIPpointValue, nVIPPoint.ToString() + strTotalPoint);
                    break;
                }
                
                ZpUIHelper.AutoUILabelResize(m_LabelVIPpointValue, ((int)(nVIPPoint * fRatio)).ToString() + strTotalPoint);
                
                yield return new WaitForEndOfFrame();
            }
        }
    }
	
	/// <summary>
	/// Makes a press of the add-friend button only show the already-inviting notice instead of
	/// sending another request.
	/// </summary>
	void SetButtonMessageRequestingFriend()
    {
		m_BtnAddFriend.GetComponent<UIButtonMessage>().functionName = "PressButton_RequestingFriend";
	}
	
	/// <summary>
	/// Disables the my-room button instead of hiding it.
	/// </summary>
	void SetMineMenuButtonOutMainMenu(){
		m_BtnViewMyRoom.isEnabled = false;
	}
	
	void SetUserMenuButtonOutMainMenu(bool _bFriend){
		
		// The delete button takes the hidden view-room button's position for a friend. For a
		// non-friend the add-friend button moves to the menu's origin.
		if(_bFriend){
			NGUITools.SetActive(m_BtnViewFriendRoom.gameObject, false);
			
			m_BtnDeleteFriend.transform.localPosition = m_BtnViewFriendRoom.transform.localPosition;
		}else{
			NGUITools.SetActive(m_BtnViewUserRoom.gameObject, false);

			m_BtnAddFriend.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// After a friend request is sent, the add-friend button switches to the inviting state.
	/// </summary>
	void NET_ADD_FRIEND()
    {
		SetBtnChildLabelText(m_BtnAddFriend.gameObject, "MyInfo_Inviting");
		SetButtonMessageRequestingFriend();
	}

	/// <summary>
	/// After a successful delete the menu rebuilds as a non-friend with state NONE, so the button
	/// offers a new request.
	/// </summary>
	void NET_DELETE_FRIEND(bool _bSuccess){
		if(_bSuccess){
			SetFriendMenu(false);
		}
	}
	
	/// <summary>
	/// An accepted request rebuilds the menu in friend form. The list count is not used.
	/// </summary>
	void NET_RESPONSE_FRIEND(int _nFriendsListCount, bool _bSuccess){
		if(_bSuccess){
			SetFriendMenu(true, FriendState.FRIEND);
		}
	}

    /// <summary>
    /// Opens the league dialog for the user held in m_SocialInfo, which only SetUserProfileInfo
    /// sets.
    /// </summary>
    void PressButtonLeague()
    {
        ZpGlobals.SceneM.MainMenuScene.Lobby.SendLeagueDialog(m_SocialInfo.m_UserInfo.m_UserUID);
    }
    
    /// <summary>
    /// Fills the photo menu textures only when the menu is folded, then calls PressButton_Open. The
    /// slots skip the current picture so their order matches SelectPhoto's index shift.
    /// </summary>
    public void PressButton_Photo()
    {
		ZpPlayerManager pm = ZpGlobals.PlayerM;

		if (!m_SelectPhotoMenu.m_bUnFold)
        {
			int currentPhoto = ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileIndex;

            // For a URL picture, the leading slots are built-in icons 0, 1, 2… and the last slot
            // is the league icon.
            if (currentPhoto == (int)PROFILE_DEFAULT_IMG_TYPE.KAKAO)  // Picture from Device.
            {
                for(int i = 0; i < m_SelPhotoList.Length; i++)
                {
                    if(i == m_SelPhotoList.Length-1) {
                        string strResourcePath = IMG_League_PATH;
                        
                        m_SelPhotoList[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(
                            strResourcePath + ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(pm.LeagueInfos.GetMaxClass(), pm.LeagueInfos.GetMaxTier()));
                    }else{
                        m_SelPhotoList[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(IMG_ROOT_PATH+i.ToString());
                    }
                }
            }
            else if(currentPhoto >= (int)PROFILE_DEFAULT_IMG_TYPE.LEAGUE)
            {
                //realIndex의 표시를 위함
                int realIndex = 0;
                for (int i = 0; i < m_SelPhotoList.Length; i++)
                {
                    // realIndex walks the built-in icons and jumps over the one in use. With
                    // current index 1, the slots load icons 0, 2, 3….
                    if(currentPhoto == realIndex)
                    {
                        realIndex = realIndex + 1;
                    }

                    if(i == m_SelPhotoList.Length-1){
                        ZpGlobals.GlobalGUI.SetProfilePhoto(ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL, (int)PROFILE_DEFAULT_IMG_TYPE.KAKAO, ref m_SelPhotoList[m_SelPhotoList.Length-1]); 
                    }else{
                        m_SelPhotoList[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(IMG_ROOT_PATH+realIndex.ToString());
                        realIndex = realIndex + 1;
                    }
                }
            }
            else{
                //realIndex의 표시를 위함
                int realIndex = 0;
                for (int i = 0; i < m_SelPhotoList.Length; i++)
                {
                    if(currentPhoto == realIndex)
                    {
                        realIndex = realIndex + 1;
                    }

                    // The last slot is the league icon and the one before it the URL picture. The
                    // remaining slots show built-in icons without the current one.
                    if(i == m_SelPhotoList.Length-1) {
                        string strResourcePath = IMG_League_PATH;
                        
                        m_SelPhotoList[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(
                            strResourcePath + ZpCSVDataPool.Instance.IfLeague.GetSystemIconName(pm.LeagueInfos.GetMaxClass(), pm.LeagueInfos.GetMaxTier()));
                    }
                    else if(i == m_SelPhotoList.Length-2){
                        ZpGlobals.GlobalGUI.SetProfilePhoto(ZpGlobals.PlayerM.SocialUser.m_ProfileInfo.m_ProfileURL, (int)PROFILE_DEFAULT_IMG_TYPE.KAKAO, ref m_SelPhotoList[m_SelPhotoList.Length-2]); 
                    }else{
                        m_SelPhotoList[i].mainTexture = ZpGlobals.AssetM.LoadIconTexture(IMG_ROOT_PATH+realIndex.ToString());
                        realIndex = realIndex + 1;
                    }
                }
            }
		}
		
		m_SelectPhotoMenu.PressButton_Open();
	}
	
	/// <summary>
	/// Asks for confirmation with the price from the constant table and a star icon. Answering
	/// through "ShowChangeNickName" leads to the cash check and the input dialog.
	/// </summary>
	void PressButton_ChangeNickName()
    {
		long gold = 0;
		if (!ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Nickname_Change_GoldPrice", out gold)) {
			return;
		}
		
        ZpPopupDialogBase.m_bForceStartClickPos = true;

        string msg = string.Format(ZpGlobalText.Instance.GetString("NickName_Change_Description"), (int)gold);

        GameObject obj = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "ShowChangeNickName",null, msg, ZpGlobalText.Instance.GetString("NoticeDialogTitle"));

		if (obj != null)
        {
			ZpMessageBox wnd = obj.GetComponent<ZpMessageBox>();

			if (wnd != null)
            {
				wnd.
                        SetMessageBoxOption(new ZpMessageBox.MessageBoxOption(false, true, false, false, true, null, null, null, 
				                            ZpUtility.ConvertToString(ZpMessageBox.ICON_NAME.icon_star_up), null, ZpUtility.ConvertToString(gold)));
			}
		}
	}

    /// <summary>
    /// The tweet box is closed only when the base close reports it actually closed.
    /// </summary>
    public override bool PressButton_Close()
    {
        if (base.PressButton_Close())
        {
            if(m_TweetBox != null){
                m_TweetBox.PressButton_Close();
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Before the base ESC close, the popup's start position is taken from the option window when
    /// one exists. Any open tweet box is also closed.
    /// </summary>
    public override void PressESCkey_Close()
    {
		if(ZpGlobals.SceneManagerIsNull() == false && ZpGlobals.SceneM.MainMenuScene){
            ZpLobby_OptionWindow SaveInfo = ZpGlobals.SceneM.MainMenuScene.Lobby.OptionWindow;
            if (SaveInfo) {
                SetStartCenterPosition(SaveInfo.GetStartPosition());
            }
		}

        if(m_TweetBox != null){
            m_TweetBox.PressButton_Close();
        }

        base.PressESCkey_Close();
    }

    /// <summary>
    /// Builds a request profile from the stored UID and m_SocialInfo. Level and VIP grade are
    /// narrowed to byte.
    /// </summary>
    void PressButton_RequestAddFriend()
    {
        if(m_SocialInfo != null)
        {
            ZpGlobals.GlobalGUI.ShowRequestAddFriendPopup(new AldaRo.KMSocialProfile(m_UID, m_SocialInfo.m_UserInfo.m_NickName, m_SocialInfo.m_ProfileInfo.m_ProfileURL,
                                                                                     m_SocialInfo.m_ProfileInfo.m_ProfileIndex, (byte)m_SocialInfo.m_UserInfo.m_Level, 
                                                                                     (byte)m_SocialInfo.m_UserInfo.m_VIPInfo.m_VipGrade, 
                                                                                     m_SocialInfo.m_UserInfo.m_LogoutTick, 0, m_SocialInfo.m_UserInfo.m_UserPlatformID,
                                                                                     false));
        }
    }

    void PressButton_RequestingFriend()
    {
        if(ZpGlobals.GlobalGUIIsNull() == false)
        {
			m_TweetBox = ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobals.s_ScriptCSVGlobalText.GetString("MyInfo_Inviting_ReAct"), 3.0f);
        }
    }

    /// <summary>
    /// Remove and accept both use the static m_UID with the viewed user's nickname, and do nothing
    /// without m_SocialInfo.
    /// </summary>
    void PressButton_RequestRemoveFriend()
    {
       if(m_SocialInfo != null){
           ZpGlobals.GlobalGUI.ShowRemoveFriendPopup(m_UID, m_SocialInfo.m_UserInfo.m_NickName);
       }
    }

    void PressButton_AcceptFriend()
    {
        if(m_SocialInfo != null){
            ZpGlobals.GlobalGUI.ShowAcceptRequestFriendPopup(m_UID, m_SocialInfo.m_UserInfo.m_NickName);
        }
    }

	/// <summary>
	/// Gift sending currently shows only a coming-soon tweet box.
	/// </summary>
	void PressButton_SendGift()
    {
        ZpPopupDialogBase.m_bForceStartClickPos = true;
		
		GameObject obj = ZpGlobals.GlobalGUI.
                CreateDialog(ZpGlobalGUI.DialogType.TweetBox, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                             ZpGlobalText.Instance.GetString("CommingSoon_Notice1"));
	}

	/// <summary>
	/// The yes/no box is named "RequestGiftCunfirm", matching the method below that sends the
	/// request.
	/// </summary>
	void PressButton_RequestGift()
    {
		ZpPopupDialogBase.m_bForceStartClickPos = true;
		
        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "RequestGiftCunfirm","", ZpGlobalText.Instance.GetString("ReuqestGIftDesc"), ZpGlobalText.Instance.GetString("RequestGiftTitle"));
	}

	/// <summary>
	/// Shows a waiting circle and sends a message to the last viewed user's platform ID.
	/// OnSendMessage stops the circle and reports the result.
	/// </summary>
	void RequestGiftCunfirm()
    {
		if(ZpGlobals.GlobalGUIIsNull() == false)
        {
			ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2f, 15f, 0.0f, true, true, null);
		}
		
		ZpUtility.SendKakaoMessage(true, GetSelectFriendPlatformID(), "kakao_boong3_want_gold_template_id", OnSendMessage);
    }

	void PressButton_ShowVIPInfoDialog()
	{
		ZpGlobals.GlobalGUI.CreateVIPInfoDialog( m_eVIPInfo );
	}

    /// <summary>
    /// Your own profile only switches to model view. For another user, that user's social data is
    /// stored and restore is flagged before switching, and nothing happens without m_SocialInfo.
    /// </summary>
    void PressButton_ViewRoom()
    {
        Debug.Log("ZpLobby_Profile::PressButton_ViewRoom()");
        
        if(m_ProfileType == PROFILE_TYPE.MINE)
		{
			ZpGlobals.SceneM.MainMenuScene.ShowModelViewMode();
            return;   
		}
        
        if(m_SocialInfo != null)
		{
        	ZpGlobals.SceneM.MainMenuScene.setModelViewRestore(true);

       		ZpGlobals.SceneM.MainMenuScene.setSocialInfoForModelView(m_SocialInfo);
        	ZpGlobals.SceneM.MainMenuScene.ShowModelViewMode();
        }
    }

	/// <summary>
	/// Stops the waiting circle, then shows success or failure. The message text comes from the
	/// result either way.
	/// </summary>
	void OnSendMessage(NMResult _result)
    {
		if(ZpGlobals.GlobalGUIIsNull() == false){
			ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE);
		}

		if(ZpUtility.OnKakaoMessageResult(_result)){
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
			                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
			                                 ZpUtility.GetKakaoSendMsgResultErrorMsg(_result),
			                                 ZpGlobalText.Instance.GetString("RequestGiftSuccess"));
		}else{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
			                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
			                                 ZpUtility.GetKakaoSendMsgResultErrorMsg(_result),
			                                 ZpGlobalText.Instance.GetString("ReuqestGIftFail"));
		}
	}

	/// <summary>
	/// Reads the static UID left by the last SetUserProfileInfo call, so it stays valid after this
	/// popup is closed.
	/// </summary>
	static public long GetSelectFriendUID() {
		return m_UID;
	}

    static public string GetSelectFriendPlatformID() {
        return m_PlatformID;
    }
}
