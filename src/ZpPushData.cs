using UnityEngine;

/// <summary>
/// The player's local push notices. SaveLocalPush hands them to the device when the game goes to
/// the background; this desktop has no notice service, so it only logs.
/// </summary>
public class ZpPushData
{
	public void SaveLocalPush()
	{
		Debug.Log("ZpPushData.SaveLocalPush : no local push service on this platform");
	}
}
