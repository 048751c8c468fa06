// Stand-in for the sign-in platform SDK's Kakao channel (NMKakao, NMKakaoProfile): Kakao cannot be reached here, so every request fails.
using System;
using System.Collections.Generic;

/// <summary>
/// Each callback gets CodeNotAvailable a frame later, with null profiles and lists, where the real
/// SDK returns Kakao's data.
/// </summary>
public class NMKakaoProfile
{
	public string PlayerID;
	public string KakaoID;
	public string Nickname;
	public string ProfileImageURL;
	public string HashedUserKey;
	public bool MessageBlocked;
	public bool SupportedDevice;
}

public static class NMKakao
{
	public delegate void SendMessageDelegate(NMResult result);

	public static void RequestMyProfile(Action<NMResult, NMKakaoProfile> callback)
	{
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable), null));
	}

	public static void RequestFriends(Action<NMResult, List<NMKakaoProfile>, List<NMKakaoProfile>> callback)
	{
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable), null, null));
	}

	public static void SendMessage(long templateID, string receiverID, bool isInvite, SendMessageDelegate callback)
	{
		if (callback != null)
		{
			NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable)));
		}
	}

	public static void Unregister(Action<NMResult> callback)
	{
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeNotAvailable)));
	}
}
