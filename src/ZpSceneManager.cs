using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

//! \ingroup grp_zp_etc
//! \brief Scene을 총괄하는 Scene Manager 클래스.
public class ZpSceneManager : MonoBehaviour 
{
	/* One TIme */

	private const int m_ConstTargetFramerate = -1;	//!< 가변프레임으로 설정하기 위한 변수값

	/*~~ only view control ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~*/
    /*! Editor Only Values, Don't Use at your client */

    //! 게임기 기기 종류
    public RMDevice m_UseDevice;
    //! 게임기 플랫폼 타입
    public PLATFORM_TYPE m_PlatformType;
    //! SNS 타입
    public SOCIAL_TYPE m_SocialType;

    //! 연결할 서버 설정
    public enum RMServerConnect
    {
        DEFAULT = 0,
        FORCE_QA,
        FORCE_QA_EXAM,
        FORCE_LIVE,
        OFFLINE
    }
    public RMServerConnect m_ServerConnect;

    //! 온라인 설정
    public enum RMSwitch
    {
        DEFAULT = 0,
        FORCE,
        SKIP
    }

    //! 네트웍 연결 설정
    public RMSwitch m_UseNetwork = RMSwitch.SKIP;	
    //! 튜토리얼 폴더를 로딩할지 여부
    public RMSwitch m_UseTutorial;					
    //! 튜토리얼 팝업을 강제로 킵니다.
    public RMSwitch m_UseTutorialManual;	
    //! 게스트 폴더를 로딩할지 여부
    public RMSwitch m_UseGuest;						
    //! 서버 셀렉트 폴더를 로딩할지여부
    public RMSwitch m_UseServerSelect;				
    //! 공지창 팝업의 사용 여부
    public RMSwitch m_UseNotice;
    //! 인증창 팝업의 사용 여부
    public RMSwitch m_UseCertification;
    //! Image Effect의 Bloom의 사용여부
    public RMSwitch m_UseBloom;

    //! 서버 Zone Area Define
    public enum RMZone
    {
        DEFAULT = 0,
        ALPHA,
        BETA,
        DEV,
        REAL
    }
    //! 현재 사용할 Area
    public RMZone m_Zone;

    //! 씬을 관리하기 위한 열거형 변수
    public enum RMScene
    {
        LOGO = 0,
        RESOLUTION,
        VER_CHECK,
        TITLE,
        LOAD_MAIN,
        WAITING_ROOM,
        LOADER,
        TRACK,
        CAREER_MODE,
        TEST_UI,
        MAIN_GARAGE,
        END
    }
    //! 씬 열거형 변수
    public RMScene m_SceneCurrent;

    //! 국가코드
    public enum RMCountry
    {
        KR = 0,
        TW,
        CN,
        EN,
        JP,
        NONE     // no country: the CDN paths carry no country folder
    }
    public RMCountry m_Country;

    //! Android or iPhone, Windows Define
    public enum RMDevice
    {
        DEFAULT = 0,
        Android,
        iPhone,
        Windows,
    }
    public bool m_isChange_ipAddress = false;
    public GameObject m_RootOfLoader = null;        //!< Realmachine 과 패치관련 기본 로딩 오브젝트
    [HideInInspector] public bool m_WillAppShutdown = false;	//!< 앱을 꺼야 할때

    /*~~ code control ~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~*/
    /* Must be used in release version */

    //! 디바이스의 유니크 아이디를 사용할 것인가
    public bool m_UseDeviceUniqueID = true;
    //! 플레이어 아이디 -> 디바이스 아이디 / 페이스북 아이디 / 트위터 아이디 등
    public string m_UsePlayerID = string.Empty;
    //! 플랫폼 아이디 -> 플랫폼에서 제공하는 플랫폼 아이디 값
    public string m_UsePlatformID = string.Empty;
    //! 연결된 친구 소셜 아이디 배열
    public string[] m_UseFriendSocialIDs = new string[0];
    //! 이전 씬 종류
    public RMScene m_ScenePrev = RMScene.END;

