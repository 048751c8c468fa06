/*
 * Drives one row of a weekly ranking list. The row shows a friend's entry, the local player's own
 * entry or an invite banner. Initialize reads the row type from the first parameter and routes to
 * one setup method. That method fills the shared name, rank, score, level and profile picture
 * through SetupCommonData, switches which widget groups are visible and sets the click handler
 * name. Friend rows also run a coroutine that keeps the flower button disabled until a stored
 * time, and show a return-reward badge chosen from days since last login. Sending a flower goes
 * through a yes/no dialog, event-listener callbacks and a network verify/confirm exchange.
 */
using UnityEngine;
using System.Collections;
using System;

public class WeeklyRankItem : ZpGeneralContents {
    /// <summary>
    /// Target x scales for the two action buttons. SetObjectScale only changes x, so MIN_SCALE
    /// collapses a button's width to almost nothing rather than deactivating it.
    /// </summary>
    const float MAX_BTN_SCALE_FLOWER = 1f;
    const float MAX_BTN_SCALE_MAILBOX = 1.525f;
    const float MIN_SCALE = 0.00001f;
    const int TIME_EFFECT_SENDFLOWER = 3;
    /// <summary>
    /// In SetRankUI, ranks up to this count (1 to 3) get an icon texture instead of a number label.
    /// </summary>
    const int COUNT_SPECIAL_RANK = 3;

    const string PATH_RESOURCE_ICON_LEVEL = "Icon/Level/";

    public GameObject PrefebFlowerEffect = null;

    public UILabel UILabel_Rank = null;
    public UILabel UILabel_Name = null;
    public UILabel UILabel_Score = null;

    public UITexture UITexture_KakaoImg = null;
    public UITexture UITexture_Rank = null;
    public UITexture UITexture_Vehicle = null;
    public UITexture TextureLevel = null;

    public UISprite UISprite_New = null;
    public UISprite UISprite_ComeBackReward = null;
    public UISprite UISprite_ComeBackText = null;
    public GameObject UIButton_Flower = null;
    public GameObject UIButton_MailBox = null;
    public GameObject m_MyInfoData = null;
    public GameObject m_FriendInfoData = null;
    public GameObject m_BannerData = null;
    public GameObject m_CommonData = null;

    /// <summary>
    /// Profile texture assigned in the scene. It is captured in Awake and restored before every
    /// download, so a reused row never keeps the previous person's picture.
    /// </summary>
    Texture m_DefaultKakaoImg = null;
    AldaRo.KMAppFriendInfo m_KMAppInfo = null;
    ZpPlayerManager.SocialFriendInfo m_KUserInfo = null;
    int m_Rank = 0;

    E_WeelyRankItemType m_eType = E_WeelyRankItemType.FriendInfo;
    /// <summary>
    /// Starts as None so the first Initialize call always applies the visibility switches. The
    /// setup methods guard those switches with m_ePrevType != m_eType.
    /// </summary>
    E_WeelyRankItemType m_ePrevType = E_WeelyRankItemType.None;

    /// <summary>
    /// Last alpha applied to each widget group, indexed by E_UIWIDGET_ALPHA_STATE. The tracked
    /// SetUIWidgetAlpha overload skips any group already at the requested value.
    /// </summary>
    float[] m_widgetAlphaState = new float[(int)E_UIWIDGET_ALPHA_STATE.End];

    void Awake() {
        m_DefaultKakaoImg = UITexture_KakaoImg.mainTexture;
        for (int loop = 0; loop < (int)E_UIWIDGET_ALPHA_STATE.End; ++loop) {
            // The setup methods only pass 0 or 1, and -1 matches neither, so the first tracked
            // call for each group always runs.
            m_widgetAlphaState[loop] = -1f;
        }
    }

    void OnDestroy() {
        // Unregisters event callbacks and stops the flower timer, so neither touches this row
        // after it is destroyed.
        ZpEventListener.RemoveListener(this);
        StopCoroutine("CoroutineSocialTimer_SendFlower");
    }

