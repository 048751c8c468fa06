/*
 * Runs the start camera sequence. Play records which vehicle slot is local and which are others,
 * shows a randomly chosen full-shot animation and returns the total of the clip lengths it will
 * wait through. CoroutinePlay then cuts to each other slot's animated camera and finally the local
 * slot's, waiting out each clip before setting the game manager's m_IsStartCameraDone.
 * m_CameraFullShot is reused throughout as the currently active camera. FlyToVehicleCamera eases
 * that camera onto a target, turns the game camera on and destroys the intro objects, so it has to
 * be the last step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpStartCameraControl : MonoBehaviour
{
	public Camera m_CameraFullShot;
	/// <summary>
	/// Indexed by player slot; each entry has a child camera that is enabled while the entry's clip
	/// plays.
	/// </summary>
	public Animation[] m_ArrayAnimation;
	/// <summary>
	/// Played in array order in career mode; entry 0 is shown again at the end and is the camera
	/// moved by the career fly-to.
	/// </summary>
	public Animation[] m_ArrayAnimationCareer;

	/// <summary>
	/// Length of the fly-to in seconds, which is also the value returned to the caller; the lerp
	/// ratio scales each frame's interpolation step.
	/// </summary>
	public float m_TimeFlytoVehicleCamera = 2.5f;
	public float m_LerpRatioFlytoVehicleCamera = 3.5f;

	private Animation m_AnimFullShot;
	private int m_LocalSlot;

	/// <summary>
	/// Non-local vehicle slots in the order m_dicVehicles enumerates them, which sets the order of
	/// the per-slot shots.
	/// </summary>
	private List<int> m_ListOtherSlot = new List<int>();

	private float m_fCameraFar;
	private int m_nCameraCullingMask;

	// Use this for initialization
	void Awake () 
	{
		m_CameraFullShot.gameObject.SetActive(true);
	}

	void SetCameraOption()
	{
		// Play and PlayForCareerMode call this before anything else; the coroutines copy this far
		// distance and mask onto every camera they switch to.
		m_fCameraFar = ZpGlobals.s_ScriptCSVDataPool.IfConstFloatInfo.GetValue("StartCamera_FarDistance");

		// One bit per layer index is OR-ed in, e.g. layers 0 and 4 give 1|16 = 17; layers left out
		// are hidden from the intro cameras.
		m_nCameraCullingMask =  1 << ZpGameGlobals.m_LayerDefault
							  | 1 << ZpGameGlobals.m_LayerTransparentFX
							  | 1 << ZpGameGlobals.m_LayerIgnoreRaycast
							  | 1 << ZpGameGlobals.m_LayerWater
							  | 1 << ZpGameGlobals.m_LayerRoad
							  | 1 << ZpGameGlobals.m_LayerRoadSide
							  | 1 << ZpGameGlobals.m_LayerFence
							  | 1 << ZpGameGlobals.m_LayerVehicle
							  | 1 << ZpGameGlobals.m_LayerTrackObject
							  | 1 << ZpGameGlobals.m_LayerWheel
							  | 1 << ZpGameGlobals.m_LayerReflectWater
							  | 1 << ZpGameGlobals.m_LayerLightBackGround
							  | 1 << ZpGameGlobals.m_LayerCharacter
							  | 1 << ZpGameGlobals.m_LayerLight1
							  | 1 << ZpGameGlobals.m_LayerLight2
							  | 1 << ZpGameGlobals.m_LayerLight3
							  | 1 << ZpGameGlobals.m_LayerGround
							  | 1 << ZpGameGlobals.m_LayerGhost;

	}

	public float Play()
	{
		float fPlayTime = 0f;

		Debug.LogError("Camera.Play");

		if(ZpGameGlobals.m_ScriptGM)
		{
			foreach(var VInfo in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
			{
				if(VInfo)
				{
					// If several vehicles are local, only the last one seen is kept; every other
					// vehicle goes into the other-slot list.
					if(VInfo.IsPlayerTypeLocal())
						m_LocalSlot = VInfo.m_PlayerSlot;
					else
						m_ListOtherSlot.Add(VInfo.m_PlayerSlot);
				}
			}

			m_AnimFullShot = m_CameraFullShot.GetComponentInChildren<Animation>();
			if(m_AnimFullShot)
			{
				SetCameraOption();

				float InTimeFullShot = 0.0f;
				
				// Integer Random.Range excludes the upper bound; an even result picks
				// "Camera_First" and an odd one "Camera_First2", about half the time each.
				string ACameraName = (Random.Range(0, int.MaxValue) % 2 == 0) ? "Camera_First" : "Camera_First2";

				InTimeFullShot = m_AnimFullShot[ACameraName].length;
				// Total = full shot + local clip + each other slot's clip, matching the waits in
				// CoroutinePlay; e.g. 3 s + 4 s + 2 × 5 s = 17 s.
				fPlayTime += InTimeFullShot;
				fPlayTime += m_ArrayAnimation[m_LocalSlot].clip.length;

				foreach(int Aslot in m_ListOtherSlot)
				{
					fPlayTime += m_ArrayAnimation[Aslot].clip.length;
				}

				m_CameraFullShot.farClipPlane = m_fCameraFar;
				m_CameraFullShot.cullingMask = m_nCameraCullingMask;

				m_CameraFullShot.enabled = true;
				m_AnimFullShot.enabled = true;
				m_AnimFullShot.Play( ACameraName );

				// Payload is camera, slot (-1 for the full shot) and an enabled flag; the per-slot
				// shots send the same shape with their real slot.
				ZpEventListener.Broadcast("EVENT_PLAY_CAMERA_ENABLED", new object[]{m_CameraFullShot, -1, true});

				StartCoroutine("CoroutinePlay", InTimeFullShot);
			}
		}
		
		return fPlayTime;
	}

	/// <summary>
	/// Returns 0 rather than a duration and starts the career coroutine after a zero-second wait,
	/// so the full-shot camera is switched off almost at once.
	/// </summary>
	public float PlayForCareerMode()
	{
		float fPlayTime = 0f;
		m_AnimFullShot = m_CameraFullShot.GetComponentInChildren<Animation>();
		SetCameraOption();

		StartCoroutine("CoroutinePlayCareer", 0);

		return fPlayTime;
	}

	IEnumerator CoroutinePlay(float InTimeFullShot)
	{
		yield return new WaitForSeconds( InTimeFullShot );
		m_CameraFullShot.enabled = false;

		float AAnimTime = 0f;
		int ASlot = 0;

		// For each other slot: make its child camera the main one, announce it, activate the
		// vehicle, play its clip, wait the clip's length, then disable that camera.
		for( int i = 0; i < m_ListOtherSlot.Count; ++i )
		{
			ASlot = m_ListOtherSlot[i];

			// A slot beyond the array ends the loop, skipping the remaining other slots, though
			// the local shot still runs.
			if(ASlot >= m_ArrayAnimation.Length)
				break;

			m_CameraFullShot = m_ArrayAnimation[ ASlot ].GetComponentInChildren<Camera>();

			m_CameraFullShot.farClipPlane = m_fCameraFar;
			m_CameraFullShot.cullingMask = m_nCameraCullingMask;
			ZpGameGlobals.m_ScriptGM.SetCurrentMainCamera(m_CameraFullShot);

			if(m_CameraFullShot)
			{
				m_CameraFullShot.enabled = true;

				ZpEventListener.Broadcast("EVENT_PLAY_CAMERA_ENABLED", new object[]{m_CameraFullShot, ASlot, true});
			}
			ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.m_ScriptGM.GetVehicleObjectFromSlot( ASlot ) , 1);

			AAnimTime = m_ArrayAnimation[ ASlot ].clip.length;
			m_ArrayAnimation[ m_ListOtherSlot[i] ].Play();

			//0927. 분대장 컬러 perfab 은 vehicle info 에 설정 된 컬러로 변경. (perfab 설정 무시)
			if(ZpGameGlobals.m_ScriptGM)
			{
				ZpGameGlobals.m_ScriptGM.ApplyTeamColor(ASlot);
			}
				
			yield return new WaitForSeconds( AAnimTime );
			
			if(m_CameraFullShot)
			{
				m_CameraFullShot.enabled = false;
			}
		}
		
		// The local camera stays enabled after this, because the fly-to later moves it into place.
		if(m_ArrayAnimation.Length > m_LocalSlot)
		{
			m_CameraFullShot = m_ArrayAnimation[ m_LocalSlot ].GetComponentInChildren<Camera>();
			
			m_CameraFullShot.farClipPlane = m_fCameraFar;
			m_CameraFullShot.cullingMask = m_nCameraCullingMask;
			ZpGameGlobals.m_ScriptGM.SetCurrentMainCamera(m_CameraFullShot);

			if(m_CameraFullShot)
			{
				m_CameraFullShot.enabled = true;

				ZpEventListener.Broadcast("EVENT_PLAY_CAMERA_ENABLED", new object[]{m_CameraFullShot, m_LocalSlot, true});
			}

			if(ZpGameGlobals.m_ScriptGM)
			{
				ZpGameGlobals.m_ScriptGM.ApplyTeamColor(m_LocalSlot);
			}
			ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT() , 1);
			
			AAnimTime = m_ArrayAnimation[ m_LocalSlot ].clip.length;
			m_ArrayAnimation[ m_LocalSlot ].Play();
		}

		// AAnimTime holds the local clip's length here, or the last other clip's length (0 if
		// there were none) when the local slot is out of range.
		yield return new WaitForSeconds( AAnimTime );

		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.m_IsStartCameraDone = true;
		}
	}

	IEnumerator CoroutinePlayCareer(float InTimeFullShot)
	{
		yield return new WaitForSeconds( InTimeFullShot );
		m_CameraFullShot.enabled = false;

		float AAnimTime = 0f;
		int ASlot = 0;

		// Each career entry goes through the same switch, play, wait and disable cycle, but with
		// no broadcast and no vehicle activation.
		for( int i = 0; i < m_ArrayAnimationCareer.Length; ++i )
		{
			m_CameraFullShot = m_ArrayAnimationCareer[ i ].GetComponentInChildren<Camera>();

			m_CameraFullShot.farClipPlane = m_fCameraFar;
			m_CameraFullShot.cullingMask = m_nCameraCullingMask;
			ZpGameGlobals.m_ScriptGM.SetCurrentMainCamera(m_CameraFullShot);

			if(m_CameraFullShot)
			{
				m_CameraFullShot.enabled = true;
			}

			AAnimTime = m_ArrayAnimationCareer[ i ].clip.length;
			m_ArrayAnimationCareer[ i ].Play();

			//0927. 분대장 컬러 perfab 은 vehicle info 에 설정 된 컬러로 변경. (perfab 설정 무시)
			if(ZpGameGlobals.m_ScriptGM)
			{
				ZpGameGlobals.m_ScriptGM.ApplyTeamColor(ASlot);
			}
			
			yield return new WaitForSeconds( AAnimTime );
			
			if(m_CameraFullShot)
			{
				m_CameraFullShot.enabled = false;
			}
		}

		// Entry 0 is shown again and left enabled; m_IsStartCameraDone is set right after its clip
		// starts, without waiting for it to finish.
		m_CameraFullShot = m_ArrayAnimationCareer[ 0 ].GetComponentInChildren<Camera>();

		m_CameraFullShot.farClipPlane = m_fCameraFar;
		m_CameraFullShot.cullingMask = m_nCameraCullingMask;
		
		ZpGameGlobals.m_ScriptGM.SetCurrentMainCamera(m_CameraFullShot);

		if(m_CameraFullShot)
		{
			m_CameraFullShot.enabled = true;
		}

		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.ApplyTeamColor(m_LocalSlot);
		}
		ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.STATE_ACTIVATED, ZpGameGlobals.GetVehicleLOCAL_OBJECT() , 1);
		
		AAnimTime = m_ArrayAnimationCareer[ 0 ].clip.length;
		m_ArrayAnimationCareer[ 0 ].Play();

		if(ZpGameGlobals.m_ScriptGM)
		{
			ZpGameGlobals.m_ScriptGM.m_IsStartCameraDone = true;
		}
	}

	/// <summary>
	/// Returns the fly-to duration at once; the movement itself runs in the coroutine.
	/// </summary>
	public float FlyToVehicleCamera(Camera InCamera)
	{
		StartCoroutine(CoroutineFlyTo(InCamera));

		return m_TimeFlytoVehicleCamera;
	}
	public float FlyToVehicleCameraForCareer(Camera InCamera)
	{
		StartCoroutine(CoroutineFlyToForCareer(InCamera));

		return m_TimeFlytoVehicleCamera;
	}

	IEnumerator CoroutineFlyTo(Camera InCamera)
	{
		Transform ATargetTransform = InCamera.transform;
		m_CameraFullShot = m_ArrayAnimation[ m_LocalSlot ].GetComponentInChildren<Camera>();
		
		m_CameraFullShot.farClipPlane = m_fCameraFar;
		m_CameraFullShot.cullingMask = m_nCameraCullingMask;

		ZpEventListener.Broadcast("EVENT_ENDOF_CAMERA_TIME", new object[]{m_LocalSlot});

		float ATimeAccum = 0f;

		while(true)
		{
			if(ATimeAccum > m_TimeFlytoVehicleCamera)
				break;

			// Each frame moves from the current pose toward the target by deltaTime × ratio, e.g.
			// 1/60 × 3.5 ≈ 0.058 at 60 fps. The step shrinks as the camera nears the target, and
			// the loop ends when the time runs out, not when the camera arrives.
			m_CameraFullShot.transform.position = Vector3.Slerp(m_CameraFullShot.transform.position, ATargetTransform.position, Time.deltaTime * m_LerpRatioFlytoVehicleCamera);
			m_CameraFullShot.transform.rotation = Quaternion.Slerp(m_CameraFullShot.transform.rotation, ATargetTransform.rotation, Time.deltaTime * m_LerpRatioFlytoVehicleCamera);

			ATimeAccum += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		// After the move the game camera is switched on, the intro cameras are announced off, and
		// all slot animation objects and the moved camera are destroyed.
		ZpGameGlobals.m_ScriptCamera.SetCameraOnOff(true);

		ZpEventListener.Broadcast("EVENT_PLAY_CAMERA_ENABLED", new object[]{null, -1, false});
		foreach(var AAnimation in m_ArrayAnimation)
		{
			Destroy(AAnimation.gameObject);
		}

		Destroy(m_CameraFullShot.gameObject);
	}
	/// <summary>
	/// Same fly-to using career entry 0's camera; unlike the slot version it sends no
	/// EVENT_ENDOF_CAMERA_TIME.
	/// </summary>
	IEnumerator CoroutineFlyToForCareer(Camera InCamera)
	{
		Transform ATargetTransform = InCamera.transform;
		m_CameraFullShot = m_ArrayAnimationCareer[ 0 ].GetComponentInChildren<Camera>();
		
		m_CameraFullShot.farClipPlane = m_fCameraFar;
		m_CameraFullShot.cullingMask = m_nCameraCullingMask;

		float ATimeAccum = 0f;

		while(true)
		{
			if(ATimeAccum > m_TimeFlytoVehicleCamera)
				break;

			m_CameraFullShot.transform.position = Vector3.Slerp(m_CameraFullShot.transform.position, ATargetTransform.position, Time.deltaTime * m_LerpRatioFlytoVehicleCamera);
			m_CameraFullShot.transform.rotation = Quaternion.Slerp(m_CameraFullShot.transform.rotation, ATargetTransform.rotation, Time.deltaTime * m_LerpRatioFlytoVehicleCamera);

			ATimeAccum += Time.deltaTime;

			yield return new WaitForEndOfFrame();
		}

		ZpGameGlobals.m_ScriptCamera.SetCameraOnOff(true);

		ZpEventListener.Broadcast("EVENT_PLAY_CAMERA_ENABLED", new object[]{null, -1, false});
		foreach(var AAnimation in m_ArrayAnimationCareer)
		{
			Destroy(AAnimation.gameObject);
		}

		Destroy(m_CameraFullShot.gameObject);
	}

}
