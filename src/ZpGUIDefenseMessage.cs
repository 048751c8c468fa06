/*
 * Shows the m_Message sprite next to the local vehicle when EVENT_UI_DEFENSE_MESSAGE fires. A
 * point 1.5 units up from the vehicle, turned with the vehicle, is projected to the screen. The
 * result is scaled by m_AspectRatio and then moved by m_OffsetScreen. The sprite bounces in from a
 * tenth of its size, holds 2 s, fades over 0.25 s and is turned off 1 s after the fade starts.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIDefenseMessage : MonoBehaviour
{
    public UISprite m_Message;
    private float m_AspectRatio;
    public Vector3 m_OffsetScreen = new Vector3(-170f, -160f, 0f);
    private Vector3 m_OffsetWorld = new Vector3(0f, 1.5f, 0f);

    private IEnumerator CoroutineMessageDisplay(UISprite InSprite)
    {
        Vector3 ALocalScale = InSprite.transform.localScale;
        ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleLOCAL();

        // TransformDirection turns the offset with the vehicle's rotation but does not scale it.
        Vector3 AWorldOffset = vehicle.m_Transform.TransformDirection(this.m_OffsetWorld);
        Vector2 AScreenPos = (Vector2)((ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint(vehicle.transform.localPosition + AWorldOffset) * this.m_AspectRatio) + this.m_OffsetScreen);
        InSprite.transform.localPosition = new Vector3(AScreenPos.x, AScreenPos.y, 0f);
        InSprite.alpha = 1f;
        InSprite.enabled = true;

        TweenScale ATween = TweenScale.Begin(InSprite.gameObject, 0.25f, ALocalScale);
        ATween.from = ALocalScale * 0.1f;
        ATween.method = UITweener.Method.BounceIn;
        InSprite.enabled = true;

        yield return new WaitForSeconds(2f);
        TweenAlpha ATweenAlpha = TweenAlpha.Begin(InSprite.gameObject, 0.25f, 0f);
        ATweenAlpha.from = 1f;

        yield return new WaitForSeconds(1f);
        InSprite.enabled = false;
    }

    private void EVENT_UI_DEFENSE_MESSAGE()
    {
        base.StartCoroutine("CoroutineMessageDisplay", this.m_Message);
    }

    private void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    private void Start()
    {
        ZpEventListener.AddListener("EVENT_UI_DEFENSE_MESSAGE", this);
        this.m_AspectRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI((int) ZpConst.SCREEN_HEIGHT);
        // The screen offset is scaled once in Start, by the ratio of actual to ZpConst screen size
        // times the aspect ratio. It is not updated if the screen size changes later.
        this.m_OffsetScreen.x *= (Screen.width / ZpConst.SCREEN_WIDTH) * this.m_AspectRatio;
        this.m_OffsetScreen.y *= (Screen.height / ZpConst.SCREEN_HEIGHT) * this.m_AspectRatio;
    }
}
