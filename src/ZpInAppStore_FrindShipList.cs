/*
 * Runs the friendship-star popup, which lists app friends for one transaction. Initialize stores
 * the transaction ID and builds one parameter pair per friend. The draggable panel calls
 * SetupContents for each index to fill a cell. A cell's SendFriendShip event stores the friend and
 * sends the request. The result handler shows a success or failure dialog. The success dialog's
 * confirm event destroys the popup, and closing sends the request with user ID 0 and false before
 * destroying it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using AldaRo;

public class ZpInAppStore_FrindShipList : MonoBehaviour
{
    public ZpUIDraggablePanelEx m_DraggablePanelEx;

    private string m_TransactionId;

    private List<ZpParameter> m_ListContents = new List<ZpParameter>();

    private KMAppFriendInfo m_KMAppFriendInfo;

    void Awake()
    {
        // Registered in Awake and removed together in OnDestroy, so the handlers live as long as
        // the popup.
        ZpEventListener.AddListener(NETEVENT.NET_INAPP_FRIENDSHIP_RESULT.ToString(), this);
        ZpEventListener.AddListener("SendFriendShip", this);
        ZpEventListener.AddListener("SendFriendShip_Confirm", this);
    }

    void OnDestroy()
    {
        ZpEventListener.RemoveListener(this);
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void Initialize(string transactionId)
    {
        m_TransactionId = transactionId;

        // The list must be built before the panel is sized from its count, and each pair embeds
        // the stored transaction ID.
        SetFriendList();

        m_DraggablePanelEx.Initialize(m_ListContents.Count, SetupContents, 0);
    }

	public void RefreshContents()
	{
		SetFriendList();
		m_DraggablePanelEx.RefreshAll(m_ListContents.Count);
	}

    void SetupContents(ZpUIDraggablePanelEx.GridContents AContents, int index)
    {
        // Skips filling when there are no friends, so an empty list never indexes m_ListContents.
        if(m_ListContents.Count > 0)
        {
            AContents.index = index;
            AContents.contents.Initialize(m_ListContents[index]);
        }
    }

    void SetFriendList()
    {
        m_ListContents.Clear();

        foreach(KeyValuePair<string, KMAppFriendInfo> _KeyValue in ZpGlobals.PlayerM.KMAppFriends)
        {
            m_ListContents.Add(new ZpParameter(new object[]{_KeyValue.Value, m_TransactionId}));
        }
    }

    void SendFriendShip(KMAppFriendInfo friend)
    {
        // Kept so the result handler can find this friend's nickname in AppFriends.
        m_KMAppFriendInfo = friend;
        ZpGlobals.Network.SendTCP_StarFriendShip(m_TransactionId, m_KMAppFriendInfo.userUID, true);
    }

    void PressButton_Close()
    {
        // Sends user ID 0 with false for this transaction before the popup is destroyed.
        ZpGlobals.Network.SendTCP_StarFriendShip(m_TransactionId, 0, false);
        Destroy(gameObject);
    }

    void NET_INAPP_FRIENDSHIP_RESULT(ZpParameter parm)
    {
        // The result carries a success flag at index 0 and a star count at index 1, both unboxed
        // by cast.
        bool bSuccess = (bool)parm[0];
        int  nStarCount = (int)parm[1];

        if(bSuccess)
        {
            // On success, a dialog appears only if the friend is still in AppFriends; otherwise
            // nothing is shown and the popup stays open.
            if(ZpGlobals.PlayerM.AppFriends.ContainsKey(m_KMAppFriendInfo.platformID))
            {
                ZpPlayerManager.ZpSocialUser _SocialUser = ZpGlobals.PlayerM.SocialUser;
                ZpPlayerManager.SocialFriendInfo _FriendUser = ZpGlobals.PlayerM.AppFriends[m_KMAppFriendInfo.platformID];
                // The message formats the friend's nickname as {0} and the star count as {1}. The
                // dialog names SendFriendShip_Confirm, the event registered in Awake that destroys
                // this popup.
                ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxWithoutClose, "SendFriendShip_Confirm", "SendFriendShip_Confirm",
                    string.Format(ZpGlobalText.Instance.GetString("InApp_FriendshipStar_Success_Msg"), _FriendUser.m_strNickName, nStarCount),
                    ZpGlobalText.Instance.GetString("InApp_FriendshipStar_Success_Title"));
                if(ZpGlobals.PlayerM.isKakaoLinkEnable)
                {
                    Dictionary<string, string> _Dic = new Dictionary<string,string>();
                    _Dic.Add("executeurl", "");
                    _Dic.Add("sender_nick", _SocialUser.m_UserInfo.m_NickName);
                    _Dic.Add("imagePath","message_present_01.png");
                    
                    long templateID = 0;
                    ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.TryGetValue("kakao_send_friendship_template_id", out templateID);
                }
            }

        }
        else
        {
            ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBox, string.Empty, string.Empty,
                ZpGlobalText.Instance.GetString("InApp_FriendshipStar_Fail_Msg"),
                ZpGlobalText.Instance.GetString("InApp_FriendshipStar_Fail_Title"));
        }
    }

    void SendFriendShip_Confirm()
    {
        Destroy(gameObject);
    }
}
