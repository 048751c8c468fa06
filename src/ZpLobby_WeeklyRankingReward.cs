/*
 * Builds the weekly ranking reward popup. Initialize sorts the friends passed in by score and
 * numbers them while leaving a rank free for the player. It feeds them to a draggable list that
 * fills rows on demand through SetupContents, and sets the player's own row, the friend counts and
 * the reward icon. Destroying the popup by any route broadcasts for the next queued popup.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class ZpLobby_WeeklyRankingReward : MonoBehaviour
{
	public ZpUIDraggablePanelEx UIDraggablePanelEx;

	public ZpContentsWeeklyRankingRewardItem MyRankItem;

	public UILabel LabelRunFriendTotal;

	public UILabel LabelRunFriend;

	public UILabel LabelRewardItem;

	public UITexture TextureRewardItem;

	private List<ZpParameter> ListContents = new List<ZpParameter>();

	private void OnDestroy()
	{
		ZpEventListener.Broadcast("SHOW_NEXT_POPUP_DIALOG");
	}

	public void Initialize(ZpParameter parms)
	{
		if (parms == null || parms.Length() < 1)
		{
			return;
		}
		// parms holds the friend array, the run friend count, the player's own score and the
		// player's own rank, in that order.
		List<AldaRo.KMTopRankingFriendInfo> friends = new List<AldaRo.KMTopRankingFriendInfo>();
		AldaRo.KMTopRankingFriendInfo[] friendArray = (AldaRo.KMTopRankingFriendInfo[])parms[0];
		foreach (AldaRo.KMTopRankingFriendInfo item in friendArray)
		{
			friends.Add(item);
		}
		friends.Sort((AldaRo.KMTopRankingFriendInfo aFriend, AldaRo.KMTopRankingFriendInfo bFriend) => (aFriend.score > bFriend.score) ? (-1) : ((aFriend.score == bFriend.score) ? 0 : 1));
		int runFriendCount = (int)parms[1];
		int myScore = (int)parms[2];
		int myRank = (int)parms[3];
		int rank = 1;
		bool myRankPassed = false;
		// One rank is skipped for the player before the first friend scoring at or below the
		// player's score. With friends at 900, 700 and 500 and an own score of 700, the friends
		// get ranks 1, 3 and 4, so a tie ranks below the player.
		foreach (AldaRo.KMTopRankingFriendInfo friend in friends)
		{
			if (friend.score <= myScore && !myRankPassed)
			{
				rank++;
				myRankPassed = true;
			}
			ListContents.Add(new ZpParameter(friend, rank++));
		}
		UIDraggablePanelEx.Initialize(ListContents.Count, SetupContents, 0);
		LabelRunFriend.text = ZpUIHelper.GetValueToCommaNumber(runFriendCount);
		string totalFriendCount = ZpUtility.ScoreIntToString(ZpGlobals.PlayerM.KMAppFriends.Count);
		LabelRunFriendTotal.text = string.Format(ZpGlobalText.Instance.GetString("Weekly_Reward_Popup_TotalFriend"), totalFriendCount);
		string itemResourcePath = ZpItemUtil.GetItemResourcePath(ItemType.GOODS);
		TextureRewardItem.mainTexture = ZpGlobals.AssetM.LoadIconTexture(itemResourcePath);
		TextureRewardItem.MakePixelPerfect();
		AldaRo.KMTopRankingFriendInfo myInfo = new AldaRo.KMTopRankingFriendInfo();
		myInfo.score = myScore;
		myInfo.userUID = ZpGlobals.PlayerM.GetUserUID();
		myInfo.carBodyItemID = ZpGlobals.s_ScriptInventoryM.getOriginalBodyItemID();
		MyRankItem.Initialize(new ZpParameter(myInfo, myRank));
	}

	private void SetupContents(ZpUIDraggablePanelEx.GridContents AContents, int index)
	{
		AContents.index = index;
		AContents.contents.Initialize(ListContents[index]);
	}

	private void PressButton_Close()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
