using UnityEngine;

public class ZpLobby_MenuCenter : ZpMoveMenuUI
{
    public ZpSystemGuide_GuideBtn m_btnGuide;

    void Awake()
    {
        // Enables the guide button for the car-upgrade guide at wake.
        ZpUIHelper.SetGuideButtonState(m_btnGuide, true, eSystemGuideMenuType.CAR_UPGRADE);
    }
}
