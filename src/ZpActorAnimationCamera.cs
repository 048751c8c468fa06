/*
 * Places the menu camera at fixed framings for the lobby, my room, store, ready room and waiting
 * room, and swaps the matching background sprite. Listener events or SetCameraOption restart the
 * OnCameraSet coroutine. That coroutine reads the position and rotation lists built in OnEnable,
 * sets the field of view, tweens the camera and records the new state in the static eCamera. One
 * frame later it hides the backgrounds of the other scenes. Static eCamera and m_bDirectMove are
 * shared with other code through GetCamera and m_bSetDirectMove, so OnEnable must have filled the
 * lists before any option is applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpActorAnimationCamera : MonoBehaviour
{
	/// <summary>
	/// Background sprites indexed by scene: 0 lobby or ready room, 1 my room, 2 store, 3 waiting
	/// room. OnEnable and OnCameraSet read indexes 0 to 3, so at least four entries are needed.
	/// </summary>
	public UISprite[] m_SceneBG;
	/// <summary>
	/// Six positions filled in OnEnable. OnCameraSet picks them by index 0 to 5, for example index
	/// 5 for both Disney avatar options.
	/// </summary>
	private List<Vector3> m_CameraPos;
	/// <summary>
	/// Five rotations in Euler degrees, read by index 0 to 4. Index 2 serves every vehicle option
	/// and index 1 the plain avatar options.
	/// </summary>
	private List<Vector3> m_CameraRot;
	public Camera m_Camera;
	private ZpCameraTrace m_CameraTrace;
	private eModelCameraOption m_ePrevCamOption;
	/// <summary>
	/// Camera state shared across instances. Each option in OnCameraSet overwrites it, and the
	/// second switch in OnCameraSet reads it to decide which backgrounds to hide.
	/// </summary>
	private static ZpCameraManager.eCameraList eCamera = default(ZpCameraManager.eCameraList);
	/// <summary>
	/// When set, the next vehicle info option snaps the camera to its target before tweening. That
	/// vehicle case then clears the flag, so it applies once.
	/// </summary>
	private static bool m_bDirectMove;

	/// <summary>
	/// Write-only access to m_bDirectMove. OnCameraSet reads it only in the four vehicle ShowInfo
	/// and HideInfo cases.
	/// </summary>
	public static bool m_bSetDirectMove
	{
		set	{ m_bDirectMove = value; 	}
	}

	private void Awake()
	{
		// The registered event names match the handler methods at the end of this class.
		ZpEventListener.AddListener("OnSendCamera",this);
		ZpEventListener.AddListener("OnSetViewModel",this);
		ZpEventListener.AddListener("OnResetCameraState",this);
		
		// Publishes this instance through a static field on ZpActorAnimationUtilty.
		ZpActorAnimationUtilty.camera_ = this;

		// ZpCameraTrace is added only when a camera is assigned. OnCameraSet and OnSetViewModel
		// use m_CameraTrace without a null check.
		if(m_Camera) 
		{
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
		// The lists are rebuilt on every enable, so the framings always restart from these literal
		// values.
		m_CameraPos = new List<Vector3>();
		m_CameraRot = new List<Vector3>();

		// 메인 메뉴
		// Lobby
		m_CameraPos.Add(new Vector3(-0.1f,		1.836f,	6.626f));
		m_CameraPos.Add(new Vector3(7.38f,		1.68f,	10.75f));
		
		// My Room / Store
		m_CameraPos.Add(new Vector3(-9.7f,		1.75f,	12f));		// Vehicle View 시작 위치, Store_VehicleView(info)
		m_CameraPos.Add(new Vector3(-9.43f,		2f,		11.08f));	// Vehicle View 선택 위치
		m_CameraPos.Add(new Vector3(7.8f,		1.115f,	10.5f));	// Avatar View (Toto) 위치
		m_CameraPos.Add(new Vector3(8.15f,		1.5f,	12.5f));	// Avatar View (Disney) 위치

		m_CameraRot.Add(new Vector3(10f,		180f,	0f));		// lobby 회전 값
		m_CameraRot.Add(new Vector3(6.67f,		192f,	0f));		// Avatar View 회전 값
		m_CameraRot.Add(new Vector3(10f,		168.778f,0f));		// 셔터가 열렸을 때 Vehicle View 회전 값
		m_CameraRot.Add(new Vector3(6.5f,		195f,	0f));		// Toto Avatar View 회전 값
		m_CameraRot.Add(new Vector3(6.5f,		195f,	0f));		// Disney Avatar View 회전 값

		// Each enable resets to the lobby: background 0 on, the rest off, and the camera snapped
		// to position 0 and rotation 0.
		eCamera = ZpCameraManager.eCameraList.LOBBY;

		m_Camera.enabled = true;
		NGUITools.SetActive(m_SceneBG[0].gameObject, true);
		NGUITools.SetActive(m_SceneBG[1].gameObject, false);
		NGUITools.SetActive(m_SceneBG[2].gameObject, false);
		NGUITools.SetActive(m_SceneBG[3].gameObject, false);

		m_Camera.transform.localPosition = m_CameraPos[0];
		m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
	}

	/// <summary>
	/// Lets other code read or override the shared camera state.
	/// </summary>
	public static ZpCameraManager.eCameraList GetCamera
	{
		get	{ return eCamera;	}
		set { eCamera = value;	}
	}

	public void SetCameraOption(eModelCameraOption option)
	{
		// StopCoroutine with a name only stops coroutines started with the same string. Both start
		// points here use the string form, so a newer option cancels a pending one.
		StopCoroutine("OnCameraSet");
		StartCoroutine("OnCameraSet", option);
	}

	IEnumerator OnCameraSet(eModelCameraOption _eOption)
	{
		// When the camera is already in model view, the trace is initialized with MODELVIEW before
		// any option is applied.
		if (eCamera == ZpCameraManager.eCameraList.MODELVIEW) 
		{
			m_CameraTrace.Initialize(eCamera);
		}

		m_Camera.gameObject.SetActive (true);
		float fDuration = 0.2f;

		// 모델 보기 상태에서 메시지 초기화 시 마지막 카메라 옵션을 알아보기 위해 변경
		if(!_eOption.Equals(eModelCameraOption.MainMenu_ModelView))
		{
			// The last option other than model view is kept so that OnResetCameraState can replay
			// it.
			m_ePrevCamOption = _eOption;
		}
		
		// 로비 화면
		switch (_eOption)
		{
		// Most cases snap position and rotation first and then tween to the same position, so the
		// camera lands on the framing without visible travel.
		case eModelCameraOption.MainMenu_Lobby:
			m_SceneBG[0].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = ZpCameraManager.eCameraList.LOBBY;
			break;

		// Passes the previous state to the trace before switching to MODELVIEW, and widens the
		// viewport to the full screen. No background is changed here.
		case eModelCameraOption.MainMenu_ModelView:
			m_CameraTrace.Initialize(eCamera);
			eCamera = ZpCameraManager.eCameraList.MODELVIEW;
			m_Camera.rect = new Rect(0f, 0f, 1f, 1f);
			break;
			
			// 차량 / 아바타 뷰
		case eModelCameraOption.MainMenu_MyRoom_Vehicle:
			m_SceneBG[1].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			m_Camera.transform.localPosition = m_CameraPos[2];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_VEHICLE;
			break;
			
		// Unless a direct move is requested or model view is active, the position is not snapped.
		// The tween then animates from wherever the camera stands to position 2.
		case eModelCameraOption.MainMenu_MyRoom_Vehicle_ShowInfo:
			m_SceneBG[1].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 25f;
			
			// 모델 보기 상태 ( 바로 이동 )
			if(m_bDirectMove || eCamera == ZpCameraManager.eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[2];
			}
			
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_VEHICLE;
			m_bDirectMove = false;
			break;
			
		// Same pattern as ShowInfo, but it targets position 3, so hiding the info panel moves the
		// camera toward the selection spot.
		case eModelCameraOption.MainMenu_MyRoom_Vehicle_HideInfo:
			m_SceneBG[1].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 25f;
			
			// 모델 보기 상태 ( 바로 이동 )
			if(m_bDirectMove || eCamera == ZpCameraManager.eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[3];
			}
			
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_VEHICLE;
			m_bDirectMove = false;
			break;
			
		case eModelCameraOption.MainMenu_MyRoom_Avatar:
			m_SceneBG[1].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[1];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[1]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[1]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_AVATAR;
			break;
			
		// Disney uses position 5 with rotation 4, while Toto below uses position 4 with rotation
		// 3. Both record MYROOM_AVATAR.
		case eModelCameraOption.MainMenu_MyRoom_Avatar_DISNEY:
			m_SceneBG[1].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[5];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[4]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[5]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_AVATAR;
			break;
			
		case eModelCameraOption.MainMenu_MyRoom_Avatar_TOTO:
			m_SceneBG[1].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[4];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[3]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[4]);
			eCamera = ZpCameraManager.eCameraList.MYROOM_AVATAR;
			break;
			
			// 상점
		case eModelCameraOption.MainMenu_Store_Vehicle:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 25f;
			m_Camera.transform.localPosition = m_CameraPos[3];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = ZpCameraManager.eCameraList.STORE_VEHICLE;
			break;

		case eModelCameraOption.MainMenu_Store_Vehicle_ShowInfo:
			m_SceneBG[2].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 25f;

			// 모델 보기 상태 ( 바로 이동 )
			if(m_bDirectMove || eCamera == ZpCameraManager.eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[2];
			}

			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[2]);
			eCamera = ZpCameraManager.eCameraList.STORE_VEHICLE;
			m_bDirectMove = false;
			break;
			
		case eModelCameraOption.MainMenu_Store_Vehicle_HideInfo:
			m_SceneBG[2].gameObject.SetActive(true);	// 방 배경 On
			m_Camera.fieldOfView = 25f;
			
			// 모델 보기 상태 ( 바로 이동 )
			if(m_bDirectMove || eCamera == ZpCameraManager.eCameraList.MODELVIEW)
			{
				m_Camera.transform.localPosition = m_CameraPos[3];
			}
			
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[2]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[3]);
			eCamera = ZpCameraManager.eCameraList.STORE_VEHICLE;
			m_bDirectMove = false;
			break;
			
		case eModelCameraOption.MainMenu_Store_Avatar:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[1];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[1]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[1]);
			eCamera = ZpCameraManager.eCameraList.STORE_AVATAR;
			break;
			
		case eModelCameraOption.MainMenu_Store_Avatar_TOTO:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[4];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[3]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[4]);
			eCamera = ZpCameraManager.eCameraList.STORE_AVATAR;
			break;
			
		case eModelCameraOption.MainMenu_Store_Avatar_DISNEY:
			m_SceneBG[2].gameObject.SetActive(true);
			m_Camera.fieldOfView = 20f;
			m_Camera.transform.localPosition = m_CameraPos[5];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[4]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[5]);
			eCamera = ZpCameraManager.eCameraList.STORE_AVATAR;
			break;
			
			// 대기실
		case eModelCameraOption.MainMenu_ReadyRoom:
			m_SceneBG[0].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = ZpCameraManager.eCameraList.READYROOM;
			break;
			
			// 대기실 (Waitingroom)
		case eModelCameraOption.MainMenu_WaitingRoom:
			m_SceneBG[3].gameObject.SetActive(true);
			m_Camera.fieldOfView = 24.8f;
			m_Camera.transform.localPosition = m_CameraPos[0];
			m_Camera.transform.localRotation = Quaternion.Euler(m_CameraRot[0]);
			StartTweenPosition(m_Camera.gameObject, fDuration, m_CameraPos[0]);
			eCamera = ZpCameraManager.eCameraList.WAITINGROOM;
			break;
		}
		
		// Only direct children are searched, and the loop stops at the first one named "Avatar".
		// That child must carry a ZpAvatar component.
		foreach ( Transform child in transform ) {
			if( child.gameObject.gameObject.name.Equals("Avatar") )
			{
				child.gameObject.gameObject.GetComponent<ZpAvatar>().SetRotationScript();
				break;
			}
		}

		// The new background is already active at this point. Old ones are hidden only after the
		// frame ends, so the screen never shows no background. For example, going from the lobby
		// to the store turns on background 2 now and turns off backgrounds 0, 1 and 3 after this
		// wait. MODELVIEW matches no case, so nothing is hidden for it.
		yield return new WaitForEndOfFrame ();

		switch (eCamera) 
		{
		case ZpCameraManager.eCameraList.LOBBY:
		case ZpCameraManager.eCameraList.READYROOM:
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case ZpCameraManager.eCameraList.MYROOM_VEHICLE:
		case ZpCameraManager.eCameraList.MYROOM_AVATAR:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case ZpCameraManager.eCameraList.STORE_VEHICLE:
		case ZpCameraManager.eCameraList.STORE_AVATAR:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[3].gameObject, false);
			break;
		case ZpCameraManager.eCameraList.WAITINGROOM:
			NGUITools.SetActive(m_SceneBG[0].gameObject, false);
			NGUITools.SetActive(m_SceneBG[1].gameObject, false);
			NGUITools.SetActive(m_SceneBG[2].gameObject, false);
			break;
		}

		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// NGUI's TweenPosition.Begin animates localPosition from its current value to _vTo over
	/// _fDuration seconds. The returned tween is not kept.
	/// </summary>
	private void StartTweenPosition(GameObject _In, float _fDuration, Vector3 _vTo)
	{
		TweenPosition tpPosition = TweenPosition.Begin (_In, _fDuration, _vTo);

		return;
	}
	
	// 카메라 설정
	void OnSendCamera(eModelCameraOption _eOption)
	{
		StopCoroutine("OnCameraSet");
		StartCoroutine("OnCameraSet", _eOption);
	}
	
	// 모델 설정
	void OnSetViewModel(GameObject target, bool _bIsVehicle)
	{
		m_CameraTrace.SetModel(target, _bIsVehicle);
	}

	// 카메라 상태 초기화
	void OnResetCameraState()
	{
		OnSendCamera(m_ePrevCamOption);
	}
}
