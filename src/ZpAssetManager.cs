/*
 * Downloads and caches the game's asset bundles and remote text data, then serves assets either
 * from those bundles or from the built-in Resources folder. Startup runs in order:
 * DownloadPatchConfig reads the platform config, picks a server and session address, and pulls the
 * application, notice, intro and user-story texts. StartPatch then compares each bundle's version
 * and CRC against a PlayerPrefs marker and Unity's cache, and downloads the ones that differ.
 * Initialize creates the per-kind tables that the Load methods use. The roots in m_CDNRoot and
 * m_AssetUrlRoot are shared state that MakeAssetURLFromServer rebuilds and every URL builder
 * reads, so that method must run before any URL is built.
 */
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;
using LitJson;

/// <summary>
/// Added to a game object through CreateIfNotExist and published as ZpGlobals.AssetM in Awake, so
/// the static URL helpers and other code reach it globally. Most long work runs as coroutines
/// started on this component.
/// </summary>
public class ZpAssetManager : MonoBehaviour
{
    /// <summary>
    /// Suffix that GetURL appends to every bundle name, so the SOUND bundle is fetched as
    /// SOUND.RMASSET under m_AssetUrlRoot.
    /// </summary>
    public const string m_ConstAssetBundleExtention = ".RMASSET";
	/// <summary>
	/// Prefix that turns a Resources-relative path into the path a bundle stores its objects under.
	/// For example "UI/Menu" becomes "Assets/RMAssets/Resources/UI/Menu" before LoadObject looks it
	/// up.
	/// </summary>
	public const string m_ConstPathResources = "Assets/RMAssets/Resources/";
    /// <summary>
    /// Holds the same folder name as the iOS constant, so PC and iOS name one server folder.
    /// </summary>
    public const string m_ConstPlaformExtraURL_PC = "iPhone";
    public const string m_ConstPlaformExtraURL_IOS = "iPhone";
    public const string m_ConstPlaformExtraURL_ANDROID = "Android";

    /// <summary>
    /// CoroutinePatchConfig appends an underscore, the platform folder and .txt, so on Android the
    /// config is read from m_CDNRoot + "Config/_config_Android.txt".
    /// </summary>
    public const string m_ConstPatchConfigName = "Config/_config";
    /// <summary>
    /// Read from m_AssetUrlRoot at the start of CoroutinePatch. Its JSON must hold VERSION, CRC
    /// (with a nested TRACK map) and SIZE objects, which DelegateVersion parses.
    /// </summary>
    public const string m_ConstVersionFileName = "_version.txt";
    public const string m_ConstVersionFileName_ = "write_of_version.txt";
    public const string m_ConstIntroPictureURLRoot = "Common/Intro/";
    public const string m_ConstAiPictureURLRoot = "Common/Picture/";
    public const string m_ConstPPLURLRoot = "Common/PPL/";
    public const string m_ConstNotifyTxtPath = "Common/_notify.txt";
    public const string m_ConstApplicationTxtPath = "Common/_application.txt";
    public const string m_ConstUserStoryPath = "Common/PPL/_user_story.txt";
    public const string m_ConstImagePath = "Common/Image/";
    public const string m_ConstIntroTxtPath = "Common/_intro.txt";

    public const Int64 m_ConstRequiredDiskSpaceForInstall_MEGA = 500;  // 설치에 필요한 디스크 영역, 기기당 차이 있을 수 있음

    // 외부에 패치 모드면 에셋번들 그렇지 않으면 리소스 폴더에서 로딩
    public bool m_IsPatchMode;
    // 패치가 완료되지 않은 경우 튜토리얼 타이틀 비활성화시키기.
    public bool m_IsPatchComplete = false;
    // 업데이트 실패.
    public bool m_UpdateErrorOccured = false;
    //cache 강제 clean
    public bool m_ForceCacheClean = false;
    // 패치 필요 여부
    public bool m_IsPatchNeed = false;
    /// <summary>
    /// CoroutineCheckProgress compares m_ProgressPercent across seconds, and CoroutinePatch sets it
    /// to 100 after each bundle. m_ProgressBase is reset to 0 for each bundle and takes the current
    /// percent before a retry.
    /// </summary>
    public int m_ProgressBase = 0;
    public int m_ProgressPercent = 0;

    /// <summary>
    /// Awake reads this from PlayerPrefs and stores it back incremented, so it holds the number of
    /// earlier launches: the first launch reads 0 and stores 1.
    /// </summary>
    int m_URLWildcardNumber = 0;
    string m_AssetbundleURL;

    /// <summary>
    /// Asset bundles currently open, at most one per KIND. LoadIfNotLoaded fills it and UnloadAsset
    /// empties it. It stays null until Initialize runs.
    /// </summary>
    Dictionary<KIND, AssetBundle> m_DictionaryAssets;
    /// <summary>
    /// One name-to-object table per KIND, indexed by the enum value (KIND.END is the array length).
    /// Each table caches objects that LoadObject has already pulled out of the matching bundle.
    /// </summary>
    Dictionary<string, UnityEngine.Object>[] m_ArrayDictionaryLoaded;
    /// <summary>
    /// Character and vehicle prefabs, keyed by the caller's short path. Only Awake creates it, so
    /// it survives Initialize and bundle unloads; only ClearPartsCached prunes it.
    /// </summary>
    Dictionary<string, UnityEngine.Object> m_DictionaryCached;

    /// <summary>
    /// m_Config holds the parsed platform config from DelegateConfig. m_Version maps each
    /// KIND_PATCH name to a version, and m_AssetSize maps bundle names, including the TRACK_ names,
    /// to byte sizes.
    /// </summary>
    IDictionary m_Config;
    IDictionary m_Version;
    /// <summary>
    /// m_CRC maps each KIND_PATCH name except TRACK to a CRC, and m_TrackCRC maps each track name
    /// to its own CRC. DelegateVersion builds both as string-to-uint dictionaries. Track keys must
    /// be upper-case to match the lookup in LoadIfNotLoaded.
    /// </summary>
    IDictionary m_CRC;
    IDictionary m_TrackCRC;
    IDictionary m_AssetSize;

    /// <summary>
    /// The bundle request in flight during CoroutinePatch. It is disposed before the next bundle
    /// starts and after the loop ends, so only one download request is held at a time.
    /// </summary>
    WWW m_WWWDownload;

    /// <summary>
    /// After DelegateApplicationTxt, the other game-info delegates check this flag and show the
    /// quit dialog only if no earlier download failed in the same CoroutineGameInfo run.
    /// m_CompleteGameInfo is what CoroutinePatchConfig waits on.
    /// </summary>
    bool m_FailedGameInfo = false;
    bool m_CompleteGameInfo = false;
    /// <summary>
    /// Set by MSG_SKIP_RECOMMANDED_UPDATE and cleared by CoroutinePatchConfig once it stops
    /// waiting, so one skip answers one prompt.
    /// </summary>
    bool m_SkipRecommandedUpdate = false;

    GameObject m_MessageObject;

    /// <summary>
    /// CoroutinePatch invokes this with a "current/total" text such as "3/12" on every download
    /// attempt. It is called directly there, so a handler must be assigned before StartPatch.
    /// </summary>
    public Action<string> SetPatchString;

    /// <summary>
    /// Indexed by the ASSET_URL value, so the entries must stay in the enum's order. An entry is
    /// used as the CDN root unless the application text enables a global CDN URL.
    /// </summary>
    readonly string[] m_ArrayAssetURL = 
    {
		"http://192.168.0.172/zipimobile/",	// 개발서버, 내부 사용
		"http://203.0.113.10/zipimobile/",	// 내부 사용 서버
		"http://cdn-kr.example/zipimobile/Season2/",   // 국내용 CDN
        "http://cdn-global.example/boong3/Season2/",   // 해외용 CDN
    };

    //CDN주소 = ASSET_URL으로 
    public ASSET_URL m_AssetURL = ASSET_URL.CDN_FENRETO;

    // 타겟 폴더
    public string m_TargetFolder = "PATCH/";
    // 파일이름 string으로 다운 버전, CRC
    public string m_FileNameCurrent = "READY";
    public string m_AssetUrlRoot = "Not Decieded..";
    public string m_AssetType = "Not Type..";
    public string m_AssetVersions = "Not Versions..";
    public string m_AssetCRC = "Not CRC..";

    [HideInInspector]
    public int m_AssetVersion = 1;
    [HideInInspector]
    public bool m_CheckSpeedHack = true;
    [HideInInspector]
    public bool m_CleanImageCache = true;
    [HideInInspector]
    public SERVER m_Server = SERVER.QA;

    // 다운로드 목록 크기 오름차순 정렬 여부
    bool m_AssetAscendingSort = true;

    // CDN 루트 주소
    string m_CDNRoot = "Not Decieded..";
    // 세션 서버 주소
    string m_AddressSessionServer = string.Empty;

    // 체크 속도핵
    public static float m_SpeedHackError = 10.0f;
    public static float m_SpeedHackMinTime = 90.0f;

    public bool CompleteGameInfo { get { return m_CompleteGameInfo; } }

    /// <summary>
    /// Each value is an index into m_ArrayAssetURL. END only marks the count and has no entry.
    /// </summary>
    public enum ASSET_URL
    {
        PRIBELIO_INTRANET = 0,
        CLOUD_KR = 1,
        CDN_FENRETO = 2,
        CDN_AKAMAI = 3,
        END,
    }

    /// <summary>
    /// The names double as bundle file names and as keys in the version, CRC and size data. The
    /// numeric values index m_ArrayDictionaryLoaded, so renaming or reordering a value changes both
    /// downloads and lookups.
    /// </summary>
    public enum KIND
    {
        CSV = 0,
        TABLE = 1,
        LOBBY = 2,
        LOADER = 3,
        WAIT_ROOM = 4,
        CHARACTER_D = 5,
        CHARACTER_P = 6,
        VEHICLE = 7,
        TRACK = 8,
        UIPREFAB = 9,
        ICON = 10,
        SOUND = 11,
        CAREERMODE = 12,
        MATERIAL = 13,
        TUTORIAL = 14,
        END = 15,
    }

    public enum KIND_INCLUDE
    {
        LOBBY = 0,
        LOADER = 1,
        WAIT_ROOM = 2,
        CHARACTER_D = 3,
        VEHICLE = 4,
        SOUND = 5,
        END = 6,
    }

