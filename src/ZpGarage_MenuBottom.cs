/*
 * Bottom garage menu that slides out downward; its hidden y is -(widget height + 20), e.g. height
 * 120 gives -140, and setup is delegated to the garage manager.
 */
using System;
using UnityEngine;

public class ZpGarage_MenuBottom : ZpMoveMenuUI
{
    public ZpGarage_GarageManager   m_garageMng;

    void Awake()
    {
        m_ShowPos = this.transform.localPosition;
        m_HidePos = new Vector3( m_ShowPos.x,
            -(NGUIMath.CalculateRelativeWidgetBounds(transform).size.y + 20f), m_ShowPos.z );

        SetIgnoreTimeScale( false );
    }

    public void InitializeMenu( ZpMainMenuScene.MENU _eMenu )
    {
        m_garageMng.Initialize( _eMenu );
    }

    public void RefreshUI( Int64 _itemUID )
    {
    }
    private void RefreshUI( AldaRo.KMUserItem _itemInfo )
    {
    }
}