    public override void Initialize(ZpParameter parms) {
        // Nothing is set up for null or empty parameters or while the row's GameObject is
        // inactive. The row then keeps whatever it showed before.
        if (null == parms ||
            parms.Length() < 1 ||
            ZpUtility.GetActive(this.gameObject) == false) {
            return;
        }

        // The return-reward badge widgets are hidden on every call. Only CheckComeBackEvent,
        // reached from friend rows, shows them again.
        SetUIWidgetAlpha(UISprite_ComeBackReward.gameObject, 0f);
        SetUIWidgetAlpha(UISprite_ComeBackText.gameObject, 0f);

        // Parameter layout is [0] row type, [1] friend or own info object, [2] rank. Banner rows
        // read only [0].
        m_eType = (E_WeelyRankItemType)parms[0];

        switch (m_eType) {
            //친구 정보
            case E_WeelyRankItemType.FriendInfo:
                FriendInfoSetup(parms);
            break;

            //명예의 전당 - 자신의 정보
            case E_WeelyRankItemType.MyInfo:
                MyInfoSetup(parms);
            break;

            //명예의 전당 - 배너
            case E_WeelyRankItemType.Banner:
                BannerSetup();
            break;
        }

        // Recorded after setup, so the next Initialize with the same type skips the group alpha
        // switches and the guarded button scale switches.
        m_ePrevType = m_eType;
    }

    public void PostNewCheck(bool value) {
        // The new-post marker belongs to the player's own row. Calls for other row types are
        // ignored.
        if (m_eType != E_WeelyRankItemType.MyInfo) return;

        UISprite_New.alpha = value ? 1f : 0f;
    }

    void FriendInfoSetup(ZpParameter parms) {
        // UIButtonMessage calls the named method on click. Each row type therefore routes a tap to
        // Button_FriendInfo, Button_MyInfo or Button_Banner.
        GetComponent<UIButtonMessage>().functionName = "Button_FriendInfo";

        m_KMAppInfo = (AldaRo.KMAppFriendInfo)parms[1];
        // The display name and profile URL come from the AppFriends entry under the friend's
        // platformID. Score, level and vehicle come from the passed info object.
        m_KUserInfo = ZpGlobals.PlayerM.AppFriends[m_KMAppInfo.platformID];
        SetupCommonData(m_KUserInfo.m_strNickName, (int)parms[2], m_KMAppInfo.score, m_KMAppInfo.level, m_KUserInfo.m_strProfileImgURL);

        SetVehicleTexture(m_KMAppInfo.carBodyItemID);

        if (m_ePrevType != m_eType) {
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.CommonData, m_CommonData, 1f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.FriendInfoData, m_FriendInfoData, 1f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.BannerData, m_BannerData, 0f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.MyInfoData, m_MyInfoData, 0f);
        }

        // The string form of StopCoroutine matches this string-started coroutine. A reused row
        // therefore drops the previous friend's timer before starting one for this friend's flower
        // time.
        StopCoroutine("CoroutineSocialTimer_SendFlower");
        StartCoroutine("CoroutineSocialTimer_SendFlower", ZpGlobals.PlayerM.KMAppFriends[m_KMAppInfo.platformID].flowerDateTime);

        //firend
        SetObjectScale(UIButton_Flower.gameObject, MAX_BTN_SCALE_FLOWER);
        // Friend rows show the flower button at full width and collapse the mailbox button. Unlike
        // the other types, this runs on every call, not only on a type change.
        SetObjectScale(UIButton_MailBox.gameObject, MIN_SCALE);

