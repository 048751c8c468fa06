/*
 * Collects game and Unity log output into a bounded in-memory list for an in-game viewer, and
 * sends a crash report on the first exception. The static Normal, Warning and Error calls filter
 * by a category bit mask, optionally echo to the console, and pass the message to Record. Record
 * filters by level, appends the message plus one entry per stack-trace line, and trims the oldest
 * entries. Awake sets both masks, claims the static instance and hooks Unity's log callback, so
 * Unity messages flow into the same calls. FilterLevel and GetLogList give the viewer a
 * level-filtered, paged copy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System;


/// <summary>
/// One stored log entry. The four-argument constructor is for a message with its stack trace. The
/// three-argument one marks the entry as a call-stack line and gives it an empty trace.
/// </summary>
public class ZpLogMessage
{
	ZpLog.E_Level 		m_LogLevel;
	ZpLog.E_Category	m_eCategory;
	string m_strLogMessage;
	string m_strStackTrace;
	bool	m_bIsCallStack;
	
	public ZpLogMessage( ZpLog.E_Level InLogLevel, ZpLog.E_Category InCategory, string InMessage, string InStackTrace )
	{
		m_LogLevel = InLogLevel;
		m_eCategory = InCategory;
		m_strLogMessage = InMessage;
		m_strStackTrace = InStackTrace;
		m_bIsCallStack = false;
	}
	
	public ZpLogMessage( ZpLog.E_Level InLogLevel, ZpLog.E_Category InCategory, string InMessage )
	{
		m_LogLevel = InLogLevel;
		m_eCategory = InCategory;
		m_strLogMessage = InMessage;
		m_strStackTrace = string.Empty;
		m_bIsCallStack = true;
	}
	
	public ZpLog.E_Level LogLevel
	{
		get { return m_LogLevel; }
		set { m_LogLevel = value; }
	}
	
	public ZpLog.E_Category Category
	{
		get { return m_eCategory; }
		set { m_eCategory = value; }
	}
	
	public string Message
	{
		get { return m_strLogMessage; }
		set { m_strLogMessage = value; }
	}
	
	public string StackTrace
	{
		get { return m_strStackTrace; }
		set { m_strStackTrace = value; }
	}

	public bool IsCallStack
	{
		get { return m_bIsCallStack; }
		set { m_bIsCallStack = value; }
	}
}

public class ZpLog : MonoBehaviour {

	/// <summary>
	/// Each value is used as a bit index: Record stores 1 &lt;&lt; value, and m_eCategory is tested
	/// against that bit.
	/// </summary>
	public enum E_Category {
		Always			= 0
		, Asset
		, CashFixed
		, Careeer
		, Cars
		, CharSkill
		, Event
		, Friends
		, Gacha
		, Kakao
		, Load
		, Local
		, MagicBox
		, Period
		, Product
		, Ranking
		, sjYoon
		, SkillTest
		, Social
		, Sound
		, System
		, Track
		, Track_Shortcut
		, UI
		, Packet
		, WPacket
		, None
		, ixbeTor
	}

	/// <summary>
	/// One bit per level, laid out so that 1 &lt;&lt; (int)LogType maps Unity's Error, Assert,
	/// Warning, Log and Exception onto the matching value.
	/// </summary>
	public enum E_Level{
		Error		= 1,
		Assert		= 1 << 1,
		Warning		= 1 << 2,
		Log			= 1 << 3,
		Exception	= 1 << 4
	}


	/// <summary>
	/// Once the list holds more than 1024 entries, the oldest 100 are dropped in one step.
	/// </summary>
	private	const	int		MAX_SIZE_MESSAGE_QUEUE	= 1024;
	private const	int		REMOVE_SIZE_MESSAGE	= 100;
	private	const	string m_ConstNewLine = "\r\n";
	private	const	int	m_ConstMaxLengthDebugText = 1024;	

	
	/// <summary>
	/// Latest Unity message of each type, included in the crash upload. Each reads NONE until a
	/// message of that type arrives.
	/// </summary>
	private	string	m_LogRecent		= "NONE";
	private	string	m_ErrorRecent	= "NONE";
	private	string	m_WarningRecent	= "NONE";

	public string	m_ScrollString = string.Empty;


	/// <summary>
	/// Awake forces this to true. When it is false and an instance exists, Record stores nothing.
	/// </summary>
	public bool		m_ForceWriteLog;
	/// <summary>
	/// When set, every Normal, Warning and Error call also goes to Debug.Log, even if the category
	/// mask then rejects the message.
	/// </summary>
	public bool		m_ForceConsoleLog;

	public	Color	m_Color	= new Color(0.0f,0.0f,1.0f,0.75f);

	public bool		m_ForceInGameLog;
	
	public E_Category[]		m_eInGameCategory;
	public E_Level[]		m_eInGameLevel;

	public static int		GetLogCount { get { return		m_listLog.Count; } }
	public static int		GetCurrentLogCount { get { return		m_listLogCurrent.Count; } }

	/// <summary>
	/// Awake sets both masks to 0xFFFF. That covers all five levels, but only category values 0 to
	/// 15. Categories such as Social (18) or UI (23) are therefore not recorded until the mask is
	/// widened.
	/// </summary>
	public static E_Category	m_eCategory;
	public static E_Level		m_eLevel;

	private static 	int			m_nCreateCount		= 0;
	
	public static	ZpLog		m_Inst			= null;	// 싱글턴 구현.
	
	/// <summary>
	/// Static, so the entries are shared by every instance and outlive any of them.
	/// m_listLogCurrent holds the filtered view built by FilterLevel.
	/// </summary>
	private static List<ZpLogMessage>	m_listLog		= new List<ZpLogMessage>(MAX_SIZE_MESSAGE_QUEUE);
	private static List<ZpLogMessage>	m_listLogCurrent	= new List<ZpLogMessage>();
	
	private string 	m_SystemInfo;
	
	/// <summary>
	/// Text of the first exception and its stack trace, sent after the system block in the crash
	/// upload.
	/// </summary>
	private string	m_DebugText;
	
	/// <summary>
	/// Nothing in this class resets it, so only the first exception starts an upload.
	/// </summary>
	private bool	m_ExceptionOccured	= false;
	private bool	m_IsFirst = true;
	/// <summary>
	/// Re-entry guard for LogMessageHandler, held true while a message is being forwarded.
	/// </summary>
	private bool	m_bInLogHandler = false;
	
	private GameObject DebugBG;
	public Vector2		m_ScrollPosition;
	public UISprite		SpriteDebugBG;

	public static	 string		m_PostCrashURL		= "http://203.0.113.10/crash_report/crash_report.php";
	public static	 string		m_PostCrashURL_PC	= "http://203.0.113.10/crash_report/crash_report_pc.php";

	public static string CrashURL
	{
		get { return m_PostCrashURL; }
		set { m_PostCrashURL = value; }
	}

	public static string CrashURLQA
	{
		get { return m_PostCrashURL_PC; }
		set { m_PostCrashURL_PC = value; }
	}
	
	void Awake () 
	{
		m_ForceWriteLog = true; // 빌드시에는 로그를 일단 기록하도록 함.


		m_eCategory	= (E_Category)(ushort.MaxValue);
		m_eLevel	= (E_Level)(ushort.MaxValue);
		
		// A second instance logs an error and then takes over m_Inst anyway.
		if (m_Inst != null)		ZpLog.Error (ZpLog.E_Category.Always, "ZpLog::Awake - 중복 생성");
		
		m_Inst	= this;
		
		// Every Unity log message, including Debug.Log output from this class, comes back through
		// LogMessageHandler, except the console echo that the handler itself logs.
		Application.RegisterLogCallback (new Application.LogCallback( LogMessageHandler ));

		m_DebugText		= String.Empty;

		// 시스템 정보
		m_SystemInfo= string.Empty;

		m_SystemInfo+="[OS] " + SystemInfo.operatingSystem + m_ConstNewLine;
		m_SystemInfo+="[PLATFORM] " + Application.platform + m_ConstNewLine;
		m_SystemInfo+="[DEVICE_MODEL] " + SystemInfo.deviceModel+ m_ConstNewLine;
		m_SystemInfo+="[PROCESSOR] " + SystemInfo.processorType +" - Core N:"+SystemInfo.processorCount+ m_ConstNewLine;
		m_SystemInfo+="[MEMORY] " + SystemInfo.systemMemorySize + m_ConstNewLine;
		m_SystemInfo+="[MEMORY_G] " + SystemInfo.graphicsMemorySize + m_ConstNewLine;
		m_SystemInfo+="[INTERNET] " + Application.internetReachability + m_ConstNewLine;
		m_SystemInfo+="[LANGUAGE] " + Application.systemLanguage + "\r\n\r\n";
	}
	
	void OnDestroy ()
	{
		// Unregisters the handler so Unity no longer calls into this destroyed component.
		Application.RegisterLogCallback (null);
	}
	//UID를 기준으로 사용자 정보 출력  
	IEnumerator CoroutineUploadReport (){
		
		// Builds tagged lines from whichever managers exist, skipping any that are missing, then
		// posts them.
		string	APlayerInfo	= string.Empty;

		//asset 버전 출력 
		if (ZpGlobals.AssetM)
		{
			APlayerInfo+="[VERSION] " + ZpNetwork.GetVersionString() +".a"+ZpGlobals.AssetM.m_AssetVersion+ m_ConstNewLine;
		}
		if (ZpGlobals.AssetM)
		{
			APlayerInfo+="[ASSET_URL] " + ZpGlobals.AssetM.m_AssetURL+ m_ConstNewLine;
		}
		//plaeyr UID 출력 
		if (ZpGlobals.PlayerM)
			APlayerInfo+="[USER_UID] " + ZpGlobals.PlayerM.GetUserUID () +  m_ConstNewLine;
			
		if (ZpGlobals.PlayerM && ZpGlobals.PlayerM.SocialUser != null)
			APlayerInfo+="[SOCIAL_NICK] " + ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName +  m_ConstNewLine;

		if (ZpGlobals.PlayerM && ZpGlobals.PlayerM.SocialUser != null)
			APlayerInfo+="[SOCIAL_UID] " + ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserPlatformID +  m_ConstNewLine;


		//현재 씬 이름 

		if (ZpGlobals.SceneM)
		{
			APlayerInfo+="[LOADED_LEVEL_NAME] " + Application.loadedLevelName +  m_ConstNewLine;
			APlayerInfo+="[SCENE_CURRENT] " + ZpGlobals.SceneM.m_SceneCurrent +  m_ConstNewLine;
			APlayerInfo+="[SCENE_PREVIOUS] " + ZpGlobals.SceneM.m_ScenePrev +  m_ConstNewLine;			
		}
		//로그
		
		if (ZpGlobals.Network)
		{
			if ( null != ZpGlobals.Network.m_ConnectionInfo_Login ){
				APlayerInfo+="[DOMAIN] " + ZpGlobals.Network.m_ConnectionInfo_Login.m_Address + m_ConstNewLine;
			}
			APlayerInfo+="[NET_LAST_ERROR_MSG] " + ZpGlobals.Network.m_RecentNetError + m_ConstNewLine;
			APlayerInfo+="[NET_LAST_SEND_PACKET_CODE] " + ZpGlobals.Network.m_RecentPacketSend + m_ConstNewLine;
			APlayerInfo+="[NET_LAST_RECEIVE_PACKET_CODE] " + ZpGlobals.Network.m_RecentPacketReceive + m_ConstNewLine;
		}
			
		APlayerInfo+="[LOG_RECENT_NORMAL] " + m_LogRecent + m_ConstNewLine;
		APlayerInfo+="[LOG_RECENT_WARNING] " + m_WarningRecent +  m_ConstNewLine;
		APlayerInfo+="[LOG_RECENT_ERROR] " + m_ErrorRecent +  m_ConstNewLine;

		//게임 경과 시간 출력
		APlayerInfo+="[APP_TIME] Elapsed - " + Time.realtimeSinceStartup + " sec\r\n";
		
		// Appended to m_SystemInfo itself, so the posted system block includes the player block.
		m_SystemInfo += APlayerInfo; // 로그 추가
		
		// 크래시 리포트 전송
		string APostURL;
		// Non-LIVE servers use the second URL. With no asset manager, the first URL is used.
		if (ZpGlobals.AssetM && ZpGlobals.AssetM.m_Server != ZpAssetManager.SERVER.LIVE ){ // 릴리즈 서버가 아닌 경우 PC URL PHP에 리포트 전송.
			APostURL = m_PostCrashURL_PC;
		}else{
			APostURL = m_PostCrashURL;
		}
			
		if( !string.IsNullOrEmpty(APostURL))
		{
			byte[] ArrayBytes;
			// ASCII encoding replaces any non-ASCII character with '?' in the posted body.
			ArrayBytes = System.Text.Encoding.ASCII.GetBytes( m_SystemInfo + "\n" + m_DebugText );
			WWW AWWW = new WWW(APostURL, ArrayBytes);
			
			// The response is not checked; the coroutine ends once the request finishes.
			yield return AWWW;
		}
	}
	
	/// <summary>
	/// Keeps the latest message of each type, but Assert messages are not tracked. Only the first
	/// exception is prepended to m_DebugText and starts the upload.
	/// </summary>
	void ProcessCrashHandler (string logString, string stackTrace, LogType type)
	{
		if (LogType.Log == type)			// 일반 로그를 출력.
			m_LogRecent		= logString;
		else if (LogType.Error == type)		// 에러 로그를 출력.
			m_ErrorRecent	= logString;
		else if (LogType.Warning == type)	// 경고 로그를 출력.
			m_WarningRecent	= logString;
		else if (LogType.Exception == type && !m_ExceptionOccured)	// 예외 로그를 출력.
		{
			m_DebugText = type.ToString() + "-" + logString + m_ConstNewLine +  stackTrace + " \r\n\r\n" + m_DebugText;
			m_ExceptionOccured = true;
			StartCoroutine ( CoroutineUploadReport() );
		}
		
	}
	
	void LogMessageHandler (string logString, string stackTrace, LogType type)
	{
		// An echo raised while forwarding returns here without any processing.
		if (m_bInLogHandler)	return;

		// Crash tracking runs before the level filter, so recent messages and the exception upload
		// are kept even when a level is masked out.
		ProcessCrashHandler( logString, stackTrace, type );

		// For example, LogType.Warning is 2, so 1 << 2 = 4, which is the Warning bit.
		E_Level eLogLevel = (E_Level)( ( 1 << (int)type ) );
		if( ( m_eLevel & eLogLevel ) == 0 )		return;

		m_bInLogHandler = true;
		try
		{
		// Everything from Unity is filed under Always, which the default mask passes. Assert goes to Normal.
		switch( type )
		{
		case LogType.Error:
		case LogType.Exception:
			// Exceptions are recorded at Error level.
			Error(E_Category.Always, logString, stackTrace);
			break;

		case LogType.Warning:
			Warning(E_Category.Always, logString, stackTrace);
			break;

		default:
			Normal(E_Category.Always, logString, stackTrace);
			break;
		}
		}
		finally
		{
			m_bInLogHandler = false;
		}
	}
	
	/// <summary>
	/// For example, Load is 10, so the message is recorded only when bit 1 &lt;&lt; 10 is set in
	/// m_eCategory. The console echo happens before that check and regardless of it.
	/// </summary>
	public static void Normal(E_Category eCategory, object message ) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Log, eCategory, message.ToString() ) ;
		}
	}
	
	/// <summary>
	/// The context's string form is appended directly after the message, with no separator.
	/// </summary>
	public static void Normal(E_Category eCategory, object message, UnityEngine.Object context ) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Log, eCategory, message.ToString()+ context.ToString() );
		}
	}

	public static void Normal(E_Category eCategory, object message, string strStackTrace ) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Log, eCategory, message.ToString(), strStackTrace );
		}
	}

	/// <summary>
	/// The echo uses Debug.Log, so it reaches Unity as a Log message rather than a warning; the
	/// same holds for the Error overloads.
	/// </summary>
	public static void Warning(E_Category eCategory, object message) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Warning, eCategory, message.ToString() );
		}
	}
	
	public static void Warning(E_Category eCategory, object message, UnityEngine.Object context ) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Warning, eCategory, message.ToString() + context.ToString() );
		}
	}

	public static void Warning(E_Category eCategory, object message, string strStackTrace ) 
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Warning, eCategory, message.ToString(), strStackTrace );
		}
	}

	public static void Error( E_Category eCategory, object message )
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Error, eCategory, message.ToString() );
		}
	}
	
	public static void Error( E_Category eCategory, object message, UnityEngine.Object context )
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Error, eCategory, message.ToString()+ context.ToString() );
		}
	}

	//Log 의 Stacktrace를 원하는 문자열로 바꾸고 싶을때 사용한다. 
	public static void Error (E_Category eCategory, object message, string strStackTrace )
	{
		if (m_Inst && m_Inst.m_ForceConsoleLog) 	Debug.Log(message);
		if( (int)( m_eCategory & (E_Category)( 1 << (int)eCategory ) ) != 0 )
		{
			Record(E_Level.Error, eCategory, message.ToString(), strStackTrace );
		}
	}


	/// <summary>
	/// Load messages get the real time since startup prepended. The stored category is the bit, not
	/// the enum index, and the stack trace is captured at this call.
	/// </summary>
	public static void Record (E_Level eLogLevel, E_Category eCategory,  string strMessage )
	{
		if (eCategory == E_Category.Load)
		{
			strMessage = "[" + Time.realtimeSinceStartup + "] " + strMessage;
		}
		Record ( new ZpLogMessage (eLogLevel, (E_Category)( 1 << (int)eCategory ), strMessage, StackTraceUtility.ExtractStackTrace() ) );
	}
	
	public static void Record (E_Level eLogLevel, E_Category eCategory, string strMessage, string strStackTrace)
	{
		if (eCategory == E_Category.Load)
		{
			strMessage = "[" + Time.realtimeSinceStartup + "] " + strMessage;
		}
		Record (new ZpLogMessage (eLogLevel, (E_Category)( 1 << (int)eCategory ), strMessage, strStackTrace ) );
	}
	
	/// <summary>
	/// Returns a page of the filtered view. If the whole view fits in one page, the list itself is
	/// returned rather than a copy. Otherwise the start is clamped: with 30 entries and a page of
	/// 10, position 25 becomes 20 and entries 20 to 29 are returned. A negative position becomes 0.
	/// </summary>
	public static List<ZpLogMessage> GetLogList(int nPosition, int nPageSize)
	{
		if (m_listLogCurrent.Count <= nPageSize)	return m_listLogCurrent;
		
		if (nPosition > m_listLogCurrent.Count - nPageSize)		nPosition = m_listLogCurrent.Count - nPageSize;
		nPosition = Mathf.Max(0, nPosition);
		
		return m_listLogCurrent.GetRange(nPosition, nPageSize);
	}
	
	/// <summary>
	/// Rebuilds the filtered view from the full list using the level mask, and returns its size.
	/// Call-stack lines carry the Log level, so they stay only when Log is allowed.
	/// </summary>
	public static int FilterLevel()
	{
		m_listLogCurrent = m_listLog.GetRange(0, GetLogCount).FindAll( delegate(ZpLogMessage message){ return (ZpLog.m_eLevel & message.LogLevel) > 0; } );
		return m_listLogCurrent.Count;
	}
	// 배틀 종료 후 , 로그를 초기화 한다.
	public static void ClearLogData(){
		// Only the full list is emptied. The filtered view keeps its entries until FilterLevel
		// runs again.
		m_listLog.Clear();
	}
	
	private static void Record (ZpLogMessage logData)
	{
		// Without an instance the force-write flag is not consulted, so messages are recorded.
		if (m_Inst && !m_Inst.m_ForceWriteLog) 	return;
		
		if( ( logData.LogLevel & m_eLevel ) == 0 )
		{
			return;
		}
		m_listLog.Add(logData);
			
		// Stack lines are added after the message with no level check.
		SetWebCallStack (logData);
		
		// Checked once per record, after the message and all its stack lines are in, so the list
		// can briefly exceed 1024. Trimming drops the oldest 100 entries, which may separate an
		// earlier message from its stack lines.
		if (m_listLog.Count > MAX_SIZE_MESSAGE_QUEUE)	RemoveLogSize ();
	}
	
	private static void RemoveLogSize ()
	{
		///원래는 애초에 해당 카운트 설정을 한다음에 넣어야 맞다. 이건 기존 로직에서...
		m_listLog.RemoveRange (0, REMOVE_SIZE_MESSAGE);
	}
	
	/// <summary>
	/// Splits the stack trace at each newline and adds one Log entry per line, indented by eight
	/// spaces. A trace of A, newline, B, newline gives two entries, and no entry for the empty
	/// tail. An empty trace adds nothing.
	/// </summary>
	private static void SetWebCallStack (ZpLogMessage InLog)
	{
		int nPrev		= 0;
		int nCurrent	= 0;
		
		while (nPrev < InLog.StackTrace.Length)
		{
			nCurrent	= InLog.StackTrace.IndexOf ('\n', nPrev, InLog.StackTrace.Length - nPrev);
			if (nCurrent == -1)	nCurrent = InLog.StackTrace.Length;
			
			string stackLine = "        "+ InLog.StackTrace.Substring(nPrev, nCurrent - nPrev);
			
			ZpLogMessage stackLineLog = new ZpLogMessage(E_Level.Log, E_Category.Always, stackLine);
			
			stackLineLog.IsCallStack = true;
				m_listLog.Add (stackLineLog);
			
			nPrev = nCurrent + 1;
		}
	}
	
	/// <summary>
	/// Returns the message up to the first occurrence of Token, or the whole message when Token is
	/// absent. For example, the message abc:def with ':' gives abc.
	/// </summary>
	private static string TokenFiltering (ZpLogMessage InLog, char Token)
	{
		int nPrev		= 0;
		int nCurrent	= 0;
		
		nCurrent = InLog.Message.IndexOf(Token, nPrev, InLog.Message.Length - nPrev);

		if (nCurrent == -1) return InLog.Message;

		return InLog.Message.Substring(nPrev, nCurrent - nPrev);
	}
}
