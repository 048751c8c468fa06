/*
 * Drives a thrown hammer item as a chain of coroutine states: THROW follows the thrower, LATENCY
 * hides it, SMASH strikes the target, FAIL plays a blocked strike, and DISAPEAR tears it down.
 * Throw creates and configures the instance, and Unity's Start then enters the first state. Each
 * state coroutine loops on fixed updates while m_eState still names it, then calls NextState,
 * which starts the coroutine for whatever state was set last. Phase lengths are measured with
 * Time.realtimeSinceStartup, so Time.timeScale does not stretch them; only the LATENCY wait uses
 * WaitForSeconds.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

/////////////////////////////////////////////////////////////////////////////
// class  ZpPatternHammer
/////////////////////////////////////////////////////////////////////////////
public class ZpPatternHammer : ZpPatternItemBase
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
	/// Seconds into SMASH when guard items are checked. With the defaults it comes before
	/// m_SmashTimeOffset (1.1 &lt; 1.5), so a guarded target goes to FAIL before any hit is sent.
	/// </summary>
	public float	m_GuardTimeOffset	= 1.1f;
	public float	m_EffectFailTimeOffset	= 1.0f;
	public string	m_AnimThrow				= "HammerFlyF1";
	public string	m_AnimSmash				= "HammerSmashF1";
	public string	m_AnimFail				= "HammerFailF1";
	public GameObject m_EffectSmash;
	public float	m_LatencyTime;

	public GameObject m_EffectGuardFail;		
	public GameObject m_EffectGodShieldFail;
	
	////////////////////////////////////////////////////////////////
	// private variables
	State		m_eState;
	/// <summary>
	/// Passed along with each ITEM_HAMMER_HITTED notification sent from SMASH; only Throw sets it.
	/// </summary>
	private float m_buildup_value = 0.0f;
	////////////////////////////////////////////////////////////////
	// static methods
	/////////////////////////////////////////////////////////
	public static  void  Throw(GameObject InPrefab, ZpItemBase InOwner, ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle, float buildupvalue)
	{
		// Unity calls Start only after this method returns, so the fields filled in below are in
		// place when the state chain begins.
		GameObject objItem = (GameObject)GameObject.Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		
		ZpPatternHammer pHammer = objItem.GetComponent<ZpPatternHammer>();
		
		if (pHammer)
		{	
			pHammer.m_ItemType		= BMItemType.HAMMER;
			pHammer.m_Owner			= InOwner;
			pHammer.FromVehicle		= InFromVehicle;
			pHammer.TargetVehicle	= InTargetVehicle;
			pHammer.m_buildup_value = buildupvalue;
			
			// The target refuses to be stopped at this hammer's m_Priority, so the new object is
			// destroyed instead of being thrown.
			if( false == InTargetVehicle.EnableStop(pHammer.m_Priority) )
			{
				// 우선행동이 정지시키고 있기때문에 실행하지 않는다.
				GameObject.Destroy(objItem);
			}
		}
		else
		{
			GameObject.Destroy(objItem);
		}

		//내가 타겟이면 타이핑 경고창을 내보낸다
		if( InTargetVehicle && InTargetVehicle.IsVehicleLocal() )
		{
			// This check is outside the branches above, so the local target is warned even when
			// the hammer was just destroyed.
			ZpEventListener.Broadcast("EVENT_UI_WARNING", InFromVehicle.m_PlayerSlot);
		}
	}
	
	////////////////////////////////////////////////////////////////
	// protected methods
	////////////////////////////////////////////////////////////////
	// public methods
	/////////////////////////////////////////////////////////
	void		Start()
	{
		// For ToolState
		if( GlobalsPlayTool.bToolState )
		{
			// The tool path skips THROW and LATENCY and starts directly in SMASH.
			SetNextState(State.SMASH);
			NextState();
		}
		else
		{
			SetNextState(State.THROW);
			NextState();
		}
	}
	/////////////////////////////////////////////////////////
	public override void	OnStop()
	{
		// DISAPEAR_STATE already detaches and destroys the object, so a stop in that state does
		// nothing more.
		if (m_eState == State.DISAPEAR)
		{
			return;
		}
		
		//현재 진행중인 COROUTINE
		string szState = m_eState.ToString()+"_STATE";
		StopCoroutine(szState);
		
		if( TargetVehicle != null )
		{
			// Called on any stop outside DISAPEAR, whether or not a hit was applied yet.
			TargetVehicle.StopVehicleFlatten();
		}
		
		DetachTargetVehicle(gameObject);
		
		GameObject.Destroy(gameObject);
	}

	//////////////////////////////////////////////////////////////
	void 		NextState()
	{
		// Maps the state to its coroutine by name; for example, State.SMASH gives "SMASH_STATE".
		// Each enum value needs a private instance method with exactly that name: otherwise
		// GetMethod returns null and the Invoke call throws.
		string coroutinename = m_eState.ToString()+"_STATE";
		var  method = this.GetType().GetMethod(coroutinename, BindingFlags.NonPublic  | BindingFlags.Instance);
		StartCoroutine((IEnumerator) method.Invoke(this, null));
	}
	//////////////////////////////////////////////////////////////
	public void SetNextState(State InNext)
	{
		// Only records the state. A running state loop notices the change at its next fixed-update
		// check, leaves its loop and calls NextState itself.
		m_eState = InNext;
	}	

	//////////////////////////////////////////////////////////////
	// private methods
	//////////////////////////////////////////////////////////////
	IEnumerator		THROW_STATE()
	{
		//사용소리
		if( TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_FLY);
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
			
		// Rides with the thrower for the length of the throw clip. For a 0.8 s clip, LATENCY is
		// chosen at the first fixed update after 0.8 s of real time.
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
		// The hammer stays invisible through the wait; SMASH and FAIL turn its renderers back on.
		ZpUtility.EnableRendererRecursive(gameObject, false);

		// 시간차 (참고로 이 Latency현상은 프레임당 이동속도 조정시 텀을 보정해주기 위해 발생하는듯..)
		yield return new WaitForSeconds(m_LatencyTime);

		//////////////////////////////////////////////////////////////////
		if( TargetVehicle)
		{
			// 대상이 있으면 스매시 실행
			SetNextState(State.SMASH);
		}
		else
		{
			// The target is gone after the wait. The thrower gets an ITEM_ANI_RESULT_FAIL1
			// notification, and the hammer is removed without a hit.
			SetNextState(State.DISAPEAR);
			if( FromVehicle != null )
			{
				ZpVehicleNotify kNotify = new ZpVehicleNotify();
				kNotify.m_GameObject = FromVehicle.gameObject;
				kNotify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1);
				ZpNotificationCenter.instance.PostNotification( "VEHICLE_NOTIFICATION", kNotify );
			}
		}
		NextState();
	}
	IEnumerator		SMASH_STATE()
	{
		ZpUtility.EnableRendererRecursive(gameObject, true);
		
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation[m_AnimSmash].length;
		// A fade time of 0 switches to the smash clip at once instead of blending.
		animation.CrossFade(m_AnimSmash, 0);
		bool IsSmashed = false;			// 찍기 여부
		bool IsCheckGuard = false;		// 방어여부 체크 여부
		GameObject SmashEffect = null;
		
		// Stays attached to the target until DISAPEAR or OnStop detaches it.
		AttachTargetVehicle(gameObject);
		
		while (m_eState == State.SMASH)
		{	
			if (TargetVehicle != null)
			{				
				// Guard 임팩트때(GuardTimeOffset) 가드가 있으면 가드가 있다고 방어 제스춰를 취함! 
				if( !IsCheckGuard && Time.realtimeSinceStartup - StartTime > m_GuardTimeOffset)
				{
					IsCheckGuard = true;

					// A guard item or an active m_OnItemEffectBallon blocks the hammer. The target
					// is still notified, then the hammer plays FAIL.
					if(TargetVehicle.IsGuardItem() || TargetVehicle.m_OnItemEffectBallon)
					{
						ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HAMMER_HITTED, TargetVehicle.m_GameObj, m_buildup_value, 0.3f);
						
						// 방어 시 100% 망치 FAIL STATE로 넘김 ^^;
						SetNextState(State.FAIL);
						break;
					}
				}
				
				
				// SmashTimeOffset 에서 아이템 사용
				if (!IsSmashed && Time.realtimeSinceStartup - StartTime > m_SmashTimeOffset)
				{
					// The listener is registered only while SendNotify runs, so the m_IsDefence
					// check below sees only what happened during that call.
					ZpEventListener.AddListener("SetIsItemDeffence",this);
					// 차량에게 이벤트 Hammer Hitted 전달.
					ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_HAMMER_HITTED, TargetVehicle.m_GameObj, m_buildup_value );
					ZpEventListener.RemoveListener("SetIsItemDeffence",this);
					
					if( !m_IsDefence )
					{
						TargetVehicle.StopNowAffectedPattern();
						
						// The target keeps this pattern only after an undefended hit; DISAPEAR
						// removes it again.
						TargetVehicle.AddPattern(this);
						
						if (FromVehicle && FromVehicle.IsVehicleLocal())
						{
							SendSuccedMessage(BMItemType.HAMMER, TargetVehicle);
						}
						
						if( FromVehicle != null && FromVehicle.IsLocalSimulate() )
						{
							ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1, FromVehicle.m_GameObj );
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

						// The effect is spawned at the hammer and then moved onto the target's
						// position.
						SmashEffect.transform.position = TargetVehicle.transform.position;
					}

					if( ZpGameGlobals.m_ScriptSC && FromVehicle && FromVehicle.IsVehicleLocal() )
					{
						ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.HAMMER_USE, ZpItemHammer.m_DurationStop);
					}
					
					// Set whether or not an effect or sound played, so the hit is applied at most
					// once per smash.
					IsSmashed = true;
				}
				
			}
			
			// Checked after the hit step, so a smash clip shorter than m_SmashTimeOffset, say 1.4
			// s against 1.5 s, ends in DISAPEAR with no hit sent.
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
		
		// The guard effect is the default; a target with m_OnItemEffectGodShield gets the
		// god-shield effect and its sound instead.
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
				// This end check runs before the effect check. A fail clip no longer than
				// m_EffectFailTimeOffset (1.0 s by default) therefore ends without ever emitting
				// the effect.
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
		
		// Detaching comes first, then the target drops the pattern, and the object is destroyed
		// last.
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
