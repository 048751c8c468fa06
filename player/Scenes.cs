// The start's share of the engine: the game's scenes, which the engine would load from its scene
// files. Each builder makes the objects a scene holds and the code expects to find, with the
// scene's settings as the scene sets them, and only the inspector fields that the start's path
// reads; art stays a blank placeholder. The prefabs that the path loads by Resources.Load are built
// the same plain way in EngineHost.Prefabs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	public const string First = "000_LogoScene";

	/// <summary>
	/// Fills the engine's scene table; offline takes the code's own no-server path (m_UseNetwork SKIP).
	/// </summary>
	public static void Register(bool offline)
	{
		Add(First, () => LogoScene(offline));
		Add("005_ResolutionScene", ResolutionScene);
		Add("020_TitleScene", TitleScene);
		Add("030_MainMenuScene", MainMenuScene);
		Add("031_WaitingRoom", WaitingRoomScene);
		Add("040_LoadScene", LoadScene);
		foreach (string track in TableColumn("Table/cs_Track", KEY_ITEMDB.s_Scenename.ToString()))
		{
			Add(track, TrackScene);
		}

		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabTweetBox", () => PrefabBuilder.Build<ZpTweetBox>("prefabTweetBox"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox", () => MessageBox<ZpMessageBox>("prefabMessageBox"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox", () => MessageBox<ZpMessageBox>("prefabMessageBox"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxTutorial", () => MessageBox<ZpMessageBox>("prefabMessageBoxTutorial"));
		// The boxes the global GUI holds beside the plain ones, and the coming-soon box it loads.
		foreach (string box in new[] { "prefabMessageBox_Large", "prefabYesorNoMessageBox_Large", "prefabMessageBoxModaless", "prefabMessageBoxOfferWithdrawn", "prefabMessageBox_AfterUpdateNotice" })
		{
			Prefab(zpPrefabLoadUtil.kPathMessageBox + box, () => MessageBox<ZpMessageBox>(box));
		}
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxStraitWin", () => MessageBox<ZpMessageBoxStraitWin>("prefabMessageBoxStraitWin"));
		Prefab(zpPrefabLoadUtil.kPathMessageBox + "prefabWaitingCircle", () => new GameObject("prefabWaitingCircle", typeof(ZpWaitingCircle)));
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabMainMenu(Lobby)", Lobby);
		Prefab(zpPrefabLoadUtil.kPathPrefabs + "prefabTaskBar", TaskBar);
		Prefab(zpPrefabLoadUtil.kPathTutorial + "prefabTutorialSystem", () => PrefabBuilder.Build<ZpTutorialSystem>("prefabTutorialSystem"));
		RegisterLobby();
		RegisterLobbyPopups();
		RegisterWaitingRoom();
		RegisterRace();
		RegisterFriends();
		RegisterGarage();
		RegisterStore();
		RegisterCareer();
		RegisterManuals();
	}

	// Each scene entered is told on one line, before its objects wake.
	private static void Add(string name, Action build)
	{
		EngineHost.Scenes[name] = () =>
		{
			Console.WriteLine("[scene] " + name);
			build();
		};
	}

	private static void Prefab(string path, Func<GameObject> build)
	{
		EngineHost.Prefabs[path] = build;
	}

	// ---- scenes ----

	// The objects that live across scenes (the managers, with the global GUI under them) and the
	// logo's script.
	private static void LogoScene(bool offline)
	{
		GameObject managers = Root("ZpSceneManager");
		ZpSceneManager sceneM = managers.AddComponent<ZpSceneManager>();
		sceneM.m_UseNetwork = offline ? ZpSceneManager.RMSwitch.SKIP : ZpSceneManager.RMSwitch.DEFAULT;
		// A phone build run on this machine: iPhone's patch folder and guest login, the guest
		// button shown, and the device certification (which a desktop cannot answer) off.
		sceneM.m_UseDevice = ZpSceneManager.RMDevice.iPhone;
		sceneM.m_UseGuest = ZpSceneManager.RMSwitch.FORCE;
		sceneM.m_UseCertification = ZpSceneManager.RMSwitch.SKIP;
		managers.AddComponent<ZpLog>();
		managers.AddComponent<ZpPlayerManager>();
		managers.AddComponent<ZpNetwork>();
		managers.AddComponent<ZpSceneStackManager>();
		managers.AddComponent<ZpPopUpDialogManager>().prefebRecommand = Load(zpPrefabLoadUtil.kPathPopPrefabs + "prefabRecommended");
		managers.AddComponent<SocialManager>();
		ZpAssetManager assetM = managers.AddComponent<ZpAssetManager>();

		GlobalGUI(managers);
		managers.SetActive(true);

		if (!offline)
		{
			PointAssetURL(assetM);
		}

		new GameObject("ZpLogoScene", typeof(ZpLogoScene));
	}

	/// <summary>
	/// The global GUI under the managers, with the boxes it opens (the prefabs that Register names).
	/// </summary>
	public static void GlobalGUI(GameObject managers)
	{
		GameObject gui = Child("ZpGlobalGUI", managers);
		ZpGlobalGUI globalGUI = gui.AddComponent<ZpGlobalGUI>();
		globalGUI.m_Collider = gui.AddComponent<BoxCollider>();
		GameObject fade = Child("Fade", gui);
		globalGUI.m_FadeObj = fade.AddComponent<UISprite>();
		globalGUI.m_FadeInOut = fade.AddComponent<WidgetAlpha>();
		globalGUI.mPrefabTweetBox = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabTweetBox");
		globalGUI.mPrefabMessageBox = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox");
		globalGUI.mPrefabMessageBoxYesOrNo = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox");
		globalGUI.mPrefabMessageBoxTutorial = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxTutorial");
		globalGUI.mPrefabMessageBox_Large = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBox_Large");
		globalGUI.mPrefabMessageBoxYesOrNo_Large = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabYesorNoMessageBox_Large");
		globalGUI.mPrefabMessageBoxModaless = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxModaless");
		globalGUI.mPrefabMessageBoxOfferWithdrawn = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabMessageBoxOfferWithdrawn");
		globalGUI.mPrefabWaitingCircle = Load(zpPrefabLoadUtil.kPathMessageBox + "prefabWaitingCircle");
	}

	private static void ResolutionScene()
	{
		new GameObject("ZpResolutionScene", typeof(ZpResolutionScene));
	}

	// The title: the login state machine with its panels; the buttons tell it of a tap through a
	// UIButtonMessage, and the agreement boxes are checkboxes.
	private static void TitleScene()
	{
		GameObject title = Root("ZpLoginScene");
		title.AddComponent<ZpPlaySound>();
		ZpLoginScene login = title.AddComponent<ZpLoginScene>();

		GameObject agreement = Child("Agreement", title);
		login.m_Agreement = agreement.AddComponent<Agreement>();
		login.m_AgreementLeft = Child("AgreementLeft", agreement).AddComponent<UICheckbox>();
		login.m_AgreementRight = Child("AgreementRight", agreement).AddComponent<UICheckbox>();
		login.m_AgreementButton = Button("AgreementButton", agreement, title, "PressButton_Agreement").GetComponent<UIButton>();

		login.m_Login = Button("Login", title, title, "PressButton_Login");
		login.spr_Login_Button = Child("Btn_Touch", login.m_Login).AddComponent<UISprite>();
		login.m_GuestLogin = Button("GuestLogin", title, title, "PressButton_Guest");
		login.m_Press = Button("Press", title, title, "PressButton_Title");

		login.m_Progress = Child("Progress", title);
		login.m_ProgressSlider = Child("ProgressSlider", login.m_Progress).AddComponent<UISlider>();
		login.m_ProgressCar = Child("ProgressCar", login.m_Progress);
		login.m_ProgressLabel = Label("ProgressLabel", login.m_Progress);

		login.m_BottomLabel = Label("BottomLabel", title);
		login.m_VersionLabel = Label("VersionLabel", title);
		login.m_IsQALabel = Label("IsQALabel", title);
		login.m_lblPatch = Label("lblPatch", title);
		title.SetActive(true);
	}

	// The loader between scenes: its tip labels and the turning circle, which lives on a root of
	// its own.
	private static void LoadScene()
	{
		GameObject loader = Root("ZpLoadScene");
		ZpLoadScene load = loader.AddComponent<ZpLoadScene>();
		load.m_TipImg = Child("TipImg", loader).AddComponent<UISprite>();
		load.m_tipTitle = Label("tipTitle", loader);
		load.m_tipInfo = new UILabel[] { Label("tipInfo", loader) };
		load.m_TipInTipInfo = Label("TipInTipInfo", loader);
		load.spr_text_loading = Child("text_loading", loader).AddComponent<UISprite>();
		load.spr_texT_tip = Child("text_tip", loader).AddComponent<UISprite>();
		load.m_objRotateCircleRoot = Root("RotateCircleRoot");
		load.m_RotateCircle = Child("RotateCircle", load.m_objRotateCircleRoot);
		load.m_objRotateCircleRoot.SetActive(true);
		loader.SetActive(true);
	}

	// The main menu: its script, and the camera that the menu prefabs go under.
	private static void MainMenuScene()
	{
		GameObject mainMenu = Root("ZpMainMenuScene");
		mainMenu.AddComponent<ZpMainMenuScene>();
		UICameraChild(mainMenu);
		mainMenu.SetActive(true);
	}

	private static void WaitingRoomScene()
	{
		GameObject waitingRoom = Root("ZpWaitingRoom_Scene");
		ZpWaitingRoom_Scene scene = waitingRoom.AddComponent<ZpWaitingRoom_Scene>();
		scene.camera_ = UICameraChild(waitingRoom);
		waitingRoom.SetActive(true);
	}

	// A track: the start points and the level's item boxes that ZpGameMaster finds by name
	// (m_NameStartPoints, m_NameAStartPoint, m_NameLevelItemBox), and the track's objects
	// (Scenes.Race.cs); the game master itself comes from the loader (Resources.Load("@GM")).
	private static void TrackScene()
	{
		GameObject startPoints = new GameObject("@StartPointRoot");
		GameObject startPoint = Child("StartPoint", startPoints);
		for (int i = 0; i < ZpWaitingRoom.MAX_PLAYER; i++)
		{
			Child("@StartPoint" + i, startPoint).transform.position = GridPosition(i);
		}
		TrackObjects();
	}

	// The values a table holds in a column, e.g. the track scenes that the item table names
	// (Table/cs_Track, column s_Scenename).
	private static IEnumerable<string> TableColumn(string path, string name)
	{
		TextAsset table = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		string[] rows = table.text.Split('\n');
		int column = Array.IndexOf(rows[0].Trim().Split(','), name);
		HashSet<string> names = new HashSet<string>();
		for (int i = 1; i < rows.Length; i++)
		{
			string[] cells = rows[i].Trim().Split(',');
			if (cells.Length > column && cells[column] != string.Empty)
			{
				names.Add(cells[column]);
			}
		}
		return names;
	}

	// ---- prefabs ----

	// A message box, with the tween it opens and closes with, and its yes and no buttons (a box
	// that asks for a price shows its price button in place of yes); a box that has a close
	// button (m_HasClose) shows it in place of no.
	private static GameObject MessageBox<T>(string name) where T : ZpMessageBox
	{
		return MessageButtons(PrefabBuilder.Fill(PrefabBuilder.New<T>(name)));
	}

	private static GameObject MessageButtons(ZpMessageBox box)
	{
		// Its camera, which a box shown over everything (the way back to the title) raises.
		Child("Camera", box.gameObject).AddComponent<Camera>();
		PrefabBuilder.Button(box.ComfirmButton.gameObject, box.gameObject, "Press_Comfirm");
		PrefabBuilder.Button(box.m_SelectItemBtn_2.gameObject, box.gameObject, "Press_Comfirm");
		PrefabBuilder.Button(box.CancelButton.gameObject, box.gameObject, "Press_Cancel");
		PrefabBuilder.Button(box.CloseButton.gameObject, box.gameObject, "PressButton_Close");
		return box.gameObject;
	}

	// The bar over the menus: its goods counters (each opens its store), buttons and the magic box.
	private static GameObject TaskBar()
	{
		ZpTaskBar bar = PrefabBuilder.New<ZpTaskBar>("prefabTaskBar");
		GameObject go = bar.gameObject;
		bar.btn_golobby_ = Child("btn_golobby_", go);
		bar.m_BtnMessageGoLobby = PrefabBuilder.Button(bar.btn_golobby_, null, null).GetComponent<UIButtonMessage>();
		PrefabBuilder.Fill(bar);
		foreach (GameObject icon in new GameObject[] { bar.SilverIcon, bar.GoldIcon, bar.PremiumPointIcon })
		{
			icon.AddComponent<UISprite>();
		}
		PrefabBuilder.Button(bar.Energy, go, "PressButtonFlower");
		PrefabBuilder.Button(bar.Silver, go, "PressButtonGold");
		PrefabBuilder.Button(bar.Gold, go, "PressButtonStar");
		PrefabBuilder.Button(bar.PremiumPoint, go, "PressButtonPremiumPoint");
		PrefabBuilder.Button(Child("PostBtn", go), go, "PressShowPostBox");
		PrefabBuilder.Button(bar.btn_option_root, go, "PressButtonOption");
		PrefabBuilder.Button(bar.btn_coupon, go, "PressButton_Coupon");
		PrefabBuilder.Button(bar.MagicBoxManager.m_MagicBoxBtn, bar.MagicBoxManager.gameObject, "OnPressShowMagicBox");
		return go;
	}

	// ---- the machine's settings ----

	// The patch step reads its files (the server's address among them) under ZpAssetManager's
	// asset URL; here that is the server stand-in's patch folder, as a file: URL.
	private static void PointAssetURL(ZpAssetManager assetM)
	{
		string root = Path.GetFullPath(Path.Combine(EngineHost.ResourcesPath, "..", "..", "stubs", "GameServer", "Patch"));
		FieldInfo field = typeof(ZpAssetManager).GetField("m_ArrayAssetURL", BindingFlags.Instance | BindingFlags.NonPublic);
		string[] urls = (string[])field.GetValue(assetM);
		urls[(int)assetM.m_AssetURL] = new Uri(root + Path.DirectorySeparatorChar).AbsoluteUri;
	}

	// ---- building ----

	// A root made inactive, so that its components wake only once their fields are set, as a
	// scene's do.
	private static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		return PrefabBuilder.Child(name, parent);
	}

	private static UILabel Label(string name, GameObject parent)
	{
		return Child(name, parent).AddComponent<UILabel>();
	}

	// A button whose tap sends functionName to target.
	private static GameObject Button(string name, GameObject parent, GameObject target, string functionName)
	{
		return PrefabBuilder.Button(Child(name, parent), target, functionName);
	}

	private static Camera UICameraChild(GameObject parent)
	{
		GameObject go = Child("Camera", parent);
		go.AddComponent<UICamera>();
		return go.AddComponent<Camera>();
	}

	private static GameObject Load(string path)
	{
		return (GameObject)Resources.Load(path, typeof(GameObject));
	}
}
