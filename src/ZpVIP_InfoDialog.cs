/*
 * Shows a popup with the player's VIP grade, a point bar toward the next grade and a horizontally
 * paged grid with one benefits page per grade. Awake names each grid child after its grade and
 * fills each page; the arrow checks rely on those names to find the first and last page. When the
 * popup starts, CoroutineStart scrolls the grid to the player's grade, waits until the popup may
 * act, animates the bar and then re-enables input. While the grid moves by drag or by arrow tween,
 * SetButtonEnable turns off its colliders and both arrows, and the finish callbacks turn them back
 * on.
 */
using UnityEngine;
using System;
using System.Collections;

public class ZpVIP_InfoDialog : ZpPopupDialogBase
{
	public UIDraggablePanel m_DragPanel = null;    //검은 배경 panel
	public UIGrid m_Grid = null;
    //버튼
	public ZpUIButton m_BtnLeft = null;
	public ZpUIButton m_BtnRight = null;

    //좌측 상단 정보 Label, Sprite, Slider
    public UILabel m_LabelMyVIPTitle = null;
    public UISprite m_SpriteMyVIPGrade = null;
    public UILabel m_LabelMyVIPPoint = null;
    public UISlider m_ProgressPoint = null;

    //버프, 보상 정보 컴포넌트
    public ZpVIP_InfoDialog_Benefits[] m_ArrayVIPInfo;

    //저장된 VIPGrade, VIPPoint 정보
    private ZpPlayerManager.SocialUserInfo.tagUserVIPInfo m_eVIPInfo;

    #region ZpVIP_InfoDialog_Start - StartAction
    /// <summary>
    /// Must be assigned before the popup starts, because CoroutineStart reads it after one frame.
    /// </summary>
    public ZpPlayerManager.SocialUserInfo.tagUserVIPInfo SetVIPInfo { set { m_eVIPInfo = value; } }
    
    void Awake()
    {
        base.Initialize(true);

        //드래그가 끝난 후 호출되는 이벤트 함수
        m_DragPanel.onDragFinished = OnDisableCollider;
        //일정한 거리의 Child로 이동후 호출되는 이벤트 함수
        this.GetComponentInChildren<UICenterOnChild>().onFinished = OnEnableCollider;

        m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_Info_Popup_Title");
        m_LabelMyVIPTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("Vip_info_Myclass");

        //컴포넌트에 첨부된 각각의 오브젝트 이름을 VIP_GRADE 변경 
        Transform myTransform = m_Grid.transform;
        for (int i = 0; i < myTransform.childCount; i++) {
            // Child i is named after grade i + 1, so child 0 carries the first grade's name, which
            // IsEnableLeftButton checks for.
            myTransform.GetChild(i).name = ((VIP_GRADE)(i + 1)).ToString();
        }

        for (int i = 0; i < m_ArrayVIPInfo.Length; i++) {
            // Page i shows grade i + 1, matching the child names above.
            m_ArrayVIPInfo[i].SetVIPBenefits((VIP_GRADE)(i + 1));
        }
    }

    protected override void StartActionWithStart()
    {
        base.StartActionWithStart();
        this.StartCoroutine("CoroutineStart");
    }

    IEnumerator CoroutineStart()
    {
        yield return null;

        m_SpriteMyVIPGrade.spriteName = ZpItemUtil.GetVIPIconName(m_eVIPInfo.m_VipGrade);

        m_Grid.Reposition();

        VIP_GRADE currentGrade = m_eVIPInfo.m_VipGrade;
        VIP_GRADE netxGrade = m_eVIPInfo.m_VipGrade + 1;

        // On the last grade there is no next grade, so the bar spans from the previous grade's
        // standard point to the current one.
        if (netxGrade == VIP_GRADE.END) {
            netxGrade = m_eVIPInfo.m_VipGrade;
            currentGrade = m_eVIPInfo.m_VipGrade - 1;
        }

        int nPrevVIPGradePoint = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPGradeStandardPoint(currentGrade);
        // Points needed within the current step; standard points of 1000 and 3000 give a total of
        // 2000.
        int nVIPTotalPoint = ZpGlobals.s_ScriptCSVDataPool.IfVIPGradeInfo.GetVIPGradeStandardPoint(netxGrade) - nPrevVIPGradePoint;
        string strTotalPoint = " / " + ZpUIHelper.GetValueToCommaNumber(nVIPTotalPoint);

        m_LabelMyVIPPoint.text = "0" + strTotalPoint;
        m_ProgressPoint.sliderValue = 0;

        // Input stays off from here until the bar animation ends.
        base.SetButtonEnable(false);

        Vector3 vPos = m_Grid.transform.localPosition;
        // Shifts the grid one cell left per grade above the first, capped at five cells. Grade 1
        // stays put and grade 3 moves two cells; Recenter then snaps to the nearest page.
        vPos.x -= m_Grid.cellWidth * Mathf.Clamp((int)m_eVIPInfo.m_VipGrade - 1, 0, 5);
        m_Grid.transform.localPosition = vPos;

        m_Grid.GetComponent<UICenterOnChild>().Recenter();

        while (!IsPossibleActive()) {
            yield return null;
        }

        // Points earned within the step, clamped to the step size. With 1800 points and the
        // 1000/3000 example above, this is 800, giving a progress of 0.4.
        int nVIPPoint = Mathf.Clamp(m_eVIPInfo.m_VipPoint - nPrevVIPGradePoint, 0, nVIPTotalPoint);
        float fProgressValue = (float)nVIPPoint / (float)nVIPTotalPoint;
        float fDuration = 0.2f;
        float fDelta = 0;

        m_ProgressPoint.sliderValue = 0;
        // With no progress the animation is skipped, and the label keeps '0' before the total.
        if (0 < fProgressValue)
        {
            while (true)
            {
                fDelta += Time.deltaTime;
                // The fill grows linearly and reaches the target after 0.2 seconds. The label
                // shows the proportional point count, truncated to an integer.
                float fRatio = fDelta / fDuration;
                m_ProgressPoint.sliderValue = fProgressValue * fRatio;
                
                if (fProgressValue <= m_ProgressPoint.sliderValue) {
                    //마지막 포인트
                    m_ProgressPoint.sliderValue = fProgressValue;
                    m_LabelMyVIPPoint.text = ZpUIHelper.GetValueToCommaNumber(nVIPPoint) + strTotalPoint;
                    break;
                }

                m_LabelMyVIPPoint.text = ZpUIHelper.GetValueToCommaNumber((int)(nVIPPoint * fRatio)) + strTotalPoint;

                yield return new WaitForEndOfFrame();
            }
        }

        base.SetButtonEnable(true);
        m_BtnLeft.isEnabled = IsEnableLeftButton();
        m_BtnRight.isEnabled = IsEnableRightButton();
    }
    #endregion

