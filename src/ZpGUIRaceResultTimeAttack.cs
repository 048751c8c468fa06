/*
 * Presents the time attack result screen: the player's current and best times, a rank table, and
 * an animated sequence when the run sets a new personal record that may also enter the table.
 * SetResultInfo fills the labels, decides whether a new record happened, finds the player's
 * previous and new table rows, and builds m_ArrayRankRecordTime, the table times with the record
 * inserted. CoroutineTimeAttackResultAction then reads that state to play the reveal, flying the
 * renewal label from the current time to the best time and into the table, and calls
 * CoroutineChangeRankList to rotate rows. The retry and quit buttons appear last, and once either
 * has acted m_bEnd blocks further presses.
 */
using UnityEngine;
using System.Collections;

public class ZpGUIRaceResultTimeAttack : MonoBehaviour
{
    public UILabel m_LabelTrackName;
    public UILabel m_LebelCurrentRecord;
    public UILabel m_LebelCurrentRecordTime;
    public UILabel m_LebelRenewalRecord;
    public UILabel m_LebelBestRecordTime;
    public GameObject m_RetryBtn;
    public GameObject m_QuitBtn;

    public GameObject m_RenewalObj;
    public UISprite m_SpriteRenwalObj;
    public UILabel m_LabelRenwalObjName;
    public UILabel m_LabelRenwalObjTime;

    /// <summary>
    /// The per-rank arrays below are indexed by RANK value, 0 being first place; these slot roots
    /// are parked off to the side by InitializeUI and slid to local zero by the result coroutine.
    /// </summary>
    public GameObject[] m_ArrayRankRecord;
    /// <summary>
    /// Row objects that CoroutineChangeRankList slides 70 units out and back; its length also
    /// bounds the row index checked before the old row's time is rewritten.
    /// </summary>
    public GameObject[] m_ArrayRankRecordRotation;
    public UILabel[] m_ArrayRankLabelName;
    public UILabel[] m_ArrayRankLabelRecordTime;
    /// <summary>
    /// Same y and z as each slot's layout position but x = 1000, captured in InitializeUI and used
    /// as the start point when the slots slide in.
    /// </summary>
    private Vector3[] m_ArrayRankSlotHidePos;
    
    /// <summary>
    /// Set once retry or quit has acted, so later presses are ignored.
    /// </summary>
    private bool m_bEnd = false;
    /// <summary>
    /// Rank times after inserting the new record, built by SetResultInfo; CoroutineChangeRankList
    /// treats its zero or negative entries as empty rows.
    /// </summary>
    private float[] m_ArrayRankRecordTime;

    // 텍스트 리소스(지역화)
    public UILabel mLabel_Retry;        // 재시작
    public UILabel mLabel_Exit;         // 게임종료

    /// <summary>
    /// Row transforms whose y positions place m_RenewalObj over the first, second or third row.
    /// </summary>
    public Transform[] m_ArrayTransformRank;

    /// <summary>
    /// float.MinValue means no new personal record this run; otherwise SetResultInfo stores the
    /// current time here.
    /// </summary>
    private float m_fRenuewalRecord = float.MinValue;
    /// <summary>
    /// Table row the new record takes, or NONE when it enters no row at or above the player's
    /// existing entry.
    /// </summary>
    public RANK m_eRenewalRank = RANK.NONE;
    /// <summary>
    /// Row where the player's name already appears in the received ranking, or NONE.
    /// </summary>
    public RANK m_ePrevMyRank = RANK.NONE;
    
    /// <summary>
    /// Values double as array indices into the per-rank arrays; NONE cast to int is -1, which the
    /// rank comparisons in the coroutine rely on.
    /// </summary>
    public enum RANK
    {
        NONE = -1,
        FIRST = 0,
        SECOND,
        THIRD,
    }
    
    /// <summary>
    /// Green marks empty rows and placeholder times, yellow a present time, white a present name;
    /// they are applied to both color and effectColor.
    /// </summary>
    private readonly Color EMPTY_LABELCOLOR         = Color.green;
    private readonly Color EXIST_TIME_LABELCOLOR    = Color.yellow;
    private readonly Color EXIST_NAME_LABELCOLOR    = Color.white;

	void Awake()
    {
        // Localized captions for the current record heading and the two buttons, set before Start
        // lays out the screen.
        m_LebelCurrentRecord.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_CurrentRecord");

        mLabel_Retry.text           = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stop_Afresh");
        mLabel_Exit.text            = ZpGlobals.s_ScriptCSVGlobalText.GetString("Stop_Exit");        
	}

	void Start ()
    {
        InitializeUI();
	}

