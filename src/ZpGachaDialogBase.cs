/*
 * Base for a gacha dialog that slides between a placed and a hidden position. It holds the slot
 * items, prices, discount counters and result effects that derived dialogs use. Each gacha state
 * runs as a coroutine named "GachaState" plus the enum name, switched by SetGachaState;
 * GachaStateWait is the one defined here. Buy counters drive the silver and gold discount badges,
 * which pop in, pulse and shrink through NGUI tweens. Disabling resets the counters and, when a
 * network object exists, asks the server to release the gacha state.
 */
using System.Collections;
using UnityEngine;

public class ZpGachaDialogBase : ZpMoveMenuUI
{
    public enum E_GachaType
    {
        None = 0,
        Normal,
        Lucky,
    }
    public enum E_GachaState
    {
        Rotation = 0,
        Result,
        Wait,
        Stop
    }
  
    protected E_GachaType m_GachaType;

    public ZpGachaSlotItem[] SlotItems;
    public ZpGachaSlotItem ResultItem;

    public GameObject ResultEffect_Normal;
    public GameObject ResultEffect_Lucky;
    public GameObject prefebSpecialEffect;
    public ZpUIButton ButtonGacha_Normal;
    public ZpUIButton ButtonGacha_Lucky;
    public GameObject m_CouponBtn;
    public UIButton ButtonClose;
    public UITexture GachaFocus;
    public UISprite SpriteBuy_Normal;
    public UISprite SpriteBuy_Lucky;

    public UILabel LabelTitle;
    public UILabel LabelPrice_Normal;
    public UILabel LabelPrice_Lucky;
    public UILabel LabelItemName;
    public UILabel LabelItemDesc;
    public UILabel LabelSign;
    public UILabel LabelMessage;
    public UITexture TextureFocus;
    public UITexture TextureFocusResult;

    public GameObject DiscountMessageSilver;
    public UILabel LabelDiscountMessageSilver;
    public GameObject DiscountMessageGold;
    public UILabel LabelDiscountMessageGold;

    public AudioClip AudioResultNormal;
    public AudioClip AudioResultSpecial;
    public AudioClip AudioChangeFocus;

    /// <summary>
    /// Reel tuning set in the inspector; of these, this class reads only RotationSpeedWait.
    /// </summary>
    public float RotationSpeed;
    public float RotationSpeedMin;
    public float RotationSpeedWait;
    public float RotationExtraDistance;
    public int RotationCount;
    public int DecelerationCount;
    public int ResultShowTime;

    protected float AccumulateReduction = 0.0f;
    protected float AccumulateMovement = 0.0f;

    protected float CurrentRotationSpeed = 0.0f;
    protected int CurrentRotationCount = 0;

    protected int ResultItemID = 0;
    protected int FocusItemID = 0;
    protected int BuyCount_Normal = 0;
    protected int BuyCount_Lucky = 0;

    protected long Price_Normal = 0;
    protected long Price_Lucky = 0;
    protected long Price_DiscountRatio = 0;
    protected long Price_DiscountRatio2 = 0;
    protected long Grade_Rare = 0;

    protected int FocusRandomTableT = 0;
    [HideInInspector]
    public bool IsOpenGachaDialog = false;

    protected ZpGachaSlotItem FocusSlotItem = null;

    /// <summary>
    /// Tracks the running state coroutine. SetGachaState reads it to stop the old coroutine, but
    /// only the state coroutines themselves write it, as GachaStateWait does.
    /// </summary>
    protected E_GachaState GachaState = E_GachaState.Stop;

    protected static readonly int MAX_RANDOM_ITEM_TABLE = 100;
    /// <summary>
    /// A full reel lap is 900 units, the same span ZpGachaSlotItem wraps over with its 450
    /// half-distance.
    /// </summary>
    protected static readonly float MAX_ROTATION_DISTANCE = 900;
    protected static readonly float HALF_ROTATION_DISTANCE = MAX_ROTATION_DISTANCE / 2;