    #region On/Off Btn
    private bool IsEnableLeftButton()
    {
        // Returns false while no page is centered, and also on the page named after the first
        // grade.
        GameObject targetObj = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
        if (targetObj != null) {
            return !targetObj.name.Equals(VIP_GRADE.VIP_Brass.ToString());
        }

        return false;
    }

    private bool IsEnableRightButton()
    {
        GameObject targetObj = m_Grid.GetComponent<UICenterOnChild>().centeredObject;
        if (targetObj != null) {
            return !targetObj.name.Equals(VIP_GRADE.VIP_Diamond.ToString());
        }

        return false;
    }
    #endregion

    #region Ui controls
    public override void SetButtonEnable(bool _bEnable)
    {
        //전체 UiCollider의 켜져있는 UiCollider 꺼주기
        if (ZpMoveMenuUI.m_sColliderList == null) {
            // The static collider list belongs to ZpMoveMenuUI and is created on first use.
            ZpMoveMenuUI.m_sColliderList = new System.Collections.Generic.List<Collider>();
        }

        //이전에 UiCollider가 disable된 상태였다면 정보 초기화
        if (_bEnable && 0 < ZpMoveMenuUI.m_sColliderList.Count) {
            // Enabling clears the colliders recorded by earlier disable calls.
            ZpMoveMenuUI.m_sColliderList.Clear();
        }

        // Passing true includes colliders on inactive objects, so hidden pages are switched as
        // well.
        Collider[] colliderArray = m_DragPanel.GetComponentsInChildren<Collider>(true);
        foreach (Collider collider in colliderArray)
        {
            collider.enabled = _bEnable;

            //Disable된 UiCollider를 저장
            if (!_bEnable) {
                ZpMoveMenuUI.m_sColliderList.Add(collider);
            }
        }

        // When enabling, each arrow is enabled only if there is another page in its direction.
        // Disabling turns both arrows off.
        m_BtnLeft.isEnabled = (_bEnable) ? IsEnableLeftButton() : _bEnable;
        m_BtnRight.isEnabled = (_bEnable) ? IsEnableRightButton() : _bEnable;
    }


    /// <summary>
    /// 드래그 버튼이 Up되면 호출되는 이벤트 함수
    /// </summary>
    void OnDisableCollider(UIDraggablePanel _dragPanel)
    {
        // Bound to the drag panel's onDragFinished in Awake. Input stays off until UICenterOnChild
        // finishes centering and calls OnEnableCollider.
        SetButtonEnable(false);
    }

    void OnDisableCollider()
    {
        SetButtonEnable(false);
    }

    void OnEnableCollider()
    {
        SetButtonEnable(true);
    }

    void OnDisableButton()
    {
        m_BtnLeft.isEnabled = false;
        m_BtnRight.isEnabled = false;
    }

    void OnMoveFinishVIPInfo()
    {
        SetButtonEnable(true);

        //vip 등급에 오브젝트가 끝까지 이동 안할 경우, reenable.
        m_Grid.GetComponent<UICenterOnChild>().Recenter();
    }
    #endregion

    #region MethodEventReceive
    private void MoveVIPInfo(bool _bRight)
    {
        SetButtonEnable(false);

        Vector3 vTargetPos = m_Grid.transform.localPosition;
        // Right moves the grid one cell toward negative x, bringing the next grade's page into
        // view; left moves it back one cell.
        vTargetPos.x += (_bRight) ? -m_Grid.cellWidth : m_Grid.cellWidth;

        // Runs a 0.4 second ease-in-out tween, and OnMoveFinishVIPInfo re-enables input when it
        // ends.
        TweenPosition tweenPos = TweenPosition.Begin(m_Grid.gameObject, 0.4f, vTargetPos);
        tweenPos.method = UITweener.Method.EaseInOut;

        //종료 후 호출되는 이벤트 함수
        tweenPos.eventReceiver = this.gameObject;
        tweenPos.callWhenFinished = "OnMoveFinishVIPInfo";
    }

    void PressButton_MoveLeftVIPInfo()
    {
        // Arrow presses do nothing on the first or last page or while no page is centered.
        if (IsEnableLeftButton()) {
            MoveVIPInfo(false);
        }
    }

    void PressButton_MoveRightVIPInfo()
    {
        if (IsEnableRightButton()) {
            MoveVIPInfo(true);
        }
    }
    #endregion
}
