/*
 * Shows the weekly ranking popup with the player's rank and app-friend count, taken from a
 * ZpWeeklyRank on the same object. Awake caches the values and Start writes them into the labels.
 * Closing destroys the popup and broadcasts for the next queued popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZpLobby_WeeklyRankingEvent : MonoBehaviour
{
	private ZpWeeklyRank WeeklyRankM;

	private int m_myScore;

	private int m_myRank;

	private int m_friendCount;

	public UILabel m_UILabel_MyRank;

	public UILabel m_UILabel_FriendCount;

	public UITexture m_UITexture_IconGift;

	public GameObject prefebLastWeekRanking;

	public UISprite SpriteLastWeek;

	private void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_WEEKLY_SHOW_LASTWEEK_RANKING.ToString(), this);
		// The ranking of the app friends' weekly scores, which the dialog holds.
		WeeklyRankM = GetComponent<ZpWeeklyRank>();
		// Initialized before the rank and friend count are read from it.
		WeeklyRankM.Initialize();
		m_myRank = WeeklyRankM.GetMyRank();
		m_myScore = ZpGlobals.PlayerM.Score;
		m_friendCount = WeeklyRankM.GetFriendCount();
	}

	private void OnDestroy()
	{
		// Removes every listener this object registered, including the one added in Awake.
		ZpEventListener.RemoveListener(this);
	}

	private void Start()
	{
		StartCoroutine("CoroutineSpriteScaling");
		m_UILabel_FriendCount.text = ZpUIHelper.GetValueToCommaNumber(m_friendCount);
		// A zero score or zero friend count blanks the rank label and hides the gift icon by
		// setting its alpha to zero.
		if (m_myScore == 0 || m_friendCount == 0)
		{
			m_UILabel_MyRank.text = string.Empty;
			m_UITexture_IconGift.alpha = 0f;
			return;
		}
		string giftIconPath = GetGiftIconPath(m_myRank);
		if (!string.IsNullOrEmpty(giftIconPath))
		{
			m_UITexture_IconGift.mainTexture = Resources.Load(giftIconPath) as Texture;
			m_UITexture_IconGift.mainTexture = ZpGlobals.AssetM.LoadIconTexture(giftIconPath);
			m_UITexture_IconGift.alpha = 1f;
		}
		m_UILabel_MyRank.text = ZpUIHelper.GetValueToCommaNumber(m_myRank);
	}

	private string GetGiftIconPath(int rank)
	{
		return string.Empty;
	}

	private void NET_WEEKLY_SHOW_LASTWEEK_RANKING()
	{
	}

	private void PressButton_ShowLastWeeklyRanking()
	{
		// Offline there is no server to ask for last week's ranking.
		if (ZpGlobals.UsingNetwork)
			ZpGlobals.Network.SendTCP_Show_LastWeeky_Ranking();
	}

	private void PressButton_Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
	}

	private IEnumerator CoroutineSpriteScaling()
	{
		// Waits one physics step before sizing the sprite to its pixel size.
		yield return new WaitForFixedUpdate();
		SpriteLastWeek.MakePixelPerfect();
	}
}
