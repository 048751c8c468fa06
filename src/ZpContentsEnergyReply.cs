/*
 * Shows one friend row in the energy reply list and reports its checkbox state by event.
 * Initialize reads a FriendProfileInfo from the first parameter, remembers the friend's uid, and
 * fills the name and photo. A checkbox press, or the "check all" broadcast this row listens for
 * from Awake until OnDestroy, rebroadcasts the uid and state as OnEnergyReply_PressCheck for the
 * list dialog to record.
 */
using UnityEngine;


public class ZpContentsEnergyReply : ZpGeneralContents
{
    public UILabel m_LabelNickName;
    public UITexture m_TextureProfile;

    public UICheckbox m_CheckBoxEnergyReply;

    /// <summary>
    /// Uid sent with every check broadcast so the dialog can key its check states by friend.
    /// </summary>
    private long m_UserUid;

    public override void Initialize(ZpParameter parms)
    {
        ZpPlayerManager.FriendProfileInfo friendInfo = (ZpPlayerManager.FriendProfileInfo)parms[0];
        m_UserUid = friendInfo.uID;

        SetNickName(friendInfo.strNickName);
        SetProfileImg(friendInfo.strProfileImgURL, friendInfo.nProfileImgIndex);
    }

    void SetNickName(string nickName)
    {
        ZpUIHelper.AutoUILabelResize(m_LabelNickName, nickName, false);
    }

    void SetProfileImg(string profileURL, int profileIndex)
    {
        // The photo is set only when the global GUI exists; otherwise the texture keeps whatever
        // it already showed.
        if (!ZpGlobals.GlobalGUIIsNull())
        {
            ZpGlobals.GlobalGUI.SetProfilePhoto(profileURL, profileIndex, ref m_TextureProfile);
        }
    }

    /// <summary>
    /// 모두 체크 다이얼로그에서 체크박스 상태를 변경
    /// </summary>
    void OnEnergyReply_ForceCheck(bool checkState)
    {
        // Setting the checkbox directly does not go through the press handler, so the state is
        // rebroadcast by hand to keep the dialog's record in step.
        m_CheckBoxEnergyReply.isChecked = checkState;
        PressCheckButton_SendEnergy(checkState);
    }

    /// <summary>
    /// 친구 보내기 리스트에서 특정 유저를 체크했을때
    /// </summary>
    public void PressCheckButton_SendEnergy(bool isCheck)
    {
        ZpEventListener.Broadcast("OnEnergyReply_PressCheck", new object[] {new ZpParameter (new object[] {m_UserUid, isCheck})} );
    }

    void Awake()
    {
        ZpEventListener.AddListener("OnEnergyReply_ForceCheck", this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }
}
