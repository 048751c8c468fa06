// The start's share of the engine: the lobby's pop-ups (profile, missions, achievements, league,
// rankings and the weekly ranking event, daily attendance, nickname, options, GM console) and the
// right menu's scrolling notice; see Scenes.cs and PrefabBuilder.cs.
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterLobbyPopups()
	{
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabProfile", Profile);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabVip_Tip", VipTip);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceFirstBuyDialog", InduceFirstBuy);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabVIPGradeChangeNotice", VIPGradeChangeNotice);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueChange", LeagueChange);
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefebRewardNotification", RewardNotification);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRankingChangePopup", RankingChange);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabSmartPopUp", SmartPopUp);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabPlayEventSuccess", () => Notice<ZpPlayEventSuccessView>("prefabPlayEventSuccess", "PlayEventOkBtn", "Press_Comfirm"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRewardBoong1_level", () => Notice<ZpTransferReward_Level>("prefabRewardBoong1_level", "TransferLevelOkBtn"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRewardBoong1_Cash", () => Notice<ZpTransferReward_Goods>("prefabRewardBoong1_Cash", "TransferCashOkBtn"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabInduceInviteDialog", InduceInvite);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabWeeklyRankingReward", WeeklyRankingReward);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabWeeklyRankingRewardItem", () => PrefabBuilder.Build<ZpContentsWeeklyRankingRewardItem>("prefabWeeklyRankingRewardItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabDailyMission", MissionDialog);
		foreach (string slot in new[] { "PrefabDailyMission_GridSlot", "PrefabWeeklyMission_GridSlot", "PrefabMonthlyMission_GridSlot" })
			Prefab(zpPrefabLoadUtil.kPathGridContents + slot, () => PrefabBuilder.Build<ZpMissionGridSlotItem>(slot));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabAchievement", Achievement);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabAchievement_List", AchievementRow);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueDialog", LeagueDialog);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabLeagueContain_List", LeagueRow);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueTier", LeagueTier);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabAdviseUpgradeDialog", AdviseUpgrade);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueCompensation", LeagueCompensation);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabLeagueFriendTier", LeagueFriendTier);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRanking", Ranking);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabRanking_FriendsList", RankingRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabRanking_TrackPopupListItem", () => PopupListRow("PrefabRanking_TrackPopupListItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabOptionWindow", OptionWindow);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabDailyRewardDialog", DailyRewardDialog);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabInputNickName", InputNickName);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCheat", CheatWindow);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefebLobbyWeeklyRankingEventDialog", WeeklyRankingEvent);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabWholeNoticeMessage", () => PrefabBuilder.Build<ZpLobby_WholeNoticeMessage>("PrefabWholeNoticeMessage"));
	}

	// A player's profile: the photo button and the photos to choose from (each slot a button,
	// "m_SelPhotoList<n>Slot OnClick", the last one the league's), the four equipment slots
	// (character, body, spoiler, wheel), and the nickname change, VIP info, league and room buttons.
	private static GameObject Profile()
	{
		ZpLobby_Profile profile = PrefabBuilder.New<ZpLobby_Profile>("prefabProfile");
		GameObject go = profile.gameObject;
		profile.m_SelPhotoList = new UITexture[5];
		profile.m_EquipItems = new ZpLobby_ProfileEquipment[4];
		PrefabBuilder.Fill(profile);
		profile.m_SelectPhotoMenu.m_FoldingTargets = new GameObject[] { Child("FoldingTarget", profile.m_SelectPhotoMenu.gameObject) };
		for (int i = 0; i < profile.m_SelPhotoList.Length; i++)
		{
			GameObject slot = Button(profile.m_SelPhotoList[i].name + "Slot", go, go, "SelectPhoto_" + (i + 1));
			profile.m_SelPhotoList[i].transform.parent = slot.transform;
		}
		PrefabBuilder.Button(profile.m_BtnPhotoChange.gameObject, go, "PressButton_Photo");
		PrefabBuilder.Button(profile.m_NickNameChangeBtn, go, "PressButton_ChangeNickName");
		PrefabBuilder.Button(profile.m_BtnViewMyRoom.gameObject, go, "PressButton_ViewRoom");
		PrefabBuilder.Button(profile.m_BtnViewFriendRoom.gameObject, go, "PressButton_ViewRoom");
		// Another's profile: each menu's buttons (a friend's, a non-friend's, a social friend's in
		// the social tab) under their menu, each with the message whose handler the profile names.
		// The gift request shows only for a social friend, in the social friend's menu, and asks
		// for a gift.
		GameObject[] menus = { profile.m_FriendMenu, profile.m_UnFriendMenu, profile.m_KaKaoFriendMenu };
		ZpUIButton[][] menuButtons = {
			new[] { profile.m_BtnFriendPresent, profile.m_BtnDeleteFriend, profile.m_BtnViewFriendRoom },
			new[] { profile.m_BtnUnfriendPresent, profile.m_BtnAddFriend, profile.m_BtnViewUserRoom },
			new[] { profile.m_BtnKaKaoView, profile.m_BtnKaKaoPresent, profile.m_BtnFriendRequest } };
		PrefabBuilder.Button(profile.m_BtnFriendRequest.gameObject, go, "PressButton_RequestGift");
		for (int i = 0; i < menus.Length; i++)
		{
			foreach (ZpUIButton button in menuButtons[i])
			{
				button.transform.parent = menus[i].transform;
				if (button.GetComponent<UIButtonMessage>() == null)
					PrefabBuilder.Button(button.gameObject, go, null);
			}
		}
		Button("VIPInfoBtn", go, go, "PressButton_ShowVIPInfoDialog");
		Button("ProfileLeagueBtn", go, go, "PressButtonLeague");
		Button("CloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// The VIP grades' benefits: a page for each grade on a centred grid, the grade's arrows and the
	// close button ("VipTipCloseBtn OnClick").
	private static GameObject VipTip()
	{
		ZpVIP_InfoDialog tip = PrefabBuilder.New<ZpVIP_InfoDialog>("prefabVip_Tip");
		tip.m_ArrayVIPInfo = new ZpVIP_InfoDialog_Benefits[(int)VIP_GRADE.END - 1];
		PrefabBuilder.Fill(tip);
		tip.m_Grid.gameObject.AddComponent<UICenterOnChild>();
		foreach (ZpVIP_InfoDialog_Benefits page in tip.m_ArrayVIPInfo)
		{
			page.m_ArrayTextureItem = new UITexture[1];
			page.m_ArrayLabelItemName = new UILabel[1];
			page.m_ArrayLabelItemCount = new UILabel[1];
			PrefabBuilder.Fill(page);
			page.transform.parent = tip.m_Grid.transform;
		}
		PrefabBuilder.Button(tip.m_BtnLeft.gameObject, tip.gameObject, "PressButton_MoveLeftVIPInfo");
		PrefabBuilder.Button(tip.m_BtnRight.gameObject, tip.gameObject, "PressButton_MoveRightVIPInfo");
		Button("VipTipCloseBtn", tip.gameObject, tip.gameObject, "PressButton_Close");
		return tip.gameObject;
	}

	// The league: its two modes (item, speed) in each tab, label and button pair; its lists (the
	// player's tier, the rankers'), the mode tabs, the tier's up and down, the list of rankers' rows
	// (prefabLeagueContain_List), the day's reward, the classes and the pay help, the profile.
	private static GameObject LeagueDialog()
	{
		ZpLeagueDialog league = PrefabBuilder.New<ZpLeagueDialog>("prefabLeagueDialog");
		league.m_TextureWeekComp = new UITexture[2];
		league.m_LabelWeekComp = new UILabel[2];
		league.m_LabelInfoClassTitle = new UILabel[2];
		league.m_TextureInfoTabClass = new UITexture[2];
		league.m_LabelInfoClassNone = new UILabel[2];
		league.m_LabelMainTab = new UILabel[2];
		league.m_LabelGameModTab = new UILabel[2];
		league.m_SpriteGameModTab = new UISprite[2];
		league.m_ButtenTierUpDown = new GameObject[2];
		PrefabBuilder.Fill(league);
		GameObject go = league.gameObject;
		league.m_DragPanel.m_prefebContentsName = "prefabLeagueContain_List";
		string[] buttons = { "MineTab", "OnMineLeague", "RankerTab", "OnRankerLeague", "ItemTab", "OnItemPanel", "SpeedTab", "OnSpeedPanel",
			"TierBtn", "OnShowLeagueTier", "PayHelpBtn", "OnHelpFromPay", "ProfileInfoBtn", "OnInfoProfile" };
		for (int i = 0; i < buttons.Length; i += 2)
		{
			Button(buttons[i], go, go, buttons[i + 1]);
		}
		league.m_ButtonTimerFinish.name = "RewardBtn";
		PrefabBuilder.Button(league.m_ButtonTimerFinish, go, "OnRewardBtn");
		league.m_ButtenTierUpDown[0].name = "TierDownBtn";
		PrefabBuilder.Button(league.m_ButtenTierUpDown[0], go, "OnTearDown");
		league.m_ButtenTierUpDown[1].name = "TierUpBtn";
		PrefabBuilder.Button(league.m_ButtenTierUpDown[1], go, "OnTearUp");
		Button("CloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// A row of the league's list: a tap on it ("prefabLeagueContain_List OnClick") asks for that
	// racer's league info.
	private static GameObject LeagueRow()
	{
		GameObject row = PrefabBuilder.Build<ZpLeagueContain_List>("prefabLeagueContain_List");
		return PrefabBuilder.Button(row, row, "OnTargetProfile");
	}

	// The league's classes: a message box with a label for each class.
	private static GameObject LeagueTier()
	{
		ZpLeagueTier box = PrefabBuilder.New<ZpLeagueTier>("prefabLeagueTier");
		box.m_arrayLabelClass = new UILabel[(int)KMLeagueClass.MAX - 1];
		return MessageButtons(PrefabBuilder.Fill(box));
	}

	// The league's rewards: a tab for each day of the week and one for the week (m_UISpriteTab0..7),
	// a row for each class, the rewards' icons, and the close button ("CompensationCloseBtn").
	private static GameObject LeagueCompensation()
	{
		ZpLeagueRewardPopup popup = PrefabBuilder.New<ZpLeagueRewardPopup>("prefabLeagueCompensation");
		string[] tabs = { "OnS", "OnM", "OnT", "OnW", "OnTH", "OnF", "OnSA", "OnWeek" };
		popup.m_labelWeekText = new UILabel[tabs.Length];
		popup.m_UILabelTab = new UILabel[tabs.Length];
		popup.m_UISpriteTab = new UISprite[tabs.Length];
		popup.m_ContatinInfo = new ZpLeagueRewardPopup_List[(int)KMLeagueClass.MAX - 1];
		popup.m_UITextureInfo = new UITexture[3];
		PrefabBuilder.Fill(popup);
		for (int i = 0; i < tabs.Length; i++)
		{
			PrefabBuilder.Button(popup.m_UISpriteTab[i].gameObject, popup.gameObject, tabs[i]);
		}
		Button("CompensationCloseBtn", popup.gameObject, popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// Another racer's league info: the nickname, level, photo and each mode's class, and the close
	// button ("mBtn_Close OnClick").
	private static GameObject LeagueFriendTier()
	{
		ZpLeagueInfoPopup popup = PrefabBuilder.Fill(PrefabBuilder.New<ZpLeagueInfoPopup>("prefabLeagueFriendTier"));
		PrefabBuilder.Button(popup.mBtn_Close.gameObject, popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// The missions: the day, week and month tabs (each with its new-mission mark; a radio group that
	// opens on the day tab) over the list of mission rows.
	private static GameObject MissionDialog()
	{
		ZpMissionDialog dialog = PrefabBuilder.New<ZpMissionDialog>("prefabDailyMission");
		dialog.mArrSprite_NewMission = new UISprite[3];
		PrefabBuilder.Fill(dialog);
		GameObject tabs = Child("Tabs", dialog.gameObject);
		string[] names = { "Daily", "Weekly", "Monthly" };
		foreach (string name in names)
		{
			Tab(Child(name + "Tab", tabs).AddComponent<ZpUICheckbox>(), dialog.gameObject, "PressBtn_" + name + "Mission");
		}
		tabs.GetComponentInChildren<ZpUICheckbox>().startsChecked = true;
		Button("ManualBtn", dialog.gameObject, dialog.gameObject, "PressButton_ShowManual");
		Button("CloseBtn", dialog.gameObject, dialog.gameObject, "PressButton_Close");
		return dialog.gameObject;
	}

	// The achievements: the drag panel of rows (prefabAchievement_List, ZpAchievement's row name).
	private static GameObject Achievement()
	{
		ZpAchievement achievement = PrefabBuilder.Fill(PrefabBuilder.New<ZpAchievement>("prefabAchievement"));
		achievement.m_DragPanel.m_prefebContentsName = "prefabAchievement_List";
		Button("ManualBtn", achievement.gameObject, achievement.gameObject, "PressButton_ShowManual");
		Button("CloseBtn", achievement.gameObject, achievement.gameObject, "PressButton_Close");
		return achievement.gameObject;
	}

	// An achievement row: a row of stars for each count of grades (one to five).
	private static GameObject AchievementRow()
	{
		ZpAchievementItem row = PrefabBuilder.New<ZpAchievementItem>("prefabAchievement_List");
		row.m_StarCount = new ZpAchievementStarCount[(int)ACHIEVEMENT_GRADE.GRADE_COUNT];
		PrefabBuilder.Fill(row);
		foreach (ZpAchievementStarCount stars in row.m_StarCount)
		{
			stars.spr_OnStar = new GameObject[] { Child("OnStar", stars.gameObject) };
			stars.spr_OffStar = new GameObject[] { Child("OffStar", stars.gameObject) };
		}
		return row.gameObject;
	}

	// The friends' ranking: the item and speed tabs, the reward of each rank range and the list of
	// ranking rows.
	private static GameObject Ranking()
	{
		ZpRanking_Friends ranking = PrefabBuilder.New<ZpRanking_Friends>("prefabRanking");
		ranking.m_arrayRewardInfo = new ZpRanking_RewardInfo[3];
		ranking.go_TrackBtnBg = new GameObject[2];
		PrefabBuilder.Fill(ranking);
		ranking.m_dragPanelEx.m_prefebContentsName = "prefabRanking_FriendsList";
		Tab(ranking.m_checkBoxItemModeRankTab, ranking.gameObject, "PressButton_ItemModeTab");
		Tab(ranking.m_checkBoxSpeedModeRankTab, ranking.gameObject, "PressButton_SpeedModeTab");
		PrefabBuilder.Button(ranking.m_popupListTracks.m_btnTrackList.gameObject, ranking.m_popupListTracks.gameObject, "PressButton_ShowList");
		Button("ManualBtn", ranking.gameObject, ranking.gameObject, "PressButton_ShowManual");
		Button("CloseBtn", ranking.gameObject, ranking.gameObject, "PressButton_Close");
		return ranking.gameObject;
	}

	// A row of the friends' ranking: a tap on it ("prefabRanking_FriendsList OnClick") asks for that
	// racer's profile.
	private static GameObject RankingRow()
	{
		GameObject row = PrefabBuilder.Build<ZpRanking_FriendsListContents>("prefabRanking_FriendsList");
		return PrefabBuilder.Button(row, row, "PressButton_UserInfo");
	}

	// A row of a drop-down list (the alchemy's grades, the speed ranking's tracks): a tap on it (e.g.
	// "PrefabRanking_TrackPopupListItem OnClick", once the list has opened: "m_btnTrackList
	// OnClick") chooses its condition.
	private static GameObject PopupListRow(string name)
	{
		ZpPopupListItem row = PrefabBuilder.New<ZpPopupListItem>(name);
		row.m_btnItem = PrefabBuilder.Button(row.gameObject, row.gameObject, "PressButtonCondition").GetComponent<UIButton>();
		return PrefabBuilder.Fill(row).gameObject;
	}

	// The daily attendance: the grid that the day slots go in (each a copy of the slot prefab, whose
	// check animation has its two clips), and the close button, which the dialog turns on once
	// the day is checked.
	private static GameObject DailyRewardDialog()
	{
		ZpDailyRewardDialog dialog = PrefabBuilder.New<ZpDailyRewardDialog>("prefabDailyRewardDialog");
		dialog.m_CloseBtn = Button("CloseBtn", dialog.gameObject, dialog.gameObject, "PressButton_Close").GetComponent<UIButton>();
		ZpDailyRewardDialogSlot slot = PrefabBuilder.Fill(PrefabBuilder.New<ZpDailyRewardDialogSlot>("DailyRewardSlot"));
		foreach (string clip in new[] { "check_Animation", "check_vibration_Animation" })
		{
			AnimationClip blank = new AnimationClip();
			blank.length = 1f;
			slot.m_CheckAni.AddClip(blank, clip);
		}
		dialog.m_prefabRewardSlots = slot.gameObject;
		PrefabBuilder.Fill(dialog);
		dialog.m_RewardInfo.m_ArrayLabelInfo = new UILabel[0];
		// The info button shows the reward info, whose own close button hides it.
		Button("RewardInfoBtn", dialog.gameObject, dialog.gameObject, "PressButton_RewardInfo");
		Button("RewardInfoCloseBtn", dialog.m_RewardInfo.gameObject, dialog.m_RewardInfo.gameObject, "PressButton_Close");
		return dialog.gameObject;
	}

	// The nickname box: the input that the nickname is typed in ("NickNameInput OnInput <name>"),
	// its OK and cancel buttons.
	private static GameObject InputNickName()
	{
		ZpInputNickName dialog = PrefabBuilder.New<ZpInputNickName>("prefabInputNickName");
		GameObject go = dialog.gameObject;
		dialog.m_ButtonOK = Button("m_ButtonOK", go, go, "PressButton_Confirm").GetComponent<UIButton>();
		dialog.m_ButtonClose = Button("m_ButtonClose", go, go, "PressButton_Close").GetComponent<UIButton>();
		PrefabBuilder.Fill(dialog);
		UIInput input = Child("NickNameInput", go).AddComponent<UIInput>();
		input.label = dialog.m_LabelNickName;
		return go;
	}

	// The weekly ranking event: the player's rank among the app friends' weekly scores, and the
	// button that asks for last week's ranking ("LastWeekRankingBtn"); a second tap on the lobby's
	// button closes it.
	private static GameObject WeeklyRankingEvent()
	{
		ZpLobby_WeeklyRankingEvent dialog = PrefabBuilder.New<ZpLobby_WeeklyRankingEvent>("prefebLobbyWeeklyRankingEventDialog");
		dialog.gameObject.AddComponent<ZpWeeklyRank>();
		Button("LastWeekRankingBtn", dialog.gameObject, dialog.gameObject, "PressButton_ShowLastWeeklyRanking");
		return PrefabBuilder.Fill(dialog).gameObject;
	}

	// The advice to upgrade after a race lost or given up: its upgrade ("AdviseUpgradeBtn") and
	// cancel ("AdviseCancelBtn") buttons.
	private static GameObject AdviseUpgrade()
	{
		GameObject go = PrefabBuilder.Build<ZpAdviseUpgradePopupDialog>("prefabAdviseUpgradeDialog");
		Button("AdviseCancelBtn", go, go, "Press_Cancel");
		return Notice(go, "AdviseUpgradeBtn", "Press_Comfirm");
	}

	// A notice pop-up that its OK button closes (or hands to the function given).
	private static GameObject Notice<T>(string name, string ok, string function = "PressButton_Close") where T : ZpPopupDialogBase
	{
		return Notice(PrefabBuilder.Build<T>(name), ok, function);
	}

	private static GameObject Notice(GameObject go, string ok, string function = "PressButton_Close")
	{
		Button(ok, go, go, function);
		return go;
	}

	// The VIP grade's change: the grade's icon, which moves to the new grade, the up or down effect
	// (under a root of its own, which it grows from nothing) and the OK button ("VipChangeOkBtn").
	private static GameObject VIPGradeChangeNotice()
	{
		ZpVIP_GradeChangeNoticeDialog notice = PrefabBuilder.New<ZpVIP_GradeChangeNoticeDialog>("prefabVIPGradeChangeNotice");
		GameObject effects = Child("Effects", notice.gameObject);
		notice.m_ObjUpgradeEffect = Child("m_ObjUpgradeEffect", effects);
		notice.m_ObjDowngradeEffect = Child("m_ObjDowngradeEffect", effects);
		return Notice(PrefabBuilder.Fill(notice).gameObject, "VipChangeOkBtn");
	}

	// A league class change: the class before and after, their animations, the up effect, and the
	// close button ("LeagueChangeCloseBtn").
	private static GameObject LeagueChange()
	{
		ZpLeagueChangePopup popup = PrefabBuilder.New<ZpLeagueChangePopup>("prefabLeagueChange");
		popup.m_Sprite = new UITexture[2];
		popup.m_Ani = new Animator[2];
		PrefabBuilder.Fill(popup);
		Button("LeagueChangeCloseBtn", popup.gameObject, popup.gameObject, "PressButtonClose");
		return popup.gameObject;
	}

	// The banner of a reward or an achievement done: its panel, which slides in, the two movers that
	// take turns with the icon, an icon for each, and the label.
	private static GameObject RewardNotification()
	{
		ZpRewardNotification banner = PrefabBuilder.New<ZpRewardNotification>("prefebRewardNotification");
		banner.m_NotificationMove = new GameObject[2];
		banner.m_NotificationIconTexture = new UITexture[2];
		return PrefabBuilder.Fill(banner).gameObject;
	}

	// A friend passed in the ranking: the player's card and the friend's (rank, photo, nickname,
	// points), the arrows, the paths the two cards swap along ("path_ranking_up" and
	// "path_ranking_down") and the close button ("RankingChangeCloseBtn").
	private static GameObject RankingChange()
	{
		ZpRanking_ChangeRankingNotice popup = PrefabBuilder.New<ZpRanking_ChangeRankingNotice>("prefabRankingChangePopup");
		popup.m_particle = new ParticleSystem[0];
		PrefabBuilder.Fill(popup);
		Vector3[] up = { new Vector3(0f, -60f, 0f), new Vector3(0f, 60f, 0f) };
		foreach (string name in new[] { "path_ranking_up", "path_ranking_down" })
		{
			iTweenPath path = Child(name, popup.gameObject).AddComponent<iTweenPath>();
			path.pathName = name;
			path.nodes = name == "path_ranking_up" ? up : new[] { up[1], up[0] };
		}
		Button("RankingChangeCloseBtn", popup.gameObject, popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// The smart pop-up's offer: the stars and their bonus, the four goods, the price, and its buy
	// ("SmartPopUpBuyBtn"), withdrawal detail ("SmartPopUpDetailBtn") and close
	// ("SmartPopUpCloseBtn") buttons.
	private static GameObject SmartPopUp()
	{
		ZpSmartPopUp popup = PrefabBuilder.New<ZpSmartPopUp>("prefabSmartPopUp");
		popup.m_LabelListItem = new UILabel[4];
		PrefabBuilder.Fill(popup);
		Button("SmartPopUpBuyBtn", popup.gameObject, popup.gameObject, "Press_Comfirm");
		Button("SmartPopUpDetailBtn", popup.gameObject, popup.gameObject, "PressButton_DetailView");
		Button("SmartPopUpCloseBtn", popup.gameObject, popup.gameObject, "BtnClose");
		return popup.gameObject;
	}

	// The first-buy offer of the lobby's queue: its buy button and its cancel, which asks again in
	// its confirm panel before it closes.
	private static GameObject InduceFirstBuy()
	{
		GameObject go = PrefabBuilder.Build<ZpInduceFirstBuyDialog>("prefabInduceFirstBuyDialog");
		Button("FirstBuyBtn", go, go, "Press_Confirm");
		Button("FirstBuyCancelBtn", go, go, "Press_Cancel");
		return go;
	}

	// The invite offer of the lobby's queue: its invite button (the friends list) and its close.
	private static GameObject InduceInvite()
	{
		ZpInduceInviteDialog dialog = PrefabBuilder.New<ZpInduceInviteDialog>("prefabInduceInviteDialog");
		dialog.prefebFriendInvite = Load(zpPrefabLoadUtil.kPathPopPrefabs + "prefabFriends");
		Button("InviteBtn", dialog.gameObject, dialog.gameObject, "PressButton_Invite");
		Button("InviteCloseBtn", dialog.gameObject, dialog.gameObject, "PressButton_Close");
		return dialog.gameObject;
	}

	// The weekly ranking's reward: the friends' rows (prefabWeeklyRankingRewardItem), the player's
	// row, and the close button.
	private static GameObject WeeklyRankingReward()
	{
		ZpLobby_WeeklyRankingReward reward = PrefabBuilder.Fill(PrefabBuilder.New<ZpLobby_WeeklyRankingReward>("prefabWeeklyRankingReward"));
		reward.UIDraggablePanelEx.m_prefebContentsName = "prefabWeeklyRankingRewardItem";
		Button("WeeklyRewardCloseBtn", reward.gameObject, reward.gameObject, "PressButton_Close");
		return reward.gameObject;
	}

	// The GM console: its send and close buttons.
	private static GameObject CheatWindow()
	{
		GameObject go = PrefabBuilder.New<ZpCheatWindow>("prefabCheat").gameObject;
		Button("SendCheatBtn", go, go, "SendCheat");
		Button("CloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// The options: the game tab's switches (music, effects, push, low spec, posting, social log,
	// talk messages, profile image), the information tab's app id and buttons (withdrawal, coupon,
	// customer service, logout, copy and switch of the id, the cafe, the policy, the menu tutorial)
	// and the control tab's radio groups (control type, the auto mode's handling level, the manual
	// mode's sensitivity), each option with its own type.
	private static GameObject OptionWindow()
	{
		ZpLobby_OptionWindow window = PrefabBuilder.New<ZpLobby_OptionWindow>("prefabOptionWindow");
		GameObject go = window.gameObject;
		window.m_ArrayControlType = new GameObject[0];
		window.m_ArrayLabelDrift = new UILabel[0];
		window.m_ArrayLabelItem = new UILabel[0];
		window.m_LabelSensor = new UILabel[4];
		window.m_ArraySensorDesc = new GameObject[4];
		window.m_ArrayLabelSensorDesc = new UILabel[4];
		window.m_ArrayCheckBoxHander = new UICheckbox[0];
		window.m_ArrayCheckBoxUIType = new UICheckbox[0];
		PrefabBuilder.Fill(window, "m_ArrayCheckBoxSensor", "m_ArrayCheckBoxControlType", "m_ArrayCheckBoxSensitivity");

		OptionGame game = new OptionGame();
		game.m_Type = OPTION_TYPE.GAME;
		game.m_BGM = Switch("m_BGM", "Label_BGM", window.m_OptionGameTab, go, "PressCheck_BGM");
		game.m_SFX = Switch("m_SFX", "Label_SFX", window.m_OptionGameTab, go, "PressCheck_SFX");
		game.m_Push = Switch("m_Push", "Label_Push", window.m_OptionGameTab, go, "PressCheck_PushMessage");
		game.m_LowSpec = Switch("m_LowSpec", "Label_LowSpec", window.m_OptionGameTab, go, "PressCheck_LowSpec");
		game.m_Posting = Switch("m_Posting", "Label_Posting", window.m_OptionGameTab, go, "PressButton_Posting");
		game.m_SNSLogIn = Switch("m_SNSLogIn", "Label_SNSLogIn", window.m_OptionGameTab, go, "PressButton_SNSLogInOut");
		game.m_ReceiveMessage = Switch("m_ReceiveMessage", "Label_ReceiveMessage", window.m_OptionGameTab, go, "PressCheck_ReceiveMessage");
		game.m_ProfileImage = Switch("m_ProfileImage", "Label_ProfileImage", window.m_OptionGameTab, go, "PressCheck_ProfileImage");
		game.OnPosition = Child("OnPosition", window.m_OptionGameTab).transform;
		game.OffPosition = Child("OffPosition", window.m_OptionGameTab).transform;
		window.m_Option_Game = game;
		window.m_Option_Tutorial = new OptionPlayTutorial();
		window.m_Option_Tutorial.m_Type = OPTION_TYPE.TUTORIAL;
		window.m_Option_Information = new OptionInformation();
		window.m_Option_Information.m_Type = OPTION_TYPE.INFORMATION;
		window.m_Option_Information.m_LabelInfo = new UILabel[] { Label("LabelInfo0", window.m_OptionInfoTab), Label("LabelInfo1", window.m_OptionInfoTab) };
		window.m_Option_Information.m_IdCopy = Label("IdCopy", window.m_OptionInfoTab);
		window.m_Option_Information.m_AppID = Label("AppID", window.m_OptionInfoTab);
		window.m_Option_Profile = new OptionProfile();
		window.m_Option_Profile.m_Type = OPTION_TYPE.PROFILE;
		window.m_Option_RestorePurchases = new OptionRestorePurchases();
		window.m_Option_RestorePurchases.m_Type = OPTION_TYPE.RESTOREPURCHASES;
		window.m_Option_CostumerCare = new OptionCostumerCare();
		window.m_Option_CostumerCare.m_Type = OPTION_TYPE.COSTUMERCARE;
		// The option buttons, each named after its option (PressButton_ShowOption reads the name):
		// the restore-purchases and customer-care pop-ups over the pop-up background, whose close
		// button closes them, and the profile; the race tutorial's replay.
		window.m_Option_RestorePurchases.m_Popup = Child("RestorePurchasesPopup", window.m_TweenPopupScale);
		window.m_Option_CostumerCare.m_Popup = Child("CostumerCarePopup", window.m_TweenPopupScale);
		foreach (string option in new[] { "RestorePurchasesBtn", "CostumerCareBtn", "OptionProfileBtn" })
		{
			Button(option, window.m_OptionInfoTab, go, "PressButton_ShowOption");
		}
		Button("PopupCloseBtn", window.m_PopupBG, go, "PressButton_PopupClose");
		Button("ReplayRaceTutorialBtn", window.m_OptionInfoTab, go, "PressButton_ReplayRaceTutorial");

		Tab(window.m_checkBoxGameTab, go, "PressButton_GameTab");
		Tab(window.m_checkBoxInfoTab, go, "PressButton_InfoTab");
		Tab(window.m_checkBoxControlTab, go, "PressButton_ControlTab");
		Button("UnregisterBtn", window.m_OptionInfoTab, go, "PressButton_Unregister");
		Button("CouponBtn", window.m_OptionInfoTab, go, "PressButton_Cupon");
		Button("CustomerServiceBtn", window.m_OptionInfoTab, go, "PressButton_ShowManage");
		string[] infoButtons = { "LogoutBtn", "PressButton_Logout", "CopyIdBtn", "PressButton_CopyClipboard", "SwitchIdBtn", "PressButton_SwitchID",
			"CafeBtn", "PressButton_LinkCafe", "PolicyBtn", "PressButton_ShowPolicy", "MenuTutorialBtn", "PressButton_ReplayMenuTutorial" };
		for (int i = 0; i < infoButtons.Length; i += 2)
		{
			Button(infoButtons[i], window.m_OptionInfoTab, go, infoButtons[i + 1]);
		}
		window.m_ArrayCheckBoxControlType = Radios("ControlType", window.m_OptionControlTab, go, "OnRadioButtonAutoMode", "OnRadioButtonManualMode");
		window.m_ArrayCheckBoxSensor = Radios("Sensor", window.m_GameObjectAutoSensitive, go, "OnRadioButtonSensorEasy", "OnRadioButtonSensorNormal", "OnRadioButtonSensorHard", "OnRadioButtonSensorMostHard");
		window.m_ArrayCheckBoxSensitivity = Radios("Sensitivity", window.m_GameObjectManualSensitive, go, "OnRadioButtonSensor0", "OnRadioButtonSensor1", "OnRadioButtonSensor2", "OnRadioButtonSensor3", "OnRadioButtonSensor4");
		Button("CloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// A switch of the game tab: the check box with its label and the check mark that slides on it.
	private static UICheckbox Switch(string name, string label, GameObject parent, GameObject receiver, string function)
	{
		UICheckbox box = Child(name, parent).AddComponent<UICheckbox>();
		box.gameObject.AddComponent<BoxCollider>();
		Label(label, box.gameObject);
		Child("Checkmark", box.gameObject).AddComponent<UISprite>();
		Child("Checkmark_Bg", box.gameObject).AddComponent<UISprite>();
		box.eventReceiver = receiver;
		box.functionName = function;
		return box;
	}

	private static void Tab(ZpUICheckbox tab, GameObject receiver, string function)
	{
		tab.gameObject.AddComponent<BoxCollider>();
		tab.radioButtonRoot = tab.transform.parent;
		tab.eventReceiver = receiver;
		tab.functionName = function;
	}

	// A radio group: one check box a function, named name + index.
	private static UICheckbox[] Radios(string name, GameObject parent, GameObject receiver, params string[] functions)
	{
		GameObject root = Child(name, parent);
		UICheckbox[] boxes = new UICheckbox[functions.Length];
		for (int i = 0; i < functions.Length; i++)
		{
			boxes[i] = Child(name + i, root).AddComponent<UICheckbox>();
			boxes[i].gameObject.AddComponent<BoxCollider>();
			boxes[i].radioButtonRoot = root.transform;
			boxes[i].eventReceiver = receiver;
			boxes[i].functionName = functions[i];
		}
		return boxes;
	}
}