    /// <summary>
    /// Same names and order as KIND up to MATERIAL, but without TUTORIAL. CoroutinePatch and
    /// DelegateVersion walk it from CSV to END, so only these kinds are version-checked and
    /// downloaded.
    /// </summary>
    public enum KIND_PATCH
    {
        CSV = 0,
        TABLE = 1,
        LOBBY = 2,
        LOADER = 3,
        WAIT_ROOM = 4,
        CHARACTER_D = 5,
        CHARACTER_P = 6,
        VEHICLE = 7,
        TRACK = 8,
        UIPREFAB = 9,
        ICON = 10,
        SOUND = 11,
        CAREERMODE = 12,
        MATERIAL = 13,
        END = 14,
    }

    /// <summary>
    /// MakeDataURLFromServer maps QA to the QA folder and QA_EXAM to Review. Every other value,
    /// FORCE_PATCH included, maps to Live.
    /// </summary>
    public enum SERVER
    {
        LIVE = 0,       // REAL
        QA = 1,         // DEV
        QA_EXAM = 2,
        FORCE_PATCH = 3, // 버전 업데이트 강제
    }

    /// <summary>
    /// Returns the server folder for the running build. On devices the real platform decides it;
    /// elsewhere the device chosen in the scene manager decides it, falling back to the iOS folder.
    /// </summary>
    public static string GetPlatformPath()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return m_ConstPlaformExtraURL_ANDROID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return m_ConstPlaformExtraURL_IOS;
        }
        else
        {
			// Other platforms, such as the editor, follow ZpGlobals.SceneM.m_UseDevice, so a
			// desktop run fetches the bundles of the chosen device.
			if(ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.Android)
			{
				return m_ConstPlaformExtraURL_ANDROID;
			}
			else if(ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone)
			{
				return m_ConstPlaformExtraURL_IOS;
			}
			else
			{
				return m_ConstPlaformExtraURL_IOS;
			}
        }
    }

    /// <summary>
    /// Adds this component to InAddTarget only when FindObjectOfType finds no active instance, so
    /// repeated calls add at most one while one is active.
    /// </summary>
    public static void CreateIfNotExist( GameObject InAddTarget )
    {
        ZpAssetManager hAssetM = FindObjectOfType(typeof(ZpAssetManager)) as ZpAssetManager;
        if (hAssetM == null)
        {
            InAddTarget.AddComponent<ZpAssetManager>();
        }
    }

    
    // 인트로 사진 URL 조립
    public string GetPictureURLOnIntro( string InIconName )
    {
        // Every picture and PPL URL is the server data root from MakeDataURLFromServer plus a
        // fixed folder and the given name, for example root + "Common/Intro/" + "a.png".
        return MakeDataURLFromServer( m_Server ) + m_ConstIntroPictureURLRoot + InIconName;
    }
    // 튜토리얼 사진 URL 조립
    public string GetPictureURLOnTutorial( string InIconName )
    {
        return MakeDataURLFromServer( m_Server ) + m_ConstAiPictureURLRoot + InIconName;
    }
    /// <summary>
    /// Builds root + "Common/Picture/" + index + ".jpg", so index 7 gives .../Common/Picture/7.jpg.
    /// </summary>
    public string GetPictureURLFromIndex_1_200( int InIndex )
    {
        return MakeDataURLFromServer( m_Server ) + m_ConstAiPictureURLRoot + InIndex.ToString() + ".jpg";
    }
    // PPL URL
    public string GetPPLURL( string InPPLName)
    {
        return MakeDataURLFromServer( m_Server ) + m_ConstPPLURLRoot + InPPLName;
    }
    public string GetPictureURLFromIndex_1_200_RANDOM()
    {
        // The int overload of Random.Range excludes its upper bound, so indexes 1 through 199 are
        // drawn.
        int Index = UnityEngine.Random.Range(1, 200);
        return GetPictureURLFromIndex_1_200(Index);
    }


    // 추천 팩 이미지 URL - 스트링
    public static string MakeRecomendedImageURL()
    {
        // The static image helpers go through ZpGlobals.AssetM, so they need a live manager. The
        // image file name comes from the parsed application text.
        string InURL = ZpGlobals.AssetM.MakeDataURLFromServer(ZpGlobals.AssetM.m_Server);
        InURL += ZpAssetManager.m_ConstImagePath;
        InURL +=  ZpApplicationTxt.recommanded_package_image_url;
        return InURL;
    }

	// 우정 포인트 이미지 URL
	public static string MakeFriendShipInfoImageURL()
	{
		string InURL = ZpGlobals.AssetM.MakeDataURLFromServer(ZpGlobals.AssetM.m_Server);
		InURL += ZpAssetManager.m_ConstImagePath;
		InURL +=  ZpApplicationTxt.friend_ship_info_image_url;
		return InURL;
	}
	
	// 우정 포인트 이벤트 이미지 URL
	public static string MakeEventFriendShipInfoImageURL()
	{
		string InURL = ZpGlobals.AssetM.MakeDataURLFromServer(ZpGlobals.AssetM.m_Server);
		InURL += ZpAssetManager.m_ConstImagePath;
		InURL +=  ZpApplicationTxt.friend_ship_info_image_url;
		return InURL;
	}

    /// <summary>
    /// Unity calls this first on the component. It forces patch mode, raises Unity's cache limit
    /// and publishes the instance globally. It also resets m_Server to QA, which
    /// CoroutinePatchConfig later replaces with the server chosen from the config.
    /// </summary>
    void Awake()
    {
        m_IsPatchMode = true;
        // 1024 * 1024 * 1024 is 1,073,741,824 bytes (1 GiB), still within int range before
        // widening. CoroutinePatch later replaces this limit with six times the total bundle size.
        Int64 ACacheSize = 1024 * 1024 * 1024;
        Caching.maximumAvailableDiskSpace = ACacheSize;

        ZpGlobals.AssetM = this;
        m_Server = ZpAssetManager.SERVER.QA;

        // 기본 에셋 URL 설정
        m_AssetUrlRoot = m_ArrayAssetURL[(int)m_AssetURL];

        // Reads the stored counter and saves it plus one right away. The first launch sees 0 and
        // stores 1; the next sees 1 and stores 2.
        m_URLWildcardNumber = PlayerPrefs.GetInt("___ASSETMANAGER_URL_WILDCARD", 0);
        PlayerPrefs.SetInt("___ASSETMANAGER_URL_WILDCARD", m_URLWildcardNumber + 1);
        PlayerPrefs.Save();

        // 임시 사진 캐시 삭제
        String ADirectory = Application.temporaryCachePath + "/Picture/";
        ZpUtility.DeleteDirectory(ADirectory);

        // Created here rather than in Initialize, so cached prefabs outlive any number of
        // Initialize calls.
        m_DictionaryCached = new Dictionary<string, UnityEngine.Object>();

        // 권장 업데이트 건너뛰기 메시지 수신
        ZpEventListener.AddListener("MSG_SKIP_RECOMMANDED_UPDATE", this);
    }

    void Start ()
    {
    }

    /// <summary>
    /// Watchdog for CoroutinePatch. It samples m_ProgressPercent once a second and resets its timer
    /// whenever the value changes. If the value stays the same for more than 120 one-second ticks,
    /// it stops the patch and shows a dialog whose button quits the app. StopCoroutine by name only
    /// reaches a coroutine started by name, which is how StartPatch starts it.
    /// </summary>
    IEnumerator CoroutineCheckProgress()
    {
        float ATimeAccum = 0.0f;
        int APregressPREV = m_ProgressPercent;

        while (true)
        {
            if (APregressPREV != m_ProgressPercent)
            {
                ATimeAccum = 0.0f;
                APregressPREV = m_ProgressPercent;
            }
            else if (ATimeAccum > 120.0f)
            {
                StopCoroutine("CoroutinePatch");
                ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox,
                ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                // 리소스 패치가 지연되어 재시도 해야 합니다. 재시도를 위해 앱을 재시작해 주세요.
                ZpGlobalText.Instance.GetString( "AssetMProgressPaused" ),
                string.Empty,
                string.Empty );
                yield break;
            }
            else
            {
                ATimeAccum += 1.0f;
            }
            yield return new WaitForSeconds(1.0f);
        }
    }
    // 패치 서버 선정 - 주소 선정
    void MakeAssetURLFromServer( SERVER InServer )
    {        
        // Picks the CDN root, stores it in m_CDNRoot, then sets m_AssetUrlRoot to the data folder
        // plus the platform folder. With country C, QA and Android, the bundle root becomes
        // cdnRoot + "Resources/C/QA/Android/".
        if (ZpApplicationTxt.global_cdn_enable)
        {
            m_AssetUrlRoot = ZpApplicationTxt.global_cdn_url;
        }
        else
        {
            m_AssetUrlRoot = m_ArrayAssetURL[(int)m_AssetURL];
        }

        // m_CDNRoot must be set before the next line, because MakeDataURLFromServer builds on it.
        // Before the first call it still holds its placeholder text.
        m_CDNRoot = m_AssetUrlRoot;

        m_AssetUrlRoot = MakeDataURLFromServer( InServer ) + GetPlatformPath() + "/";
    }
    // 패치 서버 선정 - 주소 선정
    string MakeDataURLFromServer( SERVER InServer )
    {
        // Builds cdnRoot + "Resources/" + an optional country folder + a server folder. It reads
        // m_CDNRoot, so MakeAssetURLFromServer must have run first. With no country set the
        // country part is empty, so LIVE gives cdnRoot + "Resources/Live/".
        String AServerURL;
        AServerURL = m_CDNRoot;

        String CountryString = string.Empty;
        if( ZpGlobals.SceneM.m_Country != ZpSceneManager.RMCountry.NONE ) 
        {
            CountryString = ZpGlobals.SceneM.m_Country.ToString() + "/";
        }

        if (InServer == SERVER.QA )
        {
            AServerURL += "Resources/" + CountryString + "QA/";
        }
        else if (InServer == SERVER.QA_EXAM)
        {
            AServerURL += "Resources/" + CountryString + "Review/";
        }
        else
        {
            AServerURL += "Resources/" + CountryString + "Live/";
        }
        return AServerURL;
    }
    public string MakeDataURLFromServer()
    {
        return MakeDataURLFromServer(m_Server);
    }

    // 누설 금지
    void OnDestroy()
    {
        ZpGlobals.AssetM = null;
    }

    // 리소스 로딩에 사용할 캐시 Wildcard를 획득.
    public string GetURLWildcardNumber()
    {
        // Always returns an empty string, so URLs built with it get no suffix.
        return string.Empty;
    }

    /// <summary>
    /// Must run before any Load or Preload call, because those index m_DictionaryAssets and
    /// m_ArrayDictionaryLoaded directly. On the first call UnloadAssetAll returns at once, since
    /// the tables are still null. On later calls it unloads every open bundle, with its objects,
    /// before the tables are recreated.
    /// </summary>
    public void Initialize()
    {
        // 데이터 인스턴스 초기화
        UnloadAssetAll( true );

        // 리소스 로딩완료 비율 초기화
        m_ProgressPercent = 0;

        // AssetBundle 컨테이너 캐싱 테이블 초기화
        m_DictionaryAssets = new Dictionary<KIND, AssetBundle>();
        // One table per KIND value, so m_ArrayDictionaryLoaded[(int)kind] is valid for every kind
        // below END.
        m_ArrayDictionaryLoaded = new Dictionary<string, UnityEngine.Object>[(int)ZpAssetManager.KIND.END];
        for (int i = 0; i < (int)KIND.END; i++)
        {
            m_ArrayDictionaryLoaded[i] = new Dictionary<string, UnityEngine.Object>();
        }

        m_FileNameCurrent = ZpGlobalText.Instance.GetString("AssetMGameAssetReady");
    }

    // 패치 설정 다운로드 시작.
    public void DownloadPatchConfig()
    {
        if( m_AssetVersion < 0 )
        {
            Int64 AExternalAvailable = PlatformManager.instance.GetExternalAvailableSpaceInBytes() / 1024 / 1024;
        }
        // The coroutine is started by name. It runs the whole config and game-info sequence and
        // ends by broadcasting EVENT_PATCH_CONFIG_SUCCESS.
        StartCoroutine( "CoroutinePatchConfig" );
    }
    public void DownloadGameInfo()
    {
        // Cleared first so that a waiter such as CoroutinePatchConfig blocks until this run sets
        // it again.
        m_CompleteGameInfo = false;
        StartCoroutine("CoroutineGameInfo");
    }
    IEnumerator CoroutineNotify(IDictionary InDictionary)
    {
        bool IsEnabled = false;
        string AMessage = string.Empty;
        Int64 ADuration = 0;
        // Each key is optional and read with a direct cast. A value of the wrong type throws, and
        // the catch then turns the whole notice off instead of showing partial data.
        try
        {
            if(InDictionary.Contains("noti_enabled"))
            {
                IsEnabled = (bool)InDictionary["noti_enabled"];
            }
            
           if(InDictionary.Contains("noti_message"))
           {
               AMessage = (string)InDictionary["noti_message"];
           }
           if(InDictionary.Contains("noti_time"))
           {
               ADuration = (Int64)InDictionary["noti_time"];
           }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
            IsEnabled = false;
        }

        if (IsEnabled)
        {
            PlatformManager.instance.Alert(ZpGlobalText.Instance.GetString("GmCmdAnnounceNormal"),AMessage);
        }
        yield return null;
    }

    /// <summary>
    /// Parses the application text, narrows it to the platform's section and hands it to
    /// ZpApplicationTxt, which the URL helpers and CoroutinePatch read afterwards. On failure it
    /// marks m_FailedGameInfo and shows the quit dialog without checking the flag first, because it
    /// is the first download in CoroutineGameInfo.
    /// </summary>
    void DelegateApplicationTxt( bool success, string result, DateTime serverTime )
    {
        bool IsSuccess = false;
        if( success )
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize( Text ) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
            if( IsSuccess && objValue != null )
            {
                // iOS devices, and the editor set to iPhone, use the "ios" section. If the section
                // is missing, the whole object is used as it is.
                if(Application.platform == RuntimePlatform.IPhonePlayer 
                    || ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.iPhone )
                {
                    if( objValue.Contains( "ios" ) ) 
                    {                
                        ZpLog.Normal( ZpLog.E_Category.None, "ios" ); 
                        objValue = (IDictionary)objValue[ "ios" ];
                    }                                
                }
                else if( Application.platform == RuntimePlatform.Android
                         || ZpGlobals.SceneM.m_UseDevice == ZpSceneManager.RMDevice.Android )
                {                    
                    if( objValue.Contains( "aos" ) )
                    {                        
                        ZpLog.Normal( ZpLog.E_Category.None, "aos" );
                        objValue = (IDictionary)objValue[ "aos" ];
                    }
                }
                else
                {
                    // Any other platform and device setting falls back to the Android section.
                    if( objValue.Contains( "aos" ) )
                    {                        
                        ZpLog.Normal( ZpLog.E_Category.None, "aos" );
                        objValue = (IDictionary)objValue[ "aos" ];
                    }                    
                }

                ZpApplicationTxt.Initialize(objValue);
                ZpLog.Normal( ZpLog.E_Category.None, string.Format("ServerTime:  {0}",serverTime.ToString()) );
                // The flag is replaced by ZpUtility.CheckEventTime's result for the server time
                // and the configured start and end times. Because this only runs while the flag is
                // true, it can only turn the flag off here, never on.
                if(ZpApplicationTxt.hundred_million_enable)
                {
                    ZpApplicationTxt.hundred_million_enable = ZpUtility.CheckEventTime(serverTime, ZpApplicationTxt.hundred_million_start_time, ZpApplicationTxt.hundred_million_end_time);
                }
            }
        }
        else
        {
            m_FailedGameInfo = true;
            ZpGlobals.GlobalGUI.CreateDialog( ZpGlobalGUI.DialogType.MessageBox,
                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                 // 게임 업데이트 체크에 실패하였습니다. 게임 종료 합니다.
                                 ZpGlobalText.Instance.GetString( "PatchConfigFail" ),
                                 ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice"),
                                 string.Empty );
        }        
    }

    void DelegateApplicationNoti( bool success, string result, DateTime serverTime )
    {
        bool IsSuccess = false;
        if( success )
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize( Text ) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
            if( IsSuccess )
            {
                // Unlike DelegateApplicationTxt, only the real platform is checked here, so the
                // editor always reads the "aos" section. A parse error, or a missing section,
                // shows no notice.
                if(Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    if( objValue.Contains( "ios" ) )
                    {
                        objValue = (IDictionary)objValue[ "ios" ];
                        if( objValue != null )
                        {
                            // 공지 출력
                            StartCoroutine("CoroutineNotify", objValue);
                        }
                    }
                }
				else
				{
					if( objValue.Contains( "aos" ) )
					{
						objValue = (IDictionary)objValue[ "aos" ];
						if( objValue != null )
						{
							// 공지 출력
							StartCoroutine("CoroutineNotify", objValue);
						}
					}
				}
            }
        }
        else
        {
            // Shows the quit dialog only if no earlier game-info download failed in this run, so
            // the user sees one dialog instead of several.
            if (!m_FailedGameInfo)
            {
                m_FailedGameInfo = true;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                     ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                     // 게임 업데이트 체크에 실패하였습니다. 게임 종료 합니다.
                                     ZpGlobalText.Instance.GetString("PatchConfigFail"),
                                     ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice"),
                                     string.Empty);
            }
        }
    }

    void DelegateApplicationIntro( bool success, string result, DateTime serverTime )
    {
        bool IsSuccess = false;
        if( success )
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize( Text ) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception ex)
            {
				Debug.LogError(ex.Message);
            }
            if( IsSuccess )
            {
                // The parsed intro object is passed on as it is, even when the JSON was not an
                // object and the cast left it null.
                ZpGUIAssetDownloadIntro.SetIntroDictionary( objValue );
            }
        }
        else
        {
            if (!m_FailedGameInfo)
            {
                m_FailedGameInfo = true;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                     ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                     // 게임 업데이트 체크에 실패하였습니다. 게임 종료 합니다.
                                     ZpGlobalText.Instance.GetString("PatchConfigFail"),
                                     ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice"),
                                     string.Empty);
            }
        }
    }


    void DelegateApplicationUCC(bool success, string result, DateTime serverTime)
    {
        bool IsSuccess = false;
        if (success)
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize(Text) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
            if (IsSuccess)
            {
                ZpGUIUCCMessage.SetUserStoryDictionary(objValue);
            }
        }
        else
        {
            if (!m_FailedGameInfo)
            {
                m_FailedGameInfo = true;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                     ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                     // 게임 업데이트 체크에 실패하였습니다. 게임 종료 합니다.
                                     ZpGlobalText.Instance.GetString("PatchConfigFail"),
                                     ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice"),
                                     string.Empty);
            }
        }
    }    

    /// <summary>
    /// Fetches four text files in a fixed order, waiting for each download and its delegate to
    /// finish before starting the next. m_FailedGameInfo is reset first and set by any failing
    /// delegate, so m_CompleteGameInfo becomes true only when all four succeed and otherwise stays
    /// false.
    /// </summary>
    IEnumerator CoroutineGameInfo()
    {
        m_FailedGameInfo = false;

        MakeAssetURLFromServer(m_Server);

        string ADownloadURL = MakeDataURLFromServer( m_Server );
        ADownloadURL += m_ConstApplicationTxtPath;

        // 각종 정보에 대한 다운로드.
        yield return StartCoroutine(DownloadStringFromURL(ADownloadURL, 5, DelegateApplicationTxt));

        // The root is rebuilt before each download because DelegateApplicationTxt reinitializes
        // ZpApplicationTxt, whose global CDN settings MakeAssetURLFromServer reads.
        MakeAssetURLFromServer(m_Server);

        ADownloadURL = MakeDataURLFromServer( m_Server );
        ADownloadURL += m_ConstNotifyTxtPath;

        // 각종 정보에 대한 다운로드.
        yield return StartCoroutine(DownloadStringFromURL(ADownloadURL, 5, DelegateApplicationNoti));

        MakeAssetURLFromServer(m_Server);

        ADownloadURL = MakeDataURLFromServer(m_Server);
        ADownloadURL += m_ConstIntroTxtPath;

        // 각종 정보에 대한 다운로드.
        yield return StartCoroutine(DownloadStringFromURL(ADownloadURL, 5, DelegateApplicationIntro));

        ADownloadURL = MakeDataURLFromServer(m_Server);
        ADownloadURL += m_ConstUserStoryPath;
        //여기서부터 UCC
        yield return StartCoroutine(DownloadStringFromURL(ADownloadURL, 5, DelegateApplicationUCC));

        // 모두 실패 없이 다운 받으면 성공 처리.
        if (!m_FailedGameInfo)
        {
            m_CompleteGameInfo = true;
        }

        yield break;
    }

    string RemovePremable( string InText )
    {
        // 프리앰블 이슈
        String objPremble = null;
        // The UTF-8 preamble is the three BOM bytes. Decoded, they form a one-character string, so
        // objPremble.Length is 1.
        Byte[] bPreamble = Encoding.UTF8.GetPreamble();
        if (bPreamble != null && bPreamble.Length > 0)
        {
            objPremble = Encoding.UTF8.GetString(bPreamble);
        }

        // 파일 앞에 UTF8 Premble 이 존재하면 지워준다
        if (objPremble != null && objPremble.Length > 0 &&
            objPremble.Length < InText.Length)
        {
            InText = InText.Remove(0, objPremble.Length);
        }
        return InText;
    }

    /// <summary>
    /// Stores the parsed platform config in m_Config for CoroutinePatchConfig. If the text does not
    /// parse, m_Config stays null, because it was cleared before the download, and
    /// CoroutinePatchConfig then ends without broadcasting EVENT_PATCH_CONFIG_SUCCESS.
    /// </summary>
    void DelegateConfig(bool success, string result, DateTime serverTime)
    {
        bool IsSuccess = false;
        if (success)
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize(Text) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
            if (IsSuccess)
            {
                m_Config = objValue;
            }
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                 // 게임 업데이트 체크에 실패하였습니다. 게임 종료 합니다.
                                 ZpGlobalText.Instance.GetString("PatchConfigFail"),
                                 ZpGlobals.s_ScriptCSVGlobalText.GetString("Notice"),
                                 string.Empty);
            StopWaitingCircle();
        }
    }
    /// <summary>
    /// Drives startup up to the point where patching can begin. It shows a waiting box, downloads
    /// the platform config from the LIVE CDN root and picks a server from the versions in it. It
    /// then points the network at the session server and waits for CoroutineGameInfo. Every
    /// blocking step waits by yielding, so the coroutine can stay suspended indefinitely on a
    /// force-update dialog or an unanswered prompt.
    /// </summary>
    IEnumerator CoroutinePatchConfig()
    {
        String AConfigText = null;
        int ARetryCount = 0;
        bool IsSuccess = false;

        GameObject AMessageObject = ZpGlobals.GlobalGUI.CreateDialog(
            ZpGlobalGUI.DialogType.TweetBox,
            ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.None,
            // 업데이트 정보 확인 중입니다.
            ZpGlobalText.Instance.GetString("AssetMWaitPatchInfo"),
            string.Empty, string.Empty);

        yield return null;
        StartWaitingCircle();

        // 공통 패치 설정 
        String APlaform = GetPlatformPath();
        // The config always comes from the CDN root computed for LIVE, because the real server is
        // not known until the config is read. Only m_CDNRoot is used from this call.
        MakeAssetURLFromServer(SERVER.LIVE);

        m_Config = null;
        string AConfigURL = m_CDNRoot + m_ConstPatchConfigName + "_" + APlaform + ".txt";

        yield return StartCoroutine(DownloadStringFromURL(AConfigURL, 5, DelegateConfig));

        if (m_Config != null)
        {
            // Proceeds when the config's "use" value is 0 or the scene manager selects a
            // non-default connection mode. Otherwise the config's "text" is shown in a quit
            // dialog. "use" is cast directly, so it must be present and an integer.
            bool CheckConfig = (Int64)m_Config["use"] == 0 || 
                ZpGlobals.SceneM.m_ServerConnect != ZpSceneManager.RMServerConnect.DEFAULT;

            if (CheckConfig)
            {
                Int64 APort = 0;
                Int64 AVersionRequiredSeason = 0;
                Int64 AVersionRequiredMajor = 0;
                Int64 AVersionRequiredMinor = 0;
                Int64 AVersionQA_ExamSeason = 0;
                Int64 AVersionQA_ExamMajor = 0;
                Int64 AVersionQA_ExamMinor = 0;

                String AAddress = "192.168.0.183";
                String AAddress_QA = "192.168.0.183";
                String AAddress_QA_Exam = "192.168.0.183";

                String AAddress_EXCEPTION = string.Empty;
                String AAddress_QA_EXCEPTION = string.Empty;

                ZpUtility.ParseDict(m_Config, "domain", ref AAddress);
                ZpUtility.ParseDict(m_Config, "domain_QA", ref AAddress_QA);
                ZpUtility.ParseDict(m_Config, "domain_QA_Exam", ref AAddress_QA_Exam);
                ZpUtility.ParseDict(m_Config, "domain_Exception", ref AAddress_EXCEPTION);
                ZpUtility.ParseDict(m_Config, "domain_QA_Exception", ref AAddress_QA_EXCEPTION);

                ZpUtility.ParseDict(m_Config, "port", ref APort);
                ZpUtility.ParseDict(m_Config, "version_required_season", ref AVersionRequiredSeason);
                ZpUtility.ParseDict(m_Config, "version_required_major", ref AVersionRequiredMajor);
                ZpUtility.ParseDict(m_Config, "version_required_minor", ref AVersionRequiredMinor);
                ZpUtility.ParseDict(m_Config, "version_review_season", ref AVersionQA_ExamSeason);
                ZpUtility.ParseDict(m_Config, "version_review_major", ref AVersionQA_ExamMajor);
                ZpUtility.ParseDict(m_Config, "version_review_minor", ref AVersionQA_ExamMinor);

                ZpUtility.ParseDict(m_Config, "clean_image_cache", ref m_CleanImageCache);
                ZpUtility.ParseDict(m_Config, "check_speed_hack", ref m_CheckSpeedHack);                

                ZpLog.CrashURL = AAddress_EXCEPTION;
                ZpLog.CrashURLQA = AAddress_QA_EXCEPTION;

                // The six version numbers are narrowed to Int16 and passed to the scene manager.
                // Its answer sets m_Server and therefore every later data URL.
                m_Server = ZpGlobals.SceneM.DecideSeverFromVersion((Int16)AVersionRequiredSeason, (Int16)AVersionRequiredMajor, (Int16)AVersionRequiredMinor,
                                                                    (Int16)AVersionQA_ExamSeason, (Int16)AVersionQA_ExamMajor, (Int16)AVersionQA_ExamMinor);

                if (m_Server == SERVER.FORCE_PATCH)
                {
                    // 패치를 종료하고 강제 업데이트를 진행합니다.
                    StopWaitingCircle();
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose,
                                                     // 강제 업데이트 하러 마켓 이동
                                                     "MSG_ONVERSION_GOTO_MARKET",
                                                     string.Empty,
                                                     ZpGlobalText.Instance.GetString("VersionCheckMessageRequired"),
                                                     ZpGlobalText.Instance.GetString("VersionCheckMessageTitle"));
                    // Never exits. The coroutine parks here while the no-close dialog sends the
                    // user to the store, so startup cannot continue past a forced update.
                    while (true)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }
                }

                Int16 AVersion = ZpNetwork.GetVersion_RECOMMENDED();
                // Only on LIVE, and only the minor number is compared: a recommended client
                // version below version_required_minor brings up a yes/no prompt. The dialog is
                // given MSG_SKIP_RECOMMANDED_UPDATE as its second action, and the loop below polls
                // the flag that handler sets, once a second.
                if (m_Server == SERVER.LIVE && AVersion < (Int16)AVersionRequiredMinor)
                {
                    StopWaitingCircle();
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo,
                                                     // 강제 업데이트 하러 마켓 이동
                                                     "MSG_ONVERSION_GOTO_MARKET",
                                                     // 업데이트를 건너 뛰고 계속 진행 
                                                     "MSG_SKIP_RECOMMANDED_UPDATE",
                                                     // 업데이트가 필요합니다. - 요청된 버전보다 낮음.
                                                     ZpGlobalText.Instance.GetString("VersionCheckMessageRecommended"),
                                                     // 버전 업그레이드 권장
                                                     ZpGlobalText.Instance.GetString("VersionCheckMessageTitle"));

                    while (!m_SkipRecommandedUpdate)
                    {
                        yield return new WaitForSeconds(1.0f);
                    }
                    // Reset so that a later prompt waits again.
                    m_SkipRecommandedUpdate = false;
                }

                // LIVE uses the main domain, as does any other value reaching the else branch.
                // FORCE_PATCH never gets here, because of the endless wait above.
                if (m_Server == SERVER.QA)
                {
                    m_AddressSessionServer = AAddress_QA;
                }
                else if (m_Server == SERVER.QA_EXAM)
                {
                    m_AddressSessionServer = AAddress_QA_Exam;
                }
                else
                {
                    m_AddressSessionServer = AAddress;
                }

                // The zone is "real" only for LIVE, and "dev" for QA and QA_EXAM.
                ZpConst.ZONE = (m_Server == SERVER.LIVE ? "real" : "dev");
                PlatformManager.instance.SetAppString(ZpConst.GAME_CODE, ZpConst.APP_ID, ZpConst.ZONE, ZpConst.SENDERID, ZpConst.VERSION, ZpConst.BANNER, ZpConst.MARKET);

                // Rebuilds the asset root for the chosen server, since it was last built for LIVE
                // above. From here on, GetURL and CoroutinePatch read m_AssetUrlRoot.
                MakeAssetURLFromServer(m_Server);

                ZpGlobals.Network.SetConnectionInfoTCP_Login(m_AddressSessionServer, (int)APort);

                DownloadGameInfo();

                // If any game-info download fails, m_CompleteGameInfo stays false and this loop
                // keeps waiting while the quit dialog is shown.
                while (!m_CompleteGameInfo)
                {
                    yield return null;
                }
                StopWaitingCircle();

                ZpEventListener.Broadcast("EVENT_PATCH_CONFIG_SUCCESS");
            }
            else
            {
                if (AMessageObject != null)
                {
                    Destroy(AMessageObject);
                    AMessageObject = null;
                }
                // 업데이트 체크에 실패 하였습니다. 게임 종료 합니다.
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                 (string)m_Config["text"],
                                                 string.Empty, 
                                                 string.Empty);
                StopWaitingCircle();
            }
        }

        yield break;
    }

    /// <summary>
    /// Sets the flag that CoroutinePatchConfig polls while the recommended-update prompt is open.
    /// Awake registers this component for the message with the same name.
    /// </summary>
    void MSG_SKIP_RECOMMANDED_UPDATE()
    {
        m_SkipRecommandedUpdate = true;
    }

    public void StartPatch()
    {
        StartCoroutine( "CoroutinePatch" );
    }

    /// <summary>
    /// Bundle URL = m_AssetUrlRoot + name + ".RMASSET", so track A gives root + "TRACK_A.RMASSET".
    /// </summary>
    String GetURL(string assetname)
    {
        return m_AssetUrlRoot + assetname + ZpAssetManager.m_ConstAssetBundleExtention;
    }

    /// <summary>
    /// Parses the version file into m_Version, m_CRC, m_TrackCRC and m_AssetSize. Parse errors are
    /// swallowed here. A missing or non-object result clears m_Version and shows the quit dialog,
    /// and CoroutinePatch stops when it sees m_Version null. VERSION, CRC, CRC.TRACK and SIZE are
    /// cast directly, so each must exist with that shape.
    /// </summary>
    void DelegateVersion(bool success, string result, DateTime serverTime)
    {
        bool IsSuccess = false;
        if (success)
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize(Text) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception)
            {
            }
            if (IsSuccess && objValue != null)
            {
				Dictionary<string, object> objVersion = (Dictionary<string, object>)objValue["VERSION"];              
				m_Version = objVersion;

				IDictionary objCRC = (Dictionary<string, object>)objValue["CRC"];               
				
				Dictionary<string, object> objTRACK = (Dictionary<string, object>)objCRC["TRACK"];
				
				m_TrackCRC = new Dictionary<string, uint>();
				m_CRC = new Dictionary<string, uint>();
                
				foreach( KeyValuePair<string, object> Item in objTRACK )
				{
					// MiniJSON returns integers as Int64, so each value is unboxed as Int64 before
					// being narrowed to uint.
					m_TrackCRC.Add(Item.Key, (uint)(Int64)Item.Value);
				}

                // Every kind except TRACK gets an entry. A kind missing from the CRC object is
                // stored as 0: with no "ICON" key, m_CRC["ICON"] is 0. LoadFromCacheOrDownload
                // skips the CRC check when the CRC is 0.
                for (KIND_PATCH AKind = KIND_PATCH.CSV; AKind < KIND_PATCH.END; ++AKind)
                {
                    if (AKind != KIND_PATCH.TRACK)
                    {
                        if (objCRC.Contains(AKind.ToString()))
                        {
                            m_CRC[AKind.ToString()] = (uint)(Int64)objCRC[AKind.ToString()];
                        }
                        else
                        {
                            m_CRC[AKind.ToString()] = (uint)0;
                        }
                    }
                }

				Dictionary<string, object> objSIZE = (Dictionary<string, object>)objValue["SIZE"];
				m_AssetSize = objSIZE;
            }
            else
            {
                m_Version = null;
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                 // 에셋번들 버전 체크에 실패하였습니다. 게임 종료 합니다.
                                                 ZpGlobalText.Instance.GetString("AssetMGameUpdateFail"),
                                                 string.Empty, 
                                                 string.Empty);
            }
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                             ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                             // 에셋번들 버전 체크에 실패하였습니다. 게임 종료 합니다.
                                             ZpGlobalText.Instance.GetString("AssetMGameUpdateFail"),
                                             string.Empty, 
                                             string.Empty);
        }
    }
    /// <summary>
    /// Replaces m_CRC with the raw parsed object from a separate CRC file, and shows the same quit
    /// dialog as DelegateVersion on failure. DelegateTRACKCRC below does the same for m_TrackCRC.
    /// </summary>
    void DelegateCRC(bool success, string result, DateTime serverTime)
    {
        bool IsSuccess = false;
        if (success)
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize(Text) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception)
            {
            }
            if (IsSuccess)
            {
                m_CRC = objValue;
            }
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                             ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                             // 에셋번들 버전 체크에 실패하였습니다. 게임 종료 합니다.
                                             ZpGlobalText.Instance.GetString("AssetMGameUpdateFail"),
                                             string.Empty,
                                             string.Empty);
        }
    }
    void DelegateTRACKCRC(bool success, string result, DateTime serverTime)
    {
        bool IsSuccess = false;
        if (success)
        {
            string Text = ZpUtility.GetStringNoBOM(result);
            IDictionary objValue = null;
            try
            {
				objValue = MiniJSON.Json.Deserialize(Text) as IDictionary;                
                IsSuccess = true;
            }
            catch (Exception)
            {
            }
            if (IsSuccess)
            {
                m_TrackCRC = objValue;
            }
        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                             ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                             // 에셋번들 버전 체크에 실패하였습니다. 게임 종료 합니다.
                                             ZpGlobalText.Instance.GetString("AssetMGameUpdateFail"),
                                             string.Empty,
                                             string.Empty);
        }
    }
    
    /// <summary>
    /// Brings every patchable bundle up to the versions named in the version file. It first builds
    /// parallel lists of the bundles whose PlayerPrefs marker or Unity cache entry is stale, then
    /// sorts them by size. It downloads them one at a time with retries and unloads each bundle as
    /// soon as it arrives, so only the cached copy remains. m_IsPatchComplete is set only when no
    /// bundle failed.
    /// </summary>
    IEnumerator CoroutinePatch()
    {
        // 리셋 업데이트 실패
        m_UpdateErrorOccured = false;
        m_IsPatchNeed = false;
        // "게임 업데이트 정보를 확인 합니다."
        m_FileNameCurrent = ZpGlobalText.Instance.GetString("AssetMGameAssetETC");
        m_ProgressBase = 0;
        m_ProgressPercent = 0;

        // Wipes every cached bundle, so every kind fails the cache check below and is downloaded
        // again.
        if (m_ForceCacheClean)
        {
            Caching.CleanCache();
        }

        if (m_CleanImageCache)
        {
            ZpUtility.CleanImageCache();
        }


        if (!ZpApplicationTxt.hash_cache_enable)
        {
            //해시 폴더 삭제
            String ADirectory = Application.temporaryCachePath + "/Hash/";
            ZpUtility.DeleteDirectory(ADirectory);
        }

        // 최신 버전 다운로드
        String AURLVersion = m_AssetUrlRoot + m_ConstVersionFileName + GetURLWildcardNumber();
        yield return StartCoroutine(DownloadStringFromURL(AURLVersion, 5, DelegateVersion));
        // Stops early when DelegateVersion left m_Version null. m_UpdateErrorOccured then reports
        // the failed patch.
        if (m_Version == null)
        {
            m_UpdateErrorOccured = true;
            yield break;
        }

        // 리소스 업데이트
        int ATotalCount = 0, ACurrentCount = 0;
        // SumSize adds the size of every bundle, cached or not, and later sets the cache limit.
        // UInt32 addition here is unchecked, so totals past 4,294,967,295 bytes wrap around.
        UInt32 SumSize = 0;

        // Six parallel lists describe one pending download per index. Every add and every swap
        // must touch all six lists so the entries stay aligned.
        List<string> DownloadAssetPaths = new List<string>();
        List<string> DownloadAssetName = new List<string>();
        List<int> DownloadAssetVersions = new List<int>();
        List<UInt32> DownloadAssetCRCs = new List<UInt32>();
        List<UInt32> DownloadAssetSizes = new List<UInt32>();
        List<KIND_PATCH> DownloadAssetKinds = new List<KIND_PATCH>();        

        for (KIND_PATCH AKind = KIND_PATCH.CSV; AKind < KIND_PATCH.END; ++AKind)
        {
            // Every KIND_PATCH name, TRACK included, must be a key in m_Version. TRACK's single
            // version is shared by all the track bundles below.
            Int32 AVersion = (Int32)(Int64)m_Version[AKind.ToString()];
            UInt32 ASIZE = 0;

            if (!string.Equals(AKind.ToString(), KIND.TRACK.ToString()))
            {
                string assetname = AKind.ToString();
                string APath = GetURL(assetname);

                uint ACRC = (uint)m_CRC[AKind.ToString()];

                ASIZE = (uint)(Int64)m_AssetSize[assetname];
                SumSize += ASIZE;

                // The marker is "version_crc": version 7 with CRC 123456 gives "7_123456". It is
                // stored under the bundle name in PlayerPrefs after a successful download.
                string CacheValue = AVersion.ToString() + "_" + ACRC.ToString();
                string CachedMark = PlayerPrefs.GetString(assetname);

                Debug.Log(string.Format("{0} {1} {2}", assetname, CacheValue, CachedMark));

                // A bundle is skipped only when the stored marker matches and Unity also reports
                // that version as cached. A new CRC with the same version fails the marker test
                // and forces a download. MarkAsUsed refreshes the cached entry's last-used time.
                bool bMatch = CacheValue.Equals(CachedMark);
                bool bVersioned = Caching.IsVersionCached(APath, AVersion);
                if (bMatch && bVersioned)
                {
                    Caching.MarkAsUsed(APath, AVersion);
                    Debug.Log("Pass");
                }
                else
                {
                    Debug.Log(string.Format(" Add Match : {0}, Versioned : {1}", bMatch.ToString(), bVersioned.ToString()));
                    DownloadAssetPaths.Add(APath);
                    DownloadAssetName.Add(assetname);
                    DownloadAssetVersions.Add(AVersion);
                    DownloadAssetCRCs.Add(ACRC);
                    DownloadAssetSizes.Add(ASIZE);
                    DownloadAssetKinds.Add(AKind);
                    ++ATotalCount;
                    yield return null;
                }
            }
            else
            {
                // Each track is its own bundle, named "TRACK_" plus the m_TrackCRC key: key A
                // gives TRACK_A. m_AssetSize must hold a size under that same name.
                foreach (DictionaryEntry pair in m_TrackCRC)
                {
                    string trackname = (string)pair.Key;

                    string assetname = "TRACK_" + trackname;
                    string APath = GetURL(assetname);

                    // Unboxed as uint, matching the uint dictionary that DelegateVersion builds.
                    uint ACRC = (uint)pair.Value;

                    ASIZE = (uint)(Int64)m_AssetSize[assetname];
                    SumSize += ASIZE;

                    string CacheValue = AVersion.ToString() + "_" + ACRC.ToString();
                    string CachedMark = PlayerPrefs.GetString(assetname);

                    Debug.Log(string.Format("{0} {1} {2}", trackname, CacheValue, CachedMark));

                    bool bMatch = CacheValue.Equals(CachedMark);
                    bool bVersioned = Caching.IsVersionCached(APath, AVersion);
                    if (bMatch && bVersioned)
                    {
                        Caching.MarkAsUsed(APath, AVersion);
                        Debug.Log("Pass");
                    }
                    else
                    {
                        Debug.Log(string.Format(" Add Match : {0}, Versioned : {1}", bMatch.ToString(), bVersioned.ToString()));
                        DownloadAssetPaths.Add(APath);
                        DownloadAssetName.Add(assetname);
                        DownloadAssetVersions.Add(AVersion);
                        DownloadAssetCRCs.Add(ACRC);
                        DownloadAssetSizes.Add(ASIZE);
                        DownloadAssetKinds.Add(AKind);
                        ++ATotalCount;
                        yield return null;
                    }
                }
            }
        }
        int PatchCount = 1;
        // Only a run that queues at least one bundle counts as a patch, for the PATCH_COUNT
        // statistic and for the start and end log calls.
        m_IsPatchNeed = DownloadAssetSizes.Count > 0 ? true : false;
        float fPatchStartTime = Time.time;

        if( m_IsPatchNeed == true )
        {
            PatchCount = ZpPlayerPrefs.GetInt( "PATCH_COUNT", 1 );
            Boong3LogAPI.PatchStart( ZpRealTime.NowRealTime(), ZpConst.OS, PatchCount );
		}

		// 얼마 되지 않는 양이므로 버블 정렬로 크기순 정렬.
		for (int i = DownloadAssetSizes.Count - 1; i > 0; --i)
		{
            for (int j = 0; j < i; ++j)
            {
                // Bubble sort on size, ascending while m_AssetAscendingSort is true, so small
                // bundles download first. Sizes 30, 10, 20 end as 10, 20, 30; with the flag off
                // the comparison is inverted and gives 30, 20, 10.
                bool bSort = DownloadAssetSizes[j] > DownloadAssetSizes[j + 1];
                if (!m_AssetAscendingSort)
                {
                    bSort = !bSort;
                }

                if (bSort)
                {
                    // Swap
                    {
                        string temp = DownloadAssetPaths[j];
                        DownloadAssetPaths[j] = DownloadAssetPaths[j + 1];
                        DownloadAssetPaths[j + 1] = temp;
                    }
                    {
                        string temp = DownloadAssetName[j];
                        DownloadAssetName[j] = DownloadAssetName[j + 1];
                        DownloadAssetName[j + 1] = temp;
                    }
                    {
                        int temp = DownloadAssetVersions[j];
                        DownloadAssetVersions[j] = DownloadAssetVersions[j + 1];
                        DownloadAssetVersions[j + 1] = temp;
                    }
                    {
                        uint temp = DownloadAssetCRCs[j];
                        DownloadAssetCRCs[j] = DownloadAssetCRCs[j + 1];
                        DownloadAssetCRCs[j + 1] = temp;
                    }
                    {
                        uint temp = DownloadAssetSizes[j];
                        DownloadAssetSizes[j] = DownloadAssetSizes[j + 1];
                        DownloadAssetSizes[j + 1] = temp;
                    }
                    {
                        KIND_PATCH temp = DownloadAssetKinds[j];
                        DownloadAssetKinds[j] = DownloadAssetKinds[j + 1];
                        DownloadAssetKinds[j + 1] = temp;
                    }
                }
            }            
		}

		// 다운 로드 자원 크기에 따른 캐시 최대치 갱신
		Int64 ACacheSizeWanted = ((Int64)SumSize) * 6;
		// The cache limit becomes six times the total size of all listed bundles, cached or not,
		// so a 200 MB total gives 1,200 MB. This replaces the 1 GiB set in Awake.
		Caching.maximumAvailableDiskSpace = ACacheSizeWanted;

		for (int i = 0; i < DownloadAssetPaths.Count; ++i)
        {
            // Releases the previous bundle's request before the next one starts.
            if (m_WWWDownload != null)
            {
                m_WWWDownload.Dispose();
                m_WWWDownload = null;
            }

            Int32 AVersion = DownloadAssetVersions[i];            
            string APath = DownloadAssetPaths[i];
            String AAsset = DownloadAssetName[i];
            UInt32 ACRC = DownloadAssetCRCs[i];
            UInt32 ASize = DownloadAssetSizes[i];
            KIND_PATCH AKind = DownloadAssetKinds[i];

            m_AssetType = AKind.ToString();
            m_AssetVersions = AVersion.ToString();
            m_AssetCRC = ACRC.ToString();

            ++ACurrentCount;
            // Random.Range with int bounds yields 0 to Int32.MaxValue - 1, and % 10 maps that to
            // 0-9. This picks one of ten keys, AssetMFiledownMessage0 to AssetMFiledownMessage9.
            Int32 ARandomValue = UnityEngine.Random.Range(0, Int32.MaxValue) % 10;
            string AMessageDownload = ZpGlobalText.Instance.GetString("AssetMFiledownMessage" + ARandomValue.ToString());
            m_FileNameCurrent = AMessageDownload + " (" + ACurrentCount.ToString() + "/" + ATotalCount.ToString() + ")";

            Debug.Log(string.Format("{0} {1} {2}", APath, AVersion.ToString(), ACRC.ToString()));

            m_ProgressBase = 0;

            // Outer loop: a round of up to five attempts, then a retry dialog, repeated until one
            // attempt succeeds. It never gives up, so the patch moves on to the next bundle only
            // after a successful download.
            while (true)
            {
                while (!Caching.ready)
                {
                    yield return null;
                }

                int nRetryCount = 0;
                // Each attempt asks Unity for the bundle at this version and CRC, starts
                // ZpUtility.CoroutineWWW on it and waits through ZpUtility.WaitForWWW with the
                // expected size. An empty error ends the round. Otherwise the request is disposed
                // and the next attempt follows one second later.
                while (nRetryCount < 5)
                {
                    m_WWWDownload = WWW.LoadFromCacheOrDownload(APath, AVersion, ACRC);
                    m_WWWDownload.threadPriority = ThreadPriority.Normal;
                    StartCoroutine(ZpUtility.CoroutineWWW(m_WWWDownload));

                    string txt = string.Format("{0}/{1}", ACurrentCount, ATotalCount);
                    SetPatchString(txt);

                    yield return StartCoroutine(ZpUtility.WaitForWWW(m_WWWDownload, ASize));
                    if( string.IsNullOrEmpty( m_WWWDownload.error ) )
                    {
                        break;
                    }

                    // Keeps the percent reached so far as the base for the next attempt.
                    m_ProgressBase = m_ProgressPercent;

                    Debug.Log(string.Format("Path : {0}", APath));
                    Debug.Log(string.Format("{0}", m_WWWDownload.error));
                    m_WWWDownload.Dispose();
                    m_WWWDownload = null;
                    yield return new WaitForSeconds(1.0f);
                    ++nRetryCount;
                }

                // After five failures m_WWWDownload is null, so the else branch runs. A success
                // leaves a finished request with no error.
                if (m_WWWDownload != null && m_WWWDownload.isDone && string.IsNullOrEmpty(m_WWWDownload.error))
                {
                    while (!Caching.ready)
                    {
                        yield return null;
                    }
                    yield return null;
                    break; // over while
                }
                else
                {
                    // Waits until the retry popup object is destroyed, then one more second,
                    // before the next round.
                    GameObject popup = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, ZpGlobalText.Instance.GetString("InternetAccessRetry"), ZpGlobalText.Instance.GetString("Notice"));

                    while (popup != null)
                    {
                        yield return null; //wait
                    }
                    yield return new WaitForSeconds(1.0f);

                    Caching.IsVersionCached(APath, AVersion);
                }
            }

            // A request that holds a bundle counts as installed. The bundle is unloaded with its
            // objects at once, and LoadIfNotLoaded reopens it from Unity's cache when it is
            // needed. A request without a bundle sets m_UpdateErrorOccured, and the loop moves on.
            if (m_WWWDownload.assetBundle)
            {
                // 패치 완료전 강제 언로드 실행.
                m_WWWDownload.assetBundle.Unload(true);

                Resources.UnloadUnusedAssets();

                while (!Caching.ready)
                {
                    yield return null;
                }

                Caching.MarkAsUsed(APath, AVersion);
                // The marker is written only after the cache is ready again and the entry is
                // marked used. A run interrupted before this point finds no marker and downloads
                // the bundle again.
                PlayerPrefs.SetString(AAsset, AVersion.ToString() + "_" + ACRC.ToString());
                PlayerPrefs.Save();

                // A fresh CSV bundle holds the text tables, so the global text and URL tables are
                // reloaded at once. The download messages for the remaining bundles then come from
                // the new text.
                if (AKind == KIND_PATCH.CSV)
                {
                    // AssetBundle 스트링 다시 읽기
                    ZpGlobalText.Instance.Initialize();
                    ZpGlobalURL.Instance.Initialize();
                }
            }
            else
            {
                m_UpdateErrorOccured = true;
            }
            // Each bundle reports 100 when it completes; m_ProgressBase goes back to 0 when the
            // next bundle starts.
            m_ProgressPercent = 100;
            yield return null;
        } // forEach

        if (m_WWWDownload != null)
        {
            m_WWWDownload.Dispose();
            m_WWWDownload = null;
        }

		if( m_IsPatchNeed == true )
        {
            float fPatchEndTime = Time.time - fPatchStartTime;            

            Boong3LogAPI.PatchEnd( ZpRealTime.NowRealTime(), ZpConst.OS, (int)fPatchEndTime, PatchCount );
            // The counter read before the downloads is logged, then saved incremented, so the
            // first patch logs 1 and stores 2.
            ZpPlayerPrefs.SetInt( "PATCH_COUNT", ++PatchCount );
            ZpPlayerPrefs.Save();
		}

        // 업데이트 에러가 없다면
        if (!m_UpdateErrorOccured)
        {
            // Runs only when no bundle failed. m_IsPatchComplete is set last, after bone resources
            // are preloaded and a 0.75-second pause.
            ZpFactory.PreloadBoneResource();

            m_ProgressPercent = 100;

            // "게임 데이터 초기화 합니다."
            m_FileNameCurrent = ZpGlobalText.Instance.GetString("AssetMUpdateComplete");

            ZpLog.Warning(ZpLog.E_Category.None, "File Precache Complete.....");
            yield return new WaitForSeconds(0.75f);

            m_IsPatchComplete = true;
        }

        yield return null;
    }

    // 에셋 배치
    public void LoadIfNotLoaded( KIND InAssetKind, Type InType )
    {
        // Opens a kind's bundle once and keeps it in m_DictionaryAssets until UnloadAsset. While
        // m_Version is null, before the patch has parsed the version file, it does nothing.
        // Version and CRC come from the patch data, so the request names the same copy that
        // CoroutinePatch put in Unity's cache.
        if( ! m_DictionaryAssets.ContainsKey( InAssetKind ) && m_Version != null)
        {
            String AURL;
            Int32 AVersion = (Int32)(Int64)m_Version[InAssetKind.ToString()];
            uint ACRC;

            if (InAssetKind != KIND.TRACK)
            {
                AURL = GetURL(InAssetKind.ToString());
                ACRC = (uint)m_CRC[InAssetKind.ToString()];
            }
            else
            {
                // The track bundle is chosen by the scene being loaded: scene "Desert" becomes
                // TRACK_DESERT. Its CRC is looked up under the upper-case name, so m_TrackCRC keys
                // must be upper-case.
                string TrackName = ZpLoadScene.ms_SceneNameOnLoaderScene.ToUpper();
                string CurrentName = "TRACK_" + TrackName;

                AURL = GetURL(CurrentName);
                ACRC = (uint)m_TrackCRC[TrackName];
            }

            ZpLog.Normal(ZpLog.E_Category.Asset, string.Format("LoadAsset {0} {1}", InAssetKind.ToString(), AURL));

            // On error, a quit dialog names the kind, the URL and the error, and nothing is
            // stored, so the next call tries again.
            using (WWW ObjWWW = WWW.LoadFromCacheOrDownload(AURL, AVersion, ACRC))
            {
                if (ObjWWW.error != null)
                {
                    string Message = InAssetKind.ToString() + " : Can not Find " + AURL + " - " + ObjWWW.error;
                    ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox,
                                                 ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit,
                                                 Message,
                                                 string.Empty,
                                                 string.Empty);
                }
                else
                {
                    m_DictionaryAssets.Add(InAssetKind, ObjWWW.assetBundle);
                }
            }
        }
    }

    /// <summary>
    /// Returns an object from an open bundle and caches it per kind under its full path. Unity's
    /// bool test treats destroyed objects as missing, so they are looked up again. A path absent
    /// from the bundle logs a warning and returns null. The kind's bundle must already be open,
    /// because m_DictionaryAssets is indexed directly.
    /// </summary>
    UnityEngine.Object LoadObject( String InFullPath, KIND InAssetKind, Type InType )
    {
        UnityEngine.Object hDestObject = null;
        m_ArrayDictionaryLoaded[ (int)InAssetKind ].TryGetValue( InFullPath, out hDestObject );
        if( ! hDestObject )
        {
            if (!m_DictionaryAssets[ InAssetKind ].Contains( InFullPath ))
            {
                ZpLog.Warning( ZpLog.E_Category.None, "LoadObject Error - " + InFullPath );
                return null;            
            }

			hDestObject = m_DictionaryAssets[InAssetKind].Load(InFullPath, InType);
            m_ArrayDictionaryLoaded[ (int)InAssetKind ].Add(InFullPath, hDestObject);
        }
        return hDestObject;
    }

    /// <summary>
    /// Drops every cached character or vehicle prefab whose key does not contain one of the
    /// preserved vehicle or character IDs as text. Matching is by substring, so ID 12 also keeps a
    /// key containing 120 or 312. Keys are collected first and removed afterwards, because a
    /// dictionary cannot change while it is being enumerated.
    /// </summary>
    void ClearPartsCached()
    {
        // 추가되지 않아야 할 부품 캐싱 데이터 삭제
        List<string> AForDeleteKey = new List<string>();

        foreach( String AKey in m_DictionaryCached.Keys )
        {
            bool IsNeedStaying = false;

            foreach( Int32 AID in ZpFactory.ms_ListCachPreserveVehicle )
            {
                if( AKey.Contains( AID.ToString() ) )
                {
                    IsNeedStaying = true;
                    break;
                }
            }

            foreach (Int32 AID in ZpFactory.ms_ListCachPreserveCharacter)
            {
                if (AKey.Contains(AID.ToString()))
                {
                    IsNeedStaying = true;
                    break;
                }
            }

            if (!IsNeedStaying)
            {
                AForDeleteKey.Add(AKey);
            }
        }

        foreach (String AKey in AForDeleteKey)
        {
            Debug.LogError("ClearPartsCached - " + AKey);
            m_DictionaryCached.Remove(AKey);
        }
    }

    // 다음 에셋을 로딩하기 전에 이전 에셋 해제
    public IEnumerator PrepareAssetBundle( KIND InNextAsset )
    {
        // In patch mode, prunes the prefab cache, waits one frame, then opens the bundles the next
        // scene needs. The waiting room, career mode and lobby all get the UI bundle, plus the
        // waiting-room, icon and career-mode bundles where listed. Any other target unloads the UI
        // bundle, with its objects, instead.
        if( m_IsPatchMode )
        {
            ClearPartsCached();

            // 로딩 전환시 렉이 발생하므로, 프레임 분산을 위해 한 프레임 지원.
            yield return null;

            // 언로드 목록 정리
            switch (InNextAsset)
            {
            case KIND.WAIT_ROOM:                
                PreloadUICached();                
                PreloadWaitingRoomCached();
                break;
            case KIND.CAREERMODE:                
                PreloadUICached();
                PreloadIconCached();
                PreloadCarreerModeCached();
                break;
            case KIND.LOBBY:
                PreloadUICached();
                break;
            default:
                UnloadAsset( KIND.UIPREFAB, true );
                break;
            }
        }
    }

    /// <summary>
    /// Clears the kind's object table before unloading, so no stale references stay cached.
    /// Unload(true) also destroys objects already handed out from the bundle. Before Initialize the
    /// method returns at once; for a kind with no open bundle, only the table is cleared.
    /// </summary>
    public void UnloadAsset( KIND InAssetKind, bool ForceUnloadAll )
    {
        if( m_ArrayDictionaryLoaded == null || m_DictionaryAssets == null )
        {
            return;
        }

        m_ArrayDictionaryLoaded[ (int)InAssetKind ].Clear();

        if (m_DictionaryAssets.ContainsKey(InAssetKind))
        {
            ZpLog.Normal(ZpLog.E_Category.Asset, string.Format("UnloadAsset {0} {1}", InAssetKind.ToString(), ForceUnloadAll.ToString()));
            m_DictionaryAssets[InAssetKind].Unload( ForceUnloadAll );
            m_DictionaryAssets[InAssetKind] = null;
            m_DictionaryAssets.Remove(InAssetKind);
        }
    }

    /// <summary>
    /// Walks every KIND below END, so every table is cleared and every open bundle is unloaded.
    /// </summary>
    public void UnloadAssetAll( bool ForceUnloadAll )
    {
        for( KIND AAssetKind = KIND.CSV; AAssetKind < KIND.END; ++AAssetKind )
        {
            UnloadAsset( AAssetKind, ForceUnloadAll );
        }
    }

    /// <summary>
    /// Each Preload method opens one kind's bundle ahead of use. It does so only in patch mode, and
    /// only when ZpUtility.IsAssetBundle reports that kind as bundled.
    /// </summary>
    public void PreloadLoaderCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.LOADER))
            {
                LoadIfNotLoaded(KIND.LOADER, typeof(UnityEngine.Object));
            }
        }
    }

    public void PreloadUICached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.UIPREFAB))
            {
                LoadIfNotLoaded(KIND.UIPREFAB, typeof(UnityEngine.Object));
            }
        }
    }
    
    public void PreloadIconCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.ICON))
            {
                LoadIfNotLoaded(KIND.ICON, typeof(UnityEngine.Object));
            }
        }
    }

    // 로비만.
    public void PreloadLobbyCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.LOBBY))
            {
                LoadIfNotLoaded(KIND.LOBBY, typeof(UnityEngine.Object));
            }
        }
    }

    public void PreloadCarreerModeCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.CAREERMODE))
            {
                LoadIfNotLoaded(KIND.CAREERMODE, typeof(UnityEngine.Object));
            }
        }
    }

    public void PreloadWaitingRoomCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.WAIT_ROOM))
            {
                LoadIfNotLoaded(KIND.WAIT_ROOM, typeof(UnityEngine.Object));
            }
        }
    }

    public void PreloadTrackCached()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.TRACK))
            {
                LoadIfNotLoaded(KIND.TRACK, typeof(UnityEngine.Object));
            }
        }
    }

    public void PreloadMaterialCache()
    {
        if( m_IsPatchMode )
        {
            if (ZpUtility.IsAssetBundle(KIND.MATERIAL))
            {
                LoadIfNotLoaded(KIND.MATERIAL, typeof(UnityEngine.Object));
            }
        }
    }

   /// <summary>
   /// Returns null both for an unknown path and for a stored entry that is not a GameObject.
   /// </summary>
   GameObject LoadFromCached( string InPath )
    {
        UnityEngine.Object AValue = null;
        if (m_DictionaryCached.TryGetValue(InPath, out AValue))
        {
            return AValue as GameObject;
        }
        return null;
    }

    /// <summary>
    /// The first object stored under a path is kept; later calls with the same path leave it
    /// unchanged.
    /// </summary>
    void AddCached(string InPath, UnityEngine.Object InObject)
    {
        if (!m_DictionaryCached.ContainsKey(InPath))
        {
            m_DictionaryCached.Add(InPath,InObject);
        }
    }


    /// <summary>
    /// The character, play-character and vehicle loaders share one pattern. They check the
    /// short-path cache first, then read the kind's bundle in patch mode or Resources otherwise.
    /// The result goes into m_DictionaryCached, so it outlives bundle unloads until
    /// ClearPartsCached removes it.
    /// </summary>
    public GameObject LoadCharacterDisplay(string InPath)
    {
        GameObject AGameObject = null;
        AGameObject = LoadFromCached(InPath);
        if (AGameObject)
        {
            return AGameObject;
        }

        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.CHARACTER_D) )
        {
            string AFullPath = m_ConstPathResources + InPath;

            LoadIfNotLoaded(KIND.CHARACTER_D, typeof(GameObject));
            AGameObject = (GameObject)LoadObject(AFullPath, KIND.CHARACTER_D, typeof(object));
        }
        else
        {
            AGameObject = Resources.Load(InPath) as GameObject;
        }

        AddCached(InPath, AGameObject);
        return AGameObject;
    }

    public GameObject LoadCharacterPlay(string InPath)
    {
        GameObject AGameObject = null;
        AGameObject = LoadFromCached(InPath);
        if (AGameObject)
        {
            return AGameObject;
        }


        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.CHARACTER_P))
        {
            string AFullPath = m_ConstPathResources + InPath;

            LoadIfNotLoaded( KIND.CHARACTER_P, typeof(GameObject) );
            AGameObject = (GameObject)LoadObject( AFullPath, KIND.CHARACTER_P, typeof(object) );
        }
        else
        {
            AGameObject = Resources.Load(InPath) as GameObject;
        }
        AddCached(InPath, AGameObject);
        return AGameObject;
    }

    public GameObject LoadVehicle(string InPath)
    {
        GameObject AGameObject = null;
        AGameObject = LoadFromCached(InPath);
        if (AGameObject)
        {
            return AGameObject;
        }

        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.VEHICLE) )
        {
            string AFullPath = m_ConstPathResources + InPath;

            LoadIfNotLoaded( KIND.VEHICLE, typeof(GameObject) );
            AGameObject = (GameObject)LoadObject( AFullPath, KIND.VEHICLE, typeof(object) );
        }
        else
        {
            AGameObject = Resources.Load(InPath) as GameObject;
        }

        AddCached(InPath, AGameObject);
        return AGameObject;
    }

    /// <summary>
    /// The remaining loaders split the same way but skip the prefab cache. In patch mode with a
    /// bundled kind, the object comes from LoadObject, cached per kind by full path and dropped
    /// when that kind is unloaded. Otherwise Resources.Load reads the built-in copy.
    /// </summary>
    public AudioClip LoadAudioClip( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.SOUND))
        {
            string AFullPath = m_ConstPathResources + InPath;

            LoadIfNotLoaded( KIND.SOUND, typeof(AudioClip) );
            return (AudioClip)LoadObject( AFullPath, KIND.SOUND, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath, typeof(AudioClip) ) as AudioClip;
        }
    }

    // 인/게임 아이콘의 텍스처를 획득.
    public Texture2D LoadIconTexture( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.ICON))
        {
            string AFullPath = m_ConstPathResources + InPath;

            LoadIfNotLoaded( KIND.ICON, typeof(Texture2D) );
            return (Texture2D)LoadObject( AFullPath, KIND.ICON, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath, typeof(Texture2D) ) as Texture2D;
        }
    }

    // CSV 스트링
    public TextAsset LoadCSVText( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.CSV))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.CSV, typeof(TextAsset) );
            return (TextAsset)LoadObject( AFullPath, KIND.CSV, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath ) as TextAsset;
        }
    }

    // 프리팹 스폰
    public GameObject LoadUIPrefab( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.UIPREFAB))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.UIPREFAB, typeof(GameObject) );
            return (GameObject)LoadObject( AFullPath, KIND.UIPREFAB, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath, typeof(GameObject) ) as GameObject;
        }
    }

    public UnityEngine.Object LoadUIFont( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.UIPREFAB))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.UIPREFAB, typeof(UnityEngine.Object) );
            return LoadObject( AFullPath, KIND.UIPREFAB, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath, typeof(UnityEngine.Object) );
        }
    }

    /// <summary>
    /// Atlases are stored in the UI prefab bundle and are requested with UIAtlas as the load type.
    /// </summary>
    public UIAtlas LoadAtlas( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.UIPREFAB))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.UIPREFAB, typeof(GameObject) );
            return (UIAtlas)LoadObject( AFullPath, KIND.UIPREFAB, typeof(UIAtlas) );
        }
        else
        {
            return Resources.Load( InPath, typeof(UIAtlas) ) as UIAtlas;
        }
    }

    public GameObject LoadTutorial( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.TUTORIAL))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.TUTORIAL, typeof(GameObject) );
            return (GameObject)LoadObject( AFullPath, KIND.TUTORIAL, typeof(object) );
        }
        else
        {
            return Resources.Load( InPath, typeof(GameObject) ) as GameObject;
        }        
    }
    
    public Material LoadMaterial( string InPath )
    {
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.MATERIAL))
        {
            string AFullPath = m_ConstPathResources + InPath;
            LoadIfNotLoaded( KIND.MATERIAL, typeof(Material) );
            return (Material)LoadObject( AFullPath, KIND.MATERIAL, typeof(Material) );
        }
        else
        {
            return Resources.Load( InPath, typeof(Material) ) as Material;
        }
    }

    // 게임 테이블 다중 로딩
    public UnityEngine.Object[] LoadGameTables( string InPath )
    {
        // The first call runs LoadAll and fills the TABLE table under keys made of InPath plus the
        // index, such as "Tables0" and "Tables1". Later calls return the stored values in the
        // table's enumeration order. The table is filled once per bundle load, so InPath on later
        // calls does not change the result.
        if( m_IsPatchMode && ZpUtility.IsAssetBundle(KIND.TABLE))
        {
            LoadIfNotLoaded( KIND.TABLE, typeof(TextAsset) );

            UnityEngine.Object[] AObjects;
            // Resources.LoadAll 로 반환되는 내부 배열과 동일 순서인지 불안하니 배열 하나씩 리턴.
            if( m_ArrayDictionaryLoaded[ (int)KIND.TABLE ].Count < 1 )
            {
                AObjects = m_DictionaryAssets[ KIND.TABLE ].LoadAll( typeof(object) );
                for( int i = 0; i < AObjects.Length; ++i )
                {
                    m_ArrayDictionaryLoaded[ (int)KIND.TABLE ].Add( InPath + i, AObjects[i] );
                }
            }
            else
            {
                int i = 0;
                AObjects = new UnityEngine.Object[ m_ArrayDictionaryLoaded[ (int)KIND.TABLE ].Count ];
                foreach( UnityEngine.Object AObject in m_ArrayDictionaryLoaded[ (int)KIND.TABLE ].Values )
                {
                    AObjects[ i ] = AObject;
                    ++i;
                }
            }
            return AObjects;
        }
        else
        {
            return Resources.LoadAll( InPath, typeof(TextAsset) );
        }
    }

    // string 컨테이너
    public IEnumerator DownloadStringFromURL(string address, int retrycount, WWWDownloadStringDelegate result)
    {
        // Downloads a text file, retrying until it succeeds, then calls result once with the text
        // and a server time. The time starts as ZpRealTime.NowRealTime() and is replaced by the
        // response's Date header when one is present.
        int ARetryCount = 0;
        bool success = false;
        String resultString = null;

        ZpLog.Normal(ZpLog.E_Category.None, address);

        DateTime serverTime;

        while (true)
        {
            while (!Caching.ready)
            {
                yield return null;
            }

            serverTime = ZpRealTime.NowRealTime();

            // A tick count is appended as a query string, so each request has a distinct URL and
            // no cached copy of the text is served.
            using (WWW AWWWData = new WWW(address + "?" + serverTime.Ticks.ToString()))
            {
                yield return StartCoroutine(ZpUtility.WaitForWWW(AWWWData, 0));

                if (string.IsNullOrEmpty(AWWWData.error))
                {
                    success = true;
                    resultString = AWWWData.text;

                    if (AWWWData.responseHeaders.ContainsKey("DATE"))
                    {
                        serverTime = Convert.ToDateTime(AWWWData.responseHeaders["DATE"].ToString());
                    }
                    break;
                }
                else
                {
                    ZpLog.Normal(ZpLog.E_Category.None, string.Format("try {0}", ARetryCount.ToString()));

                    // Counting with retrycount 5: attempts with counter values 0 to 5 all fail
                    // before the first popup. The counter is then reset to 0 and raised to 1, so
                    // each later round has five attempts before the popup returns. The loop has no
                    // exit other than a successful download.
                    if (ARetryCount >= retrycount)
                    {
                        ARetryCount = 0;
                        success = false;
                        resultString = AWWWData.error;
                        ZpLog.Error(ZpLog.E_Category.None, resultString);
                        yield return null;
                        GameObject popup = ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty, ZpGlobalText.Instance.GetString("InternetAccessRetry"), ZpGlobalText.Instance.GetString("Notice"));
                        while (popup != null)
                        {
                            yield return null; //wait
                        }

                        yield return null;
                    }
                }
            }
            ++ARetryCount;
            yield return new WaitForSeconds(1.0f);
        }

        // The delegate runs synchronously inside this coroutine, so a caller that yields on it
        // sees the delegate's effects as soon as its yield returns.
        result(success, resultString, serverTime);

        while (!Caching.ready)
        {
            yield return null; 
        }
    }

    /// <summary>
    /// Callback shape shared by all the download handlers above: a success flag, the body text or
    /// error text, and the server time.
    /// </summary>
    public delegate void WWWDownloadStringDelegate(bool success, String result, DateTime serverTime);
    
    /// <summary>
    /// Both waiting-circle methods do nothing when the global GUI is absent.
    /// </summary>
    public void StartWaitingCircle()
    {
        // show wating circle.
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StartWaitingCircle(C2SPacketEnum.CMD_NONE, 2.0f, 30.0f);
        }
    }

    public void StopWaitingCircle()
    {
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.StopWaitingCircle(C2SPacketEnum.CMD_NONE);
        }
    }
}
