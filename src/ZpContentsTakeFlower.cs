/*
 * Shows one received flower post with its sender, message and age, and hands acceptance off by
 * event. Awake loads two default icons that Initialize falls back on. Initialize picks the sender
 * name and picture, either the master name and icon or an app friend's nickname and downloaded
 * photo. The accept button only broadcasts this row.
 */
using UnityEngine;

public class ZpContentsTakeFlower : ZpGeneralContents
{
    private const int SELVADOR_UNIQUE_ID = 0;

    public GameObject m_ButtonAccept;

    public UILabel m_UserName;
    public UILabel m_Message;
    public UILabel m_RemainTime;

    public UITexture m_UserTexture;

    public long m_PostUID;
    public int m_nContentsIndex;

    private Texture2D m_DefaultUserTexture;
    private Texture2D m_DefaultSelvadorTexture;

    private void Awake()
    {
        string texturePath = ZpItemUtil.GetTexturePath(TexturePath.PROFILE);
        m_DefaultUserTexture = ZpGlobals.AssetM.LoadIconTexture(texturePath + "Icon_Empty");
        m_DefaultSelvadorTexture = ZpGlobals.AssetM.LoadIconTexture(texturePath + "Net_C_02");
    }

    public override void Initialize(ZpParameter parms)
    {
        if( parms == null || parms.Length() < 1 )
        {
            return;
        }

        AldaRo.KMPost post = (AldaRo.KMPost)parms[0];

        m_PostUID = post.postUid;
        m_Message.text = post.info;

        // Start from the default picture so every branch below ends with some texture even if no
        // download starts.
        m_UserTexture.mainTexture = m_DefaultUserTexture;
        // Sender uid 0 or the player's own uid shows the master name and the Selvador icon.
        if (post.fromUserUid == SELVADOR_UNIQUE_ID || post.fromUserUid == ZpGlobals.PlayerM.GetUserUID())
        {
            m_UserName.text = ZpGlobalText.Instance.GetString("Post_From_User_Name_Master");
            m_UserTexture.mainTexture = m_DefaultSelvadorTexture;
        }
        else
        {
            // Only senders found among the app friends get a nickname and photo; any other sender
            // falls back to the master name with the default picture.
            ZpPlayerManager.SocialFriendInfo socialFriend = GetAppFriendInfo(post);
            if (socialFriend != null)
            {
                m_UserName.text = socialFriend.m_strNickName;
                // When StartDownload returns false, no download was begun, so the default picture
                // is put back.
                if (false == ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload(socialFriend.m_strProfileImgURL, m_UserTexture, m_DefaultUserTexture))
                {
                    m_UserTexture.mainTexture = m_DefaultUserTexture;
                }
            }
            else
            {
                m_UserName.text = ZpGlobalText.Instance.GetString("Post_From_User_Name_Master");
            }
        }

        // Names over 10 characters are cut to their first 10 plus "...", so a 14-character name
        // becomes 13 characters.
        if (m_UserName.text.Length > 10)
        {
            m_UserName.text = m_UserName.text.Substring(0, 10);
            m_UserName.text += "...";
        }

        System.DateTime postTime = new System.DateTime(post.tickTime);
        // Time passed since the post was made: the current real time minus the post's tick time.
        System.TimeSpan remainTime = ZpRealTime.NowRealTime() - postTime;
        m_RemainTime.text = ZpUtility.TickToPastTimeString(remainTime.Ticks);
    }

    void PressButton_Accept()
    {
        // Passes this row itself, so the listener can read its post uid and index.
        ZpEventListener.Broadcast("OnContentsAcceptFlower", new object[] { this });
    }

    /// <summary>
    /// Maps the sender in two steps: find the KM app friend whose userUID matches, then look up
    /// that friend's platformID in AppFriends. Returns null if no uid matches, or if the platform
    /// id has no entry, since TryGetValue leaves the out value null.
    /// </summary>
    ZpPlayerManager.SocialFriendInfo GetAppFriendInfo(AldaRo.KMPost APost)
    {
        foreach (System.Collections.Generic.KeyValuePair<string, AldaRo.KMAppFriendInfo> iter in ZpGlobals.PlayerM.KMAppFriends)
        {
            AldaRo.KMAppFriendInfo friendInfo = iter.Value;
            if (friendInfo.userUID == APost.fromUserUid)
            {
                ZpPlayerManager.SocialFriendInfo socialFriend;
                ZpGlobals.PlayerM.AppFriends.TryGetValue(friendInfo.platformID, out socialFriend);
                return socialFriend;
            }
        }

        return null;
    }
}
