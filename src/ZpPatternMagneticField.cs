/*
 * Spawns a magnetic field item at a vehicle, keeps it locked to that vehicle's transform every
 * frame, and runs a two-step coroutine state machine. Start sizes the sphere trigger to
 * m_CaptureRadius, sets ACTIVATE, and NextState runs the matching state method as a coroutine.
 * ACTIVATE captures for m_LifeTime seconds and then switches to DISAPEAR, which turns off the
 * trigger, waits m_EffectTime and destroys the object. While capturing, other vehicles entering
 * the trigger receive a hit notification if they are not guarded, not physics-disabled and not
 * teammates. The owner then reports success unless m_IsDefence is set.
 */
using System;
using System.Collections;
using System.Reflection;
using UnityEngine;

public class ZpPatternMagneticField : ZpPatternItemBase
{
	public enum State
	{
		ACTIVATE = 0, 
		DISAPEAR = 1, 
	}
	
	public float m_CaptureRadius = 13f;
	
	private float m_LifeTime = 0.4f;
	private float m_EffectTime = 1.4f;
	private float m_DispearTime = 1f;
	
	private ZpPatternMagneticField.State m_eState;
	private Vector3 m_Normal;
	private bool m_IsCaptureState = false;
	private bool m_Upgrade = false;

	private SphereCollider	AMagneticField;
	private Transform		_Trans;
	private float  m_buildupvalue;
	public ZpPatternMagneticField() {}
	
