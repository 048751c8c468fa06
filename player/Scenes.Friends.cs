// The start's share of the engine: the friends list and the post box, with their rows (see
// Scenes.cs and PrefabBuilder.cs).
using UnityEngine;

public static partial class Scenes
{
	private const string kRowFriendGame = "prefabContentsFriendGame";
	private const string kRowFriendSocial = "prefabContentsFriendSocial";
	private const string kRowFriendRequest = "prefabContentsFriendRequestGame";
	private const string kRowFriendRecommended = "prefabContentsFriendRecommended";
	private const string kRowFriendInvite = "prefabContentsFriendInviteSocial";
	private const string kRowPost = "prefabContentsTakePost";
	// The check boxes' fields that Check sets.
	private static readonly string[] s_checkSet = { "eventReceiver", "radioButtonRoot" };

	private static void RegisterFriends()
	{
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabFriends", Friends);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabMainMenu(Post)", PostBox);
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowFriendGame, () => Row<ZpContentsFriendGame>(kRowFriendGame,
			"m_buttonEnergy", "PressButton_SendEnergy", "RemoveFriendBtn", "PressButton_RequestRemoveFriend", "FriendInfoBtn", "PressButton_FriendInfo"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowFriendSocial, () => Row<ZpContentsFriendSocial>(kRowFriendSocial, "m_buttonEnergy", "PressButton_SendEnergy",
			"m_buttonFriendSeason", "PressButton_SendSeasonOne", "SocialProfileBtn", "PreeButton_Profile"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowFriendRequest, () => Row<ZpContentsFriendRequestGame>(kRowFriendRequest,
			"m_objAcceptBtn", "PressButton_Accept", "RefuseBtn", "PressButton_Refuse", "RequestProfileBtn", "PressButton_Profile"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowFriendRecommended, () => Row<ZpContentsFriendRecommended>(kRowFriendRecommended, "RequestBtn", "PressButton_Request"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowFriendInvite, () => Row<ZpContentsFriendInviteSocial>(kRowFriendInvite, "InviteBtn", "PressButton_Invite"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + kRowPost, () => Row<ZpContentsTakePost>(kRowPost, "TakePostBtn", "PressButton_Accept"));
		// A friend's invitation to a room: a yes-or-no box with the friend's photo and its count.
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_Invite", () => MessageBox<ZpMessageBox>("prefabYesorNoMessageBox_Invite"));
	}

	// The friends list: four tabs (social friends, game friends, invites, requests), each with its
	// check button in one group and its lists under its root; the two friend tabs with their sort
	// buttons (access time, name), the game friends' button that sends energy to all, the request
	// tab with its two child tabs (received, sent) and its search, the invite tab with its reward
	// milestones.
	private static GameObject Friends()
	{
		ZpFriendsListDialog dialog = PrefabBuilder.Fill(PrefabBuilder.New<ZpFriendsListDialog>("prefabFriends"), s_checkSet);
		Transform tabs = dialog.transform;
		FriendTab(dialog.m_socialFriends, "SocialFriendsTab", tabs, kRowFriendSocial);
		FriendTab(dialog.m_gameFriends, "GameFriendsTab", tabs, kRowFriendGame);
		FriendTab(dialog.m_inviteSocialFriends, "InviteFriendsTab", tabs, kRowFriendInvite);
		FriendTab(dialog.m_requestGameFriend, "RequestFriendsTab", tabs, kRowFriendRequest, kRowFriendRequest, kRowFriendRecommended);
		foreach (ZpFriendTabMenuBasis friends in new ZpFriendTabMenuBasis[] { dialog.m_socialFriends, dialog.m_gameFriends })
		{
			friends.m_arrayCheckBoxSortStandard = new ZpUICheckbox[] { Check("SortByAccessTime", friends.m_root, null, null, null), Check("SortByName", friends.m_root, null, null, null) };
		}
		PrefabBuilder.Button(Child("SendEnergyToAllBtn", dialog.m_gameFriends.m_root), dialog.m_gameFriends.gameObject, "PressButton_SendEnergyToAllFriends");

		// The request tab's child tabs (received, sent), each with its list under its root, which
		// shows while its check box is checked; the recommendations beside them.
		ZpFriendTabMenu_RequestGameFriend requests = dialog.m_requestGameFriend;
		string[] childTabs = { "ReceivedRequestsTab", "SentRequestsTab" };
		for (int i = 0; i < childTabs.Length; i++)
		{
			ZpUITabMenuBase child = Child(childTabs[i] + "Menu", requests.m_root).AddComponent<ZpUITabMenuBase>();
			child.m_nTabMenuType = i;
			child.m_strTabStateChangeListener = "OnRequestFriendsListTab";
			child.m_checkBtn = Check(childTabs[i], requests.m_root, child.gameObject, "PressCheckButton_Tab", requests.transform);
			child.m_root = Child("Root", child.gameObject);
			child.gameObject.AddComponent<CheckedTabPage>();
			requests.m_dpeContentsList_Controller.m_arrayDpeContents[i].transform.parent = child.m_root.transform;
		}
		requests.m_FriendsSearch.m_inputName.label = Label("Text", requests.m_FriendsSearch.m_inputName.gameObject);
		requests.m_FriendsSearch.m_inputName.label.font = PrefabBuilder.Font();
		PrefabBuilder.Button(Child("SearchBtn", requests.m_FriendsSearch.gameObject), requests.m_FriendsSearch.gameObject, "PressButton_SearchFriend");
		// The option not to take requests: a check box that a tap checks or unchecks, then sends its
		// new state.
		PrefabBuilder.Button(requests.m_QuiesceCheckBtn.gameObject, requests.gameObject, "PressButton_SetIsAcceptOption");

		ZpFriendTabMenu_InviteSocialFriends invites = dialog.m_inviteSocialFriends;
		invites.m_ArrayRewardItem = new ZpFriendsInviteRewardItem[3];
		invites.m_ArrayRewardCount = new UILabel[invites.m_ArrayRewardItem.Length + 1];
		PrefabBuilder.Fill(invites);
		return dialog.gameObject;
	}

	// A tab of the friends list: its check button (one of the group under tabs), and its lists
	// under its root, a list a row prefab.
	private static void FriendTab(ZpUITabMenu_Contents tab, string name, Transform tabs, params string[] rows)
	{
		Check(tab.m_checkBtn, tab.gameObject, "PressCheckButton_Tab", tabs).name = name;
		ZpContentsListInDraggablePanelEx_Controller lists = tab.m_dpeContentsList_Controller;
		lists.transform.parent = tab.m_root.transform;
		lists.m_arrayDpeContents = new ZpContentsListInDraggablePanelEx[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			lists.m_arrayDpeContents[i] = Child("List" + i, lists.gameObject).AddComponent<ZpContentsListInDraggablePanelEx>();
			lists.m_arrayDpeContents[i].m_dragPanelEx = RowPanel(lists.m_arrayDpeContents[i].gameObject, rows[i]);
		}
	}

	// The post box: a pop-up menu with its four tabs (energy, gold, item, star), each with its
	// check button in one group and its list of posts, and the button that takes all.
	private static GameObject PostBox()
	{
		ZpPost post = PrefabBuilder.New<ZpPost>("prefabMainMenu(Post)");
		GameObject go = post.gameObject;
		PrefabBuilder.Anchor(go);
		post.checkmarks = new GameObject[(int)ZpPost.E_PostCategory.End];
		post.m_ArrayViewScript = new ZpPostTab_Basis[]
		{
			PostTab<ZpPostTab_Energy>(post, ZpPostTab_Basis.POSTTYPE.ENERGY, "EnergyPostTab", "PressCheckButton_EnergyTab"),
			PostTab<ZpPostTab_Rest>(post, ZpPostTab_Basis.POSTTYPE.GOLD, "GoldPostTab", "PressCheckButton_Gold"),
			PostTab<ZpPostTab_Rest>(post, ZpPostTab_Basis.POSTTYPE.ITEM, "ItemPostTab", "PressCheckButton_Item"),
			PostTab<ZpPostTab_Rest>(post, ZpPostTab_Basis.POSTTYPE.STAR, "StarPostTab", "PressCheckButton_Star"),
		};
		PrefabBuilder.Fill(post, s_checkSet);
		PrefabBuilder.Button(post.btn_AllAccept, go, "PressButton_AcceptPostAll");
		return go;
	}

	private static T PostTab<T>(ZpPost post, ZpPostTab_Basis.POSTTYPE type, string name, string function) where T : ZpPostTab_Basis
	{
		T tab = Child(type + "Posts", post.gameObject).AddComponent<T>();
		tab.postType = type;
		tab.m_checkBtnTab = Check(name, post.gameObject, post.gameObject, function, post.transform);
		tab.m_DragPanelEx = RowPanel(tab.gameObject, kRowPost);
		return PrefabBuilder.Fill(tab, s_checkSet);
	}

	// A row of a list: its script with its fields, and its buttons, each named with the function it
	// calls (a field's object, or a child of that name).
	private static GameObject Row<T>(string name, params string[] buttons) where T : ZpGeneralContents
	{
		T row = PrefabBuilder.Build<T>(name).GetComponent<T>();
		for (int i = 0; i < buttons.Length; i += 2)
		{
			System.Reflection.FieldInfo field = typeof(T).GetField(buttons[i]);
			object value = field != null ? field.GetValue(row) : null;
			GameObject button = value is Component ? ((Component)value).gameObject : value as GameObject ?? Child(buttons[i], row.gameObject);
			PrefabBuilder.Button(button, row.gameObject, buttons[i + 1]);
		}
		return row.gameObject;
	}

	// A panel that shows five rows of its grid at a time, the rows being the prefab rowPrefab under
	// GridContents.
	private static ZpUIDraggablePanelEx RowPanel(GameObject parent, string rowPrefab)
	{
		GameObject go = Child("Panel", parent);
		go.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 600f, 500f);
		ZpUIDraggablePanelEx panel = go.AddComponent<ZpUIDraggablePanelEx>();
		panel.m_prefebContentsName = rowPrefab;
		panel.m_Grid = Child("Grid", go).AddComponent<UIGrid>();
		panel.m_Grid.arrangement = UIGrid.Arrangement.Vertical;
		panel.m_Grid.cellHeight = 100f;
		return panel;
	}

	// A check box named name under parent, with its label and sprite; a tap checks it (within the
	// group under group, if any), which sends function to receiver.
	private static ZpUICheckbox Check(string name, GameObject parent, GameObject receiver, string function, Transform group)
	{
		return Check(PrefabBuilder.Fill(Child(name, parent).AddComponent<ZpUICheckbox>(), s_checkSet), receiver, function, group);
	}

	private static ZpUICheckbox Check(ZpUICheckbox box, GameObject receiver, string function, Transform group)
	{
		if (box.GetComponent<Collider>() == null)
		{
			box.gameObject.AddComponent<BoxCollider>();
		}
		box.eventReceiver = receiver;
		box.functionName = function;
		box.radioButtonRoot = group;
		return box;
	}
}

// A child tab's page, as its prefab shows it: the tab's root is shown while the tab's check box is
// checked (the code checks a child tab, and shows and hides only the top tabs' roots).
public class CheckedTabPage : MonoBehaviour
{
	void Update()
	{
		ZpUITabMenuBase tab = GetComponent<ZpUITabMenuBase>();
		NGUITools.SetActiveSelf(tab.m_root, tab.m_checkBtn.isChecked);
	}
}
