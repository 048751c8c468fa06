/*
 * Animates one map decoration that fades in, travels along a named iTweenPath and fades out again.
 * StartMove builds the path name from the type and a path number, turns the path's world points
 * into the local space of m_LocalTranslate, shows the object and starts a linear iTween over
 * m_fDuration. With reverse set, the tween runs the same path backwards before hiding. Hiding
 * fades alpha to zero over 0.2 seconds, then deactivates the object and reports its type and path
 * number through the delegate passed to Initialize, so Initialize must run before any hide.
 */
using UnityEngine;

public class ZpCareerMode_WorldMapMoveObj : MonoBehaviour
{
    private const string m_strFixPathName = "map_moveobj_";

    public enum eMapObjType
    {
        /// <summary>
        /// Order matters: every value below MOVE_FIXED is treated as a path-moving object, and the
        /// world manager sizes its per-type arrays by the value of NONE, so new moving types belong
        /// before MOVE_FIXED.
        /// </summary>
        CLOUD = 0,
        BALLOON,
        BLANKET,
        CELEBRITY_PEOPLE,
        MOVE_FIXED, // 고정된 패스로 이동
        ANIMATION_IMAGE, // 이미지 애니메이션
        ANIMATION_POSITION, // 위치 애니메이션(다른 애니메이션과 혼재 가능)
        ANIMATION_ROTATION, // 회전 애니메이션(다른 애니메이션과 혼재 가능)
        ANIMATION_SCALE, // 크기 애니메이션(다른 애니메이션과 혼재 가능)
        ANIMATION_COLOR, // 색상 애니메이션(다른 애니메이션과 혼재 가능)
        NONE,
    }

    public Vector3 m_vAnimationValue;
    public Color m_AnimationColor;

    public eMapObjType m_Type = eMapObjType.NONE;
    protected int m_nPathNumber = 1;

    /// <summary>
    /// Stays null until Initialize is called, and Hide invokes it without a check.
    /// </summary>
    private delegateRemoveUnVisiblePathNumber m_delegateRemoveUnVisibleObj = null;

    public Vector3[] m_arrayPathPos = null;
    protected string m_strPathName;
    protected float m_fDuration;

    public Transform m_LocalTranslate = null;

    private bool m_bVisible = false;

    public int m_nGetPathNumber { get { return m_nPathNumber; } }
    public bool m_bGetVisible { get { return m_bVisible; } }

    // Use this for initialization
    protected void Awake()
    {
        // A zero-length alpha tween makes the object invisible at once, so it only appears when
        // Show(true) fades it in; image animations keep their alpha.
        if (m_Type != eMapObjType.ANIMATION_IMAGE)
            TweenAlphas.Begin(gameObject, 0.0f, 0.0f);
    }

    public delegate void delegateRemoveUnVisiblePathNumber(eMapObjType _Type, int _nPathNumber);
    public void Initialize(delegateRemoveUnVisiblePathNumber _Function, Transform _Transform)
    {
        m_delegateRemoveUnVisibleObj = _Function;
        m_LocalTranslate = _Transform;
    }

    public virtual void StartMove(int _nPathNumber, float _fDuration, bool _bReverse)
    {
        m_fDuration = _fDuration;

        if (m_Type < eMapObjType.MOVE_FIXED) // 중간까지의 값은 이동시키는 오브젝트들로 취급
        {
            m_nPathNumber = _nPathNumber;
            m_strPathName = GetFixPathName(_nPathNumber);
            if (GetLocalPath())
            {
                Show(true);
                MoveTo(_bReverse);
            }
        }
    }

    protected string GetFixPathName(int _nPathNumber)
    {
        // For example CLOUD with path 2 gives "map_moveobj_CLOUD_2".
        return m_strFixPathName + m_Type.ToString() + "_" + _nPathNumber.ToString();
    }