    [HideInInspector]
    public bool m_bRotation = false;

    [HideInInspector]
    public bool m_bChangeCoroutine = false;

    protected bool m_bSilverResult = true;

    /// <summary>
    /// Holds MAX_RANDOM_ITEM_TABLE (100) entries, all zero until filled.
    /// </summary>
    protected int[] RandomTableT = new int[MAX_RANDOM_ITEM_TABLE];
    private Vector3 m_vSilverDiscountScale;
    private Vector3 m_vGoldDiscountScale;
    protected bool m_bUseCoupon = false;

    protected void Awake()
    {
        m_ShowPos = transform.localPosition;
        m_HidePos = new Vector3(800, 0, 0);

        transform.localPosition = m_HidePos;

        // The scales are captured here, before OnEnable zeroes them, so the badges can later tween
        // back to their designed size.
        m_vSilverDiscountScale = DiscountMessageSilver.transform.localScale;
        m_vGoldDiscountScale = DiscountMessageGold.transform.localScale;

        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent", out Price_DiscountRatio);
        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("Discount_percent2", out Price_DiscountRatio2);
        ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("gacha_grade_rare", out Grade_Rare);

        // This listener is registered for the object's lifetime, while the coupon-count listener
        // is registered only while the object is enabled.
        ZpEventListener.AddListener("ShowGachaDiscountEffect", this);

        SetIgnoreTimeScale(false);
    }
    private void OnEnable()
    {
        ZpEventListener.AddListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this);

        // Badges start collapsed and inactive; the show-message methods reactivate them before
        // tweening.
        DiscountMessageSilver.transform.localScale = Vector3.zero;
        DiscountMessageGold.transform.localScale = Vector3.zero;