    [HideInInspector] public float m_TimePrepareAsset = 0f;             //!< 여러 에셋 로딩 - 싱글톤
    [HideInInspector] public float m_TimeUnloadUnused01 = 0f;           //!< 사용하지 않는 에셋 언로드 1
    [HideInInspector] public float m_TimeLoadLevel = 0f;                //!< LoadLevel
    [HideInInspector] public float m_TimeUnloadUnused02 = 0f;           //!< 사용하지 않는 에서 언로드 2
    [HideInInspector] public float m_TimeSceneStart = 0f;               //!< 씬 시작
    [HideInInspector] public float m_TimeLoadGM = 0f;                   //!< GameMode 로딩
    [HideInInspector] public float m_TimeUnloadGM = 0f;                 //!< GameMode 언로드
    [HideInInspector] public float m_TimeInstantiateGM = 0f;            //!< GameMode 생성
    [HideInInspector] public float m_TimeInstantiateCharacter = 0f;     //!< Character 생성
    [HideInInspector] public float m_TimeInstantiateVehicle = 0f;       //!< Vehicle 생성

    //! 그림자 표시기능 활성/비활성 유무
    public bool m_isShadowActive = true;

    //! 랜덤박스를 Application 생명주기와 같이하는가
    public bool m_isRandomBoxOverWrite = true;

    //! 플랫폼 로그를 사용하는가 (true : 사용, false : 사용X)
    [HideInInspector] public bool m_UseLogNetmarble = true;

    //! 종료될 때 메세지 박스를 띄웁니다.
    [HideInInspector] public string m_WillAppShutdownMessage = string.Empty;

    //! Wifi 연결 상태여부
    [HideInInspector] public bool m_WifiMessageVisible = true;

    //! 씬별 이름을 가지고 있는 사전
    private Dictionary<RMScene, string> m_DictionaryScene = new Dictionary<RMScene, string>()
	{
        { RMScene.LOGO,             "000_LogoScene" },
        { RMScene.RESOLUTION,       "005_ResolutionScene" },
        { RMScene.VER_CHECK,        "010_VerCheckScene" },
        { RMScene.TITLE,            "020_TitleScene" },
        { RMScene.LOAD_MAIN,        "030_MainMenuScene" },
        { RMScene.WAITING_ROOM,     "031_WaitingRoom" },
        { RMScene.LOADER,           "040_LoadScene" },
        { RMScene.TRACK,            "" },
        { RMScene.CAREER_MODE,      "060_CarreerMode" },
        { RMScene.TEST_UI,          "" },
	};

    //! 씬 타입에 따른 시츤 이름 반환
    //! @param InScene	 씬 열거형 변수.
    //! @return m_DictionaryScene 씬 이름.
    public string GetSceneName(RMScene InScene)
    {
        // MAIN_GARAGE and END have no entry here, so asking for either throws
        // KeyNotFoundException.
        return m_DictionaryScene[InScene];
    }

    //! 서버버전을 체크하여 어떤 서버에 연결에야 하는가에 대한 서버 종류 반환
    //! @param InVersionRequired    메이저 버전(Required).
    //! @param InVersionRecommanded    마이너 버전(Optional).
    //! @return ZpAssetManager.SERVER(INT) 서버 종류.
    //! @return ZpAssetManager.SERVER.FORCE_PATCH 3 경우이면 강제 패치로 이행됨
    public ZpAssetManager.SERVER DecideSeverFromVersion(short InVersionRequiredSeason, short InVersionRequiredMajor, short InVersionRequiredMinor,
                                                        short InVersionQA_ExamSeason, short InVersionQA_ExamMajor, short InVersionQA_ExamMinor)
    {
        // A forced server choice returns before any version check, so even an outdated client is
        // never sent to FORCE_PATCH.
        if(m_ServerConnect == RMServerConnect.FORCE_QA) {
            return ZpAssetManager.SERVER.QA;
        }
        else if(m_ServerConnect == RMServerConnect.FORCE_QA_EXAM) {
            return ZpAssetManager.SERVER.QA_EXAM;
        }
        else if(m_ServerConnect == RMServerConnect.FORCE_LIVE) {
            return ZpAssetManager.SERVER.LIVE;
        }

        short RealSeason = ZpNetwork.GetVersion_SEASON();
        short RealMajor = ZpNetwork.GetVersion_REQUIRED();
        short RealMinor = ZpNetwork.GetVersion_RECOMMENDED();

        // Season is compared before major, and minor never forces a patch. With required 2.5.0,
        // client 2.4.9 gets FORCE_PATCH, while 3.0.0 or 2.5.1 does not.
        if(RealSeason < InVersionRequiredSeason || (RealSeason == InVersionRequiredSeason && RealMajor < InVersionRequiredMajor))
        {
            return ZpAssetManager.SERVER.FORCE_PATCH; //!< 강제패치
        }

        // Both checks need an exact match of all three parts. If the live and QA exam triples are
        // equal, LIVE wins because it is tested first.
        bool check_VersionLive = (RealSeason == InVersionRequiredSeason && RealMajor == InVersionRequiredMajor && RealMinor == InVersionRequiredMinor);
        bool check_VersionQAExamine = (RealSeason == InVersionQA_ExamSeason && RealMajor == InVersionQA_ExamMajor && RealMinor == InVersionQA_ExamMinor);

        if(check_VersionLive == true) {
            return ZpAssetManager.SERVER.LIVE;
        }
        else if(check_VersionQAExamine == true) {
            return ZpAssetManager.SERVER.QA_EXAM;
        }

		// Any version that matches neither triple, newer or older in minor, goes to LIVE.
		return ZpAssetManager.SERVER.LIVE;
    }

