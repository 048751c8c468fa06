/*
 * Garage item panel that forwards show requests to its avatar or vehicle sub-panel. On destroy,
 * after base cleanup, it removes both sub-panels from ZpEventListener.
 */
using System;
using UnityEngine;

public class ZpGarage_ItemInfo : ZpInfoBase
{
    public ZpGarage_AvatarItemInfo      AvatarItemInfo;
    public ZpGarage_VehicleItemInfo     VehicleItemInfo;

    void Awake()
    {
        base.Awake();

        SetIgnoreTimeScale( false );
    }

    void OnDestroy()
    {
        base.OnDestroy();

        ZpEventListener.RemoveListener( AvatarItemInfo );
        ZpEventListener.RemoveListener( VehicleItemInfo );
    }

    public override void ShowVehicleInfo( bool _bShow )
    {
        VehicleItemInfo.Show(_bShow);
    }

    public override void ShowAvatarInfo( bool _bShow )
    {
        AvatarItemInfo.Show(_bShow);
    }

    public float OpenHiddenSkill( Int64 _itemUid )
    {
        // The vehicle panel is refreshed for this item before the hidden-skill request, and the
        // returned float is passed through.
        VehicleItemInfo.Refresh( _itemUid, false, false );
        return VehicleItemInfo.OpenHiddenSkill(_itemUid);       
    }
}
