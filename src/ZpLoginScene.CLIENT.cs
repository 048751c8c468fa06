/*
 * Drives the login sequence as a chain of state coroutines, each named after a
 * ZpLoginScene.LoginSceneState value. Control runs from platform sign-in through asset and patch
 * setup, version check, Kakao profile and friends, certification, platform and game-server login,
 * and event, achievement and mission loading, ending with the LOAD_MAIN scene. Most states send a
 * request or start a callback, then wait while State still equals their own value. A callback or a
 * network handler registered in Awake calls SetState, and the waiting coroutine then calls
 * NextState. Shared progress is kept in ZpGlobals (PlayerM, Network, AssetM), in ZpConst fields
 * and in the friend lists held on this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using System.IO;
using AldaRo;

/// <summary>
/// 멤버함수 : 데이터 초기화, UI초기화 등
/// </summary>
/// 
/// 선언부
/// 
public class ZpUITest : ZpFSMCoroutine<ZpLoginScene.LoginSceneState>
{
	/// <summary>
	/// Largest number of encrypted friend digests put in one SendTCP_Login_KakaoAppFriendInfo call.
	/// </summary>
	const int ConstUserNumberPerSend = 50;

	// 패치 컨피그 데이터 수신 완료 여부
	bool m_PatchConfigComplete = false;
    // 게임 중 커리어에 진입할 수 있는지에 대한 테스트 여부
    public bool m_bCareerTest = false;
	// 게임 중 커리어 가이드가 실행될 수 있는지에 대한 테스트 여부
	public bool m_bCareerGuideTest = false;
	// 커리어 진입 테스트시 조건 ID
	public int[] m_ConditionID = null;
	// 커리어 진입 설정값
	public int[] m_ConditionValue = null;
	// 커리어 진입 테스트 여부
	public static bool m_sbCareerTest = false;
	// 커리어 진입 설정값
	public static int[] m_sConditionID = null;
	// 커리어 진입 설정값
	public static int[] m_sConditionValue = null;

	// 최초 로그인 시 이벤트 리스트 중복 요청 방지
	static bool m_FirstOneLoginEvent = true;

	// 로그인 첫 번째 리스트. 순차적으로 보낼 용도
	List<KMSocialFriendDigest> friendsList = null;

	// 로그인 순차 전송시 보낼 값만 들어 있는, 약간 더 보낸 리스트
	List<KMSocialFriendDigest> friendsList_temp = null;

	/// <summary>
	/// 유니티 Awake 함수
	/// </summary>
	void Awake()
	{
		// Network result handlers are registered only when networking is used. The local dialog
		// and message names further down are registered in every mode.
		ZpLog.Normal(ZpLog.E_Category.None, "Awake ZpLoginScene");

		if(ZpGlobals.UsingNetwork)
		{
			// 버전체크 완료
			ZpEventListener.AddListener("EVENT_PATCH_CONFIG_SUCCESS", (MonoBehaviour)this);
			// Each name registered here matches a handler method of the same name further down.
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_VERSION_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_CERTIFICATION_TOKEN_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_CERTIFICATION_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_PLATFORM_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_ACCOUNT_RESTORE.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_ACCOUNT_RESTORE_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_GAMESERVER_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_INVENTORY_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_INFO_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_SOCIAL_INFO_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT.ToString(), (MonoBehaviour)this);
            ZpEventListener.AddListener(NETEVENT.NET_ACHIEVEMENT_UPDATE.ToString(), (MonoBehaviour)this);
            ZpEventListener.AddListener(NETEVENT.NET_MISSION_UPDATE.ToString(), (MonoBehaviour)this);
            ZpEventListener.AddListener(NETEVENT.NET_LOGIN_REQUEST_INFO_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_EVENT_CHECK.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_DATALOAD_FINISH_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_FIRSTONE_CHECK_EVENT_RESULT.ToString(), (MonoBehaviour)this);
			ZpEventListener.AddListener(NETEVENT.NET_LOGIN_ENTER_GAMESERVER_RESULT.ToString(), (MonoBehaviour)this);
		}

		// These names do not depend on networking. A dialog can pass one of them, as
		// NET_LOGIN_VERSION_RESULT does with MSG_ONVERSION_GOTO_MARKET.
		ZpEventListener.AddListener("MSG_ONVERSION_NEXT_STATE", (MonoBehaviour)this);
		ZpEventListener.AddListener("MSG_ONVERSION_GOTO_MARKET", (MonoBehaviour)this);
		ZpEventListener.AddListener("RestoreConfirm", (MonoBehaviour)this);
		ZpEventListener.AddListener("RestoreDenied", (MonoBehaviour)this);
		ZpEventListener.AddListener("RestoreResult", (MonoBehaviour)this);

        // The statics are overwritten from this instance's inspector values on every Awake, so the
        // last instance to awake decides what is shared. m_bCareerGuideTest is not copied.
        m_sbCareerTest = this.m_bCareerTest;
		m_sConditionID = this.m_ConditionID;
		m_sConditionValue = this.m_ConditionValue;
	}

	/// <summary>
	/// 유니티 OnDestroy 함수
	/// </summary>
	void OnDestroy()
	{
		// Drops every listener added in Awake.
		ZpEventListener.RemoveListener((MonoBehaviour)this);
	}

	/// <summary>
	/// 유니티 Start 함수
	/// </summary>
	void Start()
	{
		ZpConst constant = new ZpConst();
		// 시 접속 서버 설정
		switch(ZpGlobals.SceneM.m_Zone)
		{
		// Maps the scene manager zone to the ZONE string given to the platform below. DEFAULT
		// falls back to "alpha", the same as ALPHA.
		case ZpSceneManager.RMZone.ALPHA: ZpConst.ZONE = "alpha"; break;
		case ZpSceneManager.RMZone.BETA: ZpConst.ZONE = "beta"; break;
		case ZpSceneManager.RMZone.DEV: ZpConst.ZONE = "dev"; break;
		case ZpSceneManager.RMZone.REAL: ZpConst.ZONE = "real"; break;
		case ZpSceneManager.RMZone.DEFAULT: ZpConst.ZONE = "alpha"; break;
		}

		// Player prefs are loaded before platform setup and before the FSM starts.
		ZpPlayerPrefs.Load();

		// Platform 초기화
		ZpSingleton<PlatformManager>.instance.SetAppString(ZpConst.GAME_CODE, ZpConst.APP_ID, ZpConst.ZONE, ZpConst.SENDERID, ZpConst.VERSION, ZpConst.BANNER, ZpConst.MARKET);
		// FORCE and DEFAULT both turn certification on; only SKIP turns it off.
		// CertificationTokenState and CertificationCheckState read this flag.
		switch(ZpGlobals.SceneM.m_UseCertification)
		{
		case ZpSceneManager.RMSwitch.FORCE:	ZpGlobals.PlayerM.isCertificationEnable = true; break;
		case ZpSceneManager.RMSwitch.SKIP: ZpGlobals.PlayerM.isCertificationEnable = false;	break;
		case ZpSceneManager.RMSwitch.DEFAULT: ZpGlobals.PlayerM.isCertificationEnable = true; break;
		}

		// FSM 초기화
		SetState(ZpLoginScene.LoginSceneState.Boong);
		// Starts the chain at Boong. BoongState then moves it on to PlatformInit.
		NextState();

        // Set after the FSM has been started.
        ZpGlobals.isAccessFirst = true;
	}

	/// <summary>
	/// Reads ZpItemDB.Instance first. GameLoginState later waits for its IsEndLoad before it sends
	/// the game-server login.
	/// </summary>
	IEnumerator BoongState()
	{
		// 아이템 정보 MetaFile 로드
		ZpItemDB itemDB = ZpItemDB.Instance;

		SetState(ZpLoginScene.LoginSceneState.PlatformInit);
		NextState();
		yield break;
	}

    /// <summary>
    /// PlatformInit 상태
    /// </summary>
	IEnumerator PlatformInitState()
	{
        // 초기화 완료까지 대기
		while (!NMGMC2ServiceManager.Instance.IsInitialized)
			yield return null;

        // 로그인
        NMSession.GetInstance().SignIn(this.OnSignIn);

        // 새로운 코루틴으로 전환 시 자동으로 발생하는 우연한 제어권 이관을 방지.
        while(State == ZpLoginScene.LoginSceneState.PlatformInit)
            yield return null;
        // OnSignIn has moved State to AssetInit by the time the loop above exits. On failure the
        // state stays PlatformInit and the title dialog takes over.
        NextState();
	}

    /// <summary>
    /// AssetInit 상태
    /// </summary>
	IEnumerator AssetInitState()
	{
		// 패치 및 에셋 초기화
		if(ZpGlobals.AssetM && ZpGlobals.Network)
		{
			// Requires both AssetM and Network. If networking is used but either one is missing,
			// no new state is set and NextState runs with AssetInit unchanged.
			ZpGlobals.AssetM.Initialize();

			// Patch mode downloads the config and patches first, then goes to VersionCheck.
			if(ZpGlobals.AssetM.m_IsPatchMode)
			{
				Debug.Log("BoongState::PatchMode");
				SetState(ZpLoginScene.LoginSceneState.Patch);
			}
			else // Dev(QA) Server
			{
				Debug.Log("BoongState::DevMode");
				// With patch mode off, every feature flag is switched on locally and the QA server
				// is selected, so the patch config is never read.
				ZpGlobals.PlayerM.isKakaoLinkEnable	= true;
                ZpGlobals.PlayerM.IsFriend_invite_KakaoLink = true;
				ZpGlobals.PlayerM.isInviteEnable	= true;
				ZpGlobals.PlayerM.isInviteInfoEnable= true;
				ZpGlobals.PlayerM.isCouponEnable	= true;
				ZpGlobals.PlayerM.isPresentEnable	= true;
				ZpGlobals.PlayerM.isEnergyEnable	= true;
				ZpGlobals.PlayerM.isFirstBuyEnable	= true;
				ZpGlobals.PlayerM.isFriendshipStarEnable = true;
				ZpGlobals.PlayerM.isPopupMain		= true;
				ZpGlobals.PlayerM.isPopupEvent		= true;
				ZpGlobals.PlayerM.isEventNextNotice	= true;

				ZpGlobals.AssetM.m_Server = ZpAssetManager.SERVER.QA;

				SetState(ZpLoginScene.LoginSceneState.VersionCheck);
			}
		}
		else if(ZpGlobals.UsingNetwork == false)
		{
			// Offline path: player data is seeded with fixed values and the chain jumps straight
			// to END.
			Debug.Log("BoongState::NoneNetworkMode");
			SetState(ZpLoginScene.LoginSceneState.NoneNetworkMode);
		}

		NextState();

		yield return null;
	}

    /// <summary>
    /// NoneNetworkMode 상태
    /// </summary>
	IEnumerator NoneNetworkModeState()
	{
		Debug.Log("NoneNetworkModeState");
		// The text and URL tables are set up here as well, because VersionCheckState, which also
		// does this, is skipped when offline.
		ZpGlobalText.Instance.Initialize();
		ZpGlobalURL.Instance.Initialize();

		ZpPlayerManager pm = ZpGlobals.PlayerM;
		ZpInventory		inventory = ZpGlobals.s_ScriptInventoryM;

		// Offline play uses the RIO avatar as both the original and the current avatar.
		inventory.setSelectOriginalAvatarType	= BMAvatarClass.RIO;
		inventory.setCurrentAvatarType			= BMAvatarClass.RIO;

		// 레벨
		pm.Level		= 1;
		// The fixed Exp of 10 replaces the Level of 1 whenever the level table is present. Without
		// it, Level stays 1.
		pm.Exp			= 10;

		// EXP정보가 있는 경우에만 연산하자. Unity Studio 로 접속하는 경우 Null Referance
		if(ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo != null)
		{
			// CalculateLevel turns the seeded Exp into a level with the loaded table.
			pm.Level	= ZpGlobals.s_ScriptCSVDataPool.IfLevelExpInfo.CalculateLevel(pm.Exp);
		}

		// 재화
		pm.GameMoneyGold		= 100000;
		// Fixed offline currency and counters: 100000 gold, 1000 stars, 120 magic points and 10
		// plays.
		pm.CashStar				= 1000;
		pm.MagicPoint			= 120;
		pm.PlayCount			= 10;

		// 도감 레벨
		pm.rioLevel				= 1;
		pm.vanillaLevel			= 1;
		pm.totoLevel			= 1;

		// 초기 목숨
		pm.Energy				= 5;
		// The charge timer starts at the current real time, and first-buy status is cleared.
		pm.FlowerChargeTime		= ZpRealTime.NowRealTime();
		pm.IsFirstBuy			= false;

		// 튜토리얼
		KMTutorialInfo[] arrayTutorialInfo = new KMTutorialInfo[1];

		// A one-entry array sets the state of tutorial 0 only. FORCE passes false and SKIP passes
		// true; under DEFAULT, tutorial state is left untouched.
		if(ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.FORCE)
		{
			for(int i = 0; i < arrayTutorialInfo.Length; ++i)
			{
				arrayTutorialInfo[i] = new KMTutorialInfo((byte)i, false);
			}

			pm.SetTutorialStateFromPacketData(arrayTutorialInfo);
		}
		else if(ZpGlobals.SceneM.m_UseTutorial == ZpSceneManager.RMSwitch.SKIP)
		{
			for(int i = 0; i < arrayTutorialInfo.Length; ++i)
			{
				arrayTutorialInfo[i] = new KMTutorialInfo((byte)i, true);
			}

			pm.SetTutorialStateFromPacketData(arrayTutorialInfo);
		}

		// END loads the main scene.
		SetState(ZpLoginScene.LoginSceneState.END);
		NextState();
		yield return 0;
	}

    /// <summary>
    /// Patch 상태
    /// </summary>
	IEnumerator PatchState()
	{
		// Waits one frame before the patch config download starts.
		yield return new WaitForEndOfFrame();

		if(ZpGlobals.AssetM.m_IsPatchMode)
		{
			// If patch mode has been turned off, nothing is downloaded, and the wait below lasts
			// until EVENT_PATCH_CONFIG_SUCCESS arrives by some other route.
			ZpGlobals.AssetM.DownloadPatchConfig();
		}

		// Patch Config 완료 이벤트 기다림
		while(m_PatchConfigComplete == false)
		{
			yield return new WaitForEndOfFrame();
		}

		// Patching starts only after the config flag is set.
		ZpGlobals.AssetM.StartPatch();

		// Stops waiting when the patch completes or when the scene manager is gone. Either way,
		// the chain moves on to VersionCheck.
		while(!ZpGlobals.SceneManagerIsNull())
		{
			if(ZpGlobals.AssetM.m_IsPatchComplete)
				break;

			yield return new WaitForEndOfFrame();
		}

		SetState(ZpLoginScene.LoginSceneState.VersionCheck);
		NextState();
	}

    /// <summary>
    /// VersionCheck 상태
    /// </summary>
	IEnumerator VersionCheckState()
	{
		// Text and URL tables must be ready here, because the dialogs below and later handlers
		// read strings through GetString.
		ZpGlobalText.Instance.Initialize();
		ZpGlobalURL.Instance.Initialize();

		// TCP is dropped and UDP is stopped before the fresh platform-server connection is made
		// below.
		ZpGlobals.Network.DisconnectTCP(false);
		ZpGlobals.Network.StopUDP();

		// With the speed-hack check off, the stored counter is deleted, so the read below returns
		// 0 and login goes ahead.
		if(ZpGlobals.AssetM.m_CheckSpeedHack == false)
		{
			PlayerPrefs.DeleteKey("__CHECK_SPEED_HACK_COUNT");
		}

		int AHackCount = PlayerPrefs.GetInt("__CHECK_SPEED_HACK_COUNT", 0);
		
		// With a stored count of 0 or 1 the client connects. At 2 or more it shows a dialog that
		// quits the application, and the state never leaves VersionCheck.
		if(AHackCount < 2)
		{
			bool IsSuccess = ZpGlobals.Network.ConnecToPlatformServer();

			if(IsSuccess)
			{
				// The version request is sent only if the connection succeeded; otherwise nothing
				// moves the state on.
				ZpGlobals.Network.SendTCP_ClientVersionCheck();
			}
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,

				ZpGlobalText.Instance.GetString("HackBlockMessage"),
                ZpGlobalText.Instance.GetString("Notice"),
                string.Empty
                );
		}

		// NET_LOGIN_VERSION_RESULT ends this wait by moving to SocialInit when the version is
		// latest or recommended.
		while(this.State == ZpLoginScene.LoginSceneState.VersionCheck)
			yield return 0;

		NextState();
	}

    /// <summary>
    /// 로그인 결과 처리
    /// </summary>
    /// <param name="result">결과</param>
    /// <param name="ChannelConnectOptionList">채널 선택</param>
    private void OnSignIn(
        NMResult result,
        List<NMChannelConnectOption> ChannelConnectOptionList
    )
    {
        Debug.Log("[Callback] OnSignIn : " + result);

        // Success moves the FSM to AssetInit, which releases the wait in PlatformInitState.
        if (result.IsSuccess())
        {
            Debug.Log("SignIn OK.");

			Boong3LogAPI.AppStart(ZpRealTime.NowRealTime(), ZpConst.OS);

            SetState(ZpLoginScene.LoginSceneState.AssetInit);
        }
        else
        {
            Debug.Log("SignIn Failed.");

			// Other message boxes are removed first so this dialog stands alone. Its delegate
			// sends the player back to the title.
			ZpGlobals.GlobalGUI.DestroyOtherMessageBox();

            GameObject gui = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.ReturnTo_Title,

                ZpGlobalText.Instance.GetString("CheckResponsePairEnd"),
                ZpGlobalText.Instance.GetString("Notice"),
                string.Empty
                );
            // A camera depth of 99 draws the dialog above cameras with a lower depth.
            gui.GetComponentInChildren<Camera>().depth = 99.0f;
        }
    }

	/// <summary>
	/// SocialInit 상태
	/// </summary>
	IEnumerator SocialInitState()
	{
		// The push preference is sent, but its callback only logs the result, so the login does
		// not wait for it.
		Debug.Log("SocialInitState");
        ZpLog.Normal(ZpLog.E_Category.None, "SocialInitState");

        // PUSH 셋팅
        NMPush.SetUsePushNotification(
            Setting.ON == ZpSingleton<ZpSettingManager>.instance.PUSH,
            delegate(NMResult result)
            {
                Debug.Log("[Callback] OnSetUsePushNotification : " + result);
                if (result.IsSuccess())
                {
                    Debug.Log("SetUsePushNotification OK.");
                }
                else
                {
                    Debug.Log("SetUsePushNotification Failed.");
                }
            }
        );

		// The next state is set before the loop below, so that loop exits without waiting.
		SetState(ZpLoginScene.LoginSceneState.SocialProfile);

		while(State == ZpLoginScene.LoginSceneState.SocialInit)
			yield return 0;

		NextState();
	}

    /// <summary>
    /// SocialProfile 상태
    /// </summary>
	IEnumerator SocialProfileState()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "SocialProfileState");

        // OnRequestMyProfile ends the wait: success goes to SocialFriends, failure goes to
        // Agreement.
        NMKakao.RequestMyProfile(this.OnRequestMyProfile);

		while(State == ZpLoginScene.LoginSceneState.SocialProfile)
			yield return 0;

		NextState();
	}

    /// <summary>
    /// 내 프로필 요청 결과 처리
    /// </summary>
    /// <param name="result">결과</param>
    /// <param name="kakaoProfile">프로필</param>
    private void OnRequestMyProfile(
        NMResult result,
        NMKakaoProfile kakaoProfile
    )
    {
        Debug.Log("[Callback] OnRequestMyProfile : " + result);

        if (result.IsSuccess())
        {
            Debug.Log("RequestMyProfile OK.");
            Debug.Log("Player ID : " + kakaoProfile.PlayerID);
            Debug.Log("Kakao ID : " + kakaoProfile.KakaoID);
            Debug.Log("Nickname : " + kakaoProfile.Nickname);
            Debug.Log("ProfileImageURL : " + kakaoProfile.ProfileImageURL);
            // Only whether the hashed key is empty is logged; its value is not.
            Debug.Log("hashedUserKey : " + (string.IsNullOrEmpty(kakaoProfile.HashedUserKey) ? "(empty)" : "(hidden)"));
            Debug.Log("MessageBlocked : " + (kakaoProfile.MessageBlocked ? "true" : "false"));
            Debug.Log("SupportedDevice : " + (kakaoProfile.SupportedDevice ? "true" : "false"));

            // The profile is copied into a new social user and into the ZpConst fields that
            // PlatformLoginState later sends.
            ZpPlayerManager.ZpSocialUser temp = new ZpPlayerManager.ZpSocialUser();

            temp.m_UserInfo.m_UserPlayerID		= kakaoProfile.PlayerID;
            temp.m_UserInfo.m_UserPlatformID	= kakaoProfile.KakaoID;
            temp.m_UserInfo.m_NickName			= kakaoProfile.Nickname;
            temp.m_ProfileInfo.m_ProfileURL		= kakaoProfile.ProfileImageURL;

            ZpGlobals.PlayerM.SocialUser		= temp;
            ZpConst.PLAYER_ID					= temp.m_UserInfo.m_UserPlayerID;
            ZpConst.SOCIAL_ID					= temp.m_UserInfo.m_UserPlatformID;
            ZpConst.SOCIAL_TOKEN				= kakaoProfile.HashedUserKey;

            ZpSingleton<PlatformManager>.instance.m_PlatformID = kakaoProfile.KakaoID;
            ZpSingleton<PlatformManager>.instance.SetPlayerID(kakaoProfile.PlayerID);
            ZpSingleton<PlatformManager>.instance.SetKakaoID(kakaoProfile.KakaoID);

            // Message reception is switched on when the profile is not message-blocked.
            ZpGlobals.PlayerM.isReceiveMessageKaKaoOption = kakaoProfile.MessageBlocked == false;

            SetState(ZpLoginScene.LoginSceneState.SocialFriends);
        }
        else
        {
            Debug.Log("RequestMyProfile Failed.");

			// A failed profile request goes through Agreement and SocialLogin. A successful Kakao
			// connect there comes back to SocialProfile for another try.
			SetState(ZpLoginScene.LoginSceneState.Agreement);
        }
    }

    /// <summary>
    /// Agreement 상태
    /// </summary>
	IEnumerator AgreementState()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "AgreementState");

		// Agreement passes straight on to SocialLogin, so the loop below exits at once.
		SetState(ZpLoginScene.LoginSceneState.SocialLogin);

		while(State == ZpLoginScene.LoginSceneState.Agreement)
			yield return 0;

		NextState();
	}

    /// <summary>
    /// SocialLogin 상태
    /// </summary>
	IEnumerator SocialLoginState()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "SocialLoginState");

		// OnConnectToKAKAO moves the FSM back to SocialProfile on success. On failure the state
		// stays SocialLogin and this loop keeps waiting.
		NMSession.GetInstance().ConnectToChannel(NMChannel.Kakao, OnConnectToKAKAO);

		while(State == ZpLoginScene.LoginSceneState.SocialLogin)
			yield return 0;

		NextState();
	}

	void ResetPlayerInfo()
	{
		// Skipped when there is no player manager.
		if(ZpGlobals.PlayerManagerIsNull() == false)
		{
			ZpGlobals.PlayerM.PlayerDataReset();
		}
	}

	void OnRequestFriends (NMResult result, List<NMKakaoProfile> playedKakaoProfileList, List<NMKakaoProfile> unplayedKakaoProfileList)
    {
        Debug.Log("[Callback] OnRequestFriends : " + result);

		// Player data is reset before the result is checked, so it is also cleared when the
		// request fails.
		ResetPlayerInfo();

		if(result.IsSuccess())
        {
            Debug.Log("RequestFriends OK.");

            // 게임을 한 친구.
            Debug.Log("Played KAKAO Profile List.");
			// AppFriends is replaced with a new dictionary keyed by platform ID, so a duplicate ID
			// makes Dictionary.Add throw.
			ZpGlobals.PlayerM.IsSocialFriendsListUpdateEnd = false;
			ZpGlobals.PlayerM.AppFriends = new Dictionary<string, ZpPlayerManager.SocialFriendInfo>();

			foreach(NMKakaoProfile user in playedKakaoProfileList)
            {
				ZpPlayerManager.SocialFriendInfo friend = new ZpPlayerManager.SocialFriendInfo();

				friend.m_strPlatformID = user.KakaoID;
				friend.m_strNickName = user.Nickname;
				friend.m_strProfileImgURL = user.ProfileImageURL;
				friend.m_bMessageBlock = user.MessageBlocked;
				ZpUtility.CheckAndEmptyString(ref friend.m_strPlatformID);
				ZpUtility.CheckAndEmptyString(ref friend.m_strNickName);
				ZpUtility.CheckAndEmptyString(ref friend.m_strProfileImgURL);

				ZpGlobals.PlayerM.AppFriends.Add(friend.m_strPlatformID, friend);
            }

            // 게임을 하지 않은 친구.
            Debug.Log("Unplayed KAKAO Profile List.");

            // Builds a sort by nickname. The loop below walks the unsorted list.
            var orderedList = from user in unplayedKakaoProfileList orderby user.Nickname select user;

			ZpGlobals.PlayerM.Friends = new List<ZpPlayerManager.SocialFriendInfo>();
            foreach(NMKakaoProfile user in unplayedKakaoProfileList)
            {
				ZpPlayerManager.SocialFriendInfo friend = new ZpPlayerManager.SocialFriendInfo();
				friend.m_strPlatformID = user.KakaoID;
				friend.m_strNickName = user.Nickname;
				friend.m_strProfileImgURL = user.ProfileImageURL;
				friend.m_bMessageBlock = user.MessageBlocked;
				ZpUtility.CheckAndEmptyString(ref friend.m_strPlatformID);
				ZpUtility.CheckAndEmptyString(ref friend.m_strNickName);
				ZpUtility.CheckAndEmptyString(ref friend.m_strProfileImgURL);

				// An unplayed friend whose ID starts with '-' goes to Friends. Any other ID,
				// including an empty one (FirstOrDefault gives '\0'), is added to AppFriends with
				// the played friends.
				if(friend.m_strPlatformID.FirstOrDefault() == '-')
				{
					ZpGlobals.PlayerM.Friends.Add(friend);
				}
				else
				{
					ZpGlobals.PlayerM.AppFriends.Add(friend.m_strPlatformID, friend);
				}
            }
        }
        else
        {
            Debug.Log("RequestFriends Failed.");
        }

		// The chain moves on to CertificationToken whether or not the friend request succeeded.
		SetState(ZpLoginScene.LoginSceneState.CertificationToken);
    }

	/// <summary>
	/// SocialFriends 상태
	/// </summary>
	IEnumerator SocialFriendsState()
	{
		ZpLog.Normal(ZpLog.E_Category.None, "SocialFriendsState");

        NMKakao.RequestFriends(OnRequestFriends);

		while(State == ZpLoginScene.LoginSceneState.SocialFriends)
			yield return 0;

		NextState();
	}

	/// <summary>
	/// CertificationToken 상태
	/// </summary>
	IEnumerator CertificationTokenState()
	{
		// Certification runs only when it is enabled and the platform is not iOS. Otherwise it is
		// marked done and the chain jumps to PlatformLogin.
		if(ZpGlobals.PlayerM.isCertificationEnable && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if(ZpGlobals.Network)
			{
				// NET_LOGIN_CERTIFICATION_TOKEN_RESULT moves the state on to CertificationCheck.
				ZpGlobals.Network.SendTCP_TokenCertification();
			}
		}
		else
		{
			ZpGlobals.PlayerM.IsCertification = true;
			MSG_ONCERTIFICATION_NEXT_STATE();
		}

		while(State == ZpLoginScene.LoginSceneState.CertificationToken)
			yield return 0;

		NextState();
	}

	/// <summary>
	/// CertificationCheck 상태
	/// </summary>
	IEnumerator CertificationCheckState()
	{
		if(ZpGlobals.PlayerM.isCertificationEnable && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			string certification = string.Empty;
			// Only Android polls the platform for a certification string, once per frame until it
			// is non-empty.
			if(Application.platform == RuntimePlatform.Android)
			{
				// 인증이 완료될 때까지 대기한다.
				while(string.IsNullOrEmpty (certification))
				{
					certification = ZpSingleton<PlatformManager>.instance.GetCertification();
					yield return 0;
				}
				Debug.Log("GetCertification:" + certification);
			}


			if(certification != null)
			{
				// The string must contain at least one '-', and only the part before the first one
				// is sent; for "ab-cd", "ab" is sent. On other platforms the string stays empty,
				// nothing is sent, and the state waits.
				string[] certifications = certification.Split('-');
				if ((certifications != null && certifications.Length > 1) && ZpGlobals.Network)
				{
					ZpGlobals.Network.SendTCP_CheckCertification(certifications[0]);
				}
			}
		}
		else
		{
			ZpGlobals.PlayerM.IsCertification = true;
			MSG_ONCERTIFICATION_NEXT_STATE();
		}


		while(State == ZpLoginScene.LoginSceneState.CertificationCheck)
			yield return 0;

		NextState();
	}

	/// <summary>
	/// Md5 해시코드를 생성하여 반환하는 함수
	/// </summary>
	/// <returns>The md5 hash.</returns>
	/// <param name="input">Input.</param>
	string GetMd5Hash(string input)
	{
		// Hashes the UTF-8 bytes and writes each of the 16 digest bytes as two lowercase hex
		// digits, giving a 32-character string; a byte 0x0A becomes "0a".
		MD5 md5Hash = MD5.Create();

		byte[] data = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));
		StringBuilder sBuilder = new StringBuilder();

		for (int i = 0; i < data.Length; i++)
		{
			sBuilder.Append(data[i].ToString("x2"));
		}

		return sBuilder.ToString();
	}

	/// <summary>
	/// PlatformLogin 상태
	/// </summary>
	IEnumerator PlatformLoginState()
	{
		if(ZpGlobals.Network)
		{
			String uuid = string.Empty;
			
			// A device unique ID setting, or an empty platform ID override, selects PLAYER_ID; a
			// non-empty override is used as is.
			if(ZpGlobals.SceneM.m_UseDeviceUniqueID)
			{
				uuid = ZpConst.PLAYER_ID;
			}
			else if(ZpGlobals.SceneM.m_UseDeviceUniqueID == false && ZpGlobals.SceneM.m_UsePlatformID == string.Empty)
			{
				uuid = ZpConst.PLAYER_ID;
			}
			else if(ZpGlobals.SceneM.m_UseDeviceUniqueID == false && ZpGlobals.SceneM.m_UsePlatformID != string.Empty)
			{
				uuid = ZpGlobals.SceneM.m_UsePlatformID;
			}


			// The login packet is sent only on Android or iOS. On other platforms nothing is sent,
			// and the state waits for NET_LOGIN_PLATFORM_RESULT.
			if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				if(ZpConst.GUEST)
				{
					Debug.Log("SendTCP_LoginKaKaoGuestPlatform : " + ZpConst.PLAYER_ID);
					ZpGlobals.Network.SendTCP_LoginKaKaoGuestPlatform(ZpConst.PLAYER_ID);
				}
				else
				{
                    Debug.Log("SendTCP_LoginKaKaoPlatform : " + ZpConst.SOCIAL_ID + " : " +ZpConst.PLAYER_ID);
					// The Kakao ID is encrypted before sending; the player ID is sent as is.
					ZpGlobals.Network.SendTCP_LoginKaKaoPlatform(NorlaNix.ACECryptor.Encrypt(ZpConst.SOCIAL_ID, "CHANGE_ME_16BYTE"), ZpConst.PLAYER_ID);
				}
			}

			while(State == ZpLoginScene.LoginSceneState.PlatformLogin)
				yield return 0;

			NextState();
		}
	}

	/// <summary>
	/// 카카오 채널 접속 결과 처리
	/// </summary>
    /// <param name="result">결과</param>
    /// <param name="ChannelConnectOptionList">소셜 채널에 대한 사용자의 옵션 정보 리스트(null일 경우 옵션 정보 없음)</param>
    private void OnConnectToKAKAO(
        NMResult result,
        List<NMChannelConnectOption> ChannelConnectOptionList
    )
    {
        Debug.Log("[Callback] OnConnectToKAKAO : " + result);

        if (result.IsSuccess())
        {
            Debug.Log("ConnectToKAKAO OK.");
            // Returns to SocialProfile to ask for the profile again. A failure only logs.
            SetState(ZpLoginScene.LoginSceneState.SocialProfile);
        }
        else
        {
            Debug.Log("ConnectToKAKAO Failed.");
        }
	}

	/// <summary>
	/// GameLogin 상태
	/// </summary>
	IEnumerator GameLoginState()
	{
		// The game-server login waits until the item DB has finished loading.
		while(!ZpItemDB.Instance.IsEndLoad)
		{
			yield return null; 
		}

		if(ZpGlobals.Network)
		{
			// NET_LOGIN_PLATFORM_RESULT supplies the auth ticket and the channel UID on PlayerM
			// that are sent here.
			ZpGlobals.Network.SendTCP_LoginGameServer(ZpGlobals.PlayerM.GetAuthTicket(), ZpGlobals.PlayerM.LoginChannelUID);
		}

		// This state does not call NextState after its wait. Later states are reached by handlers
		// that call SetState and NextState themselves.
		while(State == ZpLoginScene.LoginSceneState.GameLogin)
			yield return 0;
	}

	/// <summary>
	/// WaitTitle 상태
	/// </summary>
	IEnumerator WaitTitleState()
	{
        // The previous friend high scores are cleared before entering the game server, whose
        // result handler starts the achievement and mission requests.
        ZpGlobals.PlayerM.PrevFriendHighScore.Clear();

		ZpGlobals.Network.SendTCP_EnterGameServer();
		yield return 0;
	}

	/// <summary>
	/// END 상태
	/// </summary>
	IEnumerator ENDState()
	{
		// Final state: the main loading scene is entered.
		ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOAD_MAIN);
		yield return 0;
	}

	// ==== 호출 결과에 대한 Application 내에서 처리 될 결과 처리 함수. ====

	/// <summary>
	/// 마켓 URL 호출.
	/// </summary>
	void MSG_ONVERSION_GOTO_MARKET()
	{
		// Runs when the forced-update dialog returns its MSG_ONVERSION_GOTO_MARKET message.
		ZpSingleton<PlatformManager>.instance.OpenMarket();
	}

	/// <summary>
	/// 버전체크 완료, 다른 코루틴으로 넘어가기
	/// </summary>
	void MSG_ONVERSION_NEXT_STATE()
	{
		// Releases VersionCheckState's wait and starts the social steps.
		SetState(ZpLoginScene.LoginSceneState.SocialInit);
	}

	/// <summary>
	/// 토큰인증 완료, 다른 코루틴으로 넘어가기
	/// </summary>
	void MSG_ONCERTIFICATION_TOKEN_NEXT_STATE()
	{
		SetState(ZpLoginScene.LoginSceneState.CertificationCheck);
	}

	/// <summary>
	/// DB인증 완료, 다른 코루틴으로 넘어가기
	/// </summary>
	void MSG_ONCERTIFICATION_NEXT_STATE()
	{
		SetState(ZpLoginScene.LoginSceneState.PlatformLogin);
	}

	/// <summary>
	/// 버전체크 결과 처리
	/// </summary>
	/// <param name="InResult">버전 체크 Type</param>
	void NET_LOGIN_VERSION_RESULT(VersionType InResult)
	{
		// Latest and recommended versions continue. Any other result shows a dialog that leads to
		// the market, and the state stays VersionCheck.
		if(InResult == VersionType.latest_Version || InResult == VersionType.Recommend_Versoin)
		{
			MSG_ONVERSION_NEXT_STATE();
		}
		else
		{
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
				"MSG_ONVERSION_GOTO_MARKET"
				,string.Empty
				,ZpGlobalText.Instance.GetString("VersionCheckMessageRequired")
				,ZpGlobalText.Instance.GetString("VersionCheckMessageTitle")
				,null
				);
		}
	}

	void NET_LOGIN_CERTIFICATION_TOKEN_RESULT(string token)
	{
		Debug.Log ("NET_LOGIN_CERTIFICATION_TOKEN_RESULT");
		// The token is passed to the platform and kept on GlobalGUI before CertificationCheck
		// begins.
		ZpSingleton<PlatformManager>.instance.CheckCertification(token);
		ZpGlobals.GlobalGUI.RecieveToken = token;
		MSG_ONCERTIFICATION_TOKEN_NEXT_STATE();
	}

	/// <summary>
	/// 클라이언트 인증 결과 처리
	/// </summary>
	/// <param name="InSuccess">인증 성공여부</param>
	void NET_LOGIN_CERTIFICATION_RESULT(bool InSuccess)
	{
		if(InSuccess)
		{
			MSG_ONCERTIFICATION_NEXT_STATE();
		}
		else
		{
			// A failed certification is reported to the platform, and the only option offered is
			// to quit the application.
			ZpSingleton<PlatformManager>.instance.DetectAppFalsification();
			ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
				ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit
				, ZpGlobalText.Instance.GetString("CertificationFail")
				, ZpGlobalText.Instance.GetString("Notice")
				, string.Empty
				);
		}
	}

	/// <summary>
	/// 플랫폼 인증 결과 처리
	/// </summary>
	/// <param name="InSuccess">인증 성공여부</param>
	void NET_LOGIN_PLATFORM_RESULT(bool InSuccess)
	{
		// On failure no state is set, so PlatformLoginState keeps waiting.
		if(InSuccess)
		{
			SetState(ZpLoginScene.LoginSceneState.GameLogin);
		}
	}

	void NET_LOGIN_GAMESERVER_RESULT(bool InSuccess)
	{
		if(InSuccess)
		{
			// Data tables are initialised before the user info request goes out.
			ZpGlobals.s_ScriptCSVDataPool.InitAllData();
			ZpGlobals.Network.SendTCP_Login_UserInfo();
		}
	}

	/// <summary>
	/// 델리게이트 패킷 수신 완료 : 보석, 체력, 게임 종수 정보
	/// </summary>
	void NET_LOGIN_USER_INFO_RESULT()
	{
		// The inventory result handler then calls NET_LOGIN_DATALOAD_FINISH_RESULT, which asks
		// PlayerM to send the social info request.
		ZpGlobals.s_ScriptInventoryM.REQ_UserInventory();
	}

	/// <summary>
	/// 소셜유저 정보 리스트 요청 결과 수신
	/// </summary>
	/// <param name="is_first"></param>
	void NET_LOGIN_USER_SOCIAL_INFO_RESULT(bool is_first)
	{
		if(ZpGlobals.UsingNetwork)
		{
			if(is_first)
			{
				// The first result sets the UID used for logging and builds the encrypted digest
				// list from AppFriends keys. Later calls only send further batches.
				ZpConst.UID = ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID.ToString();
				Debug.Log("NET_LOGIN_USER_SOCIAL_INFO_RESULT : " + ZpConst.UID);

				Boong3LogAPI._pcSeq = ZpConst.UID;

				/*
				 * [보내는 것]
				 * 서버에서는 최대 50명까지 페이징 처리.
				 * 그러므로 2차원 배열 형태로 보내야 함.
				 */
				Dictionary<string, ZpPlayerManager.SocialFriendInfo> Friends = ZpGlobals.PlayerM.AppFriends;
				friendsList = new List<KMSocialFriendDigest>();
				friendsList_temp = new List<KMSocialFriendDigest>();

				foreach(string id in Friends.Keys)
				{
					string crypted = string.Empty;

					try
					{
						crypted = NorlaNix.ACECryptor.Encrypt(id, "CHANGE_ME_16BYTE");
					}
					catch(Exception ex)
					{
						Debug.LogError(ex.Message);
						Debug.LogError(ex.StackTrace);
					}

					// An ID that fails to encrypt is logged and left out of the list.
					if(string.IsNullOrEmpty(crypted) == false)
						friendsList.Add(new KMSocialFriendDigest(crypted));
				}
			}

            // An empty list ends the batching and moves on. With 120 friends, the first call and
            // the next two calls with is_first false send 50, 50 and 20, and a fourth call arrives
            // here.
            if (friendsList.Count < 1)
            {
				ZpLog.Normal(ZpLog.E_Category.None, "NET_LOGIN_DATALOAD_FINISH_RESULT");

				friendsList.Clear();
				friendsList_temp.Clear();

				NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT();
            }
            else
            {
				friendsList_temp.Clear();
				// Moves up to 50 digests from the front of friendsList into the batch.
				for(int itr = 0; itr < ConstUserNumberPerSend; ++itr)
				{
					if(friendsList.Count > 0)
					{
						friendsList_temp.Add(friendsList[0]);
						friendsList.RemoveAt(0);
					}
					else
					{
						break;
					}
				}

				int index = 0;
				KMSocialFriendDigest[] tempArray = new KMSocialFriendDigest[friendsList_temp.Count];
				foreach(KMSocialFriendDigest friendDigest in friendsList_temp)
				{
					// New digest objects are built from each batch entry's platformID to form the
					// array that is sent.
					tempArray[index++] = new KMSocialFriendDigest(friendDigest.platformID);
				}

				ZpGlobals.Network.SendTCP_Login_KakaoAppFriendInfo(tempArray);
            }
		}
	}

	/// <summary>
	/// 소셜 앱 프렌드들 정보 리스트 요청 결과 수신
	/// </summary>
	void NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT()
	{
		if(m_FirstOneLoginEvent == true)
		{
			Debug.LogError("NET_LOGIN_USER_SOCIAL_INFO_RESULT : True");
			m_FirstOneLoginEvent = false;
		}

		// The event check, and so the rest of the login, is broadcast only on the TITLE scene, or
		// on TEST_UI when the scene manager carries a ZpUITest. Elsewhere the chain stops after
		// the friend batches.
		if(ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.TITLE
			|| (ZpGlobals.SceneM.GetComponent<ZpUITest>() != null && ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.TEST_UI))
		{
			ZpEventListener.Broadcast(NETEVENT.NET_LOGIN_EVENT_CHECK.ToString());
		}
	}

	/// <summary>
	/// 학원 평균 이벤트 별점 정보 요청 결과 수신
	/// </summary>
	void NET_LOGIN_SCHOOL_COMPETITION_INFO_RESULT()
	{
		// Sends the same request as NET_LOGIN_EVENT_CHECK.
		ZpGlobals.Network.SendTCP_Login_RequestInfo();
	}

	/// <summary>
	/// 진행중 이벤트, 진행예정 이벤트, 조각을 안내해 줘야 할 이벤트 정보 요청 결과 수신
	/// </summary>
	void NET_LOGIN_REQUEST_INFO_RESULT()
	{
		// WaitTitle sends the enter-game-server request.
		SetState(ZpLoginScene.LoginSceneState.WaitTitle);
		NextState();
	}

	/// <summary>
	/// 인벤토리 데이터 수신 완료
	/// </summary>
	/// <param name="IsFirst"></param>
	void NET_LOGIN_USER_INVENTORY_RESULT(bool IsFirst)
	{
		// The IsFirst flag is ignored. Every inventory result starts the social info request.
		NET_LOGIN_DATALOAD_FINISH_RESULT();
	}

    /// <summary>
    /// 이벤트 체크 요청
    /// </summary>
	void NET_LOGIN_EVENT_CHECK()
	{
		// Reached through the broadcast in NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT. Its
		// result is handled by NET_LOGIN_REQUEST_INFO_RESULT.
		ZpGlobals.Network.SendTCP_Login_RequestInfo();
	}

	void NET_LOGIN_DATALOAD_FINISH_RESULT()
	{
		ZpGlobals.PlayerM.SendLoginUserSocialInfo();
	}

	void NET_LOGIN_FIRSTONE_CHECK_EVENT_RESULT()
	{
	}

	void RequestEventDailyReward()
	{
		ZpGlobals.Network.SendTCP_REQ_DailyReward();
	}

	void NET_LOGIN_ENTER_GAMESERVER_RESULT()
	{
        ZpGlobals.Network.SendTCP_RequestAchievementList();
	}

	void RestoreConfirm()
	{
		// The restore request sends the user's platform ID and the device platform ID cast to a
		// byte.
		ZpGlobals.Network.SendTCP_Account_Restore(ZpGlobals.PlayerM.SocialUser.m_UserInfo.GetUserPlatformID, (byte)ZpGlobals.PlayerM.Device.m_PlatformID);
	}

	public void EVENT_PATCH_CONFIG_SUCCESS()
	{
		// Releases PatchState's wait on the patch config.
		m_PatchConfigComplete = true;
	}

    void NET_MISSION_UPDATE()
    {
        // The mission list result is the last step and ends the login at END.
        SetState(ZpLoginScene.LoginSceneState.END);
        NextState();
    }

    void NET_ACHIEVEMENT_UPDATE()
    {
        // Once the achievements arrive, the mission list is requested; NET_MISSION_UPDATE then
        // finishes the login.
        ZpGlobals.Network.SendTCP_RequestMissionList();
    }
}