    public ZpMainMenuScene MainMenuScene { get; set; }
    public ZpCareerMode CareerMode { get; set; }
    public ZpWaitingRoom WaitingRoom { get; set; }
    //! 목적하는 Scene의 이름을 반환하는 멤버 함수
    //! @return ChangeScene을 수행하고있는 GameObject.
    //! @return m_SceneCurrent 현재 씬의 이름.
    public RMScene CurrentScene
	{
		get
		{
			return m_SceneCurrent;
		}
	}

    //! LoadLevel하는 멤버 함수
    //! @param InSceneName	로딩시킬 씬 이름.
    private void LoadLevel(string InSceneName)
    {
        StartCoroutine("LoadLevelCoroutine", InSceneName);
    }
    private IEnumerator LoadLevelCoroutine(string InSceneName)
    {
        AsyncOperation ao = Application.LoadLevelAsync(InSceneName);
        yield return ao;
    }

    //! 현재 Scene에서 다른 Scene으로의 이동을 수행하는 멤버 함수
    //! @param InScene	 이동하려는 Scene(enums).
    private void ChangeScene(RMScene InScene)
    {
        Debug.Log("=== ZpSceneManager::ChangeScene => " + InScene.ToString());

        // Asking for the current scene again does nothing. RESOLUTION is the exception, and so is
        // any request made while the current scene is LOADER.
        if(m_SceneCurrent == InScene && InScene != RMScene.RESOLUTION && m_SceneCurrent != RMScene.LOADER)
            return ;

        //! 트래커씬 연동 문제가 있음. 로더씬에 . 0204
        ZpLoadScene.ms_PrevSceneAsset = ZpLoadScene.ms_NextSceneAsset;
        ZpLoadScene.ms_NextSceneAsset = ZpAssetManager.KIND.LOBBY;
        string SceneName = GetSceneName(InScene);
        // Current and previous are recorded before the early return below. The first change, from
        // END, and any change without a player manager only record the scene and never load a
        // level.
        m_ScenePrev = m_SceneCurrent;
        m_SceneCurrent = InScene;

        if(m_ScenePrev == RMScene.END || !ZpGlobals.PlayerM)
		    return;

        ZpSingleton<IAPManager>.instance.Reset();

        // Push the scene being left before the switch. The LOAD_MAIN/TEST_UI case clears the stack
        // again, this entry included, so the lobby starts with no back history.
        ZpSceneStackManager.mInst.PushScene(m_ScenePrev);
        switch(InScene)
        {
            // SceneName stays the loader's own name. The track scene name comes from the room
            // data, so PlayerM must hold a room.
            case RMScene.LOADER:
                ZpLoadScene.ms_NextSceneAsset = ZpAssetManager.KIND.TRACK;
                ZpLoadScene.ms_SceneNameOnLoaderScene = GetTrackName();
                ZpGlobals.AssetM.PreloadLoaderCached();
                ZpGlobals.AssetM.PreloadTrackCached();
                break;
            // LOAD_MAIN has no body and falls through to TEST_UI, so both load the main menu.
            case RMScene.LOAD_MAIN:

            case RMScene.TEST_UI:
                ZpLoadScene.ms_NextSceneAsset = ZpAssetManager.KIND.LOBBY;
                // The level actually loaded is the loader scene. The real destination is handed
                // over through ms_SceneNameOnLoaderScene.
                SceneName = GetSceneName(RMScene.LOADER);
                ZpLoadScene.ms_SceneNameOnLoaderScene = GetSceneName(RMScene.LOAD_MAIN);

                ZpGlobals.AssetM.PreloadLoaderCached();
                ZpGlobals.AssetM.PreloadLobbyCached();

                ZpSceneStackManager.mInst.StackClear();
                break;
            case RMScene.CAREER_MODE:
                ZpLoadScene.ms_NextSceneAsset = ZpAssetManager.KIND.CAREERMODE;
                SceneName = GetSceneName(RMScene.LOADER);
                ZpLoadScene.ms_SceneNameOnLoaderScene = GetSceneName(RMScene.CAREER_MODE);

                ZpGlobals.AssetM.PreloadLoaderCached();
                ZpGlobals.AssetM.PreloadIconCached();
                ZpGlobals.AssetM.PreloadCarreerModeCached();
                break;

            case RMScene.WAITING_ROOM:
                {
                    ZpLoadScene.ms_NextSceneAsset = ZpAssetManager.KIND.WAIT_ROOM;
                    SceneName = GetSceneName(RMScene.LOADER);
                    ZpLoadScene.ms_SceneNameOnLoaderScene = GetSceneName(RMScene.WAITING_ROOM);

                    ZpGlobals.AssetM.PreloadLoaderCached();
                    ZpGlobals.AssetM.PreloadWaitingRoomCached();
                    break;
                }

            // TITLE loads directly by its own name. No loader scene is involved and no assets are
            // preloaded.
            case RMScene.TITLE:
                ZpEventListener.Broadcast("OnClose_MainMenuTutorialSystem");
                break;

            default:
                break;
        }

        Debug.Log("=== LoadLevel() ===");
        LoadLevel(SceneName);
	}

