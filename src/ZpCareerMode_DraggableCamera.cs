/*
 * Drags and zooms the career-map camera. Update applies drag momentum and keeps the camera in
 * bounds, but does nothing while a stage animation flag is set (through the
 * "SetStageAnimationFlag" event) or the global fade-in is unfinished. SetCamSizeAndMoveCam finds a
 * constrained target by briefly moving and resizing the camera, restores both, then starts a
 * coroutine that tweens position and size together. That coroutine stops early if the selected
 * stage changes, and vertical limits come from the world map height.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI Support/ZpDraggableCamera")]
public class ZpCareerMode_DraggableCamera : ZpDraggableCamera
{
    ZpCareerMode m_CareerMode;
    bool m_bPlayStageAnimation = false;

    void Awake()
    {
        base.Awake();

        // The event name must match SetStageAnimationFlag, which receives the flag.
        ZpEventListener.AddListener("SetStageAnimationFlag", this);

        m_CareerMode = NGUITools.FindInParents<ZpCareerMode>(gameObject);
    }

    void Start()
    {
        // The parent lookup is repeated in case the career mode was not found during Awake.
        if (m_CareerMode == null)
            m_CareerMode = NGUITools.FindInParents<ZpCareerMode>(gameObject);

        base.Start();
    }

    public void SetStageAnimationFlag(bool _bPlayAni)
    {
        m_bPlayStageAnimation = _bPlayAni;
    }

    protected override bool IsPressUI()
    {
        // A press counts as UI only when the hovered object sits on the R_Screen layer.
        if (UICamera.hoveredObject && UICamera.hoveredObject.layer == ZpGameGlobals.m_LayerR_Screen)
            return true;

        return false;
    }

    /// <summary>
    /// A size of 0 means keep the current orthographic size. The camera is moved and resized on
    /// trial to measure the bounds offset, with bounds refreshed first for non-double-click moves.
    /// A center offset then pulls each axis back toward the original position. Size and position
    /// are restored before the coroutine starts.
    /// </summary>
    public override Vector3 SetCamSizeAndMoveCam(Vector3 _vPos, float _fSize = 0.0f, float _fDuration = 0.25f, bool bDoubleClick = true, bool _bCenterOffset = false)
    {
        if (_fSize == 0)
            _fSize = mCam.orthographicSize;

        Vector3 vPos = _vPos;
        Vector3 vOriPos = mTrans.position;
        mTrans.position = vPos;
        
        if (mCam.isOrthoGraphic)
        {
            mCam.orthographicSize = _fSize;
        }

        if (m_CareerMode && bDoubleClick == false)
        {
            UpdateBounds();
        }
        Vector3 vOffset = CalculateConstrainOffset(false, _fSize, false);
        if (vOffset.magnitude > 0f) vPos -= vOffset;
        if (_bCenterOffset)
        {
            Vector3 vCenterOffset = rootForBounds.TransformPoint(m_UICenter.m_CenterOffset);
            if (vCenterOffset.x != 0.0f)
            {
                if (vPos.x > vOriPos.x)
                    vPos.x -= vCenterOffset.x;
                else if(vPos.x < vOriPos.x)
                    vPos.x += vCenterOffset.x;
            }
            if (vCenterOffset.y != 0.0f)
            {
                if (vPos.y > vOriPos.y)
                    vPos.y -= vCenterOffset.y;
                else if (vPos.y < vOriPos.y)
                    vPos.y += vCenterOffset.y;
            }
        }
        if (mCam.isOrthoGraphic)
        {
            mCam.orthographicSize = mCamFullSize;
        }

        mTrans.position = vOriPos;
        m_fCamSizeChangeDuration = _fDuration;
        this.StopCoroutine("CoroutineSetCamSize");
        this.StopCoroutine("CoroutineSetCamPosAndSize");
        // The coroutine receives the size change relative to the full size, not the final size:
        // full 1 and requested 1.5 pass 0.5.
        this.StartCoroutine("CoroutineSetCamPosAndSize", new ZpParameter(vPos, (_fSize - mCamFullSize), bDoubleClick));
		return vPos;
    }
    /// <summary>
    /// Each frame the size is the full size plus the delta times the 0→1 factor, clamped to the
    /// view limits: delta 0.5 at factor 0.5 gives full + 0.25. Position is lerped at the same
    /// factor. If the selected stage becomes a different one mid-tween, the loop breaks. The
    /// position still snaps to the target, but the final spring setup and bounds constraint are
    /// skipped.
    /// </summary>
    protected override IEnumerator CoroutineSetCamPosAndSize(ZpParameter _param)
    {
        Vector3 vTargetPos = (Vector3)_param[0];
        float fTargetSize = (float)_param[1];
        bool bDoubleClick = (bool)_param[2];

        float fSize = 0f;
        float fOriSize = mCamFullSize;
        float fResultSize = 0f;

        Vector3 vOffset = Vector3.zero;
        Vector3 vOriPos = mTrans.position;
        bool bChange = false;

        GameObject selected = null;
        if (m_CareerMode && m_CareerMode.m_SelectedStage)
        {
            selected = m_CareerMode.m_SelectedStage.gameObject;
        }

        if (m_UICenter)
        {
            // Dragging is flagged on for single moves and off for double-click moves.
            m_UICenter.m_bDrag = !bDoubleClick;
        }

        TweenFactor tweenFactor = TweenFactor.Begin(this.gameObject, m_fCamSizeChangeDuration, 0.0f, 1.0f);
        if (m_MoveCamTweenPosCurve != null)
        {
            tweenFactor.animationCurve = m_MoveCamTweenPosCurve;
        }
        else
        {
            tweenFactor.method = UITweener.Method.EaseInOut;
        }

        while (tweenFactor.enabled)
        {
            fSize = fTargetSize * tweenFactor.factor;
            fResultSize = Mathf.Clamp(fOriSize + fSize, m_fMinViewCamSize, m_fMaxViewCamSize);
            if (fResultSize != mCamFullSize)
            {
                fullSize = fResultSize;
                mCamFullSize = fullSize;
            }
            mTrans.position = Vector3.Lerp(vOriPos, vTargetPos, tweenFactor.factor);
            // The spring is turned off every frame so it cannot pull against the tweened position.
            SetSpringCamEnable(false);

            yield return null;

            if (m_CareerMode)
            {
                ZpCareerMode_StageInfo stageInfo = m_CareerMode.m_SelectedStage;
                if (stageInfo && selected != stageInfo.gameObject)
                {
                    bChange = true;
                    break;
                }
            }
        }

        mTrans.position = vTargetPos;

        if (!bChange)
        {
            if (m_UICenter)
            {
                if (bDoubleClick)
                {
                    m_UICenter.m_bDrag = false;
                    SetSpringCamEnable(true);
                    SetSpringCamTarget(mTrans.position);
                    m_UICenter.ResetSpringStrength();
                }
            }
            ConstrainToBounds(true, false);
            m_bDoubleClick = false;
        }
    }

    /// <summary>
    /// Caps y at the upper limit and leaves lower values alone: a limit of 300 turns y 420 into
    /// 300.
    /// </summary>
    public override Vector3 GetMovePosibleLocalPosition(Transform _Target)
    {
        float fOffsetY = GetMovePosibleLocalDistance().y;
        Vector3 vResult = _Target.localPosition;
        if (vResult.y >= fOffsetY)
        {
            vResult.y -= (vResult.y - fOffsetY);
        }
        return vResult;
    }

    /// <summary>
    /// Half of (map height - SCREEN_HEIGHT × orthographic size). For example, a map 2000 tall, a
    /// screen 640 tall and size 1 give 680.
    /// </summary>
    public override Vector3 GetMovePosibleLocalDistance()
    {
        return new Vector3(0f, (m_CareerMode.m_WorldMng.GetMapSize().y - (ZpConst.SCREEN_HEIGHT * mCam.orthographicSize)) * 0.5f, 0.0f);
    }

    void Update()
    {
        m_fTimeDelta = UpdateRealTimeDelta();

        // This early return also skips momentum, so the camera freezes during stage animation or
        // fade-in.
        if (m_bPlayStageAnimation || !ZpGlobals.GlobalGUI.IsFadeInEnd())
            return;

        if (m_UICam == null || m_CareerMode == null)
            return;

        // Keyboard movement runs only while no stage is selected.
        if (m_UICam.enabled && m_CareerMode != null && m_CareerMode.m_SelectedStage == null)
            KeyProcess();

        // While pressed, the spring is disabled and scroll input is discarded so the drag alone
        // moves the camera.
        if (mPressed)
        {
            SpringPosition transfrom = this.GetComponent<SpringPosition>();
            if (transfrom != null)
                transfrom.enabled = false;

            mScroll = 0f;
        }
        else
        {
            // Scroll input feeds momentum and then decays toward zero.
            mMomentum += scale * (mScroll * 20f);
            mScroll = NGUIMath.SpringLerp(mScroll, 0f, 20f, m_fTimeDelta);

            if (mMomentum.magnitude > 0.01f)
            {
                mTrans.localPosition += (Vector3)NGUIMath.SpringDampen(ref mMomentum, 9f, m_fTimeDelta);
                UpdateBounds();

                // When ConstrainToBounds returns false the spring is turned off. When it returns
                // true, y momentum is cleared, x momentum is cleared only if mOffset.x is nonzero,
                // scroll is zeroed, and the centering spring strength is halved.
                if (!ConstrainToBounds(!(dragEffect == UIDragObject.DragEffect.MomentumAndSpring), false))
                {
                    SpringPosition spring = this.GetComponent<SpringPosition>();
                    if (spring != null)
                        spring.enabled = false;
                }
                else
                {
                    if (mOffset.x != 0f) mMomentum.x = 0f;
                    mMomentum.y = 0f;
                    mScroll = 0f;

                    if (m_UICenter)
                    {
                        m_UICenter.springStrength = m_UICenter.m_fDefaultSpringStrength * 0.5f;
                    }

                    mOffset = Vector3.zero;
                }
                return;
            }
            else
            {
                mScroll = 0f;
            }
        }
        // Outside the momentum branch the momentum still dampens, so leftover motion dies out.
        NGUIMath.SpringDampen(ref mMomentum, 9f, m_fTimeDelta);
        return;
    }
}
