using UnityEngine;

/// <summary>
/// Induce dialog that opens the friend-invite window and, on close, hands over to the next queued
/// popup.
/// </summary>
public class ZpInduceInviteDialog : MonoBehaviour {
	#region 버튼 이벤트
	/// <summary>
	/// 인앱결제서 초대 버튼을 눌렀을 시 앱상 친구를 초대할 수 있는 인터페이스를 엽니다.
	/// </summary>
	public GameObject prefebFriendInvite;
	GameObject m_FriendInviteDialog;
	private void PressButton_Invite()
	{
		// Only one invite window is created. Later presses do nothing while it exists.
		if (m_FriendInviteDialog == null) {
			m_FriendInviteDialog = (GameObject)Instantiate (this.prefebFriendInvite);
		}
	}
	//
	/// <summary>
	/// 인앱결제창을 닫습니다.
	/// </summary>
	private void PressButton_Close()
	{
		// Broadcast first so the popup queue advances, then tear down the invite window this
		// dialog created.
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
		
		if (m_FriendInviteDialog != null) {
			Destroy (m_FriendInviteDialog);
			}
		
		Object.Destroy( gameObject );
	}
	#endregion
}
