/*
 * Shows a speech-bubble hint under a target UI object for a list of pending condition types.
 * InitializeConditionGuide stores the list, the target and the text. SetText then sizes the label
 * and the balloon and places the bubble below the target, shifting it sideways when the list
 * shares a type with the career manager's sudden-death or grand-prix lists. ShowPopupAnimation
 * runs the show and hide coroutines, and m_bShow stops repeated requests for the same state from
 * restarting them. RemoveConditionType hides and destroys the bubble once its last condition is
 * removed, and the IsSame overloads let callers find the bubble for a given target or condition.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpCareerMode_ConditionGuide : ZpGUITutorial_ANIM
{
    //*********************************************************************
    // Variable
    //*********************************************************************

    // Component
    public UIPanel m_panel;
    public GameObject m_SpeechBubble;
    public UILabel m_LabelText;
    public UISprite m_SpriteBallon;
    public UISprite m_SpriteToto;

    // Value
    private List<ConditionType> m_conditionTypeList;
    private GameObject m_objTarget;
    private string m_strText;
    /// <summary>
    /// Captured in Awake so the show coroutine can put the character sprite back to its original
    /// scale after earlier tweens changed it.
    /// </summary>
    private Vector3 m_vSpriteTotoOriScale;
    /// <summary>
    /// Last state requested through ShowPopupAnimation; it is compared there to drop repeat
    /// requests for the same state.
    /// </summary>
    private bool m_bShow;

    /// <summary>
    /// When true, show and hide also animate the character sprite. The bubble then appears 0.2 s
    /// later and the sprite fades 0.15 s after the bubble.
    /// </summary>
    public bool m_ForceTotoDesc = false;

    //*********************************************************************
    // Property
    //*********************************************************************
    public GameObject Target { get { return m_objTarget; } }
    public string Text { get { return m_strText; } }

    //*********************************************************************
    // Initialize
    //*********************************************************************
    private void Awake()
    {
        // The guide starts inactive; ShowPopupAnimation activates it again before starting any
        // coroutine.
        NGUITools.SetActiveSelf(gameObject, false);
        NGUITools.SetActiveSelf(m_SpeechBubble, false);

        m_vSpriteTotoOriScale = m_SpriteToto.transform.localScale;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    //*********************************************************************
    // Method
    //*********************************************************************
    public void InitializeConditionGuide(List<ConditionType> _conditionTypeList, GameObject _objTarget, string _strText)
    {
        // The caller's list reference is stored, not a copy, so RemoveConditionType and the clear
        // in ShowPopupAnimation also change the caller's list.
        m_conditionTypeList = _conditionTypeList;
        m_objTarget = _objTarget;
        m_strText = _strText;
        // SetText positions the bubble relative to the target, so the target must be assigned
        // before this call.
        SetText(m_strText);
    }

    public void SetText(string _strText)
    {
        // The label is resized first because the balloon width below is computed from the label's
        // resulting size.
        ZpUIHelper.AutoUILabelResize(m_LabelText, _strText, true);
        ResizeSpriteWidth(m_SpriteBallon, m_LabelText);

        // Without a target only the label and balloon sizes change, and the position is left as it
        // was.
        if (m_objTarget != null)
        {
            // 타겟의 스케일에 따른 보정치이다.
            if (transform.parent != null)
            {
                Vector3 vScale = transform.parent.localScale;

                // A parent scale below 1 is inverted so the bubble keeps its on-screen size: a
                // parent x of 0.5 gives a local x of 2. A component of 1 or more is copied
                // unchanged, and z is always copied.
                if (vScale.x < 1)
                    vScale.x = 1 / vScale.x;

                if (vScale.y < 1)
                    vScale.y = 1 / vScale.y;

                transform.localScale = vScale;
            }

            // The bubble first snaps to the target's world position; every offset after this is
            // applied in local space.
            transform.position = m_objTarget.transform.position;

            // 타겟 아래 방향으로 말풍선 메세지가 나온다.
            Vector3 vPos = transform.localPosition;
            // Moves the bubble down by 0.7 of the target's bounds height, so a target 100 units
            // tall puts it 70 units lower.
            vPos.y -= NGUIMath.CalculateRelativeWidgetBounds(m_objTarget.transform).size.y * 0.7f;

            // 특별한 조건일 경우에 대해서 위치를 보정해준다.
            vPos = ChangePositionInConditionType(vPos);
            vPos.z -= 10.0f;
          
            transform.localPosition = vPos;
        }
    }

    /// <summary>
    /// Returns the position unchanged for a null or empty list. If any listed type appears in the
    /// sudden-death or grand-prix lists, it replaces x with a value built from the guide's own
    /// bounds width and the character sprite's x scale. For example, width 200 and sprite scale 60
    /// give -(100 - 60 + 16) = -56. y and z are kept.
    /// </summary>
    private Vector3 ChangePositionInConditionType(Vector3 _vPos)
    {
        if (m_conditionTypeList == null || m_conditionTypeList.Count == 0)
            return _vPos;

        Vector3 vNewPos = _vPos;

        // 미니게임 페이즈 조건에 대한 위치 보정치.
        if (IsSame(ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_SuddenDeath().ToArray()) ||
            IsSame(ZpSingleton<ZpCareerManager>.instance.GetCareerConditionTypeList_GrandPrix().ToArray()))
        {
            // 토토 오른쪽에 나온다.
            vNewPos.x = -((NGUIMath.CalculateRelativeWidgetBounds(transform).size.x / 2) - (m_SpriteToto.transform.localScale.x) + 16);
        }

        return vNewPos;
    }

    /// <summary>
    /// Returns true only when this removal empties the list, and then starts a hide that destroys
    /// the bubble. An absent type, or a removal that leaves other types, returns false and keeps
    /// the bubble. List.Remove drops one occurrence, so duplicates need one call each.
    /// </summary>
    public bool RemoveConditionType(ConditionType _eConditionType)
    {
        if (m_conditionTypeList != null)
        {
            // 하나의 컨디션이 제거되면 말풍선을 숨겨준다.
            if (m_conditionTypeList.Remove(_eConditionType))
            {
                if (m_conditionTypeList.Count == 0)
                {
                    ShowPopupAnimation(false, true);
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Linear scan of the stored list; it expects InitializeConditionGuide to have set the list
    /// first.
    /// </summary>
    public bool IsSame(ConditionType _eConditionType)
    {
        for (int i = 0; i < m_conditionTypeList.Count; ++i)
        {
            if (m_conditionTypeList[i] == _eConditionType)
                return true;
        }

        return false;
    }

    /// <summary>
    /// True when any element of the array is in the stored list; an empty array gives false.
    /// </summary>
    public bool IsSame(ConditionType[] _arrayConditionType)
    {
        for (int i = 0; i < _arrayConditionType.Length; i++)
        {
            if (IsSame(_arrayConditionType[i]))
                return true;
        }

        return false;
    }

    public bool IsSame(GameObject _objTarget)
    {
        return _objTarget == m_objTarget ? true : false;
    }

    /// <summary>
    /// True only when both the target matches and the condition is in the list.
    /// </summary>
    public bool IsSame(GameObject _objTarget, ConditionType _eConditionType)
    {
        bool bCheck = true;

        return IsSame(_objTarget) && IsSame(_eConditionType) == bCheck ? true : false;
    }

    public bool IsSame(GameObject _objTarget, ConditionType[] _arrayConditionType)
    {
        bool bCheck = true;

        return IsSame(_objTarget) && IsSame(_arrayConditionType) == bCheck ? true : false;
    }

    /// <summary>
    /// Sets the balloon's x scale to the label width plus twice the horizontal gap between label
    /// and sprite, minus 10. For example, a label 120 wide at x 20 with the sprite at x 0 gives 120
    /// + 40 - 10 = 150. y keeps the sprite's current scale.
    /// </summary>
    private void ResizeSpriteWidth(UISprite _sprite, UILabel _label)
    {
        Vector2 vScale = _sprite.transform.localScale;

        vScale.x = GetLabelWidthSize(_label) + (System.Math.Abs(_label.transform.localPosition.x - _sprite.transform.localPosition.x) * 2) - 10;

        m_SpriteBallon.transform.localScale = vScale;
    }

    /// <summary>
    /// Rendered width is the label's relativeSize.x multiplied by its x scale.
    /// </summary>
    private float GetLabelWidthSize(UILabel _label)
    {
        Vector2 vSize = _label.relativeSize;
        int nFontSize = _label.font.size;
        float fLabelWidth = vSize.x * _label.transform.localScale.x;

        return fLabelWidth;
    }

    /// <summary>
    /// Non-destroy calls are ignored when the requested state equals m_bShow or the list is empty.
    /// Destroy calls always proceed and clear the list, so later non-destroy calls are ignored.
    /// Both coroutines are stopped by name so only one runs, and _bDestroy is passed on to pick
    /// between deactivating and destroying.
    /// </summary>
    public void ShowPopupAnimation(bool _bShow, bool _bDestroy)
    {
        if (this != null && gameObject != null && !_bDestroy)
        {
            if (m_bShow == _bShow || m_conditionTypeList == null || m_conditionTypeList.Count == 0)
                return;
        }

        // 창을 닫을 때 해당 말풍선에 대한 리스트를 비운다.
        if (_bDestroy && m_conditionTypeList.Count > 0)
            m_conditionTypeList.Clear();

        // The object must be active here because Unity cannot start a coroutine on an inactive
        // GameObject.
        NGUITools.SetActive(gameObject, true);

        // 이전 코루틴 중지.
        StopCoroutine("CoroutineShowAnimation");
        StopCoroutine("CoroutineHideAnimation");

        m_bShow = _bShow;

        if (m_bShow)
        {
            StartCoroutine("CoroutineShowAnimation");
        }
        else
        {
            StartCoroutine("CoroutineHideAnimation", _bDestroy);
        }
    }

    /// <summary>
    /// Sets the panel fully opaque and optionally pops the character first. It then cancels
    /// leftover alpha tweens on the balloon and label and grows the bubble from half size. After
    /// the scale time plus 0.5 s, the panel alpha ping-pongs between 1 and 0.3 every 0.8 s until
    /// the hide coroutine stops it or the object is destroyed.
    /// </summary>
    private IEnumerator CoroutineShowAnimation()
    {
        m_panel.alpha = 1.0f;

        if (m_ForceTotoDesc)
        {
            TweenAlpha ta = m_SpriteToto.GetComponent<TweenAlpha>();
            if (ta != null)
                ta.enabled = false;
            m_SpriteToto.alpha = 1.0f;
            m_SpriteToto.transform.localScale = m_vSpriteTotoOriScale;

            EnablePopupAnimation(m_SpriteToto.gameObject);

            yield return new WaitForSeconds(0.2f);
        }

        TweenAlpha tweenAlpha;

        tweenAlpha = m_SpriteBallon.GetComponent<TweenAlpha>();
        // A fade tween left running from a previous hide would otherwise keep pulling down the
        // alpha set below.
        if (tweenAlpha != null)
            tweenAlpha.enabled = false;
        
        tweenAlpha = m_LabelText.GetComponent<TweenAlpha>();
        if (tweenAlpha != null)
            tweenAlpha.enabled = false;

        m_SpriteBallon.alpha = 1.0f;
        m_LabelText.alpha = 1.0f;

        TweenScale tween = EnableScaleAnimation(m_SpeechBubble);
        if (tween != null)
        {
            tween.from = Vector3.one * 0.5f;
        }

        yield return new WaitForSeconds(m_ConstScaleAniTime + 0.5f);

        TweenAlpha tweenAlpha2 = TweenAlpha.Begin(m_panel.gameObject, 0.8f, 0.3f);
        tweenAlpha2.from = 1.0f;
        tweenAlpha2.method = UITweener.Method.EaseInOut;
        tweenAlpha2.style = UITweener.Style.PingPong;
    }

    /// <summary>
    /// Fades the balloon and label to 0 over m_ConstStepDispearTime, fading the character 0.15 s
    /// later when enabled, then waits that long again. Without destroy it stops the panel's pulsing
    /// tween and deactivates, so the next show starts from alpha 1; with destroy it removes the
    /// whole object.
    /// </summary>
    private IEnumerator CoroutineHideAnimation(bool _bDestroy)
    {
        DisableFadeOutAnimation(m_SpriteBallon.gameObject);
        DisableFadeOutAnimation(m_LabelText.gameObject);

        if (m_ForceTotoDesc)
        {
            yield return new WaitForSeconds(0.15f);
            DisableFadeOutAnimation(m_SpriteToto.gameObject);
        }

        yield return new WaitForSeconds(m_ConstStepDispearTime);

        if (_bDestroy == false)
        {
            TweenAlpha tween = m_panel.GetComponent<TweenAlpha>();
            if (tween != null)
                tween.enabled = false;
            NGUITools.SetActive(gameObject, false);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Fades the target to alpha 0 over m_ConstStepDispearTime through TweenAlpha.Begin, which
    /// reuses or adds the tween component on the target.
    /// </summary>
    protected override void DisableFadeOutAnimation(GameObject target)
    {
        TweenAlpha tween = TweenAlpha.Begin(target, m_ConstStepDispearTime, 0.0f);
    }
}