    /// <summary>
    /// Local 좌표 애니메이션을 얻는다.
    /// </summary>
    /// <returns></returns>
    protected bool GetLocalPath()
    {
        Vector3[] vPathPosArray = iTweenPath.GetPath(m_strPathName);
        // A missing path or one with a single point returns false, and StartMove then neither
        // shows nor moves the object.
        if (vPathPosArray != null && vPathPosArray.Length > 1)
        {
            m_arrayPathPos = new Vector3[vPathPosArray.Length];
            for (int i = 0; i < vPathPosArray.Length; i++)
            {
                // The points are stored in local space because both tweens run with islocal set.
                m_arrayPathPos[i] = m_LocalTranslate.InverseTransformPoint(vPathPosArray[i]);
            }
            return true;
        }
        return false;
    }

    protected virtual void MoveTo(bool _bReverse)
    {
        if (m_Type < eMapObjType.MOVE_FIXED && m_arrayPathPos != null && m_arrayPathPos.Length > 1)
        {
            // Snaps to the first point because movetopath is false, so iTween will not travel to
            // the path start by itself.
            transform.localPosition = m_arrayPathPos[0];
            if (_bReverse)
            {
                // On completion MoveReversed runs the path back the other way instead of hiding.
                iTween.MoveTo(gameObject, iTween.Hash("path", m_arrayPathPos, "time", m_fDuration, "ignoretimescale", true, "islocal", true,
                                                        "easetype", iTween.EaseType.linear, "oncomplete", "MoveReversed", "oncompletetarget", gameObject, "movetopath", false));
            }
            else
            {
                // On completion Show(false) is called, which fades the object out and then hides
                // it.
                iTween.MoveTo(gameObject, iTween.Hash("path", m_arrayPathPos, "time", m_fDuration, "ignoretimescale", true, "islocal", true,
                                                        "easetype", iTween.EaseType.linear, "oncomplete", "Show", "oncompletetarget", gameObject, "oncompleteparams", false, "movetopath", false));
            }
        }
    }

    protected virtual void MoveReversed()
    {
        if (m_Type < eMapObjType.MOVE_FIXED && m_arrayPathPos != null && m_arrayPathPos.Length > 1)
        {
            // Copies the points in reverse order; with three points the new array holds the old
            // indices 2, 1, 0.
            int nMaxIndex = m_arrayPathPos.Length - 1;
            Vector3[] vNewPathPosArray = new Vector3[m_arrayPathPos.Length];
            for (int i = 0; i < m_arrayPathPos.Length; i++)
            {
                vNewPathPosArray[i] = m_arrayPathPos[nMaxIndex--];
            }

            transform.localPosition = vNewPathPosArray[0];
            iTween.MoveTo(gameObject, iTween.Hash("path", vNewPathPosArray, "time", m_fDuration, "ignoretimescale", true, "islocal", true, 
                                                    "easetype", iTween.EaseType.linear, "oncomplete", "Show", "oncompletetarget", gameObject, "oncompleteparams", false, "movetopath", false));
        }
    }

    protected virtual void Play()
    {
    }

    public virtual void Show(bool _bVisible)
    {
        // Repeated calls with the same state are ignored, so a running fade is not restarted.
        if (m_bVisible == _bVisible) return;

        TweenAlphas Tween = TweenAlphas.Begin(gameObject, 0.2f, _bVisible ? 1.0f : 0.0f);
        if (_bVisible)
        {
            // Showing takes effect at once, while hiding waits for the fade to end and then calls
            // Hide by name.
            m_bVisible = _bVisible;
            NGUITools.SetActive(gameObject, _bVisible);
        }
        else
        {
            Tween.eventReceiver = gameObject;
            Tween.callWhenFinished = "Hide";
        }
    }

    private void Hide()
    {
        // Clearing the flag here lets a later Show(true) run again.
        m_bVisible = false;
        m_delegateRemoveUnVisibleObj(m_Type, m_nPathNumber);
        NGUITools.SetActive(gameObject, false);
    }
}
