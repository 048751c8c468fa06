// Stand-in for the sign-in platform SDK's push notifications (NMPush): there is no device to push to, so only the player's choice is taken.
using System;
using UnityEngine;

public static class NMPush
{
	public static void SetUsePushNotification(bool use, Action<NMResult> callback)
	{
		Debug.Log("[NMPush] SetUsePushNotification " + use);
		NMCallbacks.Post(() => callback(new NMResult(NMResult.CodeSuccess)));
	}
}
