using UnityEngine;

public class ZpLobby_MenuCenter : ZpMoveMenuUI
{
    public ZpSystemGuide_GuideBtn m_btnGuide;

    void Awake()
    {
        // Enables the guide button for the car-upgrade guide at wake.
        ZpUIHelper.SetGuideButtonState(m_btnGuide, true, eSystemGuideMenuType.CAR_UPGRADE);
    }

    /// <summary>
    /// The centre menu fades in and out, where the side menus slide.
    /// </summary>
    public void FadeIn(GameObject _Recieve, float _fDuration, float _fDelay)
    {
        ZpGlobals.GlobalGUI.TweenAlphaAnimation(gameObject, 1f, _fDuration, _fDelay, UITweener.Method.EaseInOut, _Recieve);
    }

    public void FadeOut(GameObject _Recieve, float _fDuration, float _fDelay)
    {
        ZpGlobals.GlobalGUI.TweenAlphaAnimation(gameObject, 0f, _fDuration, _fDelay, UITweener.Method.EaseInOut, _Recieve);
    }
}
