/*
 * Teleports a locally simulated vehicle to m_TargetTransform and sends it off with a speed-up. The
 * vehicle's auto-drive is cancelled, it takes the target's position and rotation, and its velocity
 * is turned toward the target and optionally zeroed. For the local player, camera updates pause
 * for m_PreDelay before the camera moves to the target. The exit velocity then runs along the
 * vehicle's forward at its current forward speed, capped at its default maximum. It is broadcast
 * in multiplayer before any existing speed-up is cancelled and CommandSpeedUp is started.
 */
using System.Collections;
using UnityEngine;

// 애니메이션, 카메라, 사운드 효과와 이동을 완료 시킴

[AddComponentMenu( "BM-Script/@Trigger/ZpTriggerPoatal" )]
public class ZpTriggerPotal : ZpTrigger
{  
    public Transform m_TargetTransform;
    public bool m_MakeVelocityZero = true;
    public float m_PreDelay = 0.5f;
    public float m_PecentOfSpeedUp = 0.3f;
    public float m_SpeedUpRatioPerHour = 250;
    public float m_SpeedUpDuration = 2.0f;
    public bool m_UseSpeedUp;
    /// <summary>
    /// The values start at 1 and are passed as int to the speed-up parameters: Boost1 1, Boost2 2,
    /// Boost3 3, RALPHEFFECT 4.
    /// </summary>
    public enum ePotalOutBodyEffectType
    {
            Boost1 = 1,
            Boost2 ,
            Boost3,
            RALPHEFFECT
    }
    public ePotalOutBodyEffectType is_body_effect_Type = ePotalOutBodyEffectType.Boost1;

    public IEnumerator OnTriggerEnter( Collider InOther )
    {
        bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		ZpVehicleBase ATargetVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate && ATargetVehicle)
        {
			Vector3 TargetTransformForward = m_TargetTransform.forward;
			
            ATargetVehicle.CancelAutoDrive();
            ATargetVehicle.m_Transform.position = m_TargetTransform.position;
            ATargetVehicle.m_Transform.rotation = m_TargetTransform.rotation;

            // Turns the velocity by at most 1 radian toward the target's forward and changes its
            // length by at most 1. The result is then overwritten if m_MakeVelocityZero is set.
            InOther.attachedRigidbody.velocity = Vector3.RotateTowards(InOther.attachedRigidbody.velocity, m_TargetTransform.forward, 1f, 1f);

            if (m_MakeVelocityZero)
            {
                InOther.attachedRigidbody.velocity = new Vector3(0, 0, 0);
            }

            base.OnTriggerEnter(InOther);

            if(ATargetVehicle.IsVehicleLocal())
            {
                ZpGameGlobals.m_ScriptCamera.m_IsUpdate = false;
                // Only the local player waits. Other vehicles get their exit velocity in the same
                // frame.
                yield return new WaitForSeconds(m_PreDelay);
                ZpGameGlobals.m_ScriptCamera.m_IsUpdate = true;
                ZpGameGlobals.m_ScriptCamera.MoveToCamera(m_TargetTransform.position);
                
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_WARP_CAMERA_EFFECT, ZpGameGlobals.GetVehicleLOCAL_OBJECT());
            }
            // Example: at 180 km/h with a default maximum of 150, the exit speed is 150. At 90, it
            // stays 90.
            float ExitSpeed = (ATargetVehicle.m_CurrentSpeedPerHourForward > ATargetVehicle.GetMaxSpeedKPHDefault()) ? 
											ATargetVehicle.GetMaxSpeedKPHDefault() : ATargetVehicle.m_CurrentSpeedPerHourForward;
            
			// The vehicle's forward matches the target rotation set above, unless it changed
			// during the wait.
			InOther.attachedRigidbody.velocity = ATargetVehicle.m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(ExitSpeed);
			
			// 선수 아이템워프
			if(ZpGameGlobals.OnMultiPlay())
			{
				ZpEventListener.Broadcast("SendTCP_UseItemWarpMoveTo" , ATargetVehicle.m_PlayerSlot, ATargetVehicle.m_Transform.position, ATargetVehicle.m_Transform.rotation, InOther.attachedRigidbody.velocity );
			}
			// Any running speed-up is cancelled before the new one starts.
			ATargetVehicle.CancelSpeedUp(true , 0 ,0);  // 워프 직후 워프속도를 날릴 수 있도록
			
			// 속도 증가
			ZpTriggerSpeedUp.Parameter Param = ZpTriggerSpeedUp.CreateSpeedUpParameter(   m_PecentOfSpeedUp , 
			                                                                                                                    ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedUpRatioPerHour) , 
			                                                                                                                    m_SpeedUpDuration ,Vector3.zero , ZpVehicleBase.BOOST.INSTANT , (int)is_body_effect_Type);
			
			// Runs on the vehicle's own MonoBehaviour, so the boost continues independently of
			// this portal.
			ATargetVehicle.StartCoroutine("CommandSpeedUp", Param );
        }
        yield return 0;
    }
}