    void OnDestroy()
    {
        // Unregisters this component from ZpEventListener when it is destroyed.
        ZpEventListener.RemoveListener(this);
    }

    /// <summary>
    /// Puts the screen in its pre-animation state: buttons and the renewal banner hidden, rank
    /// slots active but parked at x = 1000, and the renewal label hidden on top of the current
    /// record label with the same parent, position, colors and pivot, so its later tweens start
    /// exactly from that label.
    /// </summary>
    private void InitializeUI()
    {
        m_RetryBtn.SetActive(false);
        m_QuitBtn.SetActive(false);
        m_RenewalObj.SetActive(false);
        m_ArrayRankSlotHidePos = new Vector3[m_ArrayRankRecord.Length];
        for (int i = 0; i < m_ArrayRankRecord.Length; ++i)
        {
            Vector3 vPos = m_ArrayRankRecord[i].transform.localPosition;
            m_ArrayRankSlotHidePos[i] = new Vector3(1000, vPos.y, vPos.z);
            m_ArrayRankRecord[i].transform.localPosition = m_ArrayRankSlotHidePos[i];

            NGUITools.SetActive(m_ArrayRankRecord[i], true);
        }
        foreach (UILabel _label in m_ArrayRankLabelRecordTime)
        {
            _label.enabled = true;
        }

        m_LebelRenewalRecord.enabled = false;
        m_LebelRenewalRecord.transform.parent   = m_LebelCurrentRecordTime.transform.parent;
        m_LebelRenewalRecord.transform.position = m_LebelCurrentRecordTime.transform.position;
        m_LebelRenewalRecord.color              = m_LebelCurrentRecordTime.color;
        m_LebelRenewalRecord.effectColor        = m_LebelCurrentRecordTime.effectColor;
        m_LebelRenewalRecord.pivot              = m_LebelCurrentRecordTime.pivot;

        // Resets the banner's panel alpha and scale so the coroutine's 1.1x pulse and return to
        // Vector3.one start from a known size.
        m_RenewalObj.GetComponent<UIPanel>().alpha  = 1.0f;
        m_RenewalObj.transform.localScale           = Vector3.one;
    }

    /// <summary>
    /// Must run before CoroutineTimeAttackResultAction, which reads m_fRenuewalRecord, both rank
    /// fields and m_ArrayRankRecordTime computed here. Times of zero or less mean no record. The
    /// name and time arrays may be shorter than the label arrays; the extra rows show the no-record
    /// text.
    /// </summary>
    public void SetResultInfo(string _strTrackName, float _fMyCurrentRecordTime, float _fMyBestRecordTime, string[] _arrayRankName, float[] _arrayRankTime)
    {
        // Hidden here so the coroutine can pop them in one after another.
        m_LebelCurrentRecordTime.enabled    = false;
        m_LebelBestRecordTime.enabled       = false;

        m_LabelTrackName.text               = _strTrackName;
        m_LebelCurrentRecordTime.text       = RecordTimeToString(_fMyCurrentRecordTime, m_LebelCurrentRecordTime);
        m_LebelBestRecordTime.text          = RecordTimeToString(_fMyBestRecordTime, m_LebelBestRecordTime);

        // A new record happens when there is no best yet (zero or less) or the current time is
        // strictly lower; an equal time does not count.
        if (_fMyBestRecordTime <= 0 || _fMyCurrentRecordTime < _fMyBestRecordTime)
        {
            m_fRenuewalRecord           = _fMyCurrentRecordTime;
            m_LebelRenewalRecord.text   = m_LebelCurrentRecordTime.text;
            ZpGlobals.PlayerM.GetRoomData().SetMyTimeAttackRecordTime(_fMyCurrentRecordTime, _fMyCurrentRecordTime); // 등수표가 변경됨에 따라 내 데이터도 변경
        }

        string strEmpty = ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_NoRecord");
        for (int i = 0; i < m_ArrayRankLabelName.Length; ++i)
        {
            if (i < _arrayRankName.Length)
            {
                if (!string.IsNullOrEmpty(_arrayRankName[i]))
                {
                    m_ArrayRankLabelName[i].text = _arrayRankName[i];
                }
                else
                {
                    m_ArrayRankLabelName[i].text = strEmpty;
                }
            }
            else
            {
                m_ArrayRankLabelName[i].text = strEmpty;
            }
        }

        for (int i = 0; i < m_ArrayRankLabelRecordTime.Length; ++i)
        {
            if (i < _arrayRankTime.Length)
            {
                // Passing the name label too lets RecordTimeToString recolor the whole row, so a
                // row without a time turns green even if a name was written above.
                m_ArrayRankLabelRecordTime[i].text = RecordTimeToString(_arrayRankTime[i], m_ArrayRankLabelRecordTime[i], m_ArrayRankLabelName[i]);
            }
            else
            {
                m_ArrayRankLabelRecordTime[i].text = RecordTimeToString(0, m_ArrayRankLabelRecordTime[i], m_ArrayRankLabelName[i]);
            }
        }

        // Without a player manager the name "Mine" is matched instead.
        m_ePrevMyRank   = GetPrevMyRank(!ZpGlobals.PlayerManagerIsNull() ? ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName : "Mine", _arrayRankName);
        m_eRenewalRank = GetRankCalculateMyRecordIsRenew((int)m_ePrevMyRank, _fMyCurrentRecordTime, _arrayRankTime);
        // Builds the table as it will look with the record inserted: the first slot that is empty
        // or slower takes it and the rest shift down one, dropping the last. Example: times {50,
        // 60, 70} and a record of 55 give {50, 55, 60}. Without a new record, or when it beats no
        // slot, the times are copied unchanged.
        m_ArrayRankRecordTime = new float[_arrayRankTime.Length];
        for (int nRank = 0; nRank < _arrayRankTime.Length; ++nRank)
        {
            if (m_fRenuewalRecord != float.MinValue)
            {
                if (_arrayRankTime[nRank] <= 0 ||  m_fRenuewalRecord < _arrayRankTime[nRank])
                {
                    float fSwap = _arrayRankTime[nRank];
                    m_ArrayRankRecordTime[nRank] = m_fRenuewalRecord;
                    for (int j = nRank + 1; j < _arrayRankTime.Length; ++j)
                    {
                        m_ArrayRankRecordTime[j]    = fSwap;
                        fSwap                       = _arrayRankTime[j];
                    }

                    break;
                }
            }
            
            m_ArrayRankRecordTime[nRank] = _arrayRankTime[nRank];
        }
    }

