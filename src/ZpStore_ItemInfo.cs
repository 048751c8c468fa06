/*
 * Holds the avatar and vehicle stat panels and forwards each show or hide request to the matching
 * panel.
 */
using UnityEngine;
using AldaRo;

/// <summary>
/// 차/캐릭 스테이터스 표시 정보
/// </summary>
public class ZpStore_ItemInfo : ZpInfoBase
{
	public ZpStore_AvatarItemInfo AvatarItemInfo;
	public ZpStore_VehicleItemInfo VehicleItemInfo;

	#region Initialize & Finialize

	/// <summary>
	/// 초기화 (1회)
	/// </summary>
	void Awake()
	{
		base.Awake();
	}

	void OnDestroy()
	{
		base.OnDestroy();

		// After the base cleanup, both panels are unregistered from the event listener.
		ZpEventListener.RemoveListener(this.AvatarItemInfo);
		ZpEventListener.RemoveListener(this.VehicleItemInfo);
	}

	#endregion

	#region ShowInfo

	public override void ShowVehicleInfo( bool _bShow )
	{
		VehicleItemInfo.Show(_bShow);
	}

	public override void ShowAvatarInfo( bool _bShow )
	{
		AvatarItemInfo.Show(_bShow);
	}
	#endregion
}
