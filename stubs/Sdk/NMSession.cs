// Stand-in for the sign-in platform SDK's session (NMSession, NMResult, NMChannelConnectOption): a guest sign-in on this machine; no channel such as Kakao can be reached here.
using System;
using System.Collections.Generic;
using UnityEngine;

public class NMResult
{
	internal const int CodeSuccess = 0;
	// The service or channel asked for cannot be reached on this machine.
	internal const int CodeNotAvailable = 1;

	int m_Code;

	internal NMResult(int code)
	{
		m_Code = code;
	}

	public int Code
	{
		get { return m_Code; }
	}

	public bool IsSuccess()
	{
		return m_Code == CodeSuccess;
	}

	public override string ToString()
	{
		return "NMResult(" + m_Code + ")";
	}
}

// What the player chose for an account that is linked to a channel; no channel links here.
public class NMChannelConnectOption
{
}

public class NMSession
{
	static NMSession s_Instance;

	string m_PlayerID = string.Empty;
	string m_GameToken = string.Empty;

	public static NMSession GetInstance()
	{
		if (s_Instance == null)
		{
			s_Instance = new NMSession();
		}
		return s_Instance;
	}

	/// <summary>
	/// Signs in as a guest: the player ID holds until ResetSession, each sign-in gets a new game
	/// token. Grants nothing.
	/// </summary>
	public void SignIn(Action<NMResult, List<NMChannelConnectOption>> callback)
	{
		if (m_PlayerID == string.Empty)
		{
			m_PlayerID = Guid.NewGuid().ToString("N");
		}
		m_GameToken = Guid.NewGuid().ToString("N");
		Debug.Log("[NMSession] SignIn as guest " + m_PlayerID);
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeSuccess), new List<NMChannelConnectOption>()));
	}

	public void ResetSession()
	{
		m_PlayerID = string.Empty;
		m_GameToken = string.Empty;
	}

	public string GetPlayerID()
	{
		return m_PlayerID;
	}

	public string GetGameToken()
	{
		return m_GameToken;
	}

	public void ConnectToChannel(NMChannel channel, Action<NMResult, List<NMChannelConnectOption>> callback)
	{
		Debug.Log("[NMSession] ConnectToChannel " + channel + ": not available here");
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable), new List<NMChannelConnectOption>()));
	}

	public void DisconnectFromChannel(NMChannel channel, Action<NMResult> callback)
	{
		Debug.Log("[NMSession] DisconnectFromChannel " + channel + ": not connected");
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable)));
	}
}
