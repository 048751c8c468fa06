// The start's share of the engine: A MINIMAL WAY INTO A RACE, only for the race's jobs until the
// game mode select and the waiting room of their own issue are merged. Each builder here is
// registered only where no other builder is, so theirs are kept. The mode select is the game's
// own pop-up; the waiting room stands in for the room's start alone: a tap on its "ZpWaitingRoom"
// object starts the race as ZpWaitingRoom.PressButtonStartGame does (offline on the offline
// track as the standalone race, online by the server's start notice), so the same stdin line,
// "ZpWaitingRoom PressButtonStartGame", reaches the real room once it is built.
using UnityEngine;

public static partial class Scenes
{
	private static void RegisterRaceWayIn()
	{
		PrefabIfNone(zpPrefabLoadUtil.kPathPopPrefabs + "prefabGameModeSelect", GameModeSelect);
		PrefabIfNone(zpPrefabLoadUtil.kPathPrefabs + "prefabWaitingRoom", () => PrefabBuilder.Child("ZpWaitingRoom", new GameObject("prefabWaitingRoom")).AddComponent<RaceWayInRoom>().transform.parent.gameObject);
	}

	private static void PrefabIfNone(string path, System.Func<GameObject> build)
	{
		if (!EngineHost.Prefabs.ContainsKey(path))
		{
			Prefab(path, build);
		}
	}

	// The mode select: its multi, league and single panels and labels; a mode is chosen by its
	// handler, e.g. "ZpGameModeSelect PressButton_TimeAttack".
	private static GameObject GameModeSelect()
	{
		ZpGameModeSelect select = PrefabBuilder.New<ZpGameModeSelect>("prefabGameModeSelect");
		select.m_UILbLeagueCentertxt = new UILabel[4];
		select.m_MultiLeague = Child("m_MultiLeague", select.gameObject).AddComponent<ZpGameModeLeague>();
		select.m_MultiLeague.m_UIButtonMsg = new UIButtonMessage[3];
		PrefabBuilder.Fill(select.m_MultiLeague);
		return PrefabBuilder.Fill(select).gameObject;
	}
}

// The waiting room's start, standing in for the room until its own prefab is merged.
public class RaceWayInRoom : MonoBehaviour
{
	private const int c_RandomTrackID = 89999999;
	private const int c_OfflineTrackID = 80400001;

	private void Awake()
	{
		ZpEventListener.AddListener(NETEVENT.NET_ROOM_START_GAME.ToString(), this);
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void PressButtonStartGame()
	{
		if (ZpGlobals.Network)
		{
			ZpGlobals.PlayerM.ConsumableItemList = new int[0];
			ZpGlobals.Network.SendTCP_Room_StartGame(ZpGlobals.PlayerM.ConsumableItemList);
			return;
		}
		ZpRoomData room = ZpGlobals.PlayerM.GetRoomData();
		if (room.m_TrackID == c_RandomTrackID)
		{
			room.m_TrackID = c_OfflineTrackID;
		}
		room.m_GameMode = SolleNixMode.STANDALONE;
		ZpGameGlobals.SetMultiPlay(false);
		NET_ROOM_START_GAME(room.m_TrackID);
	}

	// The track loads after the room's pause, as ZpWaitingRoom.OnLoadTrack has it.
	private void NET_ROOM_START_GAME(int trackID)
	{
		StartCoroutine(LoadTrack());
	}

	private System.Collections.IEnumerator LoadTrack()
	{
		yield return new WaitForSeconds(1.5f);
		ZpGlobals.SceneM.EnterScene(ZpSceneManager.RMScene.LOADER);
	}
}
