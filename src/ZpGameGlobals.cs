/*
 * Static holder for the race scene: Unity layer indices, default volumes and references to the
 * current scene scripts. It also keeps multiplay and retry flags behind getters and setters. Its
 * helpers classify a GameObject by its ZpVehicleBase component.
 */
using UnityEngine;

public class ZpGameGlobals
{
	/// <summary>
	/// The layer fields are Unity layer indices from 0 to 31. m_LayerDefault stays 0.
	/// </summary>
	public static int m_LayerDefault;

	public static float m_SoundVolmn_EFF = 0.8f;

	public static float m_SoundVolmn_BGM = 0.5f;

	public static int m_LayerTransparentFX = 1;

	public static int m_LayerIgnoreRaycast = 2;

	public static int m_LayerWater = 4;

	public static int m_LayerStart = 7;

	public static int m_LayerRoad = 8;

	public static int m_LayerRoadSide = 9;

	public static int m_LayerFence = 10;

	public static int m_LayerVehicle = 11;

	public static int m_LayerTrackObject = 12;

	public static int m_LayerWheel = 13;

	public static int m_LayerReflectWater = 14;

	public static int m_LayerLightBackGround = 15;

	public static int m_LayerCharacter = 16;

	public static int m_LayerR_Screen = 18;

	public static int m_LayerReset = 19;

	public static int m_LayerLight1 = 20;

	public static int m_LayerLight2 = 21;

	public static int m_LayerLight3 = 22;

	public static int m_LayerMinimap = 23;

	public static int m_LayerHide = 24;

	public static int m_LayerGround = 25;

	/// <summary>
	/// Shares index 25 with m_LayerGround, so a test for either layer matches objects on both.
	/// </summary>
	public static int m_LayerGhost = 25;

	public static int m_LayerEnd = 31;

	public static int m_LayerVehicleGhost = 28;

	/// <summary>
	/// The script references below are static and assigned outside this class. Accessors return
	/// whatever was last assigned.
	/// </summary>
	public static ZpGameMaster m_ScriptGM;

	public static ZpWayPointManager m_ScriptWPM;

	public static ZpTrackSystem m_ScriptTrackM;

	public static ZpItemPool m_ScriptItemPool;

	public static ZpGUICameraEffect m_ScriptGUIEffect;

	public static ZVehicleCamera m_ScriptCamera;

	public static ZpSoundController m_ScriptSC;

	public static ZpVehicleBase m_ScriptVL;

	public static ZpMobileBGM m_ScriptBGM;

	/// <summary>
	/// Changed only through SetMultiPlay. CMD_PacketCSRqReStartGame sets it to true for non-career
	/// restarts.
	/// </summary>
	private static bool m_OnMultiPlay;

	private static bool m_IsRetryPlay;

	public static bool OnMultiPlay()
	{
		return m_OnMultiPlay;
	}

	public static void SetMultiPlay(bool IsMulti)
	{
		m_OnMultiPlay = IsMulti;
	}

	public static bool GetIsRetryPlay()
	{
		return m_IsRetryPlay;
	}

	public static void SetIsRetryPlay(bool IsRetry)
	{
		m_IsRetryPlay = IsRetry;
	}

	public static ZpVehicleBase GetVehicleLOCAL()
	{
		return m_ScriptVL;
	}

	public static GameObject GetVehicleLOCAL_OBJECT()
	{
		// Returns null instead of throwing when no local vehicle is set.
		if (m_ScriptVL == null)
		{
			return null;
		}
		return m_ScriptVL.m_GameObj;
	}

	public static ZpVehicleBase GetVehicleScript(GameObject InObject)
	{
		return InObject.GetComponent<ZpVehicleBase>();
	}

	public static bool IsLocalPlayerGameObject(GameObject InObject)
	{
		// Each Is… helper uses Unity's bool test on the component, so an object without
		// ZpVehicleBase gives false. InObject itself must not be null.
		ZpVehicleBase vehicle = InObject.GetComponent<ZpVehicleBase>();
		return (!vehicle) ? false : vehicle.IsVehicleLocal();
	}

	public static bool IsAIPlayerGameObject(GameObject InObject)
	{
		ZpVehicleBase vehicle = InObject.GetComponent<ZpVehicleBase>();
		return (!vehicle) ? false : vehicle.IsPlayerTypeAI();
	}

	public static bool IsRemotePlayerGameObject(GameObject InObject)
	{
		ZpVehicleBase vehicle = InObject.GetComponent<ZpVehicleBase>();
		return (!vehicle) ? false : vehicle.IsPlayerTypeRemote();
	}

	public static bool IsLocalSimPlayerGameObject(GameObject InObject)
	{
		ZpVehicleBase vehicle = InObject.GetComponent<ZpVehicleBase>();
		return (!vehicle) ? false : vehicle.m_IsLocalSimulate;
	}

	/// <summary>
	/// False when there is no vehicle component; otherwise the inverse of m_OnPhysicsDisable.
	/// </summary>
	public static bool IsPhysicsEnabled(GameObject InObject)
	{
		bool result = false;
		ZpVehicleBase zpVehicleBase = GetVehicleScript(InObject);
		if ((bool)zpVehicleBase)
		{
			result = !zpVehicleBase.m_OnPhysicsDisable;
		}
		return result;
	}
}
