/*
 * Captures error, warning and exception log messages in a bounded text buffer. On the first
 * exception it posts that buffer to a fixed URL, together with device details and, when available,
 * player and asset details. Awake registers the log handler and builds the device summary.
 * LogCallback accumulates messages and starts the upload coroutine once; after that, all further
 * messages are ignored.
 */
#define USE_ASSET

using UnityEngine;
using System.Collections;
using System.Text;

public class ZpCrashReporter : MonoBehaviour
{	
	//------------------------------------------------------------------------------
	private const string m_ConstNewLine				= "\r\n";
	/// <summary>
	/// Cap on buffered log text, in characters. Newer entries are prepended, so truncation keeps
	/// the newest messages and drops the oldest tail.
	/// </summary>
	private const int m_ConstMaxLengthDebugText		= 1024;

	//------------------------------------------------------------------------------
	private string m_SystemInfo;
	private string m_DebugText ;
	/// <summary>
	/// Set on the first exception. It stops further buffering, so only one upload starts during the
	/// component's lifetime.
	/// </summary>
	private bool m_ExceptionOccured = false;

	//------------------------------------------------------------------------------
	public string m_PostURL;
	//------------------------------------------------------------------------------
	
	//------------------------------------------------------------------------------
	public ZpCrashReporter()
	{
		m_PostURL = "http://203.0.113.10/crash_report/rm_fenreto/crash_report.php";
	}

	//------------------------------------------------------------------------------
	void Awake()
	{
		m_DebugText = string.Empty;
		m_SystemInfo = string.Empty;
		
		Application.RegisterLogCallback(new Application.LogCallback(LogCallback));
		
		m_SystemInfo = m_SystemInfo + "[OS] " + SystemInfo.operatingSystem + m_ConstNewLine;
		m_SystemInfo = m_SystemInfo + "[DEVICE_MODEL] " + SystemInfo.deviceModel + m_ConstNewLine;
		m_SystemInfo = m_SystemInfo + "[DEVICE_VERSION] " + SystemInfo.graphicsDeviceVersion + m_ConstNewLine;
	
		m_SystemInfo = m_SystemInfo + "[PROCESSOR_COUNT] " + SystemInfo.processorType + " - Core N:"
										 + SystemInfo.processorCount+ m_ConstNewLine;	
		
		m_SystemInfo = m_SystemInfo + "[MEMORY] " + SystemInfo.systemMemorySize + m_ConstNewLine;
		m_SystemInfo = m_SystemInfo + "[MEMORY_G] " + SystemInfo.graphicsMemorySize + m_ConstNewLine;
		m_SystemInfo = m_SystemInfo + "[INTERNET] " + Application.internetReachability + m_ConstNewLine
									+ m_ConstNewLine ;
	}

	//------------------------------------------------------------------------------
	private IEnumerator CoroutineUploadReport()
	{
		// Player and asset lines are prepended only when the player manager exists, so an early
		// crash sends only the device info and the log text.
		if(ZpGlobals.PlayerM != null)
		{
			string APlayerInfo = string.Empty;

			//-----------------------------------------------------
			APlayerInfo = APlayerInfo + "[VERSION] "		+ ZpNetwork.GetVersionString() 
															+ ".a" + ZpGlobals.AssetM.m_AssetVersion + m_ConstNewLine;
			APlayerInfo = APlayerInfo + "[ASSET_VERSION] "	+ ZpGlobals.AssetM.m_AssetVersion + m_ConstNewLine;
			APlayerInfo = APlayerInfo + "[ASSET_URL] "		+ ZpGlobals.AssetM.m_AssetURL + m_ConstNewLine;
			
			//-----------------------------------------------------
			APlayerInfo = APlayerInfo + "[USER_UID] "		+ ZpGlobals.PlayerM.GetUserUID().ToString() + m_ConstNewLine;
			APlayerInfo = APlayerInfo + "[NICKNAME] "		+ ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName + m_ConstNewLine;
			APlayerInfo = APlayerInfo + "[USER_UID] "		+ ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_UserUID + m_ConstNewLine;


			APlayerInfo = APlayerInfo + "[APP_TIME] Elapsed" + Time.realtimeSinceStartup + m_ConstNewLine;
			
			//-----------------------------------------------------
			m_SystemInfo = APlayerInfo + m_SystemInfo;
			
		}
		
		// ASCII encoding replaces any non-ASCII character, such as Korean nicknames or messages,
		// with '?'.
		byte[] ArrayBytes	= System.Text.Encoding.ASCII.GetBytes(m_SystemInfo + m_DebugText);
		WWW AWWW			= new WWW(m_PostURL, ArrayBytes);

		// Yielding the request waits for the post to finish; the response is not examined.
		yield return AWWW;		
	}

	//------------------------------------------------------------------------------	
	private void LogCallback(string InCondition, string InStacktrace, LogType InType)
	{
		if(m_ExceptionOccured == true)
		{
			// 한번 오류가 발생했다면, 이후 디버그 문은 중첩되지 않습니다.
			return;
		}
	
		if(InType == LogType.Exception || InType == LogType.Error || InType == LogType.Warning)
		{
			m_DebugText = InType.ToString() + "-" + InCondition + m_ConstNewLine
							+ InStacktrace + "\r\n\r\n" + m_DebugText;
			
			if(m_DebugText.Length > m_ConstMaxLengthDebugText)
			{
				// Example: 900 buffered characters plus a new 300-character entry give 1200, and
				// Remove keeps the first 1024, which is the whole new entry and the first 724
				// older characters.
				m_DebugText = m_DebugText.Remove(m_ConstMaxLengthDebugText);
			}
			
			if(InType == LogType.Exception)
			{
				m_ExceptionOccured = true;
				StartCoroutine(CoroutineUploadReport());
			}
		}
	}	
	
}