        long discount;
        if (ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("", out discount))
        {
            LabelDiscountMessageSilver.text = ZpUIHelper.GetValueToCommaNumber(discount);
        }
        if (ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("", out discount))
        {
            LabelDiscountMessageGold.text = ZpUIHelper.GetValueToCommaNumber(discount);
        }
        NGUITools.SetActive(DiscountMessageSilver, false);
        NGUITools.SetActive(DiscountMessageGold, false);
    }
    void OnDisable()
    {
        ZpEventListener.RemoveListener(NETEVENT.NET_COUPON_COUNT_UPDATE.ToString(), this);

        transform.localPosition = m_HidePos;
        m_bChangeCoroutine = false;

        // Resets counters, buttons and position so the next opening starts fresh.
        RestoreOriginal();
        SetButtonEnable(true);

        BuyCount_Lucky = 0;
        BuyCount_Normal = 0;

        // Tells the server the gacha is no longer in use; this is skipped when there is no network
        // object.
        if(!ZpGlobals.NetworkIsNull())
            ZpGlobals.Network.SendTCP_ReleaseGachaState();
    }

    public virtual void Show(bool isShow)
    {
        ZpGlobals.GlobalGUI.ActiveCollider(true);

        if (isShow)
        {
            NGUITools.SetActive(gameObject, isShow);
            // Both branches pass a callback name to the inherited Show overload: "ShowGachaDialog"
            // after showing and "Hide" after hiding.
            Show(isShow, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fShowDelay, gameObject, gameObject, "ShowGachaDialog");
            Initialize();
        }
        else
        {
            Show(isShow, ZpGlobals.SceneM.MainMenuScene.m_fDuration, ZpGlobals.SceneM.MainMenuScene.m_fHideDelay, gameObject, gameObject, "Hide");

            IsOpenGachaDialog = false;
        }

        // This is set for both showing and hiding, and it keeps IsPossibleChangeMenu false until
        // OnDisable clears it.
        m_bChangeCoroutine = true;
    }

    public bool IsPossibleChangeMenu()
    {
        // Menu switching is refused while the reel spins or a show or hide transition is pending.
        if (m_bRotation || m_bChangeCoroutine)
        {
            return false;
        }

        return true;
    }

    protected virtual void Hide()
    {
        // Enters Wait before deactivating, and the deactivation then runs OnDisable.
        SetGachaState(E_GachaState.Wait);
        NGUITools.SetActive(gameObject, false);
    }

    public virtual void Initialize()
    {
        // Needs at least one slot item; focus starts on the current item of the first slot.
        SetFocusID(SlotItems[0].GetCurrentItemID());

        GachaState = E_GachaState.Stop;
        ShowResultEffect(false);
    }

    protected IEnumerator GachaStateWait()
    {
        // Slows the reel to its idle speed and hides any result effect.
        CurrentRotationSpeed = RotationSpeedWait;
        ShowResultEffect(false);
        GachaState = E_GachaState.Wait;
        yield break;
    }

    protected void SetGachaState(E_GachaState state)
    {
        UnityEngine.Debug.Log(("SEtGachaState : " + state.ToString()));
        // Moving from Stop to Wait, for example, stops "GachaStateStop" and starts
        // "GachaStateWait", which then records Wait itself.
        StopCoroutine("GachaState" + GachaState);
        StartCoroutine("GachaState" + state);
    }

    protected virtual void SetFocusID(int itemID)
    {
        // The base version only plays the focus-change sound, and only while the reel is rotating.
        if (GachaState == E_GachaState.Rotation)
        {
            NGUITools.PlaySound(AudioChangeFocus);
        }
    }

    protected virtual void RestoreOriginal()
    {
        ResultItemID = 0;
        FocusItemID = 0;

        BuyCount_Normal = 0;
        BuyCount_Lucky = 0;
    }

    protected virtual void ShowResultEffect(bool isShow)
    {
        switch (m_GachaType)
        {
            case E_GachaType.Normal:
                NGUITools.SetActive(ResultEffect_Normal, isShow);
                break;
            case E_GachaType.Lucky:
                NGUITools.SetActive(ResultEffect_Lucky, isShow);
                break;
        }

        // Hiding turns off both effects whatever the type, while showing turns on only the
        // matching one; E_GachaType.None shows nothing.
        if (isShow == false)
        {
            NGUITools.SetActive(ResultEffect_Lucky, isShow);
            NGUITools.SetActive(ResultEffect_Normal, isShow);
        }
    }

    protected void ShowSilverDiscountMessage(bool _bShow, long _DiscountRatio = 0)
    {
        if (DiscountMessageSilver == null)
        {
            return;
        }
        // The badge is activated even when hiding so the shrink tween can play. The label shows
        // the ratio with a percent sign: 30 becomes "30%", and the default 0 shows "0%".
        NGUITools.SetActive(DiscountMessageSilver, true);

        if (LabelDiscountMessageSilver)
        {
            LabelDiscountMessageSilver.text = _DiscountRatio.ToString() + '%';
        }

        // Showing bounces the badge up to the scale saved in Awake over 0.4 seconds; hiding eases
        // it to zero over 0.2 seconds.
        TweenScale tween = TweenScale.Begin(DiscountMessageSilver.gameObject, _bShow ? 0.4f : 0.2f, _bShow ? m_vSilverDiscountScale : Vector3.zero);
        tween.method = _bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
    }

    protected void ShowGoldDiscountMessage(bool _bShow, long _DiscountRatio = 0)
    {
        if (DiscountMessageGold == null)
        {
            return;
        }
        NGUITools.SetActive(DiscountMessageGold, true);

        if (LabelDiscountMessageGold)
        {
            LabelDiscountMessageGold.text = _DiscountRatio.ToString() + '%';
        }

        TweenScale tween = TweenScale.Begin(DiscountMessageGold.gameObject, _bShow ? 0.4f : 0.2f, _bShow ? m_vGoldDiscountScale : Vector3.zero);
        tween.method = _bShow ? UITweener.Method.BounceIn : UITweener.Method.EaseIn;
    }

    protected void ShowGachaDiscountEffect()
    {
        // Pulses the badge only when the count for the current kind is 1 or 2. m_bSilverResult
        // picks silver for normal or gold for lucky.
        if (m_bSilverResult && BuyCount_Normal > 0 && BuyCount_Normal < 3)
        {
            StartCoroutine("CoroutineDiscountEffect", DiscountMessageSilver.gameObject);
        }
        else if (!m_bSilverResult && BuyCount_Lucky > 0 && BuyCount_Lucky < 3)
        {
            StartCoroutine("CoroutineDiscountEffect", DiscountMessageGold.gameObject);
        }
    }

    IEnumerator CoroutineDiscountEffect(GameObject _Target)
    { 
        // After a 0.2 second pause the badge grows 20 percent and rises 10 units over 0.2 seconds.
        // After another 0.3 seconds it returns to the scale and position read here.
        yield return new WaitForSeconds(0.2f);

        Vector3 vScale = _Target.transform.localScale;
        Vector3 vPos = _Target.transform.localPosition;
        TweenScale tweenScale = TweenScale.Begin(_Target, 0.2f, vScale * 1.2f);
        tweenScale.method = UITweener.Method.EaseIn;
        TweenPosition tweenPos = TweenPosition.Begin(_Target, 0.2f, new Vector3(vPos.x, vPos.y + 10, vPos.z));
        tweenPos.method = UITweener.Method.EaseIn;

        yield return new WaitForSeconds(0.3f);

        tweenScale = TweenScale.Begin(_Target, 0.2f, vScale);
        tweenScale.method = UITweener.Method.EaseIn;
        tweenPos = TweenPosition.Begin(_Target, 0.5f, vPos);
        tweenPos.method = UITweener.Method.BounceIn;
    }

    protected int GetGachaDiscountPrice(long _OriPrice, long _DiscountRatio)
    {
        // The discount is applied in float and the result is truncated toward zero: 1000 at 30
        // gives 700, and 999 at 15 gives 849 from 849.15.
        return ((int)((_OriPrice * ((100 - _DiscountRatio) / 100.0f))));
    }

    protected virtual bool SetHaveCoupon(KMCouponType _type)
    {
        int Count = ZpGlobals.PlayerM.GetCouponCount(_type);
        bool HaveCoupon = Count > 0;

        // With any coupon, both buy buttons are hidden and the coupon button shows the count. With
        // none, the buy buttons return and the lucky price label is refreshed from the
        // "AffectGachaprice" constant.
        NGUITools.SetActiveSelf(ButtonGacha_Normal.gameObject, !HaveCoupon);
        NGUITools.SetActiveSelf(ButtonGacha_Lucky.gameObject, !HaveCoupon);
        NGUITools.SetActiveSelf(m_CouponBtn, HaveCoupon);


        if (HaveCoupon)
        {
            UILabel label = m_CouponBtn.GetComponentInChildren<UILabel>();
            if (label != null)
            {
                label.text = ZpUIHelper.GetValueToCommaNumber((long)Count);
            }
        }
        else
        {
            LabelPrice_Lucky.text = ZpUIHelper.GetValueToCommaNumber((long)(int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("AffectGachaprice"));
        }
        return HaveCoupon;
    }

    protected virtual void NET_COUPON_COUNT_UPDATE()
    {
        // Hides each badge only if its counter is nonzero, then clears both counters so discounts
        // restart.
        if (BuyCount_Normal > 0)
        {
            ShowSilverDiscountMessage(false);
        }
        if (BuyCount_Lucky > 0)
        {
            ShowGoldDiscountMessage(false);
        }
        BuyCount_Normal = 0;
        BuyCount_Lucky = 0;
    }
}