        //컴백 보상
        CheckComeBackEvent();
    }

    void MyInfoSetup(ZpParameter parms) {
        GetComponent<UIButtonMessage>().functionName = "Button_MyInfo";

        // For the own row, score and level come from the passed info object, and name and profile
        // URL come from the player manager's social user.
        AldaRo.KMMyPlayerInfo kmInfo = (AldaRo.KMMyPlayerInfo)parms[1];
        ZpPlayerManager.ZpSocialUser kmUser = ZpGlobals.PlayerM.SocialUser;

        SetupCommonData(kmUser.m_UserInfo.m_NickName, (int)parms[2], kmInfo.currScore, kmInfo.level, kmUser.m_ProfileInfo.m_ProfileURL);

        if (m_ePrevType != m_eType) {
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.CommonData, m_CommonData, 1f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.FriendInfoData, m_FriendInfoData, 0f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.BannerData, m_BannerData, 0f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.MyInfoData, m_MyInfoData, 1f);

            // Own rows swap the buttons: the flower button is collapsed and the mailbox is set to
            // 1.525 x scale.
            SetObjectScale(UIButton_Flower.gameObject, MIN_SCALE);
            SetObjectScale(UIButton_MailBox.gameObject, MAX_BTN_SCALE_MAILBOX);
        }
    }

    void BannerSetup() {
        GetComponent<UIButtonMessage>().functionName = "Button_Banner";

        if (m_ePrevType != m_eType) {
            // Banners hide both rank widgets. Every SetRankUI branch calls ShowRankTexture, so one
            // of the two comes back when the row later gets another type.
            UITexture_Rank.alpha = 0f;
            UILabel_Rank.alpha = 0f;
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.CommonData, m_CommonData, 0f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.FriendInfoData, m_FriendInfoData, 0f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.BannerData, m_BannerData, 1f);
            SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE.MyInfoData, m_MyInfoData, 0f);

            // Banner rows collapse both action buttons.
            SetObjectScale(UIButton_Flower.gameObject, MIN_SCALE);
            SetObjectScale(UIButton_MailBox.gameObject, MIN_SCALE);
        }
    }
    
    /// <summary>
    /// flowerDateTime is in DateTime ticks. The button stays disabled while that time is in the
    /// future, rechecked every 60 seconds. With the end 90 seconds away, checks run at 0, 60 and
    /// 120 seconds, and the button re-enables at about 120. A time already past enables it at once.
    /// </summary>
    IEnumerator CoroutineSocialTimer_SendFlower(long flowerDateTime) {
        var endTime = new DateTime(flowerDateTime);

		TimeSpan span = endTime - ZpRealTime.NowRealTime();
		while (0 < span.Ticks ) {
			UIButton_Flower.GetComponent<UIImageButton>().isEnabled = false;
			yield return new WaitForSeconds(60f);
			span = endTime - ZpRealTime.NowRealTime();
        }

        UIButton_Flower.GetComponent<UIImageButton>().isEnabled = true;
    }

    void SetVehicleTexture(int carBodyItemID) {
		string path = ZpItemUtil.GetItemResourcePath(carBodyItemID);
		// First loads the icon of item 20000200, using the car body's resource path, as a fallback
		// picture.
		string icon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(20000200, KEY_ITEMDB.s_Icon.ToString());

		UITexture_Vehicle.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path + icon);
		icon = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(carBodyItemID, KEY_ITEMDB.s_Icon.ToString());
		Texture tex = ZpGlobals.AssetM.LoadIconTexture(path + icon);
		
		// Unity objects convert to false when null, so the car's own icon replaces the fallback
		// only when it actually loaded.
		if (tex) {
			UITexture_Vehicle.mainTexture = tex;
		}
	}
    
    void SetRankUI(int rank, long score)
	{
		UILabel_Score.text = ZpUtility.ScoreLongToString(score);  

		// A zero score shows '-' as the rank, blanks the score and shows the no-score text sprite.
		// For friend rows, CheckComeBackEvent then runs and, when a return reward applies,
		// replaces that sprite with the reward text.
		if (score == 0)
		{
			UILabel_Rank.text = "-";
			ShowRankTexture(false);
			UILabel_Score.text = string.Empty;
            SetUIWidgetAlpha(UISprite_ComeBackText.gameObject, 1f);
            UISprite_ComeBackText.spriteName = "Lobby_Return_Text_Noscore";
            UISprite_ComeBackText.MakePixelPerfect();
            if (E_WeelyRankItemType.FriendInfo == m_eType)
                CheckComeBackEvent();
		}
		else if (rank < COUNT_SPECIAL_RANK + 1)
		{
			// Ranks up to 3 use icon textures, and a rank of 0 or below is raised to 1. So rank 2
			// loads 'Icon/Picture/Icon_Rank_2' and rank 0 loads 'Icon/Picture/Icon_Rank_1'.
			rank = Math.Max(1, rank);
			string path = "Icon/Picture/";
			string icon = "Icon_Rank_"+rank.ToString();
			path += icon;

			UITexture_Rank.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
			ShowRankTexture(true);
		}
		else
		{
			UILabel_Rank.text = ZpUIHelper.GetValueToCommaNumber(rank);
			// The label scale shrinks by 10 per character of the formatted rank. A one-character
			// text gives (6 - 1) * 10 + 5 = 55, a five-character text gives 15 and a six-character
			// text gives 5.
			int fontSize = (6 - UILabel_Rank.text.Length) * 10 + 5;
			UILabel_Rank.transform.localScale = new Vector3(fontSize, fontSize, 1f);
			ShowRankTexture(false);
		}
	}

    /// <summary>
	/// 랭크에 따른 레벨 정보 변경
	/// </summary>
    void SetTextureLevel( int level ) {
        // Loads the level icon by its number; level 12 reads 'Icon/Level/12'.
        string path = PATH_RESOURCE_ICON_LEVEL + level.ToString();
        TextureLevel.mainTexture = ZpGlobals.AssetM.LoadIconTexture(path);
    }

    void ShowRankTexture(bool isShow) {
		// Exactly one of the rank icon and the rank label is visible.
		UITexture_Rank.alpha = isShow ? 1f : 0f;
		UILabel_Rank.alpha = !isShow ? 1f : 0f;
	}

    void SetupCommonData(string name, int rank, long score, int level, string url) {
        UILabel_Name.text = name;
        // Names over 10 characters are cut to their first 10 plus '...', so a 12-character name
        // ends up 13 characters long.
        if (10 < UILabel_Name.text.Length) {
            UILabel_Name.text = UILabel_Name.text.Substring(0, 10);
            UILabel_Name.text += "...";
        }

        SetRankUI(rank, score);
        SetTextureLevel(level);

        // The default picture is set first, so the previous image is not shown during the
        // download. If StartDownload returns false, the default is set again.
        UITexture_KakaoImg.mainTexture = m_DefaultKakaoImg;
        if (false == ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(url, UITexture_KakaoImg, m_DefaultKakaoImg)) {
			UITexture_KakaoImg.mainTexture = m_DefaultKakaoImg;
		}
    }

    int CheckReturnType() {
        // Counts whole days since the friend's last login; TimeSpan.Days truncates, so 7 days 23
        // hours counts as 7. This reads m_KMAppInfo, so only friend rows reach it.
        TimeSpan span = new TimeSpan(ZpRealTime.NowRealTime().Ticks - m_KMAppInfo.loginTicks);
        return ZpGlobals.s_ScriptCSVDataPool.IfReturnEventRewardInfo.GetRewardType(span.Days);
    }

    void CheckComeBackEvent() {
        int returnType = CheckReturnType();

        bool isEvent = true;
        // Reward types 1, 2 and 3 pick the matching image and text sprites. Any other value leaves
        // the badge hidden, as Initialize set it.
        switch (returnType) {
        case 1:
            UISprite_ComeBackReward.spriteName = "Lobby_Return_Img_Gold100";
            UISprite_ComeBackText.spriteName = "Lobby_Return_Text_Gold100";
            break;
        case 2:
            UISprite_ComeBackReward.spriteName = "Lobby_Return_Img_Gold200";
            UISprite_ComeBackText.spriteName = "Lobby_Return_Text_Gold200";
            break;
        case 3:
            UISprite_ComeBackReward.spriteName = "Lobby_Return_Img_Gold300";
            UISprite_ComeBackText.spriteName = "Lobby_Return_Text_Gold300";
            break;
        default:
            isEvent = false;
            break;
        }

        if (isEvent) {
            SetUIWidgetAlpha(UISprite_ComeBackReward.gameObject, 1f);
            // MakePixelPerfect resizes each sprite to the native size of its newly assigned image.
            UISprite_ComeBackReward.MakePixelPerfect();
            SetUIWidgetAlpha(UISprite_ComeBackText.gameObject, 1f);
            UISprite_ComeBackText.MakePixelPerfect();
        }
    }

    void SetUIWidgetAlpha(GameObject target, float alpha) {
        // Untracked overload that sets alpha on the target and all its widget children every time.
        // It is used for the return-reward sprites, which have no slot in m_widgetAlphaState.
        UIWidget[] widget = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widget) {
            w.alpha = alpha;
        }
    }

    void SetUIWidgetAlpha(E_UIWIDGET_ALPHA_STATE widgetType, GameObject target, float alpha) {
        int type = (int)widgetType;
        // Skips the child search when the group already has this alpha, which is why the cache
        // starts at -1.
        if (m_widgetAlphaState[type] == alpha) return;

        m_widgetAlphaState[type] = alpha;

        UIWidget[] widget = target.GetComponentsInChildren<UIWidget>();
        foreach (UIWidget w in widget) {
            w.alpha = alpha;
        }
    }

    void SetObjectScale(GameObject target, float scale) {
        // Only x takes the given scale; y and z are reset to 1.
        target.gameObject.transform.localScale = new Vector3(scale, 1, 1);
    }

    #region EventHandler

    void NET_KAKAO_APPMSG_VERIFY_FLOWER(ClientErrorMessage AErrorMessage, long friendUID, long transactionID, long foreginID) {
        // Handles the reply to the flower verify request. On success, a confirm goes out with the
        // reply's transaction and foreign IDs. On failure, a message box is shown and this row
        // stops listening.
        if (ClientErrorMessage.SUCCESS == AErrorMessage) {
            ZpGlobals.Network.Send_TCP_Kakao_MsgConfirmApp(3, transactionID, foreginID);

            ZpLog.Error(ZpLog.E_Category.ixbeTor, "[Flower] - Receive Verify  - Success");
            ZpLog.Error(ZpLog.E_Category.ixbeTor, "[Flower] - Send  Confirm");
        }
        else {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                             ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
                                             ZpGlobalText.Instance.GetString("Send_Flower_Send_Failed"),
                                             ZpGlobalText.Instance.GetString("Send_Flower_Title"),
                                             string.Empty);
            ZpEventListener.RemoveListener(this);

            ZpLog.Error(ZpLog.E_Category.ixbeTor, "[Flower] - Receive Verify - " + AErrorMessage.ToString() );
        }
    }

    int SendComeBackEventComplate() {
        // Uses the same day count as CheckReturnType. The reward request is sent only when the
        // table returns an index other than -1, and the index is returned either way.
        TimeSpan span = new TimeSpan(ZpRealTime.NowRealTime().Ticks - m_KMAppInfo.loginTicks);
        int eventIndex = ZpGlobals.s_ScriptCSVDataPool.IfReturnEventRewardInfo.GetRewardType(span.Days);
        if (-1 != eventIndex) {
            ZpGlobals.Network.SendTCP_NtReturnUserReward(span.Days);
        }

        return eventIndex;
    }

    #endregion

    #region Event

    void Button_Flower() {
        // Flower sending applies to friend rows only.
        if (m_eType != E_WeelyRankItemType.FriendInfo) return;

        // Listeners are registered before the dialog opens, so whichever answer the dialog
        // broadcasts reaches MessageBoxConfirm_Flower_Yes or MessageBoxConfirm_Flower_No.
        ZpEventListener.AddListener("MessageBoxConfirm_Flower_Yes", this);
        ZpEventListener.AddListener("MessageBoxConfirm_Flower_No", this);

        ZpPopupDialogBase.m_bForceStartClickPos = true;

        ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                                         "MessageBoxConfirm_Flower_Yes",
                                         "MessageBoxConfirm_Flower_No",
                                         string.Format(ZpGlobalText.Instance.GetString("Send_Flower_Message"), m_KUserInfo.m_strNickName),
                                         ZpGlobalText.Instance.GetString("Send_Flower_Title"),
                                         null);	
    }

    void Button_MailBox() {
        // The mailbox button acts only on the player's own row.
        if (m_eType != E_WeelyRankItemType.MyInfo) return;

        ZpEventListener.Broadcast("ShowPostBox");
    }

    void Button_FriendInfo() {
        ZpEventListener.Broadcast("Button_FriendInfo", m_KMAppInfo.userUID);
    }

    void Button_MyInfo() {
        ZpEventListener.Broadcast("Button_MyInfo");
    }

    void Button_Banner() {
        ZpEventListener.Broadcast("ShowInvite");
    }
    #endregion

    void MessageBoxConfirm_Flower_Yes() {
        // Removing this row's listeners ends both dialog registrations, whichever answer arrived.
        ZpEventListener.RemoveListener(this);

        // A friend who does not accept flower messages gets no request; a blocked-message box is
        // shown instead.
        if (!m_KMAppInfo.msgReceiveFlower) {
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
											 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
											 ZpGlobalText.Instance.GetString("Send_Flower_Send_Failed_Block"),
											 ZpGlobalText.Instance.GetString("Send_Flower_Title"),
											 string.Empty);

			return;
		}

        ZpGlobals.Network.Send_TCP_Kakao_MsgVerifyApp(m_KMAppInfo.userUID, (int)AldaRo.KMKaKaoMsgID.Flower);

        ZpLog.Error(ZpLog.E_Category.ixbeTor, "[Flower] - VerifyApp userUID : " + m_KMAppInfo.userUID.ToString() );
    }

    void MessageBoxConfirm_Flower_No() {
        ZpEventListener.RemoveListener(this);
    }

    /// <summary>
    /// Indices into m_widgetAlphaState. End is the array length, not a widget group.
    /// </summary>
    enum E_UIWIDGET_ALPHA_STATE {
        CommonData,
        FriendInfoData,
        MyInfoData,
        BannerData,
        End,
    }
}
