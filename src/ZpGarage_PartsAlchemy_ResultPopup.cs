/*
 * Shows the result of a parts alchemy as a popup. InitializePartsAlchemyResult fills three
 * equipment slots and lights one class effect, then a coroutine waits for the base popup to finish
 * showing before starting both Animators. A single button acts first as skip and later as confirm,
 * and SetButtonMessage switches its UIButtonMessage target method by name. The overridden
 * IsShowState reports false until ShowConfirmButton sets m_bGetResult.
 */
using UnityEngine;
using System.Collections;

public class ZpGarage_PartsAlchemy_ResultPopup : ZpPopupDialogBase
{
    public GameObject m_root;
    public UIButton m_btnOK;
    public UILabel m_labelBtn;
    public Animator m_animationAlchemyRoot;
    public Animator m_animationAlchemy;

    // 연출
    public GameObject[] m_objResultItemClassEffect;   // 0: EliteC , 1: EliteB, 2:EliteA, 3:EliteS (Normal 100% 이펙트 없음)
    public ZpLobby_ProfileEquipment[] m_arrayAlchemyItem;

    /// <summary>
    /// Taken from m_btnOK in Awake; if the component is absent, SetButtonMessage does nothing.
    /// </summary>
    private UIButtonMessage m_btnMessage;
    /// <summary>
    /// Stays false until ShowConfirmButton runs, so the overridden IsShowState keeps reporting not
    /// shown while the result is still playing.
    /// </summary>
    private bool m_bGetResult = false;
    private void Awake()
    {
        m_objRoot = m_root;

        base.Initialize();
        SetIsStartCenterPosition(true);
        
        // reset effect
        for (int i = 0; i < m_objResultItemClassEffect.Length; i++)
        {
            m_objResultItemClassEffect[i].SetActive(false);
        }

        ZpUIHelper.AutoUILabelResize(m_labelBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Skip"));

        // hide confirm button
        m_btnOK.transform.localScale = Vector3.zero;
        m_btnMessage = m_btnOK.GetComponent<UIButtonMessage>();
        // The button starts as skip at zero scale; ShowEndAction later scales it up to full size.
        SetButtonMessage("PressButton_Skip");
    }

    public void InitializePartsAlchemyResult(AldaRo.KMUserItem[] _arrayAlchemyItem)
    {
        // Anything other than exactly three results, matching the three slots in
        // m_arrayAlchemyItem, destroys the popup root and shows nothing.
        if (_arrayAlchemyItem == null || _arrayAlchemyItem.Length < 1 || _arrayAlchemyItem.Length != m_arrayAlchemyItem.Length || _arrayAlchemyItem.Length != 3)
        {
            Destroy(m_root);
            return;
        }

        for(int i = 0; i < _arrayAlchemyItem.Length; i++)
        {
            AldaRo.KMUserItem rewardItem = _arrayAlchemyItem[i];
            ZpLobby_ProfileEquipment item = m_arrayAlchemyItem[i];
            
            item.SetOtherUserEquipInfo(ZpLobby_ProfileEquipment.EquipmentType.BODY, rewardItem.itemId, rewardItem.upgradeLevel);

            // 3개의 아이템 중, 가장 높은 등급의 아이템은 별도 연출
            if(i == _arrayAlchemyItem.Length - 1)
            {
                // Only the last entry picks an effect, and the clamp keeps the index inside the
                // array: with four effect objects, itemClass 5 gives index 3, itemClass 9 also
                // gives 3, and itemClass 1 gives -1, clamped to 0.
                int nResultItemClass = Mathf.Clamp(rewardItem.itemClass - 2, 0, m_objResultItemClassEffect.Length - 1); // m_objResultItemClassEffect의 크기가 4이므로, 최고 등급이 EliteS를 나타내는 4는 넘어서는 안된다.
                m_objResultItemClassEffect[nResultItemClass].SetActive(true);
            }
            
        }

        
        StartCoroutine("CoroutineShowAnimation");
    }

    IEnumerator CoroutineShowAnimation()
    {
        EnablePartsAlchemyAnimation(false);
        // Polls the base check, not the override, so the wait does not depend on m_bGetResult; the
        // animators start 0.2 s after the base reports shown.
        while (base.IsShowState() == false)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.2f);

        EnablePartsAlchemyAnimation(true);
    }

    protected override void Close()
    {
        CloseEndAction();

        if (m_bCloseAfterDestroy)
            Destroy(Root);
        else
            OnDestroy();
    }

    protected override void ShowEndAction()
    {
        // Runs when the show transition ends and bounces the skip button up from the zero scale
        // set in Awake.
        TweenScale tween = TweenScale.Begin(m_btnOK.gameObject, 0.4f, Vector3.one);
        tween.method = UITweener.Method.BounceIn;
    }

    public override bool IsShowState()
    {
        if (!base.IsShowState())
            return false;

        return m_bGetResult;
    }

    void EnablePartsAlchemyAnimation(bool _bEnable)
    {
        m_animationAlchemyRoot.enabled = _bEnable;
        m_animationAlchemy.enabled = _bEnable;
    }
    
    void SetButtonMessage(string _strFunction)
    {
        if(m_btnMessage != null)
        {
            m_btnMessage.target = this.gameObject;
            // functionName must match a method on this component, because UIButtonMessage calls it
            // by name.
            m_btnMessage.functionName = _strFunction;
        }
    }

    public void HideSkipButton()
    {
        // The button is disabled first, so it cannot be pressed again while it shrinks to zero.
        m_btnOK.isEnabled = false;
        TweenScale tween = TweenScale.Begin(m_btnOK.transform.gameObject, 0.2f, Vector3.zero);
    }

    public void ShowResultEffect()
    {
        StopCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
        StartCoroutine(ZpGlobals.GlobalGUI.CoroutineStartFallingStarEffect());
    }

    void ShowConfirmButton()
    {
        // Setting this flag is what lets IsShowState return true, and the same button now routes
        // to PressButton_Close.
        m_bGetResult = true;
        m_btnOK.isEnabled = true;

        SetButtonMessage("PressButton_Close");
        ZpUIHelper.AutoUILabelResize(m_labelBtn, ZpGlobals.s_ScriptCSVGlobalText.GetString("Confirm"));

        TweenScale tween = TweenScale.Begin(m_btnOK.transform.gameObject, 0.4f, Vector3.one);
        tween.method = UITweener.Method.BounceIn;
    }

    void PressButton_Skip()
    {
        AnimatorStateInfo stateInfo = m_animationAlchemyRoot.GetCurrentAnimatorStateInfo(0);
        // Both animators jump within their current layer-0 state to fixed normalized times, 13.5%
        // and 62% of the clip, before the button is hidden.
        m_animationAlchemyRoot.Play(stateInfo.nameHash, 0, 0.135f);

        stateInfo = m_animationAlchemy.GetCurrentAnimatorStateInfo(0);
        m_animationAlchemy.Play(stateInfo.nameHash, 0, 0.62f);

        HideSkipButton();
    }
}
