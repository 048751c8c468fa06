// The start's share of the engine: the career world map (060_CarreerMode) and its prefabs (see
// Scenes.cs and PrefabBuilder.cs).
using System;
using UnityEngine;

public static partial class Scenes
{
	private const int CareerStageCount = 24;

	private static void RegisterCareer()
	{
		Add("060_CarreerMode", CareerModeScene);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareer_WorldMap", () => PrefabBuilder.Build<ZpCareerMode_WorldMap>("prefabCareer_WorldMap"));
		for (int episod = 1; episod <= 3; episod++)
		{
			string name = "prefabCareer_WorldMapObj_EP" + episod;
			Prefab(zpPrefabLoadUtil.kPathGridContents + name, () => PrefabBuilder.Build<ZpCareerMode_WorldMapObjManager>(name));
		}
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareer_Stages", CareerStages);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareer_StageWindow", StageWindow);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabCareerModeResult", CareerResult);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabCareerGrandPrixModeResult", GrandPrixResult);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorialPopup_CareerModePlay", TutorialStagePopup);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_Classlimit", ClassLimitPopup);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareerGrandPrixResult_GridContents", () => PrefabBuilder.Build<ZpGUIRaceResultGrandPrixRankSlot>("prefabCareerGrandPrixResult_GridContents"));
		Prefab(zpPrefabLoadUtil.kPathGridContents + "PrefabGridGranFrixModeMap", () => PrefabBuilder.Build<ZpCareerMode_StageWindow_Grid_MapItem>("PrefabGridGranFrixModeMap"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabCareermodeMessage", () => PrefabBuilder.Build<UIPanel>("prefabCareermodeMessage"));
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefebIngame_Materials", RewardGacha);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_FavorDialog", FavorDialog);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareerMode_FavorDialogContents", FavorRow);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabCareerMode_FavorGiveDialog", FavorGiveDialog);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareerMode_FavorGiveDialogContents", FavorGiveRow);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareer_Stage_FriendsProfile", StageFriendsProfile);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabCareer_Mission", () => PrefabBuilder.Build<ZpCareerMode_StageMission>("prefabCareer_Mission"));
	}

	// The world map: the map's scroll with its episodes, the stage manager with a slot for each
	// episode it loads, the player's token, the menus with the stage window, and the camera dragged
	// over the map.
	private static void CareerModeScene()
	{
		GameObject career = Root("ZpCareerMode");
		ZpCareerMode mode = career.AddComponent<ZpCareerMode>();

		ZpCareerMode_Player player = Child("Player", career).AddComponent<ZpCareerMode_Player>();
		player.m_AnimEnter = player.gameObject.AddComponent<Animation>();
		player.m_objModel = Child("m_objModel", player.gameObject);
		mode.m_Player = player;

		ZpCareerMode_WorldManager world = Child("WorldManager", career).AddComponent<ZpCareerMode_WorldManager>();
		world.m_Player = player;
		world.m_MapMovingObjParent = Child("m_MapMovingObjParent", world.gameObject);
		ZpCareerMode_ReuseMapScroll scroll = Child("m_MapScroll", world.gameObject).AddComponent<ZpCareerMode_ReuseMapScroll>();
		scroll.m_Target = scroll.transform;
		scroll.m_Grid = Child("m_Grid", scroll.gameObject).AddComponent<UIGrid>();
		scroll.m_Grid.arrangement = UIGrid.Arrangement.Vertical;
		scroll.m_Grid.cellHeight = 1024f;
		scroll.m_ViewRange = new Vector2(ZpConst.SCREEN_WIDTH, 1024f);
		// An episode's map a unit high, as its stages stand (CareerStagePosition).
		scroll.transform.localScale = Vector3.one / scroll.m_Grid.cellHeight;
		scroll.m_prefebContentsName = "prefabCareer_WorldMap";
		world.m_MapScroll = scroll;
		world.m_StageMng = Child("m_StageMng", world.gameObject).AddComponent<ZpCareerMode_StageManager>();
		world.m_StageMng.m_Episod = new GameObject[3];
		for (int i = 0; i < world.m_StageMng.m_Episod.Length; i++)
		{
			world.m_StageMng.m_Episod[i] = Child("m_Episod" + i, world.m_StageMng.gameObject);
		}
		mode.m_WorldMng = world;
		// The road between the stages: each stage's path (stage_<episode stage>), from the stage
		// before it, whose end is where the stage stands and the token stops.
		GameObject paths = Child("Paths", world.gameObject);
		for (int episod = 1; episod <= world.m_StageMng.m_Episod.Length; episod++)
		{
			for (int stage = 1; stage <= CareerStageCount; stage++)
			{
				iTweenPath path = Child(ZpCareerMode.CAREER_STAGENAME + ZpCareerManager.GetEpisodStageWithIndex(episod, stage), paths).AddComponent<iTweenPath>();
				path.pathName = path.name;
				path.nodes = new[] { CareerStagePosition(episod, stage - 1), CareerStagePosition(episod, stage) };
			}
		}

		ZpCareerMode_MenuUI menu = Child("MenuUI", career).AddComponent<ZpCareerMode_MenuUI>();
		menu.m_ArrayMenu = new ZpMoveMenuUI[] { Child("Menu", menu.gameObject).AddComponent<ZpMoveMenuUI>() };
		menu.CutScene = Child("CutScene", menu.gameObject).AddComponent<ZpCareerMode_CutScene>();
		// The scene's own windows stay out of the global pop-up list (which moves a pop-up that
		// overlaps another, and cannot move one under a parent).
		menu.CutScene.m_bAddPopupList = false;
		PrefabBuilder.Fill(menu.CutScene);
		PrefabBuilder.Fill(menu);
		mode.m_CareerUI = menu;

		Camera camera = UICameraChild(career);
		camera.orthographic = true;
		camera.orthographicSize = 1f;
		camera.gameObject.AddComponent<ZpUIDragCameraCenter>();
		ZpCareerMode_DraggableCamera drag = camera.gameObject.AddComponent<ZpCareerMode_DraggableCamera>();
		// The screen's camera, which the corners of the map's view are seen by: the view is the
		// whole screen.
		Camera screen = Child("ScreenCamera", career).AddComponent<Camera>();
		screen.orthographic = true;
		screen.orthographicSize = 1f;
		drag.sourceCamera = screen;
		drag.rootForBounds = scroll.m_Grid.transform;
		drag.m_ViewportArea = Child("m_ViewportArea", camera.gameObject).transform;
		drag.m_TopLeft = Child("m_TopLeft", screen.gameObject).transform;
		drag.m_TopLeft.position = screen.ScreenToWorldPoint(new Vector3(0f, Screen.height, 0f));
		drag.m_BottomRight = Child("m_BottomRight", screen.gameObject).transform;
		drag.m_BottomRight.position = screen.ScreenToWorldPoint(new Vector3(Screen.width, 0f, 0f));
		drag.fullSize = 1f;
		drag.m_fMinCamSize = 0.5f;
		drag.m_fMaxCamSize = 2f;
		drag.m_fMinViewCamSize = 0.6f;
		drag.m_fMaxViewCamSize = 1.5f;
		mode.m_DragCam = drag;
		career.SetActive(true);
	}

	// A stage's window over the map (under the map's menus, out of the global pop-up list, which
	// moves a pop-up that overlaps another and cannot move one under a parent).
	private static GameObject StageWindow()
	{
		ZpCareerMode_StageWindow window = PrefabBuilder.New<ZpCareerMode_StageWindow>("prefabCareer_StageWindow");
		window.m_bAddPopupList = false;
		// The stage's class limit is shown (classes 1 to 4, those above it marked) and checked.
		window.m_bLimitClassUse = true;
		window.m_arrayEnableClass = new GameObject[4];
		window.m_arrayDisableClass = new GameObject[3];
		PrefabBuilder.Fill(window);
		// The start takes taps once the window has shown its missions (the window, hidden below the
		// screen until then, switches it on).
		Tapped(window.m_objStartBtn, window.gameObject, "PressButton_Start").GetComponent<Collider>().enabled = false;
		return window.gameObject;
	}

	// The career race's result: the stage's missions and rank, the reward, and the buttons that race
	// again, leave for the map, or go on to the next stage.
	private static GameObject CareerResult()
	{
		ZpGUIRaceResult_CareerMode result = PrefabBuilder.Fill(PrefabBuilder.New<ZpGUIRaceResult_CareerMode>("prefabCareerModeResult"));
		GameObject go = result.gameObject;
		Tapped(result.m_RetryBtn.gameObject, go, "PressButton_Retry");
		Tapped(result.m_ExitBtn.gameObject, go, "PressButton_Exit");
		Tapped(result.m_ShowNextStageBtn.gameObject, go, "PressButton_ShowNextStage");
		return go;
	}

	// A grand prix's standings after each of its tracks: the players' rows by their points, the
	// next track (or, after the last, the career result) and the way out.
	private static GameObject GrandPrixResult()
	{
		ZpGUIRaceResult_GrandPrixMode result = PrefabBuilder.New<ZpGUIRaceResult_GrandPrixMode>("prefabCareerGrandPrixModeResult");
		GameObject go = result.gameObject;
		result.mDragPanel_PlayerList = RowPanel(go, "prefabCareerGrandPrixResult_GridContents");
		result.mGrid_PlayerSlot = result.mDragPanel_PlayerList.m_Grid;
		PrefabBuilder.Fill(result);
		Tapped(result.m_btnNext.gameObject, go, "PressButton_Next");
		Tapped(result.m_btnExit.gameObject, go, "PressButton_Exit");
		return go;
	}

	// A pop-up whose one button closes it: its script, the arrays that sized sets, the other fields
	// filled, and the button on the label that closeLabel names.
	private static GameObject ClosingPopup<T>(string name, Action<T> sized, Func<T, UILabel> closeLabel) where T : ZpPopupDialogBase
	{
		T popup = PrefabBuilder.New<T>(name);
		sized(popup);
		PrefabBuilder.Fill(popup);
		PrefabBuilder.Button(closeLabel(popup).gameObject, popup.gameObject, "PressButton_Close");
		return popup.gameObject;
	}

	// The career tutorial stage's notice before its race: the kart and character the race is run
	// with, and the button that closes it and lets the count start.
	private static GameObject TutorialStagePopup()
	{
		return ClosingPopup<ZpTutorial_InGamePartsChangePopup>("prefabTutorialPopup_CareerModePlay",
			popup => popup.m_arrayEquipItems = new ZpLobby_ProfileEquipment[4], popup => popup.m_labelConfirmButton);
	}

	// A stage's class limit, when a part of the kart is above it: the classes, the kart's three
	// parts with their classes, and the button that closes it.
	private static GameObject ClassLimitPopup()
	{
		return ClosingPopup<ZpCareerMode_LimitPartsClassPopup>("prefabCareerMode_Classlimit", popup =>
		{
			popup.m_arraySpriteTotalClass = new UISprite[4];
			popup.m_arrayDisableClass = new GameObject[3];
			popup.m_arraySpriteClass = new UISprite[3];
			popup.m_arrayTextureEquip = new UITexture[3];
			popup.m_arrayRare = new GameObject[3];
			popup.m_arrayTweenEffect = new TweenScale[3];
		}, popup => popup.m_labelConfirm);
	}

	// The race's reward pick: three cards shown, each with its box steps (closed, open, opening, the item);
	// the pick and the OK count down by themselves; a second pick for stars or a coupon.
	private static GameObject RewardGacha()
	{
		ZpGUIRaceResult_RewardGacha gacha = PrefabBuilder.New<ZpGUIRaceResult_RewardGacha>("prefebIngame_Materials");
		gacha.RewardCardArray = new ZpGUIRaceResult_RewardGacha_Card[3];
		gacha.m_nUseBoxCount = 3;
		gacha.txt_OneMore_desc = new UILabel[0];
		PrefabBuilder.Fill(gacha);
		foreach (ZpGUIRaceResult_RewardGacha_Card card in gacha.RewardCardArray)
		{
			card.m_arrayBoxStep = new UIPanel[4];
			card.gameObject.AddComponent<ZpPlaySound>();
			PrefabBuilder.Fill(card);
			Tapped(card.gameObject, gacha.gameObject, "PressButtonRewardCard" + (System.Array.IndexOf(gacha.RewardCardArray, card) + 1));
			card.button_collider = card.GetComponent<BoxCollider>();
		}
		Tapped(gacha.obj_OK_button, gacha.gameObject, "PressBUttonOKReward");
		Tapped(gacha.obj_repick_button.gameObject, gacha.gameObject, "PressButtonRepickReward");
		Tapped(gacha.obj_coupon_button, gacha.gameObject, "PressButton_UseCoupon");
		return gacha.gameObject;
	}

	// A stage's place on the map, in world space (an episode's map a unit high).
	private static Vector3 CareerStagePosition(int episod, int stage)
	{
		return new Vector3(stage * 0.03f, 1f - episod, 0f);
	}

	// An episode's stages, in order: each with its stage button and its lock button, which the
	// stage manager points at the career map (StageBtn<n>, StageLockBtn<n>).
	private static GameObject CareerStages()
	{
		GameObject stages = new GameObject("prefabCareer_Stages");
		for (int i = 1; i <= CareerStageCount; i++)
		{
			GameObject place = Child("Stage" + i, stages);
			// The favour stage and the daily stage have scripts of their own.
			ZpCareerMode_StageInfo stage = i == (int)StageType.FAVOR ? place.AddComponent<ZpCareerMode_FavorStageInfo>()
				: i == (int)StageType.DAILY_LIMITED ? place.AddComponent<ZpCareerMode_DailyLimitedStageInfo>() : place.AddComponent<ZpCareerMode_StageInfo>();
			stage.m_StageBtn = Tapped(Child("StageBtn" + i, stage.gameObject), null, null).AddComponent<ZpUIButton>();
			stage.m_StageLockBtn = PrefabBuilder.Button(Child("StageLockBtn" + i, stage.gameObject), null, null).GetComponent<UIButton>();
			stage.m_RankObj = new Transform[0];
			PrefabBuilder.Fill(stage, "m_RankRoot", "m_AnimRank", "m_SpriteAni");
		}
		return stages;
	}

	// A friend's face on the stage that the friend has reached, itself the button that unfolds the
	// stage's faces or asks for the friend's profile (the stage finds the friend by the object
	// tapped).
	private static GameObject StageFriendsProfile()
	{
		GameObject profile = new GameObject("prefabCareer_Stage_FriendsProfile");
		Child("Face", profile).AddComponent<UITexture>();
		// The stage listens to the button's taps itself (UIEventListener).
		profile.AddComponent<BoxCollider>();
		profile.AddComponent<UIButton>();
		return profile;
	}

	// The favour stage's dialog: the helpers who opened the next episode so far (three places), the
	// buttons to ask friends or to pay, its info button, and the friends' list (the social and game
	// friends' tabs) with a checked row for each friend to ask.
	private static GameObject FavorDialog()
	{
		ZpCareerMode_FavorDialog dialog = PrefabBuilder.New<ZpCareerMode_FavorDialog>("prefabCareerMode_FavorDialog");
		GameObject go = dialog.gameObject;
		dialog.m_arrayFavorUserInfo = new GameObject[3];
		dialog.m_arrayLockUserInfo = new GameObject[3];
		dialog.m_arrayTextureAcceptFavor = new UITexture[3];
		dialog.m_arrayLabelAcceptFavor = new UILabel[3];
		dialog.m_dragPanel = RowPanel(go, "prefabCareerMode_FavorDialogContents");
		PrefabBuilder.Fill(dialog, s_checkSet);
		// The favour's info pop-up (its three lines: the favours, the wait, the price) is shown by
		// its button and hides itself when closed. The dialog, a window of the career scene, and the
		// pop-up inside it stay out of the global pop-up list (whose overlap check cannot move a
		// pop-up under a parent, and would not end).
		dialog.m_favorInfoPopup.m_arrayLabelInfo = new UILabel[3];
		dialog.m_bAddPopupList = false;
		dialog.m_favorInfoPopup.m_bAddPopupList = false;
		PrefabBuilder.Fill(dialog.m_favorInfoPopup);
		Button("FavorInfoCloseBtn", dialog.m_favorInfoPopup.gameObject, dialog.m_favorInfoPopup.gameObject, "PressButton_Close");
		dialog.m_favorInfoPopup.gameObject.SetActive(false);
		Button("FavorInfoBtn", go, go, "PressButton_FavorInfoPopup");
		Transform tabs = dialog.m_objSecondDialogRoot.transform;
		Check(dialog.m_socialFriendsTabBtn, go, "PressCheckBtn_SocialFriendsTab", tabs);
		Check(dialog.m_gameFriendsTabBtn, go, "PressCheckBtn_GameFriendsTab", tabs);
		PrefabBuilder.Button(dialog.m_labelShowFriendsListBtn.gameObject, go, "PressButton_FriendsListOpen");
		PrefabBuilder.Button(dialog.m_labelPayBtn.gameObject, go, "PressButton_PayOpenNextEpisod");
		PrefabBuilder.Button(dialog.m_labelSelectAllBtn.gameObject, go, "PressButton_AllSelect");
		PrefabBuilder.Button(dialog.m_labelShowPrevBtn.gameObject, go, "PressButton_MoveShowPrevDialog");
		PrefabBuilder.Button(dialog.m_labelRequestBtn.gameObject, go, "PressButton_SendRequestFavor");
		return go;
	}

	private static GameObject FavorRow()
	{
		ZpCareerMode_FavorDialogContents row = PrefabBuilder.Fill(PrefabBuilder.New<ZpCareerMode_FavorDialogContents>("prefabCareerMode_FavorDialogContents"));
		Check("FavorCheck", row.gameObject, row.gameObject, "PressCheckButton_SelectFavorGive", null);
		return row.gameObject;
	}

	// The friends who asked the player for a favour, a row each with its check box; the selected
	// ones are given theirs.
	private static GameObject FavorGiveDialog()
	{
		ZpCareerMode_FavorGiveDialog dialog = PrefabBuilder.New<ZpCareerMode_FavorGiveDialog>("prefabCareerMode_FavorGiveDialog");
		GameObject go = dialog.gameObject;
		dialog.m_dragPanel = RowPanel(go, "prefabCareerMode_FavorGiveDialogContents");
		PrefabBuilder.Fill(dialog);
		PrefabBuilder.Button(dialog.m_labelSelectAllBtn.gameObject, go, "PressButton_AllSelect");
		PrefabBuilder.Button(dialog.m_labelSendGiveBtn.gameObject, go, "PressButton_SendGiveFavor");
		PrefabBuilder.Button(dialog.m_labelCloseBtn.gameObject, go, "PressButton_Close");
		return go;
	}

	private static GameObject FavorGiveRow()
	{
		ZpCareerMode_FavorGiveDialogContents row = PrefabBuilder.Fill(PrefabBuilder.New<ZpCareerMode_FavorGiveDialogContents>("prefabCareerMode_FavorGiveDialogContents"));
		Check("FavorGiveCheck", row.gameObject, row.gameObject, "PressCheckButton_SelectFavorGive", null);
		return row.gameObject;
	}
}
