using UnityEngine;
using System;

/// <summary>
/// Stand-in for the bridge to the phone's native layer (toasts, progress overlay, web views,
/// market, clipboard, app certification). On this desktop it does what a desktop can: messages and
/// overlays go to the log, Terminate quits, a web view reports that its page did not load, and no
/// certification is ever reported.
/// </summary>
public class PlatformManager : ZpSingleton<PlatformManager>
{
	public string m_PlatformID;

	public void SetAppString(string gameCode, string appID, string zone, string senderID, string version, bool banner, string market)
	{
		Debug.Log("PlatformManager.SetAppString : " + gameCode + " " + appID + " " + zone + " " + version);
	}

	public void SetPlayerID(string playerID)
	{
		Debug.Log("PlatformManager.SetPlayerID : " + playerID);
	}

	public void SetKakaoID(string kakaoID)
	{
		Debug.Log("PlatformManager.SetKakaoID : " + kakaoID);
	}

	public void SetCustomCookie(string cookie)
	{
		Debug.Log("PlatformManager.SetCustomCookie : " + cookie);
	}

	public void Toast(string message)
	{
		Debug.Log("[Toast] " + message);
	}

	public void Alert(string title, string message)
	{
		Debug.Log("[Alert] " + title + " : " + message);
	}

	public void ShowProgress(float x, float y)
	{
		Debug.Log("PlatformManager.ShowProgress");
	}

	public void HideProgress()
	{
		Debug.Log("PlatformManager.HideProgress");
	}

	public void CreateWebView(string url, string postData, int x, int y, int width, int height)
	{
		Debug.Log("PlatformManager.CreateWebView : no web view on this platform, " + url);
		if (ZpGlobals.SceneM != null)
		{
			ZpGlobals.SceneM.WebViewLoadError(url);
		}
	}

	public void DestroyWebView(string url)
	{
	}

	public void CloseSoftKeyboard()
	{
	}

	public void CopyClipboard(string text)
	{
		Debug.Log("PlatformManager.CopyClipboard : " + text);
	}

	public void OpenMarket()
	{
		Debug.Log("PlatformManager.OpenMarket : " + ZpConst.MARKET);
	}

	public void OpenReview()
	{
		Debug.Log("PlatformManager.OpenReview : " + ZpConst.MARKET);
	}

	public void Terminate()
	{
		Application.Quit();
	}

	public Int64 GetExternalAvailableSpaceInBytes()
	{
		return new System.IO.DriveInfo(System.IO.Path.GetPathRoot(System.IO.Path.GetFullPath(Application.persistentDataPath))).AvailableFreeSpace;
	}

	/// <summary>
	/// The app's certificate as the platform reports it; this desktop reports none.
	/// </summary>
	public string GetCertification()
	{
		return string.Empty;
	}

	public void CheckCertification(string token)
	{
		Debug.Log("PlatformManager.CheckCertification : no certification on this platform");
	}

	public void DetectAppFalsification()
	{
		Debug.Log("PlatformManager.DetectAppFalsification");
	}
}
