/*
 * Flies vehicles along a parabola to m_TargetTransform. When a qualifying vehicle leaves the
 * trigger, OnTriggerExit records a JumpInfo, posts jump and career updates for the local player,
 * and starts CoroutineUpdateJumpTarget when the list goes from zero entries to one. Each fixed
 * step, the coroutine solves a parabolic velocity to the target and blends the rigidbody toward it
 * for m_SmoothTime. It then applies that velocity exactly and marks the entry for removal. Removed
 * entries clear the vehicle's m_OnJumpTarget, and the coroutine ends once the list is empty.
 * OnTriggerEnter only flags dragon-rush vehicles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerJumpTarget")]
public class ZpTriggerJumpTarget : ZpTrigger
{
	/// <summary>
	/// Flight state for one vehicle. m_IsDelete marks the entry during the foreach, and the entry
	/// is removed in a separate loop afterwards, because removing it inside foreach would break the
	/// enumeration.
	/// </summary>
	public class JumpInfo
	{
		public float m_StartHeight;
		public float m_ElaspedTime;
		
		public ZpVehicleBase m_FlyObject;
		public Rigidbody m_RigidBody;
		public Vector3 m_TargetPos;
		public bool m_IsDelete;
	}
	
	public float m_JumpHeight = 10.0f;
	public float m_RandomRidus = 1.0f;
	public bool m_NoInterpolate = false;				// 보간법 쓰지 않는 모드
	public float m_InterpolateRatio = 10.0f;				// 보간법 비율
	/// <summary>
	/// Scales the vehicle's local sideways component of the solved velocity. With 0, the vehicle
	/// keeps only its up and forward parts.
	/// </summary>
	public float m_TargetFollowWeight = 0.0f;
	public float m_SmoothTime = 0.25f;					// 보간법 완료 시간
	public Transform m_TargetTransform;
	
	/// <summary>
	/// Flat heading from this trigger to the target. The vehicle's forward is slerped toward it
	/// during flight.
	/// </summary>
	private Vector3 m_ForwardVector;				// 벨로시이 포워드 
	
	private float m_Grivity = 30.0f;
	
	public List<JumpInfo> m_JumpInfo;
	
	void Start()
	{
		m_JumpInfo = new List<JumpInfo>();
		// Requires m_TargetTransform. If the target is straight above, normalizing leaves a zero
		// vector.
		m_ForwardVector = m_TargetTransform.position - gameObject.transform.position;
		m_ForwardVector.y = 0;
		m_ForwardVector.Normalize();
		
		// With the default value, the effective blend time becomes 0.30 s.
		m_SmoothTime += 0.05f;
		m_strCullingCheckObjName = "BoostZoneInFrame";
		m_strPrefabName_HighLightPointObj = "prefabHighLightPoint";
		
		AddCareerConditionForGuide( ConditionType.JUMP_COUNT , true );
	}
	
	/// <summary>
	/// Resets the highlight root rotation and scales the highlight object to 1.5 times its size.
	/// </summary>
	public override ZpHighLightPointObj LinkHighLightPointObj()
	{
		ZpHighLightPointObj AHighLightObj = base.LinkHighLightPointObj();

		if(AHighLightObj != null)
		{
			AHighLightObj.Root.localEulerAngles = Vector3.zero;
			AHighLightObj.transform.localScale = Vector3.one * 1.5f;
		}
		
		return AHighLightObj;
	}
	
	
	IEnumerator CoroutineUpdateJumpTarget()
	{		
		// The loop ends when the list empties. A later OnTriggerExit starts it again when the
		// count returns to 1.
		while (m_JumpInfo.Count > 0)
		{	
			foreach (JumpInfo AInfo in m_JumpInfo)
			{
				if (AInfo.m_IsDelete)
				{
					continue;
				}
				
				if(AInfo.m_FlyObject.m_OnWarp)			// 워프중이면 종료
				{
					AInfo.m_IsDelete = true;
					continue;	
				}
				
				if (AInfo.m_RigidBody)
				{
					// Advances by fixedDeltaTime because each pass waits for the next fixed
					// update.
					AInfo.m_ElaspedTime += Time.fixedDeltaTime;			// Fixed Update로 가면서 체인지...	
				
			
					Vector3 CalcVelocity;

					Vector3 VelYZElement;
					if (m_NoInterpolate)
					{
						// One-shot mode: the velocity is set on the first tick, the vehicle is
						// nudged up 0.1, and the entry is deleted immediately.
						CalcVelocity = ZpUtility.CalculateVelocityParabolicMotion(AInfo.m_FlyObject.transform.position, AInfo.m_TargetPos, m_JumpHeight, m_Grivity);
						AInfo.m_FlyObject.transform.position += new Vector3(0.0f, 0.1f, 0.0f);
						VelYZElement = AInfo.m_FlyObject.transform.InverseTransformDirection(CalcVelocity);
						VelYZElement = new Vector3(VelYZElement.x * m_TargetFollowWeight, VelYZElement.y, VelYZElement.z);
						CalcVelocity = AInfo.m_FlyObject.transform.TransformDirection(VelYZElement);
						if(!AInfo.m_RigidBody.isKinematic)
						{
							AInfo.m_RigidBody.velocity  = CalcVelocity;
						}
						AInfo.m_IsDelete = true;

					}
					else
					{
						// Subtracts the height already gained. Example: starting at y 2 and now at
						// y 6 with m_JumpHeight 10, the parabola is solved for 4 more.
						float AppliedHeigth = AInfo.m_FlyObject.transform.position.y - AInfo.m_StartHeight;	
						CalcVelocity = ZpUtility.CalculateVelocityParabolicMotion(AInfo.m_FlyObject.transform.position, AInfo.m_TargetPos, m_JumpHeight - AppliedHeigth, m_Grivity);

						VelYZElement = AInfo.m_FlyObject.transform.InverseTransformDirection(CalcVelocity);
						VelYZElement = new Vector3(VelYZElement.x * m_TargetFollowWeight, VelYZElement.y, VelYZElement.z);
						CalcVelocity = AInfo.m_FlyObject.transform.TransformDirection(VelYZElement);	
						
						// Writes to velocity are skipped when the body is kinematic or any
						// component of the result is NaN.
						if(!AInfo.m_RigidBody.isKinematic && !float.IsNaN(CalcVelocity.x) && !float.IsNaN(CalcVelocity.y) && !float.IsNaN(CalcVelocity.z) )
						{
							
							// Example blend factor: with fixedDeltaTime 0.02, ratio 10, elapsed
							// 0.15 and smooth time 0.30, it is 0.02·10·0.5 = 0.1, and 0.2 under
							// dragon rush.
							AInfo.m_RigidBody.velocity = Vector3.Lerp(AInfo.m_RigidBody.velocity, CalcVelocity, Time.fixedDeltaTime * m_InterpolateRatio * ((AInfo.m_ElaspedTime > m_SmoothTime) ? 1.0f : AInfo.m_ElaspedTime / m_SmoothTime) * ((AInfo.m_FlyObject.m_OnItemEffectDragonRush) ? 2.0f : 1.0f));
						}
						AInfo.m_FlyObject.transform.forward = Vector3.Slerp(AInfo.m_FlyObject.transform.forward, m_ForwardVector, Time.fixedDeltaTime);	
						// Finishes once the blend time passes, or at once if physics is off for a
						// vehicle without dragon rush, and snaps to the solved velocity.
						if (AInfo.m_ElaspedTime > m_SmoothTime
							|| (!AInfo.m_FlyObject.m_OnItemEffectDragonRush && !ZpGameGlobals.IsPhysicsEnabled(AInfo.m_FlyObject.m_GameObj)))
						{
							if(!AInfo.m_RigidBody.isKinematic && !float.IsNaN(CalcVelocity.x) && !float.IsNaN(CalcVelocity.y) && !float.IsNaN(CalcVelocity.z) )
							{
								AInfo.m_RigidBody.velocity = CalcVelocity;
							}
							AInfo.m_IsDelete = true;
						}	
					}
				}
			}
				
			// Index loop that advances only when nothing is removed, so no entry is skipped.
			for (int i = 0; i < m_JumpInfo.Count; )
			{
				JumpInfo AInfo = m_JumpInfo[i];
				if (AInfo.m_IsDelete)
				{
					AInfo.m_FlyObject.m_OnJumpTarget = false;
					m_JumpInfo.RemoveAt(i);
				}
				else
				{
					++i;
				}
			}
			
			yield return new WaitForFixedUpdate();
		}
	}
	
	/// <summary>
	/// Dragon-rush vehicles that are not warping and not already tracked are only flagged here.
	/// Their flight is started by OnTriggerExit.
	/// </summary>
	public void OnTriggerEnter( Collider InOther )
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate)
		{
			ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(AVehicleScript == null || !AVehicleScript.m_OnItemEffectDragonRush || AVehicleScript.m_OnWarp)		// 드래곤 러쉬 아이템일 경우만 이 루트로 JumpTarget에 적용된다.		// 워프중에도 Jump에 적용되면 안된다.. (Jump - 부스터  )
				return;
			
			for (int i = 0 ; i < m_JumpInfo.Count ; i++)
			{
				if (m_JumpInfo[i].m_FlyObject == AVehicleScript)
					return;
			}
			AVehicleScript.m_OnJumpTarget = true;
		}
	}
	
	public void OnTriggerExit( Collider InOther )
	{
		bool IsLocalSimulate = InOther.attachedRigidbody != null && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);
		
		if (IsLocalSimulate)
		{
			ZpVehicleBase AVehicleScript = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			// Warping vehicles are skipped, and so are vehicles with physics off unless they are
			// in dragon rush.
			if(AVehicleScript == null || AVehicleScript.m_OnWarp || (!AVehicleScript.m_OnItemEffectDragonRush && !ZpGameGlobals.IsPhysicsEnabled(AVehicleScript.gameObject)))	// 워프중에도 Jump에 적용되면 안된다.. (Jump - 부스터  )
				return;
			
			for (int i = 0 ; i < m_JumpInfo.Count ; i++)
			{
				if (m_JumpInfo[i].m_FlyObject == AVehicleScript)
					return;
			}
			
			// The jump notification and the career count apply only to the local player's vehicle.
			if(ZpGameGlobals.IsLocalPlayerGameObject(InOther.attachedRigidbody.gameObject))
			{
				ZpVehicleNotify ANotify 		= new ZpVehicleNotify();
				ANotify.m_GameObject 			= ZpGameGlobals.GetVehicleLOCAL_OBJECT();
				ANotify.m_Event					= ZpVehicleEvent.Create(ZpVehicleEvent.Type.JUMP);
				ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", ANotify);
				
				// 커리어
				if( ZpCareerManager.IsCareerModeGame() )
				{
					ZpCareerManager.instance.UpdateConditionData( ConditionType.JUMP_COUNT ,null, false );					
				}
			}
			
			if(ZpGameGlobals.m_ScriptGM != null)
			{
				// DontRequireReceiver means no error is raised if the game master has no
				// PlayBoosterInstant method.
				ZpGameGlobals.m_ScriptGM.SendMessage("PlayBoosterInstant", SendMessageOptions.DontRequireReceiver);				
			}
			
			// 터지 진입시 힘이 0이면 안됨....이상한 방향으로 도착함....
			if(!InOther.attachedRigidbody.isKinematic)
			{
				if(InOther.attachedRigidbody.velocity.y < Mathf.Epsilon)
				{
					InOther.attachedRigidbody.velocity = new Vector3( InOther.attachedRigidbody.velocity.x, Mathf.Epsilon, InOther.attachedRigidbody.velocity.z);							
				}
			}
			
			JumpInfo AFlyInfo = new JumpInfo();
			AFlyInfo.m_ElaspedTime = 0;
			AFlyInfo.m_FlyObject = AVehicleScript;
			AFlyInfo.m_RigidBody = InOther.attachedRigidbody;
			AFlyInfo.m_StartHeight = AFlyInfo.m_FlyObject.transform.position.y;
			AFlyInfo.m_TargetPos = m_TargetTransform.position;
			AFlyInfo.m_IsDelete = false;
			// Spin and steering are cleared so the vehicle enters the arc without turning.
			AFlyInfo.m_RigidBody.angularVelocity = Vector3.zero;

			m_JumpInfo.Add(AFlyInfo);
			AVehicleScript.m_OnJumpTarget = true;
			AVehicleScript.m_CurrentSteer = 0.0f;
			
			if (m_JumpInfo.Count == 1)		// 코루틴 중복 방지를 위해서 0에서 1(이전까지 0인상태로 들어옴으로)일때 코루틴 실행하도록 합니다.
			{
				StartCoroutine("CoroutineUpdateJumpTarget");
			}
			
			base.OnTriggerEnter(InOther);
		}
	}
	
}
