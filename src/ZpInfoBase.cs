/*
 * Abstract info panel that keeps its placed position as shown and x −900 as hidden, with empty
 * vehicle and avatar hooks.
 */
using UnityEngine;

public abstract class ZpInfoBase : ZpMoveMenuUI
{
    protected void Awake()
    {
        m_ShowPos = transform.localPosition;
        m_HidePos = new Vector3(-900, 0, 0);

        SetIgnoreTimeScale(false);
    }

    protected void OnDestroy()
    {
        base.OnDestroy();
    }

    public virtual void ShowVehicleInfo(bool _bShow)
    {

    }

    public virtual void ShowAvatarInfo(bool _bShow)
    {

    }
}