    /// <summary>
    /// Picks the first slot that is empty or slower than the current time, but accepts it only if
    /// its index is not greater than the previous rank; since later slots have larger indices, a
    /// rejected slot ends any chance. Example: times {50, 60, 0} and a time of 55 give SECOND for
    /// an unranked player, but NONE for one already FIRST.
    /// </summary>
    private RANK GetRankCalculateMyRecordIsRenew(int _nPrevMyRank, float _fMyCurrentRecord, float[] _arrayRankTime)
    {
        for (int nRank = 0; nRank < _arrayRankTime.Length; ++nRank)
        {
            if (_arrayRankTime[nRank] <= 0 || _fMyCurrentRecord < _arrayRankTime[nRank])
            {
                if (_nPrevMyRank == (int)RANK.NONE ||  nRank <= _nPrevMyRank)
                {
                    return (RANK)nRank;
                }
            }
        }

        return RANK.NONE;
    }

    /// <summary>
    /// Exact, case-sensitive comparison of the name with each ranking entry; the first match wins.
    /// </summary>
    private RANK GetPrevMyRank(string _strMyName, string[] _arrayRankName)
    {
        for (int nRank = 0; nRank < _arrayRankName.Length; ++nRank)
        {
            if (_strMyName.Equals(_arrayRankName[nRank]))
            {
                return (RANK)nRank;
            }
        }

        return RANK.NONE;
    }

