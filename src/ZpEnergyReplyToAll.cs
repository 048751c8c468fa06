/*
 * Dialog that lists friends to send energy back to and sends to the ones checked. SetFriendsList
 * wraps each friend in a parameter and lets the draggable panel fill rows through
 * SetFriendsContents. Rows report check changes as OnEnergyReply_PressCheck, which fills
 * m_ContentsCheckState. "Check all" broadcasts a forced check to the rows, and the send button
 * passes every uid marked true to the send-energy confirm popup before closing.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZpEnergyReplyToAll : ZpPopupDialogBase
{
    //텍스트
    public UILabel                      m_LabelAllCheck;
    public UILabel                      m_LabelSendConfirm;
    public UILabel                      m_LabelSendCancel;

    public ZpUIDraggablePanelEx         m_DragPanelEx;
    
    List<ZpParameter>                   m_contentsList;

    /// <summary>
    /// Holds only rows that reported a change, keyed by uid; a later report for the same uid
    /// overwrites the earlier one.
    /// </summary>
    Dictionary<long, bool>              m_ContentsCheckState; 

    public void SetFriendsList(List<ZpPlayerManager.FriendProfileInfo> friendsList)
    {
        // Appends to the existing list, so a second call adds the new friends after those already
        // there.
        foreach (ZpPlayerManager.FriendProfileInfo friend in friendsList)
        {
            m_contentsList.Add(new ZpParameter(friend));
        }

        m_DragPanelEx.Initialize(m_contentsList.Count, SetFriendsContents);
    }

    void OnEnergyReply_PressCheck(ZpParameter parms)
    {
        long uid = (long)parms[0];
        bool checkState = (bool)parms[1];

        // Uid 0 is never recorded.
        if (uid != 0)
        {
            m_ContentsCheckState[uid] = checkState;
        }
    }
    
    void PressButton_CheckAll()
    {
        // Reaches only row objects that currently exist and are registered, since each row adds
        // its listener in Awake and removes it in OnDestroy.
        ZpEventListener.Broadcast("OnEnergyReply_ForceCheck", new object[] { true });
    }

    void PressButton_SendEnergy()
    {
        // With no recorded state, no popup is shown, but the dialog still closes.
        if (m_ContentsCheckState != null && m_ContentsCheckState.Count > 0)
        {
            List<long> sendUserList = new List<long>();

            foreach (KeyValuePair<long, bool> iter in m_ContentsCheckState)
            {
                if (iter.Value == true)
                {
                    sendUserList.Add(iter.Key);
                }
            }

            ZpGlobals.GlobalGUI.ShowSendEnergyConfirmPopup(sendUserList.ToArray(), false, false, true);
        }

        PressButton_Close();
    }
    
    private void SetFriendsContents(ZpUIDraggablePanelEx.GridContents contents, int index)
    {
        // Out-of-range indexes from the panel are ignored and leave the row as it was.
        if (index < 0 || m_contentsList.Count <= index)
        {
            return;
        }

        contents.index = index;
        contents.contents.Initialize(m_contentsList[index]);
    }

	#region 유니티 인터페이스
    void Awake()
    {
        // Created in Awake before any row can report or any list is set, since both handlers write
        // to them.
        m_ContentsCheckState    = new Dictionary<long, bool>();
        m_contentsList          = new List<ZpParameter>();

        m_LabelTitle.text       = ZpGlobalText.Instance.GetString("Send_Energy_ReplyAll_Title");
        m_LabelAllCheck.text    = ZpGlobalText.Instance.GetString("Send_Energy_ReplyAll_Check");
        m_LabelSendConfirm.text = ZpGlobalText.Instance.GetString("Confirm");
        m_LabelSendCancel.text  = ZpGlobalText.Instance.GetString("Send_Energy_ReplyAll_Cancel");

        ZpEventListener.AddListener("OnEnergyReply_PressCheck", this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
	#endregion
}
