using UnityEngine;

/// <summary>
/// Notice panel. Each setter writes straight to its label, so the labels must be assigned first.
/// </summary>
public class ZpNotice : MonoBehaviour {
	public	UILabel	m_sender;	// 보내는 사람
	public	UILabel	m_noticeTime;	// 공지 받은 시간
	public	UILabel	m_mainMsg;	// 공지 메시지
	

	public string hSender
	{ set { m_sender.text = value; } }
	public string hNoticeTime
	{ set { m_noticeTime.text = value; } }
	public string hMainMsg
	{ set { m_mainMsg.text = value; } }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
