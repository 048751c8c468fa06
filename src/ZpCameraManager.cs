/*
 * Switches a menu camera between preset framings in response to events registered with
 * ZpEventListener, and keeps one background sprite visible for the active screen. OnEnable
 * rebuilds the position and rotation tables and resets to the lobby framing. OnSendCamera restarts
 * the OnCameraSet coroutine, which picks a background, field of view and preset for the requested
 * option, tweens the camera there and records the resulting view in the static eCamera, then one
 * frame later hides the backgrounds that do not belong to that view. The static flag
 * m_bDirectMove, set from outside, is consumed by the show-info and hide-info cases, and
 * OnResetCameraState replays the last option other than model view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpCameraManager : MonoBehaviour
{
	public enum eCameraList
	{
		LOBBY = 0,
		MYROOM_VEHICLE = 1,
		MYROOM_AVATAR = 2,
		STORE_VEHICLE = 3,
		STORE_AVATAR = 4,
		READYROOM = 5,
		WAITINGROOM = 6,
		MODELVIEW = 7,
		MAX = 8
	}

	/// <summary>
	/// Static, so the current view is shared by every instance and readable or writable through
	/// GetCamera.
	/// </summary>
	private static eCameraList eCamera;

	/// <summary>
	/// Needs at least four entries: index 0 serves the lobby and ready room, 1 my room, 2 the store
	/// and 3 the waiting room.
	/// </summary>
	public UISprite[] m_SceneBG;

	/// <summary>
	/// Six positions here and five rotations in m_CameraRot, filled in OnEnable and indexed
	/// directly by OnCameraSet.
	/// </summary>
	private List<Vector3> m_CameraPos;

	private List<Vector3> m_CameraRot;

	public Camera m_Camera;

	private ZpCameraTrace m_CameraTrace;

	/// <summary>
	/// Last option received other than MainMenu_ModelView; OnResetCameraState sends it again.
	/// </summary>
	private eModelCameraOption m_ePrevCamOption;

	/// <summary>
	/// When true, the show-info and hide-info cases snap the camera to its target before tweening;
	/// those cases clear it afterwards.
	/// </summary>
	private static bool m_bDirectMove;

	public static bool m_bSetDirectMove
	{
		set
		{
			m_bDirectMove = value;
		}
	}

	private void Awake()
	{
		ZpEventListener.AddListener("OnSendCamera", this);
		ZpEventListener.AddListener("OnSetViewModel", this);
		ZpEventListener.AddListener("OnResetCameraState", this);
		if ((bool)m_Camera)
		{
			// The trace component is added only when a camera is assigned, and OnCameraSet and
			// OnSetViewModel call it directly, so m_Camera must be set before Awake.
			m_CameraTrace = m_Camera.gameObject.AddComponent<ZpCameraTrace>();
			m_CameraTrace.SetCamera(m_Camera);
		}
	}

	private void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	private void OnEnable()
	{
		// New lists on every enable, so enabling the object again does not append duplicate
		// presets.
		m_CameraPos = new List<Vector3>();
		m_CameraRot = new List<Vector3>();
		m_CameraPos.Add(new Vector3(-0.1f, 1.778f, 5.849f));
		m_CameraPos.Add(new Vector3(7.38f, 1.68f, 10.75f));
		m_CameraPos.Add(new Vector3(-9.97f, 1.62f, 11.96f));
		m_CameraPos.Add(new Vector3(-9.43f, 2f, 11.08f));
		m_CameraPos.Add(new Vector3(7.62f, 1.115f, 10.5f));
		m_CameraPos.Add(new Vector3(7.9f, 1.35f, 12.83f));
		m_CameraRot.Add(new Vector3(10f, 180f, 0f));
		m_CameraRot.Add(new Vector3(6.67f, 192f, 0f));
		m_CameraRot.Add(new Vector3(10f, 168.778f, 0f));
		m_CameraRot.Add(new Vector3(6.5f, 195f, 0f));
		m_CameraRot.Add(new Vector3(6.5f, 195f, 0f));
		eCamera = eCameraList.LOBBY;
		m_Camera.enabled = true;
		NGUITools.SetActive(m_SceneBG[0].gameObject, true);
		NGUITools.SetActive(m_SceneBG[1].gameObject, false);
		NGUITools.SetActive(m_SceneBG[2].gameObject, false);
		NGUITools.SetActive(m_SceneBG[3].gameObject, false);
		m_Camera.transform.localPosition = m_CameraPos[0];
		m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
	}

	public static eCameraList GetCamera
	{
		get
		{
			return eCamera;
		}
		set
		{
			eCamera = value;
		}
	}

	private IEnumerator OnCameraSet(eModelCameraOption _eOption)
	{
		// When leaving model view, the trace is initialized with MODELVIEW before eCamera is
		// replaced below.
		if (eCamera == eCameraList.MODELVIEW)
		{
			m_CameraTrace.Initialize(eCamera);
		}
		m_Camera.gameObject.SetActive(true);
		float fDuration = 0.2f;
		// Model view is not remembered, so a reset returns to the screen that was showing before
		// it.
		if (!_eOption.Equals(eModelCameraOption.MainMenu_ModelView))
		{
			m_ePrevCamOption = _eOption;
		}
		switch (_eOption)
		{
		case eModelCameraOption.MainMenu_Lobby:
			m_SceneBG[0].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			// The position is set before the tween starts, so the tween begins and ends at the
			// same point and the camera does not glide in this case.
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = eCameraList.LOBBY;
			break;
		case eModelCameraOption.MainMenu_ModelView:
			// The trace gets the view being left, since eCamera changes only on the next line;
			// this case changes neither background nor field of view, and the later switch has no
			// MODELVIEW branch, so the backgrounds stay as they were.
			m_CameraTrace.Initialize(eCamera);
			eCamera = eCameraList.MODELVIEW;
			m_Camera.rect = new Rect(0f, 0f, 1f, 1f);
			break;
		case eModelCameraOption.MainMenu_MyRoom_Vehicle:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			m_Camera.transform.localPosition = m_CameraPos[2];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = eCameraList.MYROOM_VEHICLE;
			break;
		case eModelCameraOption.MainMenu_MyRoom_Vehicle_ShowInfo:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			// Without direct move and outside model view the position is not snapped, so the tween
			// glides from wherever the camera is, for example from position 3 to position 2 when
			// info is shown.
			if (m_bDirectMove || eCamera == eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[2];
			}
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = eCameraList.MYROOM_VEHICLE;
			m_bDirectMove = false;
			break;
		case eModelCameraOption.MainMenu_MyRoom_Vehicle_HideInfo:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			if (m_bDirectMove || eCamera == eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[3];
			}
			// Hide-info pairs position 3 with rotation 2; the avatar variants below likewise pair
			// their own indexes, position 5 with rotation 4 and position 4 with rotation 3.
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = eCameraList.MYROOM_VEHICLE;
			m_bDirectMove = false;
			break;
		case eModelCameraOption.MainMenu_MyRoom_Avatar:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[1];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[1]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[1]);
			eCamera = eCameraList.MYROOM_AVATAR;
			break;
		case eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[5];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[4]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[5]);
			eCamera = eCameraList.MYROOM_AVATAR;
			break;
		case eModelCameraOption.MainMenu_MyRoom_Avatar_TOTO:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[4];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[3]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[4]);
			eCamera = eCameraList.MYROOM_AVATAR;
			break;
		case eModelCameraOption.MainMenu_Store_Vehicle:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			m_Camera.transform.localPosition = m_CameraPos[3];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = eCameraList.STORE_VEHICLE;
			break;
		case eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			if (m_bDirectMove || eCamera == eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[2];
			}
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = eCameraList.STORE_VEHICLE;
			m_bDirectMove = false;
			break;
		case eModelCameraOption.MainMenu_Store_Vehicle_HideInfo:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			if (m_bDirectMove || eCamera == eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[3];
			}
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = eCameraList.STORE_VEHICLE;
			m_bDirectMove = false;
			break;
		case eModelCameraOption.MainMenu_Store_Avatar:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[1];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[1]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[1]);
			eCamera = eCameraList.STORE_AVATAR;
			break;
		case eModelCameraOption.MainMenu_Store_Avatar_TOTO:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[4];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[3]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[4]);
			eCamera = eCameraList.STORE_AVATAR;
			break;
		case eModelCameraOption.MainMenu_Store_Avatar_DISNEY:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[5];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[4]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[5]);
			eCamera = eCameraList.STORE_AVATAR;
			break;
		case eModelCameraOption.MainMenu_ReadyRoom:
			m_SceneBG[0].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = eCameraList.READYROOM;
			break;
		case eModelCameraOption.MainMenu_WaitingRoom:
			m_SceneBG[3].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = eCameraList.WAITINGROOM;
			break;
		}
		// Only the first direct child named Avatar is updated; the loop stops there.
		foreach (Transform AChild in base.transform)
		{
			if (AChild.gameObject.name.Equals("Avatar"))
			{
				AChild.gameObject.GetComponent<ZpAvatar>().SetRotationScript();
				break;
			}
		}
		// The new background was enabled above, and the others are turned off only after this
		// frame ends.
		yield return new WaitForEndOfFrame();
		switch (eCamera)
		{
		case eCameraList.LOBBY:
		case eCameraList.READYROOM:
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case eCameraList.MYROOM_VEHICLE:
		case eCameraList.MYROOM_AVATAR:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case eCameraList.STORE_VEHICLE:
		case eCameraList.STORE_AVATAR:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case eCameraList.WAITINGROOM:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			break;
		}
		yield return new WaitForEndOfFrame();
	}

	private void StartTweenPosition(GameObject _In, float _fDuration, Vector3 _vTo)
	{
		TweenPosition.Begin(_In, _fDuration, _vTo);
	}

	private void OnSendCamera(eModelCameraOption _eOption)
	{
		// Stopping by name cancels an OnCameraSet still waiting from an earlier request, so its
		// deferred background hiding cannot run after the new view is chosen.
		StopCoroutine("OnCameraSet");
		StartCoroutine("OnCameraSet", _eOption);
	}

	private void OnSetViewModel(GameObject target, bool _bIsVehicle)
	{
		m_CameraTrace.SetModel(target, _bIsVehicle);
	}

	private void OnResetCameraState()
	{
		OnSendCamera(m_ePrevCamOption);
	}
}
