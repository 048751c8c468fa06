// Stand-in for the game's analytics log SDK (Boong3LogAPI): each call is written to the log instead of being sent.
using System;
using UnityEngine;

public static class Boong3LogAPI
{
	// The player's UID (set after login), written with every record.
	public static string _pcSeq = string.Empty;

	public static void AppStart(DateTime time, params object[] values)
	{
		Write("AppStart", time, values);
	}

	public static void LoadingEnd(DateTime time, params object[] values)
	{
		Write("LoadingEnd", time, values);
	}

	public static void PatchStart(DateTime time, params object[] values)
	{
		Write("PatchStart", time, values);
	}

	public static void PatchEnd(DateTime time, params object[] values)
	{
		Write("PatchEnd", time, values);
	}

	public static void GameStart(DateTime time, params object[] values)
	{
		Write("GameStart", time, values);
	}

	public static void GameEnd(DateTime time, params object[] values)
	{
		Write("GameEnd", time, values);
	}

	public static void InviteFriend(DateTime time, params object[] values)
	{
		Write("InviteFriend", time, values);
	}

	static void Write(string name, DateTime time, object[] values)
	{
		Debug.Log(string.Format("[Boong3LogAPI] {0} {1:yyyy-MM-dd HH:mm:ss} pcSeq={2} {3}", name, time, _pcSeq, string.Join(", ", values)));
	}
}
