using UnityEngine;

/// <summary>
/// One row of ZpMenuLobby's local host list: the room's name, its player count and whether it is
/// waiting or playing.
/// </summary>
public class ZpRoomInfo : MonoBehaviour
{
    public UILabel m_LabelRoomName;
    public UILabel m_LabelRoomMember;
    public UILabel m_LabelState;

    public void SetState(RoomInfoState _eState)
    {
        m_LabelState.text = _eState.ToString();
    }

    public void SetRoomName(string _strName)
    {
        m_LabelRoomName.text = _strName;
    }

    public void SetRoomMember(int _nMember)
    {
        m_LabelRoomMember.text = _nMember.ToString();
    }
}