    /// <summary>
    /// Plays the whole reveal and never finishes: after the buttons appear it yields every frame
    /// until stopped or the object is destroyed, so a caller that yields on it will not continue.
    /// </summary>
    public IEnumerator CoroutineTimeAttackResultAction()
    {
        // Int copies of the ranks; NONE becomes -1.
        int nRenewalRank    = (int)m_eRenewalRank;
        int nPrevMyRank     = (int)m_ePrevMyRank;
        yield return new WaitForSeconds(0.1f);

        // 현재기록
        m_LebelCurrentRecordTime.enabled = true;
        Vector3 vLocalScale             = m_LebelCurrentRecordTime.transform.localScale;

        // Pop-in: scale from zero to 1.2 times the label's size in 0.1 s, hold, then settle back
        // to its own size.
        TweenScale tweenScale           = TweenScale.Begin(m_LebelCurrentRecordTime.gameObject, 0.1f, vLocalScale * 1.2f);
        tweenScale.from                 = Vector3.zero;
        
        yield return new WaitForSeconds(0.4f);
        
        TweenScale.Begin(m_LebelCurrentRecordTime.gameObject, 0.1f, vLocalScale);

        yield return new WaitForSeconds(0.1f);

        // 최고기록
        m_LebelBestRecordTime.enabled   = true;
        vLocalScale                     = m_LebelBestRecordTime.transform.localScale;

        tweenScale                      = TweenScale.Begin(m_LebelBestRecordTime.gameObject, 0.1f, vLocalScale * 1.2f);
        tweenScale.from                 = Vector3.zero;

        yield return new WaitForSeconds(0.4f);
        
        TweenScale.Begin(m_LebelBestRecordTime.gameObject, 0.1f, vLocalScale);
        yield return new WaitForSeconds(0.2f);

        for (int i = 0; i < m_ArrayRankRecord.Length; ++i)
        {
            // Each slot slides from its parked position to local zero with a bounce while its
            // parent fades in, staggered by 0.1 s.
            TweenPosition tweenRankPos  = TweenPosition.Begin(m_ArrayRankRecord[i], 0.3f, Vector3.zero);
            tweenRankPos.from           = m_ArrayRankSlotHidePos[i];
            tweenRankPos.method         = UITweener.Method.BounceIn;

            TweenAlpha tweenRankAlpha   = TweenAlpha.Begin(m_ArrayRankRecord[i].transform.parent.gameObject, 0.2f, 1.0f);
            tweenRankAlpha.from         = 0;

            yield return new WaitForSeconds(0.1f);
        }

        yield return new WaitForSeconds(0.4f);

        // m_fRenuewalRecord stays float.MinValue without a new record, so the whole renewal
        // sequence is skipped then.
        if (m_fRenuewalRecord > 0)
        {
            m_LebelRenewalRecord.enabled    = true;
            vLocalScale                     = m_LebelRenewalRecord.transform.localScale;

            // The renewal label, sitting over the current time, grows while the current time label
            // fades; it then flies to the best label's transform and size as the best label fades,
            // and the current time label fades back in.
            tweenScale                      = TweenScale.Begin(m_LebelRenewalRecord.gameObject, 0.1f, vLocalScale * 1.3f);

            TweenAlpha.Begin(m_LebelCurrentRecordTime.gameObject, 0.1f, 0);

            yield return new WaitForSeconds(0.5f);

            float fDuration                 = 0.3f;

            TweenScale.Begin(m_LebelRenewalRecord.gameObject, fDuration, m_LebelBestRecordTime.transform.localScale).method = UITweener.Method.EaseInOut;
            TweenTransform.Begin(m_LebelRenewalRecord.gameObject, fDuration, m_LebelBestRecordTime.transform).method = UITweener.Method.BounceIn;
            TweenAlpha.Begin(m_LebelBestRecordTime.gameObject, fDuration, 0);
            TweenAlpha.Begin(m_LebelCurrentRecordTime.gameObject, 0.1f, 1);

            yield return new WaitForSeconds(0.3f);

            // The best label now holds the new record behind the renewal label.
            m_LebelBestRecordTime.text = m_LebelRenewalRecord.text;
            TweenColor.Begin(m_LebelRenewalRecord.gameObject, 0.3f, EXIST_TIME_LABELCOLOR);
            TweenColor.Begin(m_LebelBestRecordTime.gameObject, 0.3f, EXIST_TIME_LABELCOLOR);

            // Exactly one best-record broadcast fires per renewal: here when the record leaves the
            // table unchanged, otherwise at one of the two later points on the table path.
            if (m_eRenewalRank == RANK.NONE || (m_ePrevMyRank != RANK.NONE && nPrevMyRank < nRenewalRank))
            {
                ZpEventListener.Broadcast("EVENT_GUI_TIMEATTACK_BEST_RECORD");
            }

            yield return new WaitForSeconds(0.2f);

            m_LebelRenewalRecord.effectColor = EXIST_TIME_LABELCOLOR;
            m_LebelBestRecordTime.effectColor = EXIST_TIME_LABELCOLOR;

            if (m_eRenewalRank != RANK.NONE)
            {
                if (m_ePrevMyRank == RANK.NONE || (m_ePrevMyRank != RANK.NONE && nPrevMyRank >= nRenewalRank))
                {
                    yield return new WaitForSeconds(0.4f);

                    int nRankIndex = nRenewalRank;
                    Vector3 vPos;
                    // An unranked player's entry is inserted by rotating the table now; a ranked
                    // player's old row first has its time dropped and hidden, and any rotation
                    // waits until later.
                    if (m_ePrevMyRank == RANK.NONE)
                    {
                        yield return StartCoroutine(CoroutineChangeRankList(m_ArrayRankRecordRotation, m_ArrayRankLabelName, m_ArrayRankLabelRecordTime, nRenewalRank, nPrevMyRank));
                    }
                    else
                    {
                        // With a previous rank this takes the higher index of the two, the row
                        // lower on screen.
                        nRankIndex = nPrevMyRank > nRenewalRank ? nPrevMyRank : nRenewalRank;

                        GameObject obj  = m_ArrayRankLabelRecordTime[nRankIndex].gameObject;
                        vPos            = obj.transform.localPosition;
                        // Drops the time label 70 units over 0.2 s, then snaps it back and hides
                        // it so the new time can be written unseen.
                        vPos.y          -= 70;
                        TweenPosition.Begin(obj, 0.2f, vPos).method = UITweener.Method.EaseOut;

                        yield return new WaitForSeconds(0.2f);

                        vPos.y                                  += 70;
                        obj.transform.localPosition             = vPos;
                        m_ArrayRankLabelRecordTime[nRankIndex].enabled = false;
                    }

                    vLocalScale             = m_LebelRenewalRecord.transform.localScale;

                    TweenScale.Begin(m_LebelRenewalRecord.gameObject, 0.1f, vLocalScale * 1.3f);
                    TweenAlpha.Begin(m_LebelBestRecordTime.gameObject, 0.1f, 0);
                    
                    yield return new WaitForSeconds(0.1f);                    
                    // True for an unranked player (-1) or one keeping the same row; a rise in rank
                    // broadcasts later instead.
                    if (nPrevMyRank <= nRenewalRank)
                    {
                        ZpEventListener.Broadcast("EVENT_GUI_TIMEATTACK_BEST_RECORD");
                    }

                    // Only when the rotation array reaches this index is the target row's time
                    // text replaced with the new record.
                    GameObject rotObj = m_ArrayRankRecordRotation.Length > nRankIndex ? m_ArrayRankRecordRotation[nRankIndex] : null;
                    if (rotObj != null)
                    {
                        yield return new WaitForSeconds(0.4f);

                        m_ArrayRankLabelRecordTime[nRankIndex].text = m_LebelRenewalRecord.text;
                    }
                    
                    TweenAlpha.Begin(m_LebelBestRecordTime.gameObject, 0.1f, 1);
                    TweenScale.Begin(m_LebelRenewalRecord.gameObject, 0.2f, m_LebelBestRecordTime.transform.localScale).method      = UITweener.Method.EaseInOut;
                    // The renewal label flies from its own transform to the target row's time
                    // label and takes that label's pivot, so the text lines up on arrival.
                    TweenTransform.Begin(m_LebelRenewalRecord.gameObject, 0.2f, m_LebelRenewalRecord.transform, m_ArrayRankLabelRecordTime[nRankIndex].transform).method = UITweener.Method.EaseInOut;

                    m_LebelRenewalRecord.pivot = m_ArrayRankLabelRecordTime[nRankIndex].pivot;

                    yield return new WaitForSeconds(0.2f);

                    if (m_ePrevMyRank != RANK.NONE && nPrevMyRank > nRenewalRank)
                    {
                        ZpEventListener.Broadcast("EVENT_GUI_TIMEATTACK_BEST_RECORD");
                    }

                    yield return new WaitForSeconds(0.1f);

                    // Reveals the new row's time label under the renewal label before hiding the
                    // latter.
                    m_ArrayRankLabelRecordTime[nRenewalRank].enabled    = true;

                    yield return new WaitForSeconds(0.1f);

                    m_LebelRenewalRecord.enabled        = false;
                    // A ranked player who moved up gets the rotation now, after the old row
                    // already shows the new time.
                    if (m_ePrevMyRank != RANK.NONE && nRenewalRank != nPrevMyRank)
                    {
                        yield return StartCoroutine(CoroutineChangeRankList(m_ArrayRankRecordRotation, m_ArrayRankLabelName, m_ArrayRankLabelRecordTime, nRenewalRank, nPrevMyRank));
                    }

                    NGUITools.SetActive(m_RenewalObj, true);

                    vPos = m_RenewalObj.transform.localPosition;
                    // Places the banner over the renewed row by copying that row's y from
                    // m_ArrayTransformRank.
                    switch (m_eRenewalRank)
                    {
                        case RANK.FIRST:
                            vPos.y = m_ArrayTransformRank[0].localPosition.y;
                            m_RenewalObj.transform.localPosition = vPos;
                            break;
                        case RANK.SECOND:
                            vPos.y = m_ArrayTransformRank[1].localPosition.y;
                            m_RenewalObj.transform.localPosition = vPos;
                            break;
                        case RANK.THIRD:
                            vPos.y = m_ArrayTransformRank[2].localPosition.y;
                            m_RenewalObj.transform.localPosition = vPos;
                            break;
                    }
                    m_RenewalObj.transform.localPosition = vPos;

                    // The banner copies the row's sprite, name and time, and the row under it is
                    // then hidden.
                    m_SpriteRenwalObj.spriteName = m_ArrayRankRecord[nRenewalRank].GetComponentInChildren<UISprite>().spriteName;

                    // Banner colors saved so they can be restored after the white and yellow
                    // flash.
                    Color colorName         = m_LabelRenwalObjName.color;
                    Color effectcolorName   = m_LabelRenwalObjName.effectColor;
                    Color colorTime         = m_LabelRenwalObjTime.color;
                    Color effectcolorTime   = m_LabelRenwalObjTime.effectColor;

                    UILabel _label          = m_ArrayRankLabelName[nRenewalRank];
                    m_LabelRenwalObjName.text = _label.text;
                    m_LabelRenwalObjName.color = EXIST_NAME_LABELCOLOR;
                    m_LabelRenwalObjName.effectColor = EXIST_NAME_LABELCOLOR;

                    _label                  = m_ArrayRankLabelRecordTime[nRenewalRank];
                    m_LabelRenwalObjTime.text = _label.text;
                    m_LabelRenwalObjTime.color = EXIST_TIME_LABELCOLOR;
                    m_LabelRenwalObjTime.effectColor = EXIST_TIME_LABELCOLOR;

                    TweenScale.Begin(m_RenewalObj, 0.2f, m_RenewalObj.transform.localScale * 1.1f);

                    // Main colors tween back over 0.4 s while the effect colors snap back at once.
                    TweenColor.Begin(m_LabelRenwalObjName.gameObject, 0.4f, colorName).method = UITweener.Method.EaseInOut;
                    m_LabelRenwalObjName.effectColor = effectcolorName;
                    TweenColor.Begin(m_LabelRenwalObjTime.gameObject, 0.4f, colorTime).method = UITweener.Method.EaseInOut;
                    m_LabelRenwalObjTime.effectColor = effectcolorTime;

                    yield return new WaitForSeconds(0.01f);

                    NGUITools.SetActive(m_ArrayRankRecord[nRenewalRank], false);

                    // The banner stays enlarged 1.1x for about a second, then bounces back to unit
                    // scale.
                    yield return new WaitForSeconds(1.0f);

                    TweenScale.Begin(m_RenewalObj, 0.4f, Vector3.one).method = UITweener.Method.BounceIn;
                }
            }
        }

        yield return new WaitForSeconds(0.5f);

        // Buttons pop in from zero to their own scale, 0.1 s apart.
        NGUITools.SetActive(m_RetryBtn, true);
        tweenScale          = TweenScale.Begin(m_RetryBtn, 0.4f, m_RetryBtn.transform.localScale);
        tweenScale.from     = Vector3.zero;
        tweenScale.method   = UITweener.Method.BounceIn;

        yield return new WaitForSeconds(0.1f);

        NGUITools.SetActive(m_QuitBtn, true);
        tweenScale          = TweenScale.Begin(m_QuitBtn, 0.4f, m_QuitBtn.transform.localScale);
        tweenScale.from     = Vector3.zero;
        tweenScale.method   = UITweener.Method.BounceIn;

        while (true)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Animates the table shift for an entry at _nRenewalIndex: affected rows slide out 70 units,
    /// snap to the other side, their texts rotate down one row, the player's name is written at the
    /// new row and the rows bounce back. A previous index of zero or less, NONE included, is
    /// treated as entering from below the table. Relies on m_ArrayRankRecordTime from
    /// SetResultInfo.
    /// </summary>
    private IEnumerator CoroutineChangeRankList(GameObject[] _Obj, UILabel[] _LabelName, UILabel[] _LabelTime, int _nRenewalIndex, int _nPrevIndex)
    {
        if (_nRenewalIndex < 0)
        {
            yield break;
        }

        Vector3 vHidePos;
        // Same row: only the time label drops and hides, as the row's content does not move.
        if (_nRenewalIndex == _nPrevIndex)
        {
            GameObject obj  = _LabelTime[_nRenewalIndex].gameObject;
            vHidePos      = obj.transform.localPosition;
            vHidePos.y      -= 70;
            TweenPosition.Begin(obj, 0.2f, vHidePos).method = UITweener.Method.EaseOut;

            yield return new WaitForSeconds(0.2f);

            vHidePos.y                         += 70;
            obj.transform.localPosition     = vHidePos;
            _LabelTime[_nRenewalIndex].enabled = false;
            yield break;
        }

        bool bDelay     = false;
        int nTotal      = _nPrevIndex;
        // Example with three rows and an entry at 0: prev becomes 3 and bDelay is |0 - 3| - 1 = 2
        // > 1, so rows bounce back staggered; an entry at 1 gives 1, no stagger.
        if (_nPrevIndex <= 0)
        {
            _nPrevIndex     = _Obj.Length;
            nTotal          = _nPrevIndex;
            bDelay          = (Mathf.Abs(_nRenewalIndex - _nPrevIndex) - 1) > 1;
        }
        else
        {
            bDelay      = Mathf.Abs(_nRenewalIndex - _nPrevIndex) > 1;
            // A ranked player's old row is the last one to move.
            nTotal      = _nPrevIndex + 1;
        }

        if (_nPrevIndex == _Obj.Length - 1)
        {
            nTotal = _Obj.Length;
        }

        // Each empty slot in the updated table shortens the moving range by one. Example: three
        // rows with times {50, 55, 0} and prev 3 leave nTotal = 2.
        for (int i = m_ArrayRankRecordTime.Length - 1; i >= 0; --i)
        {
            if (m_ArrayRankRecordTime[i] <= 0)
            {
                nTotal -= 1;
            }
        }

        for (int i = _nRenewalIndex; i < nTotal; ++i)
        {
            vHidePos        = Vector3.zero;
            // Rows before prev move to y - 70, the rest to y + 70.
            vHidePos.y      += 70 * (i < _nPrevIndex ? -1 : 1);
            TweenPosition.Begin(_Obj[i], 0.2f, vHidePos).method = UITweener.Method.EaseOut;
        }

        yield return new WaitForSeconds(0.2f);
        for (int i = nTotal - 1; i >= _nRenewalIndex; --i)
        {
            vHidePos        = Vector3.zero;
            // After the slide, rows past the new entry snap to +70 so they bounce in from the
            // other side; the new row snaps to +70 only when the player came from outside the
            // table.
            vHidePos.y      += 70 * (i > _nRenewalIndex || (i == _nRenewalIndex && _nPrevIndex == _Obj.Length) ? 1 : -1);
            _Obj[i].transform.localPosition = vHidePos;
        }

        // Swapping from the bottom up moves the last moving row's texts into the new row and
        // shifts the rows between down one. Example: A, B, C with an entry at 0 and nTotal 3
        // become C, A, B; row 0's name is then overwritten with the player's.
        for (int i = nTotal - 1; i > _nRenewalIndex; --i)
        {
            _LabelName[i - 1].enabled = true;
            _LabelName[i].enabled     = true;
            _LabelTime[i - 1].enabled = true;
            _LabelTime[i].enabled     = true;

            SwapLabelText(_LabelName[i - 1], _LabelName[i], EXIST_NAME_LABELCOLOR);
            SwapLabelText(_LabelTime[i - 1], _LabelTime[i], EXIST_TIME_LABELCOLOR);

            // Empty rows get the green empty color back after the swap, except the row receiving
            // the new entry.
            if (_nRenewalIndex != i - 1 && m_ArrayRankRecordTime[i - 1] <= 0)
            {
                _LabelName[i - 1].color             = EMPTY_LABELCOLOR;
                _LabelName[i - 1].effectColor       = EMPTY_LABELCOLOR;
                _LabelTime[i - 1].color             = EMPTY_LABELCOLOR;
                _LabelTime[i - 1].effectColor       = EMPTY_LABELCOLOR;
            }

            if (_nRenewalIndex != i && m_ArrayRankRecordTime[i] <= 0)
            {
                _LabelName[i].color         = EMPTY_LABELCOLOR;
                _LabelName[i].effectColor   = EMPTY_LABELCOLOR;
                _LabelTime[i].color         = EMPTY_LABELCOLOR;
                _LabelTime[i].effectColor   = EMPTY_LABELCOLOR;
            }
        }

        _LabelName[_nRenewalIndex].text             = !ZpGlobals.PlayerManagerIsNull() ? ZpGlobals.PlayerM.SocialUser.m_UserInfo.m_NickName : "Mine";
        _LabelName[_nRenewalIndex].color            = EXIST_NAME_LABELCOLOR;
        _LabelName[_nRenewalIndex].effectColor      = EXIST_NAME_LABELCOLOR;
        _LabelTime[_nRenewalIndex].color            = EXIST_TIME_LABELCOLOR;
        _LabelTime[_nRenewalIndex].effectColor      = EXIST_TIME_LABELCOLOR;
        // When entering from outside, the new row's time stays hidden until the result coroutine
        // writes and reveals it.
        if (_nPrevIndex == _Obj.Length)
        {
            _LabelTime[_nRenewalIndex].enabled = false;
        }

        for (int i = _nRenewalIndex; i < nTotal; ++i)
        {
            TweenPosition.Begin(_Obj[i], 0.4f, Vector3.zero).method = UITweener.Method.BounceIn;
            // With bDelay the rows bounce back 0.1 s apart.
            if (bDelay)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }

        yield return new WaitForSeconds(0.4f);
    }

    /// <summary>
    /// Exchanges the two labels' texts and gives both the same color and effect color; callers then
    /// repaint empty rows.
    /// </summary>
    private void SwapLabelText(UILabel _Source, UILabel _Dest, Color _Color)
    {
        string strLabel = _Source.text;
        _Source.text    = _Dest.text;
        _Dest.text      = strLabel;

        _Source.color           = _Color;
        _Source.effectColor     = _Color;
        _Dest.color             = _Color;
        _Dest.effectColor       = _Color;
    }

    /// <summary>
    /// Formats a time with ZpUtility.RecordTimeToString, or returns the dashed placeholder for zero
    /// or less, and recolors the given labels as a side effect: green when empty, yellow for a
    /// time, white for a name. The current record label keeps its own color when it holds a time.
    /// </summary>
    private string RecordTimeToString(float _fTime, UILabel _LabelTime = null, UILabel _LabelName = null)
    {
        if (_fTime <= 0)
        {
            if (_LabelTime != null)
            {
                _LabelTime.color        = EMPTY_LABELCOLOR;
                _LabelTime.effectColor  = EMPTY_LABELCOLOR;
            }

            if (_LabelName != null)
            {
                _LabelName.color        = EMPTY_LABELCOLOR;
                _LabelName.effectColor  = EMPTY_LABELCOLOR;
            }

            return "-- : -- : --";
        }

        if (_LabelTime != null && !m_LebelCurrentRecordTime.Equals(_LabelTime))
        {
            _LabelTime.color        = EXIST_TIME_LABELCOLOR;
            _LabelTime.effectColor  = EXIST_TIME_LABELCOLOR;
        }

        if (_LabelName != null)
        {
            _LabelName.color        = EXIST_NAME_LABELCOLOR;
            _LabelName.effectColor  = EXIST_NAME_LABELCOLOR;
        }
        return ZpUtility.RecordTimeToString(_fTime);
    }

    /// <summary>
    /// With a pending shutdown flagged by the scene manager, the TCP link is dropped and a message
    /// box without a close button leads to Application_Quit; otherwise the race is left through the
    /// server when networked, or by broadcasting a return to the waiting room offline.
    /// </summary>
    private void EndTimeAttack()
    {
        if (ZpGlobals.SceneM && ZpGlobals.SceneM.m_WillAppShutdown)
        {
            if (ZpGlobals.Network)
            {
                ZpGlobals.Network.DisconnectTCP(false);
            }

            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, ZpGlobalGUI.ZpGlobalGUIDelegateManager.hGUIDelegate.Application_Quit, ZpGlobals.SceneM.m_WillAppShutdownMessage, ZpGlobalText.Instance.GetString("Notice"), string.Empty);
        }
        else
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_EXITRace();
            }
            else
            {
                ZpEventListener.Broadcast("EnterSceneFromGame", new object[] { ZpSceneManager.RMScene.WAITING_ROOM });
            }
        }
    }

    /// <summary>
    /// Needs one unit of energy per CheckEnoughEnergy(1, false); on success it restarts through the
    /// server or a local broadcast and locks the buttons. On a shortage it shows a 3 s notice and
    /// clears the retry flag, leaving the buttons usable.
    /// </summary>
    private void PressButton_Retry()
    {
        if (m_bEnd)
        {
            return;
        }

        if (ZpItemUtil.CheckEnoughEnergy(1, false))
        {
            if (ZpGlobals.UsingNetwork)
            {
                ZpGlobals.Network.SendTCP_ReStartGame();
            }
            else
            {
                ZpEventListener.Broadcast("RetryGameStart");
            }

            m_bEnd = true;
        }
        else
        {
            if (!ZpGlobals.GlobalGUIIsNull())
            {
                ZpGlobals.GlobalGUI.CreateTweetBox(ZpGlobalText.Instance.GetString("TimeAttack_TryAgain_NotEnoughEnergy"), 3.0f);
            }

            ZpGameGlobals.SetIsRetryPlay(false);
        }
    }

    /// <summary>
    /// Ignored once a button has acted; otherwise leaves the race and locks both buttons.
    /// </summary>
    private void PressButton_Quit()
    {
        if (m_bEnd)
        {
            return;
        }

        EndTimeAttack();
        m_bEnd = true;
    }
}
