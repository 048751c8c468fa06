/*
 * Shows the empty opponent slot in the waiting room. Refresh chooses between a time-attack record
 * board and the invite or waiting widgets, based on the game mode, the create mode and whether the
 * caller is host. In time attack the board is first parked off to the side and later slid in or
 * out by ShowTweenTimeRecord. SetTimeAttackRecordInfo caches the name and time it shows, so
 * identical updates are skipped. It keeps equipment info only for a positive time, and that info
 * decides whether the board's collider and PressButton_TimeAttackRecord's popup work; the popup
 * gets the rank saved by Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpWaitingRoom_PlayerEmptySlot : MonoBehaviour {

    public ZpWaitingRoom_PlayerSlotWaitingTire OtherSlot_Empty_WaitingTire;
    public GameObject OtherSlot_Empty_InvBtn;

    public GameObject OtherSlot_TimeAttack_Record;
    public UILabel OtherSlot_Empty_Msg;

    public UILabel LabelName;
    public UILabel LabelRecordTime;
    private int TimeAttackRank = 0;
    private int TrackID = 0;
    private Vector3 m_vTimeAttackSlotHidePos;

    /// <summary>
    /// Name colour used when the record time is zero or negative; the three-argument Color
    /// constructor gives it alpha 1.
    /// </summary>
    private Color m_colorLabelEmptyRecord = new Color(94f / 255f, 114f / 255f, 1f / 255f);
    /// <summary>
    /// Taken from LabelName in Awake and put back whenever a real record time is shown, so Awake
    /// must run before any record is set.
    /// </summary>
    private Color m_colorLabelExistRecord;

    private ZpPlayerManager.SocialEquipInfo m_TimeAttackEquipInfo;
    /// <summary>
    /// Name and time pair last shown on the board; the default (null, 0) means nothing has been set
    /// yet.
    /// </summary>
    private KeyValuePair<string, float> m_TimeAttackInfo;

    void Awake()
    {
        m_colorLabelExistRecord = LabelName.color;
    }

    public void Refresh(SolleNixMode _GameMode, KMCreateMode _CreateMode, bool _bHost, int _nRank)
    {
        NGUITools.SetActiveSelf(gameObject, true);

        if(SolleNixMode.TIMEATTACK == _GameMode)
        {
            // 타임어택은 사람이 들어오지 않으므로 기록판을 띄워준다.
            NGUITools.SetActive(OtherSlot_TimeAttack_Record, true);
            NGUITools.SetActive(OtherSlot_Empty_WaitingTire.gameObject, false);
            NGUITools.SetActive(OtherSlot_Empty_InvBtn, false);
            NGUITools.SetActive(OtherSlot_Empty_Msg.gameObject, false);

            Vector3 vBasePos = OtherSlot_TimeAttack_Record.transform.localPosition;
            // The hidden spot keeps the board's y and z and moves x to 550; ShowTweenTimeRecord
            // tweens between this spot and Vector3.zero.
            m_vTimeAttackSlotHidePos = new Vector3(550.0f, vBasePos.y, vBasePos.z);

            OtherSlot_TimeAttack_Record.transform.localPosition = m_vTimeAttackSlotHidePos;

            // Turns off any leftover tween so it cannot pull the board away from the hidden spot
            // set above.
            TweenPosition tween = OtherSlot_TimeAttack_Record.GetComponent<TweenPosition>();
            if(tween != null)
                tween.enabled = false;
        }
        else
        {
            NGUITools.SetActiveSelf(OtherSlot_TimeAttack_Record, false);

            // Create modes other than these two leave the invite button, message and waiting
            // indicator as they were.
            if (KMCreateMode.WITH_FRIEND == _CreateMode)
            {
                if (_bHost)
                {
                    NGUITools.SetActiveSelf(OtherSlot_Empty_InvBtn, true);
                    NGUITools.SetActiveSelf(OtherSlot_Empty_Msg.gameObject, false);

                    UILabel label = OtherSlot_Empty_InvBtn.GetComponentInChildren<UILabel>();
                    if (label)
                    {
                        label.text = ZpGlobalText.Instance.GetString("WaitingRoom_InviteFriend");
                    }
                    // The host gets the invite button and no waiting indicator; guests get the
                    // indicator and the inviting message instead.
                    OtherSlot_Empty_WaitingTire.Show(false);
                }
                else
                {
                    NGUITools.SetActiveSelf(OtherSlot_Empty_InvBtn, false);
                    NGUITools.SetActiveSelf(OtherSlot_Empty_Msg.gameObject, true);
                    NGUITools.SetActiveSelf(OtherSlot_Empty_WaitingTire.gameObject, true);

                    OtherSlot_Empty_WaitingTire.Show(true);
                    OtherSlot_Empty_Msg.text = ZpGlobalText.Instance.GetString("Room_Inviting_Friend");
                }
            }
            else if (KMCreateMode.WITH_TOGETHER == _CreateMode)
            {
                NGUITools.SetActiveSelf(OtherSlot_Empty_InvBtn, false);
                NGUITools.SetActiveSelf(OtherSlot_Empty_Msg.gameObject, true);

                OtherSlot_Empty_WaitingTire.Show(true);
                OtherSlot_Empty_Msg.text = ZpGlobalText.Instance.GetString("Room_Searching_Someone");
            }
        }

        // The rank is stored in every mode and later passed to the record popup.
        TimeAttackRank = _nRank;
    }
    
    public bool IsSameTimeAttackInfo(string _strName, float _Time)
    {
        // An unset cache never matches. Example: after ("A", 12.5) has been shown, a second call
        // with ("A", 12.5) returns true and SetTimeAttackRecordInfo does nothing.
        if (null == m_TimeAttackInfo.Key && 0.0f == m_TimeAttackInfo.Value)
        {
            return false;
        }

        return (m_TimeAttackInfo.Key == _strName) && (m_TimeAttackInfo.Value == _Time);
    }

    public void SetTimeAttackRecordInfo(string _strName, float _Time, ZpPlayerManager.SocialEquipInfo _EquipInfo)
    {
        if (IsSameTimeAttackInfo(_strName, _Time))
        {
            return;
        }

        // Equipment is kept only when the time is above zero and info was given; a time of 0 drops
        // it, which disables the board's collider below.
        m_TimeAttackEquipInfo = ((0.0f >= _Time || null == _EquipInfo) ? null : _EquipInfo);

        // An empty or null name is replaced by the localized no-record text.
        ZpUIHelper.AutoUILabelResize(LabelName, string.IsNullOrEmpty(_strName) ? ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_NoRecord") : _strName, false);
        // RecordTimeToString also recolours LabelName, so this must follow the name update.
        ZpUIHelper.AutoUILabelResize(LabelRecordTime, RecordTimeToString(_Time), true);

        // The cached key is the text actually on the label, so for an empty name it holds the
        // placeholder; a later call with an empty name will not match and refreshes again.
        m_TimeAttackInfo = new KeyValuePair<string, float>(LabelName.text, _Time);

        SetEnableTimeAttackRecordButton();
    }

    public void SetEnableTimeAttackRecordButton()
    {
        // The board is clickable only while equipment info is held.
        OtherSlot_TimeAttack_Record.collider.enabled = !(null == m_TimeAttackEquipInfo);
    }

    string RecordTimeToString(float _fTime)
    {
        if (0.0f >= _fTime)
        {
            // Recolouring the name label here ties the name colour to whether a record exists.
            LabelName.color = m_colorLabelEmptyRecord;
            return "-- : -- : --";
        }
        LabelName.color = m_colorLabelExistRecord;

        return ZpUtility.RecordTimeToString(_fTime);
    }

    public void ShowTweenTimeRecord(bool _Show, float _fDuration)
    {
        // Showing tweens the board to Vector3.zero with BounceIn; hiding tweens it back to the
        // parked spot with EaseOut.
        TweenPosition tween = TweenPosition.Begin(OtherSlot_TimeAttack_Record, _fDuration, (_Show ? Vector3.zero : m_vTimeAttackSlotHidePos));
        tween.method = (_Show ? UITweener.Method.BounceIn : UITweener.Method.EaseOut);

        // The parent fades as well; when showing, the fade is 0.1 s shorter than the move (0.5
        // gives 0.4) and starts from alpha 0.
        TweenAlpha     tween2 = TweenAlpha.Begin(this.OtherSlot_TimeAttack_Record.transform.parent.gameObject, (_Show ? (_fDuration - .1f) : _fDuration), (_Show ? 1.0f : 0.0f));;
        if (_Show)
            tween2.alpha = 0.0f;
    }

    void PressButton_TimeAttackRecord()
    {
        // Does nothing without equipment info. Otherwise it loads the popup prefab and initializes
        // it with the stored rank, stopping silently if the prefab or its component is missing.
        if (null == m_TimeAttackEquipInfo)
        {
            return;
        }

        GameObject obj = zpPrefabLoadUtil.PrefabLoad(null, zpPrefabLoadUtil.kPathPopPrefabs + "prefabTimeAttack_UserEquipInfo");
        if (null == obj)
        {
            return;
        }

        ZpWaitingRoom_UserInfo UserPopup = obj.GetComponent<ZpWaitingRoom_UserInfo>();
        if (null == UserPopup)
        {
            return;
        }

        UserPopup.Initialize(m_TimeAttackEquipInfo, TimeAttackRank);
    }
}
