/*
 * Shows one friend entry on a ranking list with name and profile picture, and lets the player
 * boast to that friend. Initialize stores the friend's alarm flag, platform ID, UID and the score
 * from the parameters, then looks the platform ID up in AppFriends for the display data.
 * Button_Boast registers this object and opens a yes/no dialog under the same event name.
 * Confirming the dialog unregisters the object and broadcasts the friend's UID.
 */
using UnityEngine;

public class ZpContentsRankBoast : ZpGeneralContents {
	public UILabel m_UserName;
	public UITexture m_UserTexture;
	public GameObject m_ButtonBoast;

	private int m_MyScore;
	private string m_PlatformID;
	private long m_UserUid;
	private bool m_MsgReceiveAlarm;
	private Texture m_DefaultUserTexture;

	void Awake(){
		// Keeps the scene texture as the fallback used when a profile download cannot start.
		m_DefaultUserTexture = m_UserTexture.mainTexture;
	}
	
	void OnDestroy(){
		ZpEventListener.RemoveListener(this);
	}

	public override void Initialize (ZpParameter parms)
	{
		if(parms == null || parms.Length() < 1){
			return;
		}

		AldaRo.KMAppFriendInfo appFriendInfo = (AldaRo.KMAppFriendInfo)parms[0];

		m_MsgReceiveAlarm = appFriendInfo.msgAlarm;
		m_PlatformID = appFriendInfo.platformID;
		m_UserUid = appFriendInfo.userUID;
		m_MyScore = (int)parms[1];

		if(!ZpGlobals.PlayerM.AppFriends.ContainsKey(appFriendInfo.platformID)){
			return;
		}

		ZpPlayerManager.SocialFriendInfo friendInfo = ZpGlobals.PlayerM.AppFriends[appFriendInfo.platformID];
		
		m_UserName.text = friendInfo.m_strNickName;
		if( !ZpSingleton<ZpDownloadTextureManager>.instance.StartDownload( friendInfo.m_strProfileImgURL, m_UserTexture, m_DefaultUserTexture ) )
		{
			m_UserTexture.mainTexture = m_DefaultUserTexture;
		}
	}

	private void Button_Boast()
	{
		ZpEventListener.AddListener("MessageBoxBoastToFriendConfirm", this);

		ZpPopupDialogBase.m_bForceStartClickPos = true;
		string strMessage = string.Format(ZpGlobalText.Instance.GetString("Send_Boast_Confirm"), m_UserName.text);
		ZpGlobals.GlobalGUI.CreateDialog(ZpGlobalGUI.DialogType.MessageBoxYesOrNo, "MessageBoxBoastToFriendConfirm", null, strMessage, null);
	}

	private void MessageBoxBoastToFriendConfirm()
	{
		ZpEventListener.RemoveListener(this);
		ZpEventListener.Broadcast("Button_Boast_Callback", m_UserUid);

		if(m_MsgReceiveAlarm)
		{
			ZpPlayerManager.ZpSocialUser me = ZpGlobals.PlayerM.SocialUser;
		}
	}
}
