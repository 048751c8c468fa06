/*
 * Displays one row of the favor-give list, showing a requester's nickname and profile photo.
 * Checkbox changes are reported to the dialog as a "SelectFavorGive" broadcast carrying (row
 * index, UID). The dialog sets this row's checkbox either directly or through the
 * "CheckFavorDialogContentsCheckButton" broadcast used by select-all.
 */
using UnityEngine;
using System.Collections.Generic;

using AldaRo;

public class ZpCareerMode_FavorGiveDialogContents : ZpGeneralContents {
	public UITexture m_TextureProfile;
	public UILabel m_LabelNickName;	private long m_uID;
	#region ## properties ##
	public long GetUID {
		get { return m_uID; }
	}
	#endregion

	#region ## Unity Func ##
	private void Awake() {
		ZpEventListener.AddListener("CheckFavorDialogContentsCheckButton", this);
	}
	#endregion
	
	#region ## Initialize ##
	/// <summary>
	/// Expects slot 0 to hold the row index and slot 1 the profile; shorter parameters are ignored.
	/// UID, nickname and photo are set only while the global GUI exists.
	/// </summary>
	public override void Initialize (ZpParameter parms) {
		//혹시나 찜하기 보상아이템 넘어올까봐 예외처리 넣음.
		if(parms == null || parms.Length() < 2) 
			return;
		
		m_nIndex = (int)parms[0];
		KMCareerFriendProfileInfo info = parms[1] as KMCareerFriendProfileInfo;
		
		if(!ZpGlobals.GlobalGUIIsNull()) {
			m_uID								= info.lUserUID;
			m_LabelNickName.text 				= info.strNickName;
			ZpGlobals.GlobalGUI.SetProfilePhoto(info.strProfileURL, info.byProfileIndex, ref m_TextureProfile);
		}
	}
	#endregion

	#region ## ButtonCallback ##
	private void PressCheckButton_SelectFavorGive(bool _bCheck) {
		ZpEventListener.Broadcast("SelectFavorGive",_bCheck, new KeyValuePair<int, long>(m_nIndex, m_uID));
	}
	
	/// <summary>
	/// Forced calls set isForceChecked, used when the dialog refills a row; other calls set
	/// isChecked, used by the select-all broadcast. Rows without a checkbox child are left alone.
	/// </summary>
	public void CheckFavorDialogContentsCheckButton (bool _bCheck, bool _bForced) {
		
		ZpUICheckbox checkBox = GetComponentInChildren<ZpUICheckbox>();
		
		if(checkBox != null) {
			if(_bForced)
				checkBox.isForceChecked = _bCheck;
			else
				checkBox.isChecked = _bCheck;
		}
	}
	
	/// <summary>
	/// Requests the requester's profile by UID, only when the network is in use.
	/// </summary>
	private void PressButton_FriendInfo () {
		if(ZpGlobals.UsingNetwork) {
			ZpGlobals.Network.SendTCP_GetUserProfileInfo(m_uID);
		}
	}
	#endregion
}
