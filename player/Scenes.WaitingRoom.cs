// The start's share of the engine: the prefabs of the channel select, the game mode select and the
// waiting room (see Scenes.cs and PrefabBuilder.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterWaitingRoom()
	{
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabChannelSelect", ChannelSelect);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabGameModeSelect", GameModeSelect);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabWaitingRoom", WaitingRoom);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabSelectTrackItem", TrackItem);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRandomUseItemBox", MagicItemDialog);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabChatting", Chatting);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabGridChattingMacroButton", () => TappedRow<ZpChatting_MacroGridButton>("prefabGridChattingMacroButton", "PressButtonMacro"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabCustomMacroSettingGridItem", MacroSettingRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabWaitingRoomFriendListItem", FriendListItem);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabChatEmoticon", ChatEmoticon);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabTimeAttack_RecordRanking", TimeAttackRecordRanking);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabTimeAttack_RecordRankingItem", () => PrefabBuilder.Build<ZpWaitingRoom_TimeAttackRecordRanking_ListItem>("prefabTimeAttack_RecordRankingItem"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabTimeAttack_UserEquipInfo", TimeAttackUserEquipInfo);
	}

	// The channel select: the premium check and a button for each way in (normal, league item,
	// league speed).
	private static GameObject ChannelSelect()
	{
		ZpChannelSelect select = PrefabBuilder.New<ZpChannelSelect>("prefabChannelSelect");
		select.m_LabelTooltip = new UILabel[1];
		PrefabBuilder.Fill(select);
		GameObject go = select.gameObject;
		PrefabBuilder.Button(Child("Premium", go), go, "OnPremium");
		PrefabBuilder.Button(Child("DefaultJoin", go), go, "OnDefaultJoin");
		PrefabBuilder.Button(Child("LeagueItemJoin", go), go, "OnLeagueItemJoin");
		PrefabBuilder.Button(Child("LeagueSpeedJoin", go), go, "OnLeagueSpeedJoin");
		return go;
	}

	// The game mode select: the multi panels (item, speed and team, with friends or with anyone;
	// the league's quick join), the single panel (time attack, career) and the league screen.
	private static GameObject GameModeSelect()
	{
		ZpGameModeSelect select = PrefabBuilder.New<ZpGameModeSelect>("prefabGameModeSelect");
		select.m_LabelFastStart = new UILabel[1];
		select.m_LabelMakeRoom = new UILabel[1];
		select.m_BTLeagueCreate = new UILabel[1];
		select.m_UILbLeagueCentertxt = new UILabel[4];
		GameObject go = select.gameObject;
		ZpGameModeLeague league = Child("m_MultiLeague", go).AddComponent<ZpGameModeLeague>();
		league.m_UIButtonMsg = new UIButtonMessage[3];
		league.m_spriteTabBtn = new UISprite[2];
		league.m_labelTabBtn = new UILabel[2];
		league.m_LabelToGlobals = new UILabel[4];
		select.m_MultiLeague = league;
		PrefabBuilder.Fill(league);
		PrefabBuilder.Fill(select);
		Label("Label", select.m_objNewEpisodNoti);

		ZpGameModeMulti multi = select.m_Multi;
		PrefabBuilder.Button(Child("Personal_WithFriend", multi._MultiItemNormal), go, "PressButton_Personal_WithFriend");
		PrefabBuilder.Button(Child("Personal_WithTogether", multi._MultiItemNormal), go, "PressButton_Personal_WithTogether");
		PrefabBuilder.Button(Child("Speed_WithFriend", multi._MultilSpeedNormal), go, "PressButton_Speed_WithFriend");
		PrefabBuilder.Button(Child("Speed_WithTogether", multi._MultilSpeedNormal), go, "PressButton_Speed_WithTogether");
		PrefabBuilder.Button(Child("Team_WithFriend", multi.gameObject), go, "PressButton_Team_WithFriend");
		PrefabBuilder.Button(Child("Team_WithTogether", multi.gameObject), go, "PressButton_Team_WithTogether");
		PrefabBuilder.Button(Child("LeagueQuick", league.gameObject), go, "PressButton_LeagueQuick");
		PrefabBuilder.Button(Child("TimeAttack", select.m_Single), go, "PressButton_TimeAttack");
		PrefabBuilder.Button(Child("CareerMode", select.m_Single), go, "PressButton_CareerMode");
		PrefabBuilder.Button(select.m_objFavorGiveDialogBtn, go, "PressButton_ShowCareerModeFavorGiveDialog");
		return go;
	}

	// The waiting room: the slots, the left menu (shop, track list, the user infos), the friend
	// list to invite from (with its close), the start and ready buttons, the host's public room
	// button and the time attack's top ten.
	private static GameObject WaitingRoom()
	{
		ZpWaitingRoom room = PrefabBuilder.New<ZpWaitingRoom>("prefabWaitingRoom");
		GameObject go = room.gameObject;
		ZpWaitingRoom_PlayerSlotManager slots = Child("PlayerSlotManager", go).AddComponent<ZpWaitingRoom_PlayerSlotManager>();
		slots.OtherSlot = new ZpWaitingRoom_PlayerSlot[ZpWaitingRoom.MAX_PLAYER - 1];
		slots.OtherSlot_Empty = new ZpWaitingRoom_PlayerEmptySlot[ZpWaitingRoom.MAX_PLAYER - 1];
		room.PlayerSlotManager = slots;
		ZpWaitingRoom_LeftMenuUI left = Child("LeftMenuUI", go).AddComponent<ZpWaitingRoom_LeftMenuUI>();
		ZpWaitingRoom_ConsumableShop shop = Child("m_ConsumableShop", left.gameObject).AddComponent<ZpWaitingRoom_ConsumableShop>();
		shop.MagicItemTexture = new UITexture[1];
		left.m_ConsumableShop = shop;
		ZpWaitingRoom_TrackListManager tracks = Child("m_TrackListManager", left.gameObject).AddComponent<ZpWaitingRoom_TrackListManager>();
		tracks.Grid = TrackGrid(tracks.gameObject);
		left.m_TrackListManager = tracks;
		room.LeftMenuUI = left;
		PrefabBuilder.Fill(shop, "MagicItemDialog");
		// The left menu's own record panels have no close button: ZpWaitingRoom_UserInfo shows
		// one only in the pop-up.
		PrefabBuilder.Fill(left, "m_CloseBtn");
		foreach (Component script in new Component[] { slots, tracks.Grid, tracks, left, room })
		{
			PrefabBuilder.Fill(script);
		}
		PrefabBuilder.Button(left.m_btnShowManual.gameObject, left.gameObject, "PressButton_ShowManual");
		Label("Label", room.obj_UseEnergyEffect);
		Label("Label", room.StartBtnEffect);
		Label("Label", shop.m_LockMessage2);
		// A slot's time attack record is a button around its time attack layout that shows the
		// record's equipment; another player's slot is the host's kick.
		foreach (ZpWaitingRoom_PlayerSlot slot in new List<ZpWaitingRoom_PlayerSlot>(slots.OtherSlot) { slots.SelfSlot })
		{
			if (slot == slots.SelfSlot)
				slot.gameObject.AddComponent<BoxCollider>();
			else
				Tapped(slot.gameObject, slot.gameObject, "PressButtonUserKick");
			Tapped(slot.objTimeAttackModeCollider, slot.gameObject, "PressButton_TimeAttackRecord");
			slot.TimeAttackMode.transform.parent = slot.objTimeAttackModeCollider.transform;
		}
		foreach (ZpWaitingRoom_PlayerEmptySlot empty in slots.OtherSlot_Empty)
		{
			Label("Label", empty.OtherSlot_Empty_InvBtn);
			PrefabBuilder.Button(empty.OtherSlot_Empty_InvBtn, go, "Show_FriendList");
			Tapped(empty.OtherSlot_TimeAttack_Record, empty.gameObject, "PressButton_TimeAttackRecord");
		}
		FriendList(room.FriendList);
		Button("FriendListCloseBtn", room.FriendList.gameObject, go, "PressButton_CloseFriendList");

		PrefabBuilder.Button(room.StartButton.gameObject, go, "PressButtonStartGame");
		PrefabBuilder.Button(room.ReadyButton.gameObject, go, "PressButtonReady");
		PrefabBuilder.Button(slots.m_ButtonTeamChange, go, "PressButton_TeamChange");
		PrefabBuilder.Button(slots.m_PublicRoomBtn, go, "PressButtonPublicRoom");
		PrefabBuilder.Button(slots.m_TimeAttackTop10Btn, slots.gameObject, "PressButton_TimeAttackRecordRanking");
		PrefabBuilder.Button(shop.MagicItem.gameObject, shop.gameObject, "PressButton_MagicItem");
		PrefabBuilder.Button(Child("TrackLeft", tracks.gameObject), tracks.gameObject, "PressButton_Left");
		PrefabBuilder.Button(Child("TrackRight", tracks.gameObject), tracks.gameObject, "PressButton_Right");
		// The left menu starts hidden, its buttons off until it has slid in (EndShowUI).
		foreach (Collider button in left.GetComponentsInChildren<Collider>(true))
		{
			button.enabled = false;
		}
		return go;
	}

	// The host's track list: a grid of one track a cell in a panel that shows one cell, scrolled
	// sideways; the track centred in it is the room's.
	private static ZpWaitingRoom_GridTrackList TrackGrid(GameObject parent)
	{
		GameObject panel = Child("DraggablePanel", parent);
		panel.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 200f, 200f);
		UIDraggablePanel drag = panel.AddComponent<UIDraggablePanel>();
		drag.scale = new Vector3(1f, 0f, 0f);
		GameObject grid = Child("Grid", panel);
		grid.AddComponent<UIGrid>();
		grid.AddComponent<UICenterOnChild>();
		ZpWaitingRoom_GridTrackList list = grid.AddComponent<ZpWaitingRoom_GridTrackList>();
		list.DraggablePanel = drag;
		return list;
	}

	// The friends to invite: a tab for the social friends and one for the game friends, their
	// list, a row each, and the button that asks for the list again.
	private static void FriendList(ZpWaitingRoom_FriendList list)
	{
		Button("RefreshBtn", list.gameObject, list.gameObject, "PressButton_RefreshFriendsList");
		foreach (ZpUICheckbox tab in new[] { list.m_socialFriendsTabBtn, list.m_gameFriendsTabBtn })
		{
			tab.gameObject.AddComponent<BoxCollider>();
			tab.radioButtonRoot = list.transform;
			tab.eventReceiver = list.gameObject;
		}
		list.m_socialFriendsTabBtn.functionName = "PressCheckBtn_SocialFriendsTab";
		list.m_gameFriendsTabBtn.functionName = "PressCheckBtn_GameFriendsTab";
		DraggableList(list.m_DraggablePanelEx, "prefabWaitingRoomFriendListItem");
	}

	// A list of a row prefab in a panel that shows four rows, one under another.
	private static void DraggableList(ZpUIDraggablePanelEx panel, string row)
	{
		panel.m_prefebContentsName = row;
		panel.gameObject.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 300f, 400f);
		UIGrid grid = Child("Grid", panel.gameObject).AddComponent<UIGrid>();
		grid.arrangement = UIGrid.Arrangement.Vertical;
		grid.cellHeight = 100f;
	}

	// The time attack's top ten: a row a record.
	private static GameObject TimeAttackRecordRanking()
	{
		ZpWaitingRoom_TimeAttackRecordRanking ranking = PrefabBuilder.Fill(PrefabBuilder.New<ZpWaitingRoom_TimeAttackRecordRanking>("prefabTimeAttack_RecordRanking"));
		DraggableList(ranking.m_DragPanel, "prefabTimeAttack_RecordRankingItem");
		Button("CloseBtn", ranking.gameObject, ranking.gameObject, "PressButton_Close");
		return ranking.gameObject;
	}

	// A time attack record's equipment (character, body, spoiler, wheel) and the vehicle's stats,
	// as a pop-up.
	private static GameObject TimeAttackUserEquipInfo()
	{
		ZpWaitingRoom_UserInfo info = PrefabBuilder.New<ZpWaitingRoom_UserInfo>("prefabTimeAttack_UserEquipInfo");
		info.m_bPopup = true;
		info.m_EquipItems = new ZpLobby_ProfileEquipment[4];
		PrefabBuilder.Fill(info);
		PrefabBuilder.Button(info.m_CloseBtn, info.gameObject, "PressButton_Close");
		return info.gameObject;
	}

	// The emoticons to send (twelve buttons, each named by its index), in the waiting room and on
	// the race result's podium, where its show button slides it in and out.
	private static GameObject ChatEmoticon()
	{
		ZpGUIChatRoom emoticons = PrefabBuilder.New<ZpGUIChatRoom>("prefabChatEmoticon");
		emoticons.m_ArrayButton = new ZpGUIChatButton[ZpGUIChatRoom.m_ArraySpriteNameWaitroom.Length];
		PrefabBuilder.Fill(emoticons);
		emoticons.m_TweenScale.AddComponent<BoxCollider>();
		for (int i = 0; i < emoticons.m_ArrayButton.Length; i++)
		{
			emoticons.m_ArrayButton[i].name = i.ToString();
			emoticons.m_ArrayButton[i].gameObject.AddComponent<BoxCollider>();
		}
		Tapped(emoticons.m_ShowChatBtn.gameObject, emoticons.gameObject, "OnClickEnable");
		return emoticons.gameObject;
	}

	// A friend in the list: the photo, the name, the invite button and its waiting count.
	private static GameObject FriendListItem()
	{
		ZpWaitingRoom_FriendListItem item = PrefabBuilder.Fill(PrefabBuilder.New<ZpWaitingRoom_FriendListItem>("prefabWaitingRoomFriendListItem"));
		PrefabBuilder.Button(item.m_BtnInvite, item.gameObject, "PressButton_InviteFriend");
		return item.gameObject;
	}

	// A track in the waiting room's list: its picture, name and check box, whose tap the row hears.
	private static GameObject TrackItem()
	{
		ZpWaitingRoom_GridTrackListItem item = PrefabBuilder.Fill(PrefabBuilder.New<ZpWaitingRoom_GridTrackListItem>("prefabSelectTrackItem"));
		item.m_checkBox.gameObject.AddComponent<BoxCollider>();
		item.m_checkBox.eventReceiver = item.gameObject;
		item.m_checkBox.functionName = "PressButton_Track";
		return item.gameObject;
	}

	// The pop-up of the random consumable bought in the waiting room: its OK button closes it, its
	// again button buys another.
	private static GameObject MagicItemDialog()
	{
		ZpWaitingRoom_ConsumableShoe_MagicItemDialog dialog = PrefabBuilder.New<ZpWaitingRoom_ConsumableShoe_MagicItemDialog>("prefabRandomUseItemBox");
		dialog.gameObject.AddComponent<ZpPlaySound>();
		PrefabBuilder.Fill(dialog);
		Label("Label", dialog.m_UseItemBtn.gameObject);
		Tapped(dialog.m_UseItemBtn.gameObject, dialog.gameObject, "PressButton_Close");
		Tapped(dialog.m_reBuyBtn.gameObject, dialog.gameObject, "PressButton_MagicItem");
		return dialog.gameObject;
	}

	// The room's chat: the panel that slides up (its show button's tap), its input and the send
	// button, its lines and its macros.
	private static GameObject Chatting()
	{
		ZpChattingSystem chat = PrefabBuilder.Fill(PrefabBuilder.New<ZpChattingSystem>("prefabChatting"));
		PrefabBuilder.Button(chat.show_btn_collider_.gameObject, chat.gameObject, "OnClickEnable");
		Label("Label", chat.m_BtnSendMessage.gameObject);
		PrefabBuilder.Button(chat.m_BtnSendMessage.gameObject, chat.gameObject, "PressButtonMacroSend");
		Button("EmoticonBtn", chat.gameObject, chat.gameObject, "PressButton_Emoticon");
		ChatLines(chat.ChattingObject);
		ChatMacros(chat.ChattingObject);
		return chat.gameObject;
	}

	// The chat's lines, three to a page; the scroll bar and its up and down buttons, on once the
	// lines fill the page.
	private static void ChatLines(GameObject parent)
	{
		ZpChatting_TextAreaManager lines = Child("TextArea", parent).AddComponent<ZpChatting_TextAreaManager>();
		lines.m_ScrollBar_Parent = Child("m_ScrollBar_Parent", lines.gameObject);
		lines.scroll_Bar = Child("scroll_Bar", lines.m_ScrollBar_Parent).AddComponent<UIScrollBar>();
		Button("ScrollUpBtn", lines.m_ScrollBar_Parent, lines.gameObject, "PressButtonScrollUp");
		Button("ScrollDownBtn", lines.m_ScrollBar_Parent, lines.gameObject, "PressButtonScrollDown");
		PrefabBuilder.Fill(lines, "scroll_Bar");
		lines.text_Area_.maxHeight = 60f;
		lines.text_Area_.textLabel.transform.localScale = new Vector3(20f, 20f, 1f);
	}

	// The macro buttons (a row prefab each, the player's own macros first) in their panel, the
	// add button and the pop-up that sets the player's macros, a row each, kept when it closes.
	private static void ChatMacros(GameObject parent)
	{
		ZpChatting_Macro macros = Child("MacroChat", parent).AddComponent<ZpChatting_Macro>();
		macros.drag_panel = ScrolledPanel("drag_panel", macros.gameObject);
		Child("Grid", macros.drag_panel.gameObject).AddComponent<UIGrid>();
		ZpChatting_MacroSetting setting = Child("Macro_Setting", macros.gameObject).AddComponent<ZpChatting_MacroSetting>();
		setting.drag_panel = ScrolledPanel("drag_panel", setting.gameObject);
		macros.Macro_Setting = setting;
		PrefabBuilder.Fill(macros);
		PrefabBuilder.Fill(setting);
		PrefabBuilder.Button(macros.txt_add_macro.gameObject, macros.gameObject, "PressButtonAddMacroMessage");
		Button("MacroSettingCloseBtn", setting.gameObject, setting.gameObject, "PressButton_Close");
	}

	// A macro setting's row: its input, whose label is the row's text, and its delete button.
	private static GameObject MacroSettingRow()
	{
		ZpChatting_MscroSettingGridItem row = PrefabBuilder.Fill(PrefabBuilder.New<ZpChatting_MscroSettingGridItem>("PrefabCustomMacroSettingGridItem"));
		row.input_.label = row.txt_custom_desc;
		Button("DeleteBtn", row.gameObject, row.gameObject, "PressButtonDelete");
		return row.gameObject;
	}

	private static UIDraggablePanel ScrolledPanel(string name, GameObject parent)
	{
		GameObject panel = Child(name, parent);
		panel.AddComponent<UIPanel>();
		return panel.AddComponent<UIDraggablePanel>();
	}
}
