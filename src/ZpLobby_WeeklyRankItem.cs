/*
 * Plays a two-second send-flower effect on a weekly rank row. SendFlowerToFriend starts the
 * coroutine, which shows the effect and disables the send button, then restores both; Awake hides
 * the effect at start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpLobby_WeeklyRankItem : MonoBehaviour
{
	public GameObject m_sendFlowerEffect;
	public UIButton m_sendFlowerBtn;
	private IEnumerator ShowSendFlowerEffect()
	{
		NGUITools.SetActive(m_sendFlowerEffect.gameObject, true);
		m_sendFlowerBtn.isEnabled = false;
		yield return new WaitForSeconds(2f);
		NGUITools.SetActive(m_sendFlowerEffect.gameObject, false);
		m_sendFlowerBtn.isEnabled = true;
	}

	private void SendFlowerToFriend()
	{
		StartCoroutine("ShowSendFlowerEffect");
	}

	private void Awake()
	{
		NGUITools.SetActive(m_sendFlowerEffect.gameObject, false);
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
