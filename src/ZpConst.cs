using UnityEngine;

public partial class ZpConst
{
	#if UNITY_IPHONE || UNITY_ANDROID
	public static readonly bool KAKAO_BUILD = true;
	#else
	public static readonly bool KAKAO_BUILD = false;
	#endif

	//------------------------------------------------------------------------------
	public const int USER_PROFILE_WEB_INDEX		= 4;
	
	//------------------------------------------------------------------------------
	public static readonly float	SCREEN_WIDTH	= 1280.0f;
	public static readonly float	SCREEN_HEIGHT	= 720.0f;
		
	public static ScreenOrientation SCREEN_ORIENTATION = ScreenOrientation.LandscapeLeft;
	public static float PLATFORM_WIDTH;
	public static float PLATFORM_HEIGHT;
	
	//---------------------------------------------------------------------------------------------------

	public static string GAME_CODE			= "boong3";
	public static string APP_ID				= "com.jalvetro.boong"; 
	public static string ZONE				= "dev";
	public static string SENDERID			= "YOUR_SENDER_ID";
	public static string CLIENTID			= "YOUR_CLIENT_ID";
	public static string VERSION			= "1.0.0";
	
	public static string PLAYER_ID			= string.Empty;
	public static string SOCIAL_ID			= string.Empty;
	public static string UID				= string.Empty;
	public static string SOCIAL_TOKEN		= string.Empty;

	public static bool IS_PC		= false;
	public static bool IS_MOBILE	= false;
	public static bool IS_IPHONE	= false;
	public static bool IS_ANDROID	= false;
	public static bool IS_INIT		= false;
	public static bool BANNER		= true;

	public static string MARKET	= string.Empty;
	public static int	 OS		= Z_OS.WINDOW_PC;
	//---------------------------------------------------------------------------------------------------
	//Guest
	public static bool	GUEST			        = false;
	public static string GUESTPLAYER_ID			= string.Empty;
	public static string GUESTSOCIAL_ID			= string.Empty;
	public static string GUESTUID				= string.Empty;
	public static int NOTHING_RWARD_ID          =   0;
	//---------------------------------------------------------------------------------------------------

	public static string HASH_KEY = "YOUR_HASH_KEY";	// 암호화 키(문서 참고)
	public static string HASH_IV  = "YOUR_HASH_IV";	// 암호화 IV(문서 참고)

	public ZpConst()
	{
		switch(Application.platform)
		{
		case RuntimePlatform.Android:
			OS				= Z_OS.ANDROID;
			IS_MOBILE		= true;
			IS_ANDROID		= true;
			IS_IPHONE		= false;
			MARKET			= "market://details?id=com.jalvetro.boong";
			Debug.Log("ZpConst : " + MARKET);
			break;

		case RuntimePlatform.IPhonePlayer:
			OS				= Z_OS.IOS;
			IS_MOBILE		= true;
			IS_IPHONE		= true;
			IS_ANDROID		= false;
			MARKET			= "http://itunes.apple.com/app/id684584609";
			Debug.Log("ZpConst : " + MARKET);
			break;

		default:
			OS				= Z_OS.WINDOW_PC;
			IS_PC			= true;
			break;
		}

		// Just setting SCREEN_ORIENTATION for not playmaker
		if(Screen.width > Screen.height)
		{
			SCREEN_ORIENTATION	= ScreenOrientation.LandscapeLeft;
		}
		else
		{
			SCREEN_ORIENTATION	= ScreenOrientation.Portrait;
		}		
		
		PLATFORM_WIDTH			= Screen.width;
		PLATFORM_HEIGHT			= Screen.height;
		GUEST					= false;
		
		Load();
		IS_INIT = true;
	}
	
	//---------------------------------------------------------------------------------------------------

	public static void Save()
	{
		Debug.Log("ZpConst.Save");
		Debug.Log("PLAYER_ID : " + PLAYER_ID);
		Debug.Log("SOCIAL_ID : " + SOCIAL_ID);
		Debug.Log("GUESTPLAYER_ID : " + GUESTPLAYER_ID);
		Debug.Log("GUESTSOCIAL_ID : " + GUESTSOCIAL_ID);
        Debug.Log("UID : " + UID);
		
		ZpPlayerPrefs.SetString( "PLAYER_ID", PLAYER_ID );		
		ZpPlayerPrefs.SetString( "SOCIAL_ID", SOCIAL_ID );
		ZpPlayerPrefs.SetString( "GUESTPLAYER_ID", GUESTPLAYER_ID );
		ZpPlayerPrefs.SetString( "GUESTSOCIAL_ID", GUESTSOCIAL_ID );
		ZpPlayerPrefs.SetString( "UID", UID );
		ZpPlayerPrefs.Save();
	}

	public static void Load()
	{
		Debug.Log("ZpConst.Load");
		ZpPlayerPrefs.Load();
		PLAYER_ID	= ZpPlayerPrefs.GetString("PLAYER_ID", string.Empty);
		SOCIAL_ID	= ZpPlayerPrefs.GetString("SOCIAL_ID", string.Empty);
		GUESTPLAYER_ID	= ZpPlayerPrefs.GetString("GUESTPLAYER_ID", string.Empty);
		GUESTSOCIAL_ID	= ZpPlayerPrefs.GetString("GUESTSOCIAL_ID", string.Empty);
		UID			= ZpPlayerPrefs.GetString("UID", string.Empty);
		
		Debug.Log("PLAYER_ID : " + PLAYER_ID);
		Debug.Log("SOCIAL_ID : " + SOCIAL_ID);
		Debug.Log("GUESTPLAYER_ID : " + GUESTPLAYER_ID);
		Debug.Log("GUESTSOCIAL_ID : " + GUESTSOCIAL_ID);
        Debug.Log("UID : " + UID);
	}


	/// <summary>
	/// 로그아웃시 초기화 시킬 항목 추가 시키는 함수
	/// </summary>
	public static void LogOutInitData()
	{
		Debug.Log("ZpConst.LogOutInitData");
		GUEST = false;

		string strNewMissionCheck = "_NEW_MISSION_CHECK";
		foreach (MISSION_SCHEDULE_TYPE missionType in System.Enum.GetValues(typeof(MISSION_SCHEDULE_TYPE)))
		{
			string strKey = strNewMissionCheck + "_" + missionType.ToString();
			Debug.LogError(strKey);
			PlayerPrefs.SetInt(strKey, (int)ZpConst.CHECK_TYPE.CHECK01);
		}
		PlayerPrefs.SetInt("_DAILY_EVENT_NEW_CHECK" , (int)ZpConst.CHECK_TYPE.CHECK01);
		PlayerPrefs.SetInt("_NEW_MISSION_CHECK", (int)ZpConst.CHECK_TYPE.CHECK01);
	}
}
