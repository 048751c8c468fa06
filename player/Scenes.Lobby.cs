// The start's share of the engine: the lobby's prefabs (see Scenes.cs and PrefabBuilder.cs).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	private static readonly string s_VehicleDisplayPath = ZpFactory.m_ConstVehiclePath + ZpSceneManager.RMCountry.KR + "/Display/Prefabs/";

	private static void RegisterLobby()
	{
		Prefab(s_VehicleDisplayPath + "Bone" + ZpFactory.m_ConstDefaultBodyPartsIndex, VehicleBone);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_GACHASTORE", Tutorial<ZpTutorial_GACHASTORE, ZpGUITutorial_GACHASTORE>);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_GARAGE", Tutorial<ZpTutorial_GARAGE, ZpGUITutorial_GARAGE>);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_PAINT", Tutorial<ZpTutorial_PAINT, ZpGUITutorial_PAINT>);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_PLAY", Tutorial<ZpTutorial_PLAY, ZpGUITutorial_PLAY>);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_CAREERMODE", Tutorial<ZpTutorial_CAREERMODE, ZpGUITutorial_CAREERMODE>);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabExpertSkillInfo", () => PrefabBuilder.Build<ZpExpertSkillInfo>("prefabExpertSkillInfo"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCharacterssales", CharacterPackagePopup);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "PrefabVehicleShadow(OutGame)", VehicleShadow);
		Prefab("VehicleEffect/EFFECT_SHADOW", () => new GameObject("EFFECT_SHADOW", typeof(Projector)));
		foreach (int face in ZpFactory.ms_ArrayFace_CHARACTER)
		{
			Prefab(s_VehicleDisplayPath + "Bone" + face, CharacterBone);
		}
		foreach (string item in TableColumn("Table/cs_DefaultVehicle", "i_DefaultMuffler"))
		{
			Prefab(s_VehicleDisplayPath + "Item" + item, () => Muffler("Item" + item));
		}
	}

	// The lobby: its menus, each with the buttons that the lobby's handlers answer (the side menu's
	// illustrated book is the bottom menu's), and the anchor that keeps the menu hidden until the
	// main menu shows it.
	private static GameObject Lobby()
	{
		ZpLobby lobby = PrefabBuilder.Fill(PrefabBuilder.New<ZpLobby>("prefabMainMenu(Lobby)"));
		GameObject go = lobby.gameObject;
		PrefabBuilder.Anchor(go);
		lobby.m_centerMenu.m_objMove = Child("Move", lobby.m_centerMenu.gameObject);

		ZpLobby_MenuBottom bottom = lobby.m_bottomMenu;
		PrefabBuilder.Button(bottom.m_obtGarageBtn, go, "PressButtonGoMyRoom");
		PrefabBuilder.Button(Child("StoreBtn", bottom.gameObject), go, "PressButtonGoStore");
		PrefabBuilder.Button(Child("TuningShopBtn", bottom.gameObject), go, "PressButtonGoTuningShop");
		PrefabBuilder.Button(bottom.m_objSPlayBtn, go, "PressButtonGoSingleGameModeSelect");
		PrefabBuilder.Button(bottom.m_objMPlayBtn, go, "PressButtonGoMultiGameModeSelect");
		PrefabBuilder.Button(bottom.m_objItemGachaBtn, bottom.gameObject, "PressButton_Store");
		PrefabBuilder.Button(bottom.m_obtAchiBtn, bottom.gameObject, "PressButton_Achievement");
		PrefabBuilder.Button(Child("FriendsBtn", bottom.gameObject), bottom.gameObject, "PressButtonFriend");
		PrefabBuilder.Button(Child("RankingBtn", bottom.gameObject), bottom.gameObject, "PressButton_Ranking");
		PrefabBuilder.Button(Child("TalkBtn", bottom.gameObject), bottom.gameObject, "PressButton_Talk");
		PrefabBuilder.Button(Child("IllustratedBookBtn", bottom.gameObject), bottom.gameObject, "PressButton_IllustratedBook");
		PrefabBuilder.Button(Child("SpecialStoreBtn", bottom.gameObject), bottom.gameObject, "PressButton_SpecialStore");
		// The bottom menu's own garage and mode buttons (beside the lobby's, which the tutorials
		// highlight): the garage pushed on the scene stack, the channel select, the mode select.
		PrefabBuilder.Button(Child("GarageBtn", bottom.gameObject), bottom.gameObject, "PressButton_Garage");
		PrefabBuilder.Button(Child("MultiPlayBtn", bottom.gameObject), bottom.gameObject, "PressButton_GoMultiGameModeSelect");
		PrefabBuilder.Button(Child("SinglePlayBtn", bottom.gameObject), bottom.gameObject, "PressButton_GoSingleGameModeSelect");
		PrefabBuilder.Button(Child("ProfileBtn", lobby.m_leftMenu.gameObject), go, "PressButton_MyProfile");
		ZpLobby_MenuRight right = lobby.m_rightMenu;
		PrefabBuilder.Button(Child("DailyMissionBtn", right.gameObject), right.gameObject, "PressButton_DailyMission");
		PrefabBuilder.Button(Child("LeagueBtn", right.gameObject), right.gameObject, "PressButton_League");
		PrefabBuilder.Button(Child("WeeklyRankingEventBtn", right.gameObject), go, "PressButtonWeeklyRankingEvent");
		PrefabBuilder.Button(Child("NoticeBtn", right.gameObject), right.gameObject, "PressButton_Notice");
		PrefabBuilder.Button(Child("EventBtn", right.gameObject), right.gameObject, "PressButton_Event_Third");
		// The character package's button, beside the event button, shown while a package is on sale.
		GameObject package = Child("CharacterPackageBtn", right.gameObject);
		PrefabBuilder.Button(package, package.AddComponent<ZpCharacterPackageBtn>().gameObject, "PressButton_Character");
		ZpLobby_SideMenu side = PrefabBuilder.Fill(Child("SideMenu", go).AddComponent<ZpLobby_SideMenu>());
		PrefabBuilder.Button(Child("SideEventBtn", side.gameObject), side.gameObject, "PressButton_Event");
		PrefabBuilder.Button(Child("SideDailyMissionBtn", side.gameObject), side.gameObject, "PressButton_DailyMission");
		PrefabBuilder.Button(Child("SideIllustratedBookBtn", side.gameObject), bottom.gameObject, "PressButton_IllustratedBook");
		return go;
	}

	// The character package on sale: its time left (two digits each of hours, minutes, seconds),
	// the main character and its skill, the two goods beside it, the price, the buy button
	// ("CharacterPackageBuyBtn OnClick") and the close button.
	private static GameObject CharacterPackagePopup()
	{
		ZpCharacterPackagePopup popup = PrefabBuilder.New<ZpCharacterPackagePopup>("prefabCharacterssales");
		popup.str_time_hour = new UILabel[2];
		popup.str_time_min = new UILabel[2];
		popup.str_time_sec = new UILabel[2];
		popup.SubItemInfo = new ZpCharacterPackageSubItem[2];
		PrefabBuilder.Fill(popup);
		popup.go_BuyBtn.name = "CharacterPackageBuyBtn";
		PrefabBuilder.Button(popup.go_BuyBtn, popup.gameObject, "Press_BuyBtn");
		Button("CharacterPackageCloseBtn", popup.m_TweenScale, popup.gameObject, "PressButtonClose");
		// The character's skill: its icon's tap shows the skill's pop-up, whose close hides it.
		PrefabBuilder.Button(popup.tex_CharacterSkillIcon.gameObject, popup.gameObject, "PressButton_IconTouch");
		Button("CharacterSkillCloseBtn", popup.PopMene.gameObject, popup.gameObject, "PressButton_ClossSkill");
		return popup.gameObject;
	}

	// A main-menu tutorial: the step sequence, and its screen (a panel, which fades out at the end)
	// with Toto, the message, the touch prompt (a tap on it: "Touch OnClick", shown once a message
	// is typed) and the root of the highlighted copies.
	private static GameObject Tutorial<TTutorial, TGui>() where TTutorial : MonoBehaviour where TGui : MonoBehaviour
	{
		TTutorial tutorial = PrefabBuilder.New<TTutorial>("Tutorial");
		TGui gui = Child("GUI", tutorial.gameObject).AddComponent<TGui>();
		gui.gameObject.AddComponent<UIPanel>();
		tutorial.GetType().GetField("m_guiControl").SetValue(tutorial, gui);
		PrefabBuilder.Fill(gui);
		ZpGUITutorial_TOUCH touch = gui.GetComponentsInChildren<ZpGUITutorial_TOUCH>(true)[0];
		touch.m_collider.name = "Touch";
		touch.m_collider.transform.parent = touch.m_TouchAniRoot.transform;
		PrefabBuilder.Button(touch.m_collider.gameObject, touch.gameObject, "Press_Touch");
		return tutorial.gameObject;
	}

	// The vehicle's display model: the bone with the anchors that ZpFactory.CreateVehicle puts the
	// parts on, and its centre (MainRoot) that carries the rendered shadow away with the body.
	private static GameObject VehicleBone()
	{
		GameObject bone = Animated("Bone", ZpVehicleAnimationDisplay.m_AnimNormal, ZpVehicleAnimationDisplay.m_AnimGreeting1, ZpVehicleAnimationDisplay.m_AnimGarageStand1,
			ZpVehicleAnimationDisplay.m_AnimChangeParts1, ZpVehicleAnimationDisplay.m_AnimChangeBody11, ZpVehicleAnimationDisplay.m_AnimChangeTire1);
		Child("BodyKeyRoot", Child("BodyRoot", bone));
		// The body's centre, which the display shadow goes under, so that it goes with the body.
		Child("MainRoot", bone);
		foreach (string side in new string[] { "L", "Z", "R" })
		{
			Child("M_Muffler_" + side + "1", bone);
		}
		return bone;
	}

	// A character's display model (found beside the vehicles', ZpUtility.GetModelPathForLocale):
	// the bone with a clip for each action and idle that ZpCharacterAnimationCommunity plays, and
	// the change of costume that ZpAvatar plays.
	private static GameObject CharacterBone()
	{
		List<string> clips = new List<string>(ZpCharacterAnimationCommunity.m_strCharacterActionTypeName_Square);
		clips.AddRange(ZpCharacterAnimationCommunity.m_strCharacterActionTypeName_Vehicle);
		clips.Add(ZpCharacterAnimationCommunity.m_AnimIdle1);
		clips.Add(ZpCharacterAnimationCommunity.m_AnimIdle2);
		// The clips ZpAvatar plays as the garage changes the character's outfit or greets.
		clips.AddRange(new string[] { "ChangeShirt1", ZpVehicleAnimationDisplay.m_AnimGreeting1 });
		return Animated("Bone", clips.ToArray());
	}

	// A model whose Animation holds a blank one-second clip under each name.
	private static GameObject Animated(string name, params string[] clips)
	{
		Animation animation = new GameObject(name, typeof(Animation)).GetComponent<Animation>();
		foreach (string clip in clips)
		{
			if (clip != string.Empty && animation[clip] == null)
			{
				AnimationClip blank = new AnimationClip();
				blank.length = 1f;
				animation.AddClip(blank, clip);
			}
		}
		return animation.gameObject;
	}

	// The shadow under the displayed vehicle: its camera renders the body for the projector of the
	// hardware shadow (VehicleEffect/EFFECT_SHADOW) to cast.
	private static GameObject VehicleShadow()
	{
		ZpVehicleShadow shadow = PrefabBuilder.New<ZpVehicleShadow>("PrefabVehicleShadow(OutGame)");
		shadow.gameObject.AddComponent<Camera>();
		return PrefabBuilder.Fill(shadow).gameObject;
	}

	// A muffler, whose mesh's name ends in the anchors it takes (Z: the middle one).
	private static GameObject Muffler(string name)
	{
		GameObject part = new GameObject(name);
		part.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		part.GetComponent<MeshFilter>().sharedMesh.name = name + "_Z";
		return part;
	}
}
