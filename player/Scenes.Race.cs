// The start's share of the engine: the race's prefabs and the objects a track scene holds (see
// Scenes.cs and PrefabBuilder.cs).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// The track's main road: a closed loop through these corners, 20 m wide, cut into one
	// segment a side.
	private static readonly Vector3[] s_TrackCorners = { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 200f), new Vector3(100f, 0f, 200f), new Vector3(100f, 0f, 0f) };
	private const float c_TrackHalfWidth = 10f;

	private static readonly string s_VehiclePlayPath = ZpFactory.m_ConstVehiclePath + ZpSceneManager.RMCountry.KR + "/Play/Prefabs/";

	private static void RegisterRace()
	{
		Prefab("@GM", GameMaster);
		Prefab(s_VehiclePlayPath + "Bone" + ZpFactory.m_ConstDefaultBodyPartsIndex, PlayBone);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabGameUI", GameUI);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabIngame_Pause", PausePopup);
		Prefab(zpPrefabLoadUtil.kPathPopPrefabs + "prefabControl_Option", ControlOption);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorial_INGAME", InGameTutorial);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabRaceResult", RaceResult);
		Prefab(zpPrefabLoadUtil.kPathGridContents + "prefabGUIAttackTarget", () => PrefabBuilder.Build<ZpGUIAttackTargetInfo>("prefabGUIAttackTarget"));
		foreach (int face in ZpFactory.ms_ArrayFace_CHARACTER)
		{
			Prefab(s_VehiclePlayPath + "Bone" + face, () => Animated("Bone"));
		}
		foreach (string item in TableColumn("Table/cs_DefaultVehicle", "i_DefaultMuffler"))
		{
			Prefab(s_VehiclePlayPath + "Item" + item, () => Muffler("Item" + item));
		}
	}

	// A racer's place on the grid: two abreast on the first segment, past the line.
	private static Vector3 GridPosition(int slot)
	{
		return new Vector3(slot % 2 == 0 ? -3f : 3f, 0.5f, 40f - 5f * slot);
	}

	// The objects of a track: the level's item boxes, a row across the first segment ahead of the
	// grid; the track system with its road, as the editor bakes it (MakeTrackData); the computer
	// drivers' way points; and the start camera with its shots.
	private static void TrackObjects()
	{
		GameObject itemBoxes = new GameObject("@LevelItemBox");
		for (int i = 0; i < 4; i++)
		{
			GameObject box = Child("ItemBox" + i, itemBoxes);
			box.transform.position = new Vector3(-7.5f + 5f * i, 1f, 120f);
			box.AddComponent<BoxCollider>().isTrigger = true;
			box.AddComponent<MeshRenderer>();
			box.AddComponent<ZpTriggerItemBox>();
		}

		GameObject track = new GameObject("@TrackSystem");
		ZpTrackSystem system = track.AddComponent<ZpTrackSystem>();
		ZpRoadInfo road = Child("MainRoad", track).AddComponent<ZpRoadInfo>();
		road.m_MainRoad = true;
		road.m_TrackSystem = system;
		road.m_NumOfSegs = s_TrackCorners.Length;
		road.m_RoadPlanes = new ZpRoadPlane[s_TrackCorners.Length];
		for (int i = 0; i < s_TrackCorners.Length; i++)
		{
			road.m_RoadPlanes[i] = RoadPlane("Road" + i, road.gameObject, s_TrackCorners[i], s_TrackCorners[(i + 1) % s_TrackCorners.Length]);
		}
		system.MakeTrackData();
		system.MakeTrackPostData();

		// Each set of way points holds a point for each segment of the road.
		GameObject wayPoints = Root("@WayPoint");
		wayPoints.AddComponent<ZpWayPointManager>();
		for (int set = 0; set < (int)ZpWayPointManager.SET.S_MAX; set++)
		{
			GameObject path = Child(((ZpWayPointManager.SET)set).ToString(), wayPoints);
			foreach (ZpRoadPlane plane in road.m_RoadPlanes)
			{
				Child("WP" + plane.name, path);
			}
		}
		wayPoints.SetActive(true);

		GameObject cameras = Root("@StartCamera");
		ZpStartCameraControl startCamera = cameras.AddComponent<ZpStartCameraControl>();
		startCamera.m_CameraFullShot = Child("FullShot", cameras).AddComponent<Camera>();
		Shot("Camera_First", startCamera.m_CameraFullShot.gameObject).AddClip(ShotClip(), "Camera_First2");
		startCamera.m_ArrayAnimation = new Animation[ZpWaitingRoom.MAX_PLAYER];
		startCamera.m_ArrayAnimationCareer = new Animation[1];
		for (int i = 0; i < startCamera.m_ArrayAnimation.Length; i++)
		{
			startCamera.m_ArrayAnimation[i] = Shot("Slot" + i, cameras);
		}
		startCamera.m_ArrayAnimationCareer[0] = Shot("Career", cameras);
		cameras.SetActive(true);
	}

	// A straight segment from one corner to the next: a strip of two rows of two vertices.
	private static ZpRoadPlane RoadPlane(string name, GameObject road, Vector3 from, Vector3 to)
	{
		GameObject go = Child(name, road);
		Vector3 side = Vector3.Cross(Vector3.up, to - from).normalized * c_TrackHalfWidth;
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { from - side, from + side, to - side, to + side };
		mesh.normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
		go.AddComponent<MeshFilter>().sharedMesh = mesh;
		go.layer = ZpGameGlobals.m_LayerRoad;
		return go.AddComponent<ZpRoadPlane>();
	}

	// A camera shot: its camera, and its animation.
	private static Animation Shot(string name, GameObject parent)
	{
		Animation animation = Clip(name, parent);
		animation.gameObject.AddComponent<Camera>().enabled = false;
		return animation;
	}

	// An animation whose clip, named after it, runs half a second.
	private static Animation Clip(string name, GameObject parent)
	{
		Animation animation = Child(name, parent).AddComponent<Animation>();
		animation.clip = ShotClip();
		animation.clip.name = name;
		animation.AddClip(animation.clip, name);
		return animation;
	}

	private static AnimationClip ShotClip()
	{
		AnimationClip clip = new AnimationClip();
		clip.length = 0.5f;
		return clip;
	}

	// The racing model of a vehicle: the bone with its sync (the race's network and ghost frames),
	// the clips that ZpVehicleAnimation switches between when a drift ends, the nodes that
	// ZpFactory puts the parts on and ZpVehicleBase.SetupStructure finds, and a wheel at each
	// corner (a tire with its mesh).
	private static GameObject PlayBone()
	{
		GameObject bone = Animated("Bone", "DrivingNormal", "DriftNormal");
		bone.AddComponent<ZpVehicleSync>();
		GameObject main = Child("MainRoot", bone);
		Child("BodyKeyRoot", Child("BodyRoot", main));
		Child("Avatar_Root", main);
		Child("Collision", main).AddComponent<BoxCollider>();
		foreach (string corner in new string[] { "FL", "FR", "RL", "RR" })
		{
			GameObject disk = Child("DiscBrake" + corner, main);
			disk.transform.localPosition = new Vector3(corner[1] == 'L' ? -0.6f : 0.6f, 0.26f, corner[0] == 'F' ? 0.8f : -0.8f);
			Child("Mesh", Child("Tire", disk)).AddComponent<MeshRenderer>();
		}
		foreach (string side in new string[] { "L", "Z", "R" })
		{
			Child("M_Muffler_" + side + "1", main);
		}
		return bone;
	}

	// The race master with the prefabs it puts in the race (the race camera, the item pool, the
	// music) and the computer drivers of an offline race (the AI rows of the item table).
	private static GameObject GameMaster()
	{
		ZpGameMaster gm = PrefabBuilder.New<ZpGameMaster>("@GM");
		gm.m_PrefabRaceCamera = new GameObject("RaceCamera", typeof(Camera), typeof(AudioListener), typeof(ZVehicleCamera), typeof(ZpSoundController));
		gm.m_PrefabItemPool = ItemPool();
		gm.m_PrefabBGM = new GameObject("BGM");
		gm.m_Array_STANDALONE_AI_ID = new int[] { 1, 2, 3 };
		return gm.gameObject;
	}

	// The race's screen: its camera, the HUD (ZpGUI_RacingItem) with its panels and messages, the
	// splash of the karts hit, and the touch controls of the default layout (a held handle on the
	// right) with the pause button.
	private static GameObject GameUI()
	{
		ZpGUI_RacingItem hud = PrefabBuilder.New<ZpGUI_RacingItem>("prefabGameUI");
		GameObject go = hud.gameObject;
		UICameraChild(go);
		hud.m_LeftPanel = MovePanel<ZpGUILeftPanel>("m_LeftPanel", go).gameObject;
		hud.m_RightPanel = MovePanel<ZpGUIRightPanel>("m_RightPanel", go).gameObject;
		hud.m_RightPanelNew = MovePanel<ZpGUIRightPanel>("m_RightPanelNew", go).gameObject;
		hud.Navigation = Navigation("Navigation", go);
		hud.NavigationLeft = Navigation("NavigationLeft", go);
		hud.NavigationRight = Navigation("NavigationRight", go);
		hud.m_LapMessage = Child("m_LapMessage", go).AddComponent<UISprite>().gameObject;
		hud.m_AutoDriveMessage = Child("m_AutoDriveMessage", go).AddComponent<UISprite>().gameObject;
		ZpRetire retire = Child("m_RetireMessage", go).AddComponent<ZpRetire>();
		retire.m_RetireCount = Child("m_RetireCount", retire.gameObject).AddComponent<UISprite>().gameObject;
		hud.m_RetireMessage = PrefabBuilder.Fill(retire).gameObject;
		hud.m_PuzzleGetMessage = Child("m_PuzzleGetMessage", go);
		Child("Sprite", hud.m_PuzzleGetMessage).AddComponent<UISprite>();
		Child("Label", hud.m_PuzzleGetMessage).AddComponent<UILabel>().font = PrefabBuilder.Font();
		PrefabBuilder.Fill(hud, "m_ObjectItemButton", "m_ButtonConsumeFirst");
		PrefabBuilder.Fill(hud.m_LeftPanel.GetComponent<ZpGUILeftPanel>());
		PrefabBuilder.Fill(hud.m_RightPanel.GetComponent<ZpGUIRightPanel>());
		PrefabBuilder.Fill(hud.m_RightPanelNew.GetComponent<ZpGUIRightPanel>());
		Child("Sprite", hud.m_Warning.gameObject).AddComponent<UISprite>();
		Child("Picture", hud.m_Warning.gameObject).AddComponent<UITexture>();
		// The splash of the karts that the player's items hit: a face and the item's icon each.
		Child("AttackTarget", go).AddComponent<ZpGUIAttackTarget>();

		TouchManager touch = PrefabBuilder.New<TouchManager>("TouchRightHeld");
		touch.transform.parent = go.transform;
		touch.m_ObjectItemUse = new GameObject[2];
		// The item slots (the HUD shows their item's icon), whose press uses the slot's item.
		for (int i = 0; i < touch.m_ObjectItemUse.Length; i++)
		{
			touch.m_ObjectItemUse[i] = Child("m_ObjectItemUse" + i, touch.gameObject);
			PrefabBuilder.Fill(touch.m_ObjectItemUse[i].AddComponent<ZpItemButton>()).m_AnimUpgrade.clip = ShotClip();
			touch.m_ObjectItemUse[i].AddComponent<ZpUIEventListener>().m_OnPress = "OnUseRaceItem_" + (i + 1);
		}
		touch.m_ObjectConsume1 = Child("m_ObjectConsume1", touch.gameObject);
		touch.m_ObjectConsume1.AddComponent<Animation>().clip = ShotClip();
		PrefabBuilder.Fill(touch.m_ObjectConsume1.AddComponent<ZpItemButtonConsume>());
		Child("DriftRight_Btn", touch.gameObject).AddComponent<UIImageButton>();
		touch.m_ObjectStartBooster = Child("m_ObjectStartBooster", touch.gameObject);
		touch.m_ObjectStartBooster.AddComponent<UIImageButton>();
		touch.m_ButtonFireBooster = Child("m_ButtonFireBooster", touch.gameObject).AddComponent<UIImageButton>();
		Child("Sprite", touch.m_ButtonFireBooster.gameObject).AddComponent<UISprite>();
		touch.m_AnimGetNitro = Clip("m_AnimGetNitro", touch.gameObject);
		touch.m_AnimGaugeFull = Clip("m_AnimGaugeFull", touch.gameObject);
		PrefabBuilder.Fill(touch);
		// The career race's notice of the puzzle piece picked up: its sprite and name.
		Child("Sprite", touch.m_PuzzleNotification).AddComponent<UISprite>();
		Label("Label", touch.m_PuzzleNotification);
		touch.m_SpriteGauge.atlas = Atlas();
		touch.m_SpriteGauge.spriteName = "Gauge";
		Child("Sprite", touch.m_PauseBtn).AddComponent<UISprite>();
		Child("Sprite", touch.m_AutoBtn).AddComponent<UISprite>();
		PrefabBuilder.Button(touch.m_PauseBtn, touch.gameObject, "PressButton_Pause");
		PrefabBuilder.Button(touch.m_AutoBtn, touch.gameObject, "PressButton_Auto");
		ZpTouchScreenSetting setting = go.AddComponent<ZpTouchScreenSetting>();
		setting.m_RacingItem = hud;
		setting.m_InstrumentPanel = hud.m_RightPanel.GetComponent<ZpGUIRightPanel>();
		setting.m_ArrayTouchScreenType = new TouchManager[] { null, null, null, touch };
		return go;
	}

	// The pause pop-up: continue (its close), race again, leave the race and the control options.
	private static GameObject PausePopup()
	{
		ZpPauseGamePopup pause = PrefabBuilder.Fill(PrefabBuilder.New<ZpPauseGamePopup>("prefabIngame_Pause"));
		GameObject go = pause.gameObject;
		PrefabBuilder.Button(Child("ContinueBtn", go), go, "PressButton_Close");
		PrefabBuilder.Button(pause.m_btnRetry.gameObject, go, "PressButton_RetryRace");
		PrefabBuilder.Button(pause.m_btnExit.gameObject, go, "PressButton_ExitRace");
		PrefabBuilder.Button(pause.m_LabelControlOption.gameObject, go, "PressButton_ControlOption").name = "ControlOptionBtn";
		return go;
	}

	// The in-race tutorial: a tooltip (Toto's speech bubble, shown three seconds) for each of its
	// steps, in a right-handed and a left-handed set.
	private static GameObject InGameTutorial()
	{
		ZpTutorial_INGAME tutorial = PrefabBuilder.New<ZpTutorial_INGAME>("prefabTutorial_INGAME");
		tutorial.m_ToolTips = new ZpGUITutorial_TOOLTIP[(int)ZpTutorial_INGAME.E_Step.END];
		tutorial.m_ToolTipsLeft = new ZpGUITutorial_TOOLTIP[(int)ZpTutorial_INGAME.E_Step.END];
		PrefabBuilder.Fill(tutorial);
		foreach (ZpGUITutorial_TOOLTIP tooltip in tutorial.m_ToolTips.Concat(tutorial.m_ToolTipsLeft))
		{
			tooltip.m_ShowTime = 3f;
		}
		return tutorial.gameObject;
	}

	// The control options in the race: the hand and the controls' layout, auto or manual handling
	// with their sensitivities (as the lobby's options have them), confirm and close.
	private static GameObject ControlOption()
	{
		ZpControlOptionPopup popup = PrefabBuilder.New<ZpControlOptionPopup>("prefabControl_Option");
		GameObject go = popup.gameObject;
		popup.m_ArraySensorDesc = new GameObject[4];
		popup.m_ArrayLabelSensorDesc = new UILabel[4];
		PrefabBuilder.Fill(popup, "m_ArrayCheckBoxLeftOrRight", "m_ArrayCheckBoxClassicOrNew", "m_ArrayCheckBoxSensor", "m_ArrayCheckBoxControlType", "m_ArrayCheckBoxSensitivity");
		popup.m_ArrayCheckBoxLeftOrRight = Radios("Hander", go, go, "OnRadioButtonHanderL", "OnRadioButtonHanderR");
		popup.m_ArrayCheckBoxClassicOrNew = Radios("UIType", go, go, "OnRadioButtonUITypeA", "OnRadioButtonUITypeB");
		popup.m_ArrayCheckBoxControlType = Radios("ControlType", go, go, "OnRadioButtonAutoMode", "OnRadioButtonManualMode");
		popup.m_ArrayCheckBoxSensor = Radios("Sensor", popup.m_GameObjectAutoSensitive, go, "OnRadioButtonSensorEasy", "OnRadioButtonSensorNormal", "OnRadioButtonSensorHard", "OnRadioButtonSensorMostHard");
		popup.m_ArrayCheckBoxSensitivity = Radios("Sensitivity", popup.m_GameObjectManualSensitive, go, "OnRadioButtonSensor0", "OnRadioButtonSensor1", "OnRadioButtonSensor2", "OnRadioButtonSensor3", "OnRadioButtonSensor4");
		Button("ConfirmBtn", go, go, "PressButton_Confirm");
		Button("CloseBtn", go, go, "PressButton_Close");
		return go;
	}

	// The result screen: a row for each racer, the rewards, and the time attack's records.
	private static GameObject RaceResult()
	{
		ZpGUIRaceResult result = PrefabBuilder.New<ZpGUIRaceResult>("prefabRaceResult");
		result.Slot = new ZpGUIRaceResultRankSlot[ZpWaitingRoom.MAX_PLAYER];
		result.m_ArrayArrow = new UISprite[ZpWaitingRoom.MAX_PLAYER];
		result.m_ArrayLabelBonusRate = new UILabel[2];
		result.m_Tropy = Child("m_Tropy", result.gameObject).AddComponent<ZpGUITropy>();
		result.m_Tropy._ArrayTropy = new GameObject[ZpWaitingRoom.MAX_PLAYER];
		PrefabBuilder.Fill(result.m_Tropy);
		result.m_TimeAttack = TimeAttackResult(result.gameObject);
		return PrefabBuilder.Fill(result).gameObject;
	}

	// The time attack's records: the run's and the best time, the track's top three (each row in a
	// panel of its own that fades in, at its rank's place: the row's sprite, and the name and the
	// time on the part that turns as the ranks change), and the buttons that race again or leave.
	private static ZpGUIRaceResultTimeAttack TimeAttackResult(GameObject parent)
	{
		ZpGUIRaceResultTimeAttack timeAttack = Child("m_TimeAttack", parent).AddComponent<ZpGUIRaceResultTimeAttack>();
		int ranks = (int)ZpGUIRaceResultTimeAttack.RANK.THIRD + 1;
		timeAttack.m_ArrayRankRecord = new GameObject[ranks];
		timeAttack.m_ArrayRankRecordRotation = new GameObject[ranks];
		timeAttack.m_ArrayRankLabelName = new UILabel[ranks];
		timeAttack.m_ArrayRankLabelRecordTime = new UILabel[ranks];
		timeAttack.m_ArrayTransformRank = new Transform[ranks];
		for (int i = 0; i < ranks; i++)
		{
			GameObject rank = Child("Rank" + i, timeAttack.gameObject);
			rank.AddComponent<UIPanel>();
			timeAttack.m_ArrayTransformRank[i] = rank.transform;
			timeAttack.m_ArrayRankRecord[i] = Child("m_ArrayRankRecord" + i, rank);
			Child("Sprite", timeAttack.m_ArrayRankRecord[i]).AddComponent<UISprite>();
			timeAttack.m_ArrayRankRecordRotation[i] = Child("m_ArrayRankRecordRotation" + i, timeAttack.m_ArrayRankRecord[i]);
			timeAttack.m_ArrayRankLabelName[i] = Label("m_ArrayRankLabelName" + i, timeAttack.m_ArrayRankRecordRotation[i]);
			timeAttack.m_ArrayRankLabelRecordTime[i] = Label("m_ArrayRankLabelRecordTime" + i, timeAttack.m_ArrayRankRecordRotation[i]);
		}
		timeAttack.m_RenewalObj = Child("m_RenewalObj", timeAttack.gameObject);
		timeAttack.m_RenewalObj.AddComponent<UIPanel>();
		PrefabBuilder.Fill(timeAttack);
		PrefabBuilder.Button(timeAttack.m_RetryBtn, timeAttack.gameObject, "PressButton_Retry");
		PrefabBuilder.Button(timeAttack.m_QuitBtn, timeAttack.gameObject, "PressButton_Quit");
		return timeAttack;
	}

	// A panel that slides in and out by its anchor's margin.
	private static T MovePanel<T>(string name, GameObject parent) where T : ZpGUIMovePanel
	{
		GameObject go = Child(name, parent);
		go.AddComponent<ZpUIAnchor>();
		return go.AddComponent<T>();
	}

	// The mini map: the player's mark, a mark for each other racer and the ghost's.
	private static ZpNavigation Navigation(string name, GameObject parent)
	{
		ZpNavigation navigation = Child(name, parent).AddComponent<ZpNavigation>();
		navigation.m_MoveRoot = MovePanel<ZpGUIMovePanel>("m_MoveRoot", navigation.gameObject);
		navigation.m_ArrayOtherObject = new ZpNavigationItem_Other[ZpWaitingRoom.MAX_PLAYER - 1];
		return PrefabBuilder.Fill(navigation);
	}

	// A blank atlas: each sprite name it is asked for is a blank one-pixel sprite.
	private static UIAtlas Atlas()
	{
		return (UIAtlas)Resources.Load("Atlases/Blank", typeof(UIAtlas));
	}

	// The pool of the race items, one prefab for each BMItemType in its order.
	private static GameObject ItemPool()
	{
		System.Type[] items =
		{
			typeof(ZpItemNitro), typeof(ZpItemMissile), typeof(ZpItemHammer), typeof(ZpItemIceBall), typeof(ZpItemTurtle), typeof(ZpItemGuard), typeof(ZpItemBanana),
			typeof(ZpItemWarp), typeof(ZpItemThunder), typeof(ZpItemPaint), typeof(ZpItemDragonRush), typeof(ZpItemGodShield), typeof(ZpItemBallon), typeof(ZpItemMagneticField),
		};
		ZpItemPool pool = PrefabBuilder.New<ZpItemPool>("ItemPool");
		pool.m_ArrayPrefabItem = System.Array.ConvertAll(items, item => new GameObject(item.Name, item));
		// The thunder: its throw (the clip played on the thrower), its strike on each kart ahead and
		// the shock on a kart hit.
		ZpItemThunder thunder = pool.m_ArrayPrefabItem[(int)BMItemType.THUNDER].GetComponent<ZpItemThunder>();
		Animation fly = PrefabBuilder.New<Animation>("ThunderThrow");
		fly.clip = ShotClip();
		fly.clip.name = "ItemFlyF1";
		thunder.m_PrefabThunderThrow = fly.gameObject;
		thunder.m_PrefabThunderThrow.AddComponent<ZpPatternThunderThrow>();
		ZpPatternThunder strike = PrefabBuilder.New<ZpPatternThunder>("Thunder");
		strike.m_ArrayCloud = strike.m_ArrayLightening = strike.m_ArrayElectronicShock = new GameObject[0];
		thunder.m_PrefabThunder = strike.gameObject;
		thunder.m_PrefabThunderHit = new GameObject("ThunderHit", typeof(ZpPatternThunderHit));
		return pool.gameObject;
	}
}