	/// <summary>
	/// Returns silently on a null prefab or vehicle, and destroys the new instance if the prefab
	/// lacks this component, so only configured fields survive.
	/// </summary>
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, bool IsUpgrade, float buildupvalue)
	{
		if (null == InPrefab || null == InFromVehicle)
		{
			return;
		}
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternMagneticField] - Spawn.InPrefab;" + InPrefab);
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternMagneticField] - Spawn.InFromVehicle;" + InFromVehicle);
		
		// NOTE: It's a weird setup don't you think? If InZpItem.instantiate(), It does not work.
		GameObject AIcescrew = (GameObject)UnityEngine.Object.Instantiate(
			InPrefab,
			InFromVehicle.transform.position, InFromVehicle.transform.rotation
		);
		
		ZpPatternMagneticField stateScript = AIcescrew.GetComponent<ZpPatternMagneticField>();
		if (stateScript)
		{
			stateScript.m_ItemType = BMItemType.MAGNETIC_FIELD;
			stateScript.FromVehicle = InFromVehicle;
			stateScript.m_Upgrade = IsUpgrade;
			stateScript.m_buildupvalue = buildupvalue;
		}
		else
		{
			UnityEngine.Object.Destroy(AIcescrew);
		}
	}
	
	// 다음에 할일을 찾는다.
	private void NextState()
	{
		// Each State value needs a private instance method named after it plus "_STATE" that
		// returns IEnumerator, for example ACTIVATE gives ACTIVATE_STATE. Renaming either side
		// makes the lookup return null and the invoke fail.
		string strFunctionName = m_eState.ToString() + "_STATE";
		MethodInfo mi = this.GetType().GetMethod(
			strFunctionName, BindingFlags.Instance | BindingFlags.NonPublic
		);
		
		StartCoroutine((IEnumerator)mi.Invoke(this, null));
	}
	
	public void SetNextState(ZpPatternMagneticField.State InNext)
	{
		m_eState = InNext;
	}
	
	private void Start()
	{
		_Trans = transform;
		AMagneticField = gameObject.GetComponent<SphereCollider>();
		if(AMagneticField)
		{
			AMagneticField.radius = m_CaptureRadius;
			AMagneticField.enabled = true;
		}
		SetNextState(State.ACTIVATE);
		NextState();
	}
	
	public override void Update()
	{
		base.Update();
		// Depends on Spawn having set FromVehicle before the first frame; the field then follows
		// its owner instead of staying at the spawn point.
		_Trans.position = FromVehicle.m_Transform.position;
		_Trans.rotation = FromVehicle.m_Transform.rotation;
	}
	
	private IEnumerator ACTIVATE_STATE()
	{
		float StartTime = Time.time;
		
		m_IsCaptureState = true;
		
		if(FromVehicle && FromVehicle.IsVehicleLocal())
		{
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ICEBALL_BOMB);
			}
		}
		
		// 보호막 투사 시간 동안 유지.
		SetOptionalEffectState(true);
		// Polls once per fixed step, so with m_LifeTime 0.4 the switch to DISAPEAR happens on the
		// first step more than 0.4 s after start.
		while(m_eState == State.ACTIVATE)
		{
			if (Time.time - StartTime > m_LifeTime)
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			yield return new WaitForFixedUpdate();
		}
		
		// Also runs whatever state SetNextState set from outside, since any state change ends the
		// loop.
		NextState();
	}

	private IEnumerator DISAPEAR_STATE()
	{
		AMagneticField.enabled = false;
		m_IsCaptureState = false;
		
		// Total lifetime is about 0.4 + 1.4 = 1.8 s with the default values.
		yield return new WaitForSeconds(m_EffectTime);
		
		UnityEngine.Object.Destroy(gameObject);
	}
	
	private void OnTriggerEnter(Collider InOther)
	{
		// The vehicle is resolved through the collider's rigidbody, so colliders without one are
		// ignored.
		if (null == InOther.attachedRigidbody) return;

		ZpVehicleBase AOtherVehicle = 
		ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);

		// '차'가 아닌 것, 나 자신을 무시한다.
		if ((null == AOtherVehicle) ||
			(FromVehicle == AOtherVehicle)) return;

		// 방어아이템이 있는지 확인.
		bool currentGuard = AOtherVehicle.IsGuardItem();
		
		// 투사체 막기 이펙트와 함께 끝
		if(currentGuard)
		{
			ZpVehicleNotify.SendNotify(
				ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT, 
				AOtherVehicle.m_GameObj
			);
		}
		
		if ((null != InOther.attachedRigidbody)&&
			!AOtherVehicle.m_OnPhysicsDisable &&
			!currentGuard && 
			m_IsCaptureState)
		{
			
			if (null != ZpGameGlobals.m_ScriptGM)
			{
				bool IsSameTeam = ZpGameGlobals.m_ScriptGM.IsSameTeam(AOtherVehicle, FromVehicle);
				if(IsSameTeam)
				{
					return;
				}
			}
			
			// Set to 1 for any vehicle other than the owner and passed as the notify's last
			// argument.
			int bSelf = 0;
			if(AOtherVehicle != FromVehicle)
			{
				bSelf = 1;
			}
			
			// The listener is registered only for the duration of the hit notify, so only events
			// raised during that call reach this object.
			ZpEventListener.AddListener("SetIsItemDeffence",this);
			ZpVehicleNotify.SendNotify(
				ZpVehicleEvent.Type.ITEM_MAGENTICFIELD_HITTED, 
				AOtherVehicle.m_GameObj, m_buildupvalue, bSelf
			);
			ZpEventListener.RemoveListener("SetIsItemDeffence",this);
			
			// 성공처리.
			if (false == m_IsDefence && null != FromVehicle)
			{
				// '기믹'의 타격 성공 여부를 보낸다. 
				if(FromVehicle.IsVehicleLocal())
				{
					if(AOtherVehicle != FromVehicle)
					{
						SendSuccedMessage(BMItemType.MAGNETIC_FIELD, AOtherVehicle);
					}
				}
				// The success animation is sent only where the owner is simulated locally.
				if (FromVehicle.IsLocalSimulate())
				{
					ZpVehicleNotify.SendNotify(
						ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, 
						FromVehicle.m_GameObj
					);
				}
			}
		}
	}
}
