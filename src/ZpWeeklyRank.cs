/*
 * Builds a ranked list of the player's app friends from ZpGlobals.PlayerM.KMAppFriends and feeds
 * it row by row to a draggable panel. Initialize rebuilds the rows and the player's own rank;
 * CoroutineGridPanelSetup waits a frame, hands the row count, the SetupContents callback and that
 * rank to the panel, then sends a network post check.
 */
using AldaRo;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpWeeklyRank : MonoBehaviour
{
	private const int MAX_COUNT_FRIEND_SCORE_REFRESH = 10;

	public ZpUIDraggablePanelEx	m_DraggablePanelEx;

	private int m_myRank;

	private List<ZpParameter> m_GridContents = new List<ZpParameter>();

	private List<KMAppFriendInfo> m_AppFriend = new List<KMAppFriendInfo>();

	private void OnDestory()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void OnDisable()
	{
	}

	private IEnumerator CoroutineGridPanelSetup()
	{
		yield return new WaitForEndOfFrame();
		m_DraggablePanelEx.Initialize(m_GridContents.Count, SetupContents, m_myRank);
		ZpGlobals.Network.SendTCP_Post_NewCheck();
	}

	public int GetFriendCount()
	{
		return m_AppFriend.FindAll((KMAppFriendInfo p) => 0 < p.score).Count;
	}

	public int GetMyRank()
	{
		return m_myRank;
	}

	public void Initialize()
	{
		ResetContentsList();
	}

	public void Release()
	{
	}

	private void ResetContentsList()
	{
		m_AppFriend.Clear();
		m_GridContents.Clear();
		m_myRank = 0;
		if (ZpGlobals.PlayerM.KMAppFriends.Count != 0)
		{
			foreach (KeyValuePair<string, KMAppFriendInfo> friendPair in ZpGlobals.PlayerM.KMAppFriends)
			{
				m_AppFriend.Add(friendPair.Value);
			}
			m_AppFriend.Sort((KMAppFriendInfo aFriend, KMAppFriendInfo bFriend) => (aFriend.score < bFriend.score) ? (-1) : ((aFriend.score != bFriend.score) ? 1 : 0));
			m_myRank = 1;
			// The player's rank is one more than the number of friends with a strictly higher
			// score, so ties do not lower it.
			foreach (KMAppFriendInfo item in m_AppFriend.FindAll((KMAppFriendInfo p) => p.score > ZpGlobals.PlayerM.Score))
			{
				m_myRank++;
			}
			int rank = 1;
			// The sort above is ascending, so walking backwards lists the highest score first.
			for (int i = m_AppFriend.Count - 1; i >= 0; i--)
			{
				// Friend ranks skip the player's number. Example: friends at 50, 30 and 10 with
				// the player at 40 give m_myRank 2 and friend ranks 1, 3 and 4.
				if (rank == m_myRank)
				{
					rank++;
				}
				m_GridContents.Add(new ZpParameter(E_WeelyRankItemType.FriendInfo, m_AppFriend[i], rank++));
			}
		}
	}

	private void SetupContents(ZpUIDraggablePanelEx.GridContents AContents, int index)
	{
		AContents.index = index;
		AContents.contents.Initialize(m_GridContents[index]);
	}
}