    private string GetTrackName()
    {
        ZpRoomData zpRoomData = ZpGlobals.PlayerM.GetRoomData();
        Debug.Log("ZpSceneManager::GetTrackName() => track id : " + zpRoomData.m_TrackID);
        // The item DB value is cast straight to string, so a non-string entry for this track id
        // throws InvalidCastException.
        string trackName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(zpRoomData.m_TrackID, KEY_ITEMDB.s_Scenename.ToString());
        ZpLog.Normal(ZpLog.E_Category.None, "[ZpSceneManager] - " + trackName);
        return trackName;
    }

    //! ChangeScene하는 멤버 함수
    //! @param InScene	 이동하려는 Scene(enums).
    public void EnterScene(RMScene InScene)
	{
        ChangeScene(InScene);
	}

    //! 어플리케이션을 종료시키는 함수
    public void Quit()
    {
        ZpLog.Warning(ZpLog.E_Category.None, "Quit()");
        Application.Quit();
    }

    void Awake()
    {
        // Any inspector value is overwritten here, so FORCE_QA, FORCE_QA_EXAM and FORCE_LIVE only
        // take effect if set after Awake.
        m_ServerConnect = RMServerConnect.DEFAULT;

        m_SocialType = SOCIAL_TYPE.KAKAO;
        // With the network skipped, the social type is always NONE.
        if(m_UseNetwork == RMSwitch.SKIP) {
            m_SocialType = SOCIAL_TYPE.NONE;
        }

        m_UseLogNetmarble = true;
        m_WillAppShutdown = false;

        // -1 leaves the frame rate to the platform default instead of a fixed cap.
        Application.targetFrameRate = m_ConstTargetFramerate;

        // Only the first instance becomes SceneM and survives scene loads.
        if(ZpGlobals.SceneManagerIsNull())
        {
            DontDestroyOnLoad(gameObject);
            ZpGlobals.SceneM = this;
        }

        // Keeps the screen awake during races and loading.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (null == gameObject.GetComponent<ZpLog>())
        {
            gameObject.AddComponent("ZpLog");
            ZpLog.Normal(ZpLog.E_Category.sjYoon, "[ZpSceneManager] - AddComponent - ZpLog");
        }
    }

    void OnDestroy()
    {
        if (ZpGlobals.SceneM == this)
            ZpGlobals.SceneM = null;
    }

    void Start()
    {
    }

