/*
 * Shows one career-stage mission row: a label, a mission mark, and a check mark revealed through a
 * clipping panel. Awake hides the check mark and parks the row at local x 700, and ShowMission
 * bounces it into place. SetMission fills the text and sets the marks, and the coroutines play the
 * success or failure effects. Every method reads the condition type stored by SetMission, so
 * SetMission should run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ZpCareerMode_StageMission : MonoBehaviour
{
    public GameObject m_MoveObj = null;
    public UILabel m_LabelMission = null;
    public UISprite m_SpriteMissionMark = null;
    public UISprite m_SpriteCheckMarkInPanel = null;
    public UIPanel m_CheckAniPanel = null;

    private ConditionType m_ConditionType = 0;
    public ConditionType ConditionType { get { return m_ConditionType; } }

    private void Awake()
    {
        m_SpriteCheckMarkInPanel.enabled = false;
        Vector3 vPosition = m_MoveObj.transform.localPosition;
        // Only x is changed, so the row keeps its layout height while it waits for ShowMission.
        m_MoveObj.transform.localPosition = new Vector3(700f, vPosition.y, vPosition.z);
    }

    public void SetMission(ConditionType _Type, string _strMission, bool _bFit = false)
    {
        m_ConditionType = _Type;

        // END hides both marks, and later calls leave them hidden, since the four-argument
        // overload skips its mark logic for END.
        if (m_ConditionType == ConditionType.END)
        {
            m_SpriteMissionMark.enabled = false;
            m_SpriteCheckMarkInPanel.enabled = false;
        }

        if (m_LabelMission)
        {
            if (_bFit)
                ZpUIHelper.AutoUILabelResize(m_LabelMission, _strMission);
            else
                m_LabelMission.text = _strMission;
        }
    }

    /// <summary>
    /// Whatever _bCheckEnd is, a complete mission shows the check mark and hides the mission mark,
    /// and an incomplete one does the reverse.
    /// </summary>
    public void SetMission(ConditionType _Type, string _strMission, bool _bCheckEnd, bool _bComplete)
    {
        SetMission(_Type, _strMission);

        // Only the UIPanel component is destroyed, not its GameObject, so the check mark is set
        // straight away with no wipe animation.
        GameObject.Destroy(m_CheckAniPanel);

        if (m_ConditionType != ConditionType.END)
        {
            if (_bCheckEnd)
            {
                if (_bComplete)
                {
                    m_SpriteMissionMark.enabled = false;
                    m_SpriteCheckMarkInPanel.enabled = true;
                }
                else
                {
                    m_SpriteMissionMark.enabled = true;
                    m_SpriteCheckMarkInPanel.enabled = false;
                }
            }
            else
            {
                if (_bComplete)
                {
                    m_SpriteMissionMark.enabled = false;
                    m_SpriteCheckMarkInPanel.enabled = true;
                }
                else
                {
                    m_SpriteMissionMark.enabled = true;
                    m_SpriteCheckMarkInPanel.enabled = false;
                }
            }
        }
    }

    public bool IsSameConditionType(ConditionType _Type)
    {
        return (m_ConditionType == _Type);
    }

    public void ShowMission(float _fDuration)
    {
        // The tween runs from the parked x of 700 to a local position of (1,1,1).
        TweenPosition t = TweenPosition.Begin(m_MoveObj, _fDuration, Vector3.one);
        t.method = UITweener.Method.BounceIn;
    }

    public float GetWidgetHeight()
    {
        // Measures the bounds of all widgets under this transform, relative to it, so a caller can
        // stack rows by their real height.
        return NGUIMath.CalculateRelativeWidgetBounds(this.transform).size.y;
    }

    public IEnumerator CoroutineCompleteAnimation()
    {
        // The steps run in a fixed order: mark shrinks, wait 0.3s, label grows to 1.1 and
        // recolors, mark hides, wait 0.2s, check mark appears.
        TweenScale.Begin( m_SpriteMissionMark.gameObject, 0.2f, Vector3.zero ).method = UITweener.Method.EaseOut;

        yield return new WaitForSeconds(0.3f);

        GameObject labelparent = m_LabelMission.transform.parent.gameObject;
        TweenScale.Begin(labelparent, 0.3f, Vector3.one*1.1f).method = UITweener.Method.EaseIn;
        TweenColor.Begin(m_LabelMission.gameObject, 0.3f, ZpSingleton<ZpCareerManager>.instance.CODITION_SUCCESS_COLOR);
        m_SpriteMissionMark.enabled = false;

        yield return new WaitForSeconds(0.2f);


        m_SpriteCheckMarkInPanel.enabled = true;

        //-- Play FX
        if (ZpGameGlobals.m_ScriptSC != null)
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.STAT_EFFECT);
        else
            ZpSoundControlManager.PlaySound(false, "Stat_Effect");

        float fTime = 0;
        float fDuration = 0.2f;
        // The clip x offset slides from -45 to 0 over fDuration to wipe the check mark in. For
        // example, at fTime 0.1 it is -45 + 45 × 0.5 = -22.5.
        float fAmount = -45;
        m_CheckAniPanel.clipRange = new Vector4( fAmount, m_CheckAniPanel.clipRange.y, m_CheckAniPanel.clipRange.z, m_CheckAniPanel.clipRange.w );
        while (m_CheckAniPanel.clipRange.x < 0)
        {
            fTime += Time.deltaTime;

            m_CheckAniPanel.clipRange = new Vector4(fAmount - fAmount * (fTime / fDuration), m_CheckAniPanel.clipRange.y, m_CheckAniPanel.clipRange.z, m_CheckAniPanel.clipRange.w);

            // A late frame can overshoot past 0, so the offset is clamped there; the loop then
            // ends.
            if (m_CheckAniPanel.clipRange.x > 0)
                m_CheckAniPanel.clipRange = new Vector4(0f, m_CheckAniPanel.clipRange.y, m_CheckAniPanel.clipRange.z, m_CheckAniPanel.clipRange.w);

            yield return new WaitForEndOfFrame();
        }

        GameObject.Destroy(m_CheckAniPanel);
        yield return new WaitForSeconds(0.1f);

        // Returns the label parent from 1.1 to its normal scale.
        TweenScale.Begin(labelparent, 0.4f, Vector3.one).method = UITweener.Method.BounceIn;
        yield return new WaitForEndOfFrame();
    }

    public IEnumerator CoroutineFailedAnimation()
    {
        TweenColor.Begin(m_LabelMission.gameObject, 0.4f, ZpSingleton<ZpCareerManager>.instance.CODITION_FAILED_COLOR);
        // The wait lets the 0.4s color tween finish before the caller goes on.
        yield return new WaitForSeconds(0.5f);
    }
}
