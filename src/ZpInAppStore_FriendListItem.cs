/*
 * Shows one friend as a cell in the friendship-star list. Initialize expects two parameters: the
 * friend info and a transaction ID. It looks up the friend's nickname and profile image by
 * platform ID. Pressing the cell broadcasts SendFriendShip with the friend info, which the list
 * popup handles.
 */
using UnityEngine;

using AldaRo;


public class ZpInAppStore_FriendListItem : ZpGeneralContents
{
    public UITexture m_UserTexture;
    public GameObject m_BtnInvite;
    public UILabel m_UserName;

    /// <summary>
    /// Captured in Awake from the prefab's texture and reused whenever the profile image cannot be
    /// downloaded.
    /// </summary>
    private Texture m_DefaultTexture;

    private const int COUNT_WAITING_INVITE = 9;

    public int m_ListIndex;

    private int m_InviteCount;

    private KMAppFriendInfo m_KMAppFriendInfo;

    private string m_TransactionId;

    void Awake()
    {
        m_DefaultTexture = m_UserTexture.mainTexture;
    }

    void Start()
    {
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    public override void Initialize(ZpParameter parms)
    {
        // Null or fewer than two parameters leave the cell unchanged.
        if (null == parms || parms.Length() < 2)
            return; 

        m_KMAppFriendInfo = (KMAppFriendInfo)parms[0];

        ZpPlayerManager.SocialFriendInfo _UserInfo = ZpGlobals.PlayerM.AppFriends[m_KMAppFriendInfo.platformID];
        m_UserName.text = _UserInfo.m_strNickName;
        // Names longer than 10 characters are cut to 10 and get "...", so a 12-character name
        // shows as 13 characters.
        if (m_UserName.text.Length > 10)
        {
            m_UserName.text = m_UserName.text.Substring(0, 10);
            m_UserName.text += "...";
        }

        m_TransactionId = (string)parms[1];

        // A false return from StartDownload puts the default texture back in place.
        if (ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(_UserInfo.m_strProfileImgURL, m_UserTexture, m_DefaultTexture) == false)
        {
            m_UserTexture.mainTexture = m_DefaultTexture;
        }
    }

    void ShowInviteButton(bool isShow)
    {
        NGUITools.SetActive(m_BtnInvite, isShow);
    }

    void PressButton_Friendship()
    {
        ZpEventListener.Broadcast("SendFriendShip", m_KMAppFriendInfo);
    }
}
