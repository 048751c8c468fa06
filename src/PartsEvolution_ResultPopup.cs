/*
 * Plays the evolution result sequence. It shows the base part, kit and evolved item in three
 * equipment slots and turns on one class effect. It then starts the animators once the popup is
 * shown. A single button first skips the animation and later, after ShowConfirmButton, confirms
 * and closes; m_bGetResult records that switch and also gates IsShowState.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using AldaRo;

public class PartsEvolution_ResultPopup : ZpPopupDialogBase {
    public GameObject m_root;
    public UIButton m_btnOK;
    public UILabel m_labelBtn;

    public Animator m_animationAlchemyRoot;
    public Animator m_animationAlchemy;
    public GameObject[] m_objResultItemClassEffect;
    public ZpLobby_ProfileEquipment[] m_arrayAlchemyItem;

    UIButtonMessage m_btnMessage;

    /// <summary>
    /// Set once the confirm button appears; until then the overridden IsShowState reports false.
    /// </summary>
    bool m_bGetResult;

    void Awake() {
        m_objRoot = m_root;

        base.Initialize(true);

        SetIsStartCenterPosition(true, false);

        for (int index = 0; index < m_objResultItemClassEffect.Length; ++index)
            m_objResultItemClassEffect[index].SetActive(false);

        ZpUIHelper.AutoUILabelResize(m_labelBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Skip"), true);

        // The button starts invisible and pops in when the show animation finishes.
        m_btnOK.transform.localScale = Vector3.zero;

        m_btnMessage = m_btnOK.GetComponent<UIButtonMessage>();
        SetButtonMessage("PressButton_Skip");
    }

    public void InitializePartsEvolutionResult(List<int> _ListItemID, List<int> _ListItemLevel, ItemClass _resultItemClass)
    {
        // Any list other than exactly three IDs, or a slot array of a different size, destroys the
        // popup. The level list is read at the same indexes, so it must hold at least three
        // entries.
        if (null == _ListItemID || _ListItemID.Count < 1 || _ListItemID.Count != m_arrayAlchemyItem.Length || _ListItemID.Count != 3)
        {
            UnityEngine.GameObject.Destroy(m_root);
            return;
        }

        for (int index = 0; index < _ListItemID.Count; ++index)
        {
            ZpLobby_ProfileEquipment equipment = m_arrayAlchemyItem[index];
            equipment.SetOtherUserEquipInfo(ZpLobby_ProfileEquipment.EquipmentType.BODY, _ListItemID[index], _ListItemLevel[index], 0);
        }

        // Class B maps to effect 0, and each later class value maps to the next index, clamped to
        // the array. Classes below B use effect 0, and classes past the end use the last effect.
        int nEffectObjectIndex = Mathf.Clamp((int)_resultItemClass - (int)ItemClass.B, 0, m_objResultItemClassEffect.Length - 1);
        m_objResultItemClassEffect[nEffectObjectIndex].SetActive(true);

        StartCoroutine("CoroutineShowAnimation");
    }

    IEnumerator CoroutineShowAnimation()
    {
        EnablePartsAlchemyAnimation(false);

        // The base check is called directly, since the override would wait for the confirm button
        // as well.
        while (!base.IsShowState())
            yield return null;

        yield return new WaitForSeconds(0.2f);

        EnablePartsAlchemyAnimation(true);
    }

    protected override void Close() {
        CloseEndAction();

        // Root is destroyed only when the popup is set to destroy itself after closing; otherwise
        // only OnDestroy runs.
        if (m_bCloseAfterDestroy == true)
            GameObject.Destroy(Root);
        else
            OnDestroy();
    }

    protected override void ShowEndAction() {
        TweenScale.Begin(m_btnOK.gameObject, 0.4f, Vector3.one).method = UITweener.Method.BounceIn;
    }

    public override bool IsShowState()
    {
        return (base.IsShowState() && m_bGetResult);
    }

    void EnablePartsAlchemyAnimation(bool _bEnable)
    {
        m_animationAlchemyRoot.enabled = _bEnable;
        m_animationAlchemy.enabled = _bEnable;
    }

    /// <summary>
    /// Points the button's click message at a method on this popup, if the button has a message
    /// component.
    /// </summary>
    void SetButtonMessage(string _strFunction) {
        if (null != m_btnMessage) {
            m_btnMessage.target = gameObject;
            m_btnMessage.functionName = _strFunction;
        }
    }

    public void HideSkipButton() {
        m_btnOK.isEnabled = false;
        TweenScale.Begin(m_btnOK.gameObject, 0.2f, Vector3.zero);
    }

    public void ShowResultEffect() {
        StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
        StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
    }

    void ShowConfirmButton() {
        m_bGetResult = true;

        m_btnOK.isEnabled = true;

        // From now on, the same button closes the popup instead of skipping.
        SetButtonMessage("PressButton_Close");

        ZpUIHelper.AutoUILabelResize(m_labelBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"), true);

        TweenScale.Begin(m_btnOK.gameObject, 0.4f, Vector3.one).method = UITweener.Method.BounceIn;
    }

    /// <summary>
    /// Jumps both animators forward within their current state on layer 0, each to its own
    /// normalized time, then hides the skip button.
    /// </summary>
    void PressButton_Skip() {
        AnimatorStateInfo currState = m_animationAlchemyRoot.GetCurrentAnimatorStateInfo(0);
        m_animationAlchemyRoot.Play(currState.nameHash, 0, 0.135f);

        currState = m_animationAlchemy.GetCurrentAnimatorStateInfo(0);
        m_animationAlchemy.Play(currState.nameHash, 0, 0.620f);

        HideSkipButton();
    }
}
