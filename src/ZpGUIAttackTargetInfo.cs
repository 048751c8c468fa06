/*
 * Runs one attack-target icon: it holds the target's slot and photo, and slides, pulses and
 * flashes the icon using NGUI tweens. SplashAnimation is the entry point. The owner must call
 * SetShowPos and SetIconName first, because CoroutineSplash reads both. m_bShow tells whether the
 * icon is on screen, and a new attack on a visible icon takes a shorter restart path. When a
 * splash ends, the icon broadcasts EVENT_UI_SPLASH_ATTACK_TARGET_DISABLE with its slot, so the
 * owner frees its grid place.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIAttackTargetInfo : MonoBehaviour
{
    public bool IsShow
    {
        get
        {
            return this.m_bShow;
        }
    }
    private void Awake()
    {
        // Saves the prefab's scale once, so the hide step and later splashes can return to it
        // after the pulse tween.
        this.m_vScaleInitial = base.transform.localScale;
    }

    public void SetShowPos(Vector3 _vPos)
    {
        this.m_vShowPos = _vPos;
        // Resets the scale here in case a pulse tween was stopped partway through.
        base.transform.localScale = this.m_vScaleInitial;
    }

    public void SetIconName(string _strSpriteName)
    {
        this.m_strSpriteName = _strSpriteName;
    }

    private void SetIcon()
    {
        if (this.m_spriteIcon != null)
        {
            this.m_spriteIcon.spriteName = this.m_strSpriteName;
        }
    }

    /// <summary>
    /// Remembers the slot even when no vehicle is found for it, because the slot is needed later
    /// for the DISABLE broadcast.
    /// </summary>
    public void SetPlayerPhoto(int _nSlot)
    {
        if (ZpGameGlobals.m_ScriptGM != null)
        {
            this.m_nSlot = _nSlot;
            ZpVehicleBase vehicleFromPlayerID = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(this.m_nSlot);
            if (vehicleFromPlayerID)
            {
                vehicleFromPlayerID.SetPlayerPhoto(ref this.m_texturePlayer);
            }
        }
    }

    /// <summary>
    /// From a hidden start, the timeline is: 0.2 s delay, 0.5 s bounce in, 3 s pulsing, then a 0.2
    /// s slide out, about 3.9 s in all. m_bShow is cleared only after the slide-out, so a new
    /// attack during the slide takes the restart path.
    /// </summary>
    private IEnumerator CoroutineSplash()
    {
        this.SetIcon();
        if (!this.m_bShow)
        {
            yield return new WaitForSeconds(0.2f);
        }
        float fTweenTime = 0.5f;
        this.OnShow(fTweenTime);
        yield return new WaitForSeconds(fTweenTime);
        this.ScaleAnimation(fTweenTime);
        yield return new WaitForSeconds(3f);
        fTweenTime = 0.2f;
        this.OnHide(fTweenTime);
        this.DisableColorRed();
        // The DISABLE event goes out as the slide-out starts, so the grid place is freed before
        // the icon has left.
        ZpEventListener.Broadcast("EVENT_UI_SPLASH_ATTACK_TARGET_DISABLE", new object[] { this.m_nSlot });
        yield return new WaitForSeconds(fTweenTime);
        this.m_bShow = false;
    }

    /// <summary>
    /// Used when a new attack hits an icon that is already visible. It hides the icon for 0.1 s,
    /// then restarts the splash. m_bShow stays true, so CoroutineSplash skips its 0.2 s delay.
    /// </summary>
    private System.Collections.IEnumerator CoroutineSplashChange()
    {
        float fTweenTime = 0.1f;
        this.OnHide(fTweenTime);
        this.m_bShow = true;
        yield return new WaitForSeconds(fTweenTime);
        base.StartCoroutine("CoroutineSplash");
    }

    /// <summary>
    /// Snaps y at once so only x moves, bouncing from its current spot to the grid place.
    /// </summary>
    private void OnShow(float _fDuration)
    {
        this.m_bShow = true;
        this.TweenColorRed();
        Vector3 localPosition = base.transform.localPosition;
        localPosition.y = this.m_vShowPos.y;
        base.transform.localPosition = localPosition;
        TweenPosition position = TweenPosition.Begin(base.gameObject, _fDuration, this.m_vShowPos);
        position.method = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// Slides back to x = 0 at the same height. It also stops the pulse and restores the scale, so
    /// the next show starts at the normal size.
    /// </summary>
    private void OnHide(float _fDuration)
    {
        Vector3 vEnd = this.m_vShowPos;
        vEnd.x = 0f;
        TweenPosition position = TweenPosition.Begin(base.gameObject, _fDuration, vEnd);
        position.method = UITweener.Method.EaseOut;
        base.transform.localScale = this.m_vScaleInitial;
        TweenScale tweenScale = base.gameObject.GetComponent<TweenScale>();
        if (tweenScale != null)
        {
            tweenScale.enabled = false;
        }
    }

    /// <summary>
    /// The pulse swings between the saved scale and 1.2 times it, and keeps going until OnHide
    /// turns the TweenScale off.
    /// </summary>
    private void ScaleAnimation(float _fDuration)
    {
        TweenScale scale = TweenScale.Begin(base.gameObject, _fDuration, this.m_vScaleInitial * 1.2f);
        scale.method = UITweener.Method.EaseInOut;
        scale.style = UITweener.Style.PingPong;
        scale.from = this.m_vScaleInitial;
    }

    /// <summary>
    /// Puts a colour tween on this object and every child, flashing from white to red at alpha
    /// 0.85. It runs until DisableColorRed turns those tweens off.
    /// </summary>
    private void TweenColorRed()
    {
        Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>();
        foreach (Transform child in componentsInChildren)
        {
            TweenColor color = TweenColor.Begin(child.gameObject, 0.2f, new Color(1f, 0f, 0f, 0.85f));
            color.from = new Color(1f, 1f, 1f, 0.85f);
            color.style = UITweener.Style.PingPong;
        }
    }

    private void DisableColorRed()
    {
        Transform[] componentsInChildren = base.GetComponentsInChildren<Transform>();
        foreach (Transform child in componentsInChildren)
        {
            TweenColor color = child.GetComponent<TweenColor>();
            if (color)
            {
                color.enabled = false;
            }
        }
    }

    /// <summary>
    /// Both branches stop the coroutines by name before starting one, so repeated attacks never
    /// leave two splashes running.
    /// </summary>
    public void SplashAnimation()
    {
        if (!this.m_bShow)
        {
            base.StopCoroutine("CoroutineSplash");
            base.StartCoroutine("CoroutineSplash");
        }
        else
        {
            base.StopCoroutine("CoroutineSplash");
            base.StopCoroutine("CoroutineSplashChange");
            base.StartCoroutine("CoroutineSplashChange");
        }
    }

    public UITexture m_texturePlayer;
    public UISprite m_spriteIcon;
    public UILabel m_labelDefence;
    private Vector3 m_vShowPos;
    private Vector3 m_vScaleInitial;
    private string m_strSpriteName;
    private int m_nSlot;
    private bool m_bShow;
}