    public void OnApplicationPause(bool bPause)
    {
        Debug.Log("ZpSceneManager::OnApplicationPause()");

        // 0 is LOGO. Pause and resume are ignored in LOGO, RESOLUTION and TITLE.
        if (m_SceneCurrent == RMScene.TITLE
            || m_SceneCurrent == RMScene.RESOLUTION || m_SceneCurrent == 0) {
            return;
        }

        // Going to the background saves local pushes, but only when the push setting is ON and a
        // player manager exists. Coming back pings the server unless the network is skipped.
        if(bPause == true)
        {
            //어플리케이션 뒤로가기, 홈으로 가기시 로컬 푸시 설정.
            if ((null != ZpSingleton<ZpSettingManager>.instance) && ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.ON
                && ZpGlobals.PlayerManagerIsNull() == false) {
                ZpGlobals.PlayerM.PushData.SaveLocalPush();
            }
        }
        else {
            //! Ping Test
            if(m_UseNetwork != RMSwitch.SKIP)
            {
                ZpGlobals.Network.SendTCP_Ping_CLIENT();
            }
        }
    }

    public void NmsgDetectCallBack(string codeStr)
    {
        // PlayerM must already exist, or this throws before codeStr is read.
        if (ZpGlobals.PlayerM.isNmsgmidEnable)
        {
            // Int32.Parse throws on null or non-numeric input.
            int bitflag = Int32.Parse(codeStr);

            if (bitflag == 3)
            {
                ZpGlobals.GlobalGUI.CreateDialog
                    (ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                    ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                    ZpGlobalText.Instance.GetString("CertificationFail"),
                    ZpGlobalText.Instance.GetString("Notice"), string.Empty);
            }

            // -1 disables the sign code comparison. Both quit dialogs can open for one callback.
            int signcode = ZpGlobals.PlayerM.IOSSignCode;

            if (signcode != -1)
            {
                if (bitflag != signcode)
                {
                    ZpGlobals.GlobalGUI.CreateDialog
                    (ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                    ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                     ZpGlobalText.Instance.GetString("CertificationFail"),
                    ZpGlobalText.Instance.GetString("Notice"), string.Empty);
                }
            }
        }
    }

    //! 마블팝 생성 이후
    public void CreateMarblePopCallbackListener(string result)
    {
        ZpLog.Normal(ZpLog.E_Category.None, "CreateMarblePopCallbackListener");

        if (result.Equals("TRUE"))
        {
        }

        // The flag is set whatever the result string is.
        if (ZpGlobals.PlayerM.isCreateMarblePop == false)
        {
            ZpGlobals.PlayerM.isCreateMarblePop = true;
        }
    }

    //! 마블팝을 종료할때 결과전달.
    public void ExitMarblePopCallbackListener(string result)
    {
        //어플리케이션 팝업 종료시 로컬 푸시 설정.
        if ((null != ZpSingleton<ZpSettingManager>.instance) && ZpSingleton<ZpSettingManager>.instance.PUSH == Setting.ON
            && ZpGlobals.PlayerManagerIsNull() == false) {
            ZpGlobals.PlayerM.PushData.SaveLocalPush();
        }

        ZpSingleton<PlatformManager>.instance.Terminate();
    }

    public void CloseViewCallbackListener(string type)
    {
        // Only POPUP_ETC has an effect on close.
        if(type.Equals("NOTICE")) {
        }
        else if(type.Equals("POPUP_MAIN")) {
        }
        else if(type.Equals("POPUP_EVENT")) {
        }
        else if(type.Equals("POPUP_ETC")) {
            //! 이 외에 팝업은 닫을 때 이벤트를 방송.
            ZpEventListener.Broadcast(NETEVENT.NET_EXO_EVENT.ToString());
        }
    }

    //global URL
    public void WebViewDidFinishLoad(string url)
    {
        Debug.Log("WebViewDidFinishLoad: " + url);
        // Load success and load error share one event and are told apart by the final bool.
        ZpEventListener.Broadcast(NETEVENT.NET_WEBVIEW_COMPLETE.ToString(), url, true);
    }
    public void WebViewLoadError(string url)
    {
        Debug.Log("WebViewLoadError: " + url);
        ZpEventListener.Broadcast(NETEVENT.NET_WEBVIEW_COMPLETE.ToString(), url, false);
    }

    public void IngamePushMessage(string parsestring)
    {
        IDictionary jsonReturn = null;
        
        // A parse failure is logged and the message is dropped.
        try
        {
            jsonReturn = Json.Deserialize(parsestring) as IDictionary;
        }
        catch (System.Exception ex)
        {
            Debug.LogError(ex.Message);
        }

        if (jsonReturn != null)
        {
            // A missing key yields null. A value that is not a string throws InvalidCastException,
            // and this is outside the try.
            var title = (string)jsonReturn["title"];
            var body = (string)jsonReturn["alert"];

            ZpNotification.AddNotifiBox(title);
            ZpNotification.AddNotifiBox(body);
        }
    }
}
