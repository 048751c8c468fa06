/*
 * Runs an upgraded hammer through the same THROW, LATENCY, SMASH, FAIL and DISAPEAR coroutine
 * chain as the basic hammer, with its own clips, sounds and notification types:
 * ITEM_HAMMER_UPGRADE_HITTED and the ...2 result events. The stop-priority test moves from Throw
 * to Start. Start fixes m_Priority at 2 and asks the target whether it can be stopped; if there is
 * no target, or the target refuses, it goes straight to DISAPEAR. Guarding is checked with
 * IsGuardUpgradItem. After a hit, SMASH waits one more fixed update before playing the hit sound.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

/////////////////////////////////////////////////////////////////////////////
// class  ZpPatternHammerUpgrade
/////////////////////////////////////////////////////////////////////////////
public class ZpPatternHammerUpgrade : ZpPatternItemBase
{
	public enum State
	{
		THROW,
		LATENCY,
		SMASH,
		FAIL,
		DISAPEAR
	}

	////////////////////////////////////////////////////////////////
	// public variables
	public float	m_SmashTimeOffset	= 1.5f;
	/// <summary>
	/// Seconds into SMASH for the guard check; it comes before the hit at m_SmashTimeOffset, 1.333
	/// &lt; 1.5.
	/// </summary>
	public float	m_GuardTimeOffset	= 1.333f;
	public float	m_EffectFailTimeOffset	= 1.0f;
	public string	m_AnimThrow				= "HammerFlyF2";
	public string	m_AnimSmash				= "HammerSmashF2";
	public string	m_AnimFail				= "HammerFail2";

	public GameObject m_EffectSmash;
	public float	m_LatencyTime;

	public GameObject m_EffectGuardFail;
	public GameObject m_EffectGodShieldFail;
	
	////////////////////////////////////////////////////////////////
	// private variables
	State		m_eState;
	private float m_buildup_value = 0.0f;
	////////////////////////////////////////////////////////////////
	// static methods
	/////////////////////////////////////////////////////////
	public static  void  Throw(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float buildupvalue)
	{
		Debug.LogError("ZpPatternHammerupgrade Throw()");
		// Spawned at the thrower's position and rotation; the component is configured before Unity
		// calls Start.
		GameObject objItem = (GameObject)GameObject.Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		
		ZpPatternHammerUpgrade pHammerUpgrade = objItem.GetComponent<ZpPatternHammerUpgrade>();
		
		if (pHammerUpgrade)
		{	
			pHammerUpgrade.m_ItemType		= BMItemType.HAMMER;
			pHammerUpgrade.m_Owner			= InOwner;
			pHammerUpgrade.FromVehicle		= InFromVehicle;
			pHammerUpgrade.TargetVehicle	= InTargetVehicle;
			pHammerUpgrade.m_buildup_value  = buildupvalue;
		}
		else
		{
			// Without the component the object cannot run any state, so it is removed.
			GameObject.Destroy(objItem);
		}

		//내가 타겟이면 타이핑 경고창을 내보낸다
		if( InTargetVehicle && InTargetVehicle.IsVehicleLocal() )
		{
			// Sent as soon as the hammer is thrown, before Start's priority test can end it.
			ZpEventListener.Broadcast("EVENT_UI_WARNING", InFromVehicle.m_PlayerSlot);
		}
	}
	
	/////////////////////////////////////////////////////////
	void		Start()
	{
		// For ToolState
		if( GlobalsPlayTool.bToolState )
		{
			// The tool path bypasses the priority test and starts in SMASH.
			SetNextState(State.SMASH);
			NextState();
		}
		else
		{
			// Replaces any priority set on the prefab before the target is asked.
			m_Priority = 2;
			
			// A missing target and a refusal both lead to DISAPEAR, which detaches and destroys
			// the object with no throw shown.
			if(TargetVehicle != null && TargetVehicle.EnableStop(m_Priority) )
			{
				SetNextState(State.THROW);
				NextState();
			}
			else
			{
				SetNextState(State.DISAPEAR);
				NextState();
			}
		}
	}
	/////////////////////////////////////////////////////////
	public override void	OnStop()
	{
		// DISAPEAR_STATE handles its own detach and destroy.
		if (m_eState == State.DISAPEAR)
		{
			return;
		}
		
		//현재 진행중인 COROUTINE
		string szState = m_eState.ToString()+"_STATE";
		StopCoroutine(szState);
		
		DetachTargetVehicle(gameObject);
		
		GameObject.Destroy(gameObject);
	}

	//////////////////////////////////////////////////////////////
	void 		NextState()
	{
		// The state name must match a private coroutine; for example, State.FAIL gives
		// "FAIL_STATE". A missing method makes GetMethod return null, and Invoke then throws.
		string coroutinename = m_eState.ToString()+"_STATE";
		var  method = this.GetType().GetMethod(coroutinename, BindingFlags.NonPublic  | BindingFlags.Instance);
		StartCoroutine((IEnumerator) method.Invoke(this, null));
	}
	//////////////////////////////////////////////////////////////
	public void SetNextState(State InNext)
	{
		// Only records the state; the running loop picks it up at its next fixed-update check.
		m_eState = InNext;
	}	
	
	//////////////////////////////////////////////////////////////
	// private methods
	IEnumerator		THROW_STATE()
	{
		// Throw
		
		
		//사용소리
		if( TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_UP_FLY);
		}
		
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime  = animation[m_AnimThrow].length;
		animation.CrossFade(m_AnimThrow);
		
		if( TargetVehicle && TargetVehicle.IsVehicleLocal() ) 
		{
			ZpVehicleNotify kNotify = new ZpVehicleNotify();
			kNotify.m_GameObject = TargetVehicle.gameObject;
			kNotify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_APPROACH);
			ZpNotificationCenter.instance.PostNotification( "VEHICLE_NOTIFICATION", kNotify );
		}
		
		// Follows the thrower until the throw clip's length has passed in real time.
		AttachFromVehicle(gameObject);
		
		while (m_eState == State.THROW)
		{	
			if (Time.realtimeSinceStartup - StartTime > AnimTime)
			{
				SetNextState(State.LATENCY);
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}
		
		DetachFromVehicle(gameObject);
		NextState();
	}
	IEnumerator		LATENCY_STATE()
	{
		// Hidden during the wait; SMASH or FAIL turns the renderers back on.
		ZpUtility.EnableRendererRecursive(gameObject, false);

		// 잠시 기다림.. 시간차 지연용?!  (참고로 이 Latency현상은 프레임당 이동속도 조정시 텀을 보정해주기 위해 발생하는듯..)
		yield return new WaitForSeconds(m_LatencyTime);

		//////////////////////////////////////////////////////////////////
		if( TargetVehicle)
		{
			SetNextState(State.SMASH);
		}
		else
		{
			if( FromVehicle != null )
			{
				ZpVehicleNotify kNotify = new ZpVehicleNotify();
				kNotify.m_GameObject = FromVehicle.gameObject;
				// No target is left, so the thrower gets ITEM_ANI_RESULT_FAIL2 before the hammer
				// disappears.
				kNotify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2);
				ZpNotificationCenter.instance.PostNotification( "VEHICLE_NOTIFICATION", kNotify );
			}
			
			SetNextState(State.DISAPEAR);
		}
		NextState();
	}
	IEnumerator		SMASH_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, true);
		
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation[m_AnimSmash].length;
		animation.CrossFade(m_AnimSmash, 0);
		bool IsSmashed = false;		// 찍기 여부
		bool IsCheckGuard = false;		// 방어여부 체크 여부
		GameObject SmashEffect = null;
		
		// Remains attached to the target until DISAPEAR or OnStop detaches it.
		AttachTargetVehicle(gameObject);
		
		while (m_eState == State.SMASH)
		{	
			if (TargetVehicle != null)
			{				
				// Guard 임팩트때(GuardTimeOffset) 가드가 있으면 가드가 있다고 방어 제스춰를 취함! 
				if( !IsCheckGuard && Time.realtimeSinceStartup - StartTime > m_GuardTimeOffset)
				{
					IsCheckGuard = true;
					
					// Either an upgrade guard or an active m_OnItemEffectBallon sends the hammer
					// to FAIL after notifying the target.
					if(TargetVehicle.IsGuardUpgradItem() || TargetVehicle.m_OnItemEffectBallon)
					{
						ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED, TargetVehicle.m_GameObj, m_buildup_value, 0.3f);
						
						// 방어 시 100% 망치 FAIL STATE로 넘김 ^^;
						SetNextState(State.FAIL);
						Debug.LogError("SMASH_STATE value is : " + m_buildup_value );
						break;
					}
					
				}
						
				// SmashTimeOffset 에서 아이템 사용
				if (!IsSmashed && Time.realtimeSinceStartup - StartTime > m_SmashTimeOffset)
				{
					// The listener is live only around SendNotify, so m_IsDefence below reflects
					// only responses made during that call.
					ZpEventListener.AddListener("SetIsItemDeffence",this);
					// 차량에게 이벤트 Hammer Hitted 전달.
					ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED, TargetVehicle.m_GameObj, m_buildup_value );
					ZpEventListener.RemoveListener("SetIsItemDeffence",this);
							
					if( !m_IsDefence )
					{
						TargetVehicle.StopNowAffectedPattern();
						// The target keeps this pattern only after an undefended hit; DISAPEAR
						// removes it.
						TargetVehicle.AddPattern(this);
				
						if (FromVehicle && FromVehicle.IsVehicleLocal())
						{
							SendSuccedMessage(BMItemType.HAMMER, TargetVehicle);
						}
				
						if( FromVehicle != null && FromVehicle.IsLocalSimulate() )
						{
							ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2, FromVehicle.m_GameObj );
						}
					}
					else
					{
						SetNextState(State.FAIL);
						break;
					}
				
					if(m_EffectSmash)
					{
						SmashEffect = (GameObject)GameObject.Instantiate(m_EffectSmash, transform.position, transform.rotation);
						
						ParticleEmitter[] ArrayEmitter = SmashEffect.GetComponentsInChildren<ParticleEmitter>();
						
						foreach( ParticleEmitter AEmitter in ArrayEmitter)
						{
							AEmitter.Emit();
						}
						
						// The effect is created at the hammer and then moved onto the target.
						SmashEffect.transform.position = TargetVehicle.transform.position;
					}
					
					// This yield sits inside the hit step. The hit sound and IsSmashed therefore
					// come one fixed update later, and the clip-end check below is skipped for
					// that step.
					yield return new WaitForFixedUpdate(); // 가볍게 동기화 한다. ^^
					
					if( ZpGameGlobals.m_ScriptSC && FromVehicle && FromVehicle.IsVehicleLocal() )
					{
						ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_USE, ZpItemHammer.m_DurationStop);
					}
					
					IsSmashed = true;
				}
				
			}
			
			// Checked after the hit step, so a smash clip shorter than 1.5 s ends without a hit.
			if (Time.realtimeSinceStartup - StartTime > AnimTime)
			{
				SetNextState(State.DISAPEAR);
				animation.Stop();
				break;
			}
			
			yield return new WaitForFixedUpdate();
		}				
		
		NextState();
	}
	IEnumerator		FAIL_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, true);
		
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation[m_AnimFail].length;
		animation.CrossFade(m_AnimFail, 0);

		bool IsShowEffect = false;
		// Uses the guard effect unless the target has m_OnItemEffectGodShield, which switches to
		// the god-shield effect and plays its sound.
		GameObject FailEffect = m_EffectGuardFail; 
		if( TargetVehicle && TargetVehicle.m_OnItemEffectGodShield ) 
		{
			FailEffect = m_EffectGodShieldFail;
			
			if( TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.GODGUARD_SUCCESS_HAMMER);
			}
		}

		while (m_eState == State.FAIL)
		{
			// 끔
			if (Time.realtimeSinceStartup - StartTime > AnimTime)
			{
				// Runs before the effect check, so a fail clip of 1.0 s or less ends before the
				// effect is emitted.
				SetNextState(State.DISAPEAR);
				animation.Stop();
				break;
			}
			
			// 이펙트 On
			if (!IsShowEffect && Time.realtimeSinceStartup - StartTime > m_EffectFailTimeOffset)
			{
				IsShowEffect = true;
				
				ZpUtility.EmitOneShotChildren(FailEffect);
			}
			
			yield return new WaitForFixedUpdate();
		}				
		
		NextState();
	}
	IEnumerator		DISAPEAR_STATE()
	{
		// Detaches, removes the pattern from the target, then destroys the object, in that order.
		DetachTargetVehicle(gameObject);
		
		// 삭제 됬으니까.. 차량에서도 Detach시키자.
		if(TargetVehicle != null) 
		{
			TargetVehicle.RemovePattern(this);
		}
		
		GameObject.Destroy(gameObject);
		
		yield break;
	}	
}
