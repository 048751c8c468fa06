/*
 * Runs a guard sphere that rides on a vehicle and absorbs a limited number of item hits within a
 * time limit. Spawn clones the prefab and fills in owner, duration, count and upgrade flag; Start
 * records the sphere on the vehicle and NextState starts ACTIVE_STATE, later DISAPEAR_STATE, by
 * name. Each accepted hit lowers m_ActiveTimes, sends a guard-success notice and may replay the
 * hit effect, and the sphere leaves ACTIVE once the count is below 1 or the duration runs out. The
 * upgrade flag chooses which vehicle flag is set and whether upgraded hits are absorbed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;



[Serializable]
public class ZpPatternGuardSphere : ZpPatternItemBase
{
    public float m_HitEffectTime = 0.5f;

    public GameObject m_HitEffect;
	public GameObject m_HitEffectSub;

	public GameObject m_OnEffect1;
	public GameObject m_OnEffect2;

	public GameObject m_OffEffect1;
	public GameObject m_OffEffect2;

	public enum State
		{
			ACTIVE,
			DISAPEAR,
		};

	/// <summary>
	/// Real seconds the hidden sphere is kept after the one second wait in DISAPEAR_STATE, before
	/// it is detached and destroyed.
	/// </summary>
	private const float		m_DestroyDelay							= 4.0f;

	private State			m_eState;

	private float			m_ActiveDuration;
	/// <summary>
	/// Hits left to absorb; Guard lowers it by one per accepted hit. E.g. spawned with 2, the
	/// second hit takes it to 0, ACTIVE_STATE moves to DISAPEAR at its next fixed step and
	/// CoroutineHitEffect hides the sphere after its wait.
	/// </summary>
	private int				m_ActiveTimes;
	/// <summary>
	/// Chooses between the plain and upgrade vehicle flags and decides whether upgraded hits are
	/// absorbed.
	/// </summary>
	private bool				m_Upgraded;

	/// <summary>
	/// Returns when either argument is null. Fields are set after Instantiate and before Unity
	/// calls Start; a prefab without this component is destroyed at once.
	/// </summary>
	public static void Spawn( GameObject InPrefab, ZpVehicleBase InFromVehicle, float InDuration, int InTimes, bool IsUpgrade )
	{
		if( InPrefab == null || InFromVehicle == null )
		{
			return;
		}

		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGuardSphere] - Spawn.InPrefab;" + InPrefab );
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGuardSphere] - Spawn.InFromVehicle;" + InFromVehicle );

		GameObject		AObj			= (GameObject)GameObject.Instantiate( InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation );
		ZpPatternGuardSphere	Pattern		= AObj.GetComponent<ZpPatternGuardSphere>();

		if( Pattern )
		{
			Pattern.m_ItemType		= BMItemType.GUARD;
			Pattern.FromVehicle		= InFromVehicle;
			Pattern.m_ActiveDuration		= InDuration;
			Pattern.m_ActiveTimes			= InTimes;
			Pattern.m_Upgraded				= IsUpgrade;
		}
		else
		{
			UnityEngine.Object.Destroy( AObj );
		}
	}

	/// <summary>
	/// Ignored while the component is disabled. Plain hits and the defense-effect event are always
	/// guarded; their upgraded forms are guarded only by an upgraded sphere and otherwise leave the
	/// count unchanged. Unlisted events pass through.
	/// </summary>
	private void ProcessVehicleEvent( ZpVehicleEvent InEvent )
	{
		if( !enabled )
		{
			return;
		}
		switch( InEvent.m_Type )
		{
		case ZpVehicleEvent.Type.ITEM_MISSILE_HITTED:
		case ZpVehicleEvent.Type.ITEM_MISSILE_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_HAMMER_HITTED:
		case ZpVehicleEvent.Type.ITEM_TURTLE_HITTED:
		case ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_ICE_FIELD_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_THUNDER_HITTED:
		case ZpVehicleEvent.Type.ITEM_HIT_DEFENSE_EFFECT:
			Guard( InEvent.m_Type );
			break;
		case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_THUNDER_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_UPGRADE_HIT_DEFENSE_EFFECT:
			if( m_Upgraded )
			{
				Guard( InEvent.m_Type );
			}
			break;
		}
	}

	/// <summary>
	/// The count drops before the vehicle check, so a hit is counted even when no notice or effect
	/// follows. The effect restarts only while its renderer is off, so overlapping hits share one
	/// effect.
	/// </summary>
	private void Guard( ZpVehicleEvent.Type ItemType )
	{
		--m_ActiveTimes;
		if( FromVehicle != null )
		{
			ZpVehicleNotify.SendNotify( ZpVehicleEvent.Type.ITEM_ANI_RESULT_GUARD_SUCCESS, FromVehicle.m_GameObj );	//Notify

			if( ZpGameGlobals.m_ScriptSC && FromVehicle && FromVehicle.IsVehicleLocal() )
			{
				ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( FromVehicle.m_ClassSound, SOUND_FX.BOY_GUARDSUCCESS, 0.1f );
			}

			if( m_HitEffect )
			{
				Renderer	ARenderer	= m_HitEffect.GetComponent<Renderer>();

				if( ARenderer )
				{
					if( !ARenderer.enabled )
					{
						StartCoroutine( "CoroutineHitEffect", ItemType );
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the hit renderer, bursts the sub particles and plays any animation, then after
	/// m_HitEffectTime undoes them; if the count is below 1 by then, every renderer under the
	/// sphere is turned off as well.
	/// </summary>
	private IEnumerator CoroutineHitEffect( ZpVehicleEvent.Type ItemType )
	{
		Renderer	ARenderer	= m_HitEffect.GetComponent<Renderer>();

		if( ARenderer )
		{
			ARenderer.enabled		= true;
		}

		ParticleEmitter	hitEffect	= null;

		if( m_HitEffectSub )
		{
			hitEffect	= m_HitEffectSub.GetComponent<ParticleEmitter>();

			if( hitEffect )
			{
				hitEffect.Emit();
			}
		}

		if( m_HitEffect.animation )
		{
			m_HitEffect.animation.Play();
		}

		yield return new WaitForSeconds( m_HitEffectTime );

		if( m_ActiveTimes < 1 )
		{
			ZpUtility.EnableRendererRecursive( gameObject, false );
		}

		if( ARenderer )
		{
			ARenderer.enabled = false;
		}
		if( hitEffect )
		{
			hitEffect.emit	= false;
		}

		if( m_HitEffect.animation )
		{
			m_HitEffect.animation.Stop();
		}
	}

	/// <summary>
	/// Returns when already disappearing so only one DISAPEAR_STATE runs; the state change also
	/// ends the ACTIVE_STATE loop without a second NextState.
	/// </summary>
	public override void OnStop()
	{
		if( m_eState == State.DISAPEAR )
		{
			return;
		}
		SetNextState(State.DISAPEAR);
		NextState();
	}

	private void Start()
	{
		if( FromVehicle )
		{
			FromVehicle.m_ItemAffectedGuard	= this;
		}
		SetNextState(State.ACTIVE);
		NextState();
	}

	/// <summary>
	/// Clears the vehicle's reference and both flags only while the reference is still this sphere,
	/// leaving a newer sphere's settings alone.
	/// </summary>
	private void OnDestroy()
	{
		if( FromVehicle )
		{
			if( FromVehicle.m_ItemAffectedGuard == this )
			{
				FromVehicle.m_ItemAffectedGuard		= null;
				FromVehicle.m_OnItemEffectGuard		= false;
				FromVehicle.m_OnItemEffectGuardUpgrade=false;
			}
		}
	}

	/// <summary>
	/// Looks up the private coroutine named after the state plus _STATE, e.g. ACTIVE gives
	/// ACTIVE_STATE; a missing method leaves methodInfo null and the Invoke throws.
	/// </summary>
	private void NextState()
	{
		string sState = m_eState.ToString() + "_STATE";
		MethodInfo methodInfo = GetType().GetMethod(sState, BindingFlags.NonPublic | BindingFlags.Instance);
		ZpLog.Normal( ZpLog.E_Category.None, "[ZpPatternGuardSphere] - NextState():" + methodInfo );
		StartCoroutine((IEnumerator)methodInfo.Invoke(this, null));
	}

	public void SetNextState( State InNext )
	{
		m_eState = InNext;
	}

	/// <summary>
	/// Passes on only events for the owning vehicle; the payload is cast with as and read at once,
	/// so it must be a ZpVehicleNotify.
	/// </summary>
	private void OnVehicleNoti( System.Object n )
	{
		if( FromVehicle != null )
		{
			ZpVehicleNotify theVehicleNoti = n as ZpVehicleNotify;
			if( theVehicleNoti.m_GameObject == FromVehicle.gameObject )
			{
				ProcessVehicleEvent( theVehicleNoti.m_Event );
			}
		}
	}

	/// <summary>
	/// Sets one of the two vehicle flags, subscribes, attaches, then checks each fixed step for a
	/// count below 1 or elapsed real time over m_ActiveDuration.
	/// </summary>
	private IEnumerator ACTIVE_STATE()
	{
		if( FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.GUARD_ING );
		}
		if( FromVehicle != null )
		{
			if( m_Upgraded == false )
			{
				FromVehicle.m_OnItemEffectGuard = true;
			}
			else
			{
				FromVehicle.m_OnItemEffectGuardUpgrade = true;
			}
		}
		ZpNotificationCenter.instance.AddObserver(this, this.OnVehicleNoti, "VEHICLE_NOTIFICATION");
		AttachFromVehicle( gameObject );
		float	StartTime		= Time.realtimeSinceStartup;
		// True only when the loop itself ends ACTIVE; after OnStop has switched the state and
		// started DISAPEAR_STATE, NextState is skipped here.
		bool	isEnded			= false;

		while( m_eState == State.ACTIVE )
		{
			if( m_ActiveTimes < 1 || Time.realtimeSinceStartup - StartTime > m_ActiveDuration )
			{
				SetNextState( State.DISAPEAR );
				isEnded = true;
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		if( isEnded )
		{
			NextState();
		}
	}

	/// <summary>
	/// Stops the loop sound, unsubscribes, waits one scaled second, hides the sphere and clears
	/// both flags if the vehicle still points here, then waits up to m_DestroyDelay real seconds,
	/// or less if the state changes, before detaching, releasing the reference and destroying
	/// itself.
	/// </summary>
	private IEnumerator DISAPEAR_STATE()
	{
		if( FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx( SOUND_FX.GUARD_ING );
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.GUARD_END );
		}

		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
		yield return new WaitForSeconds(1.0f);
		ZpUtility.EnableRendererRecursive( gameObject, false );
		if( FromVehicle != null )
		{
			if( FromVehicle.m_ItemAffectedGuard == this )
			{
					FromVehicle.m_OnItemEffectGuard = false;
					FromVehicle.m_OnItemEffectGuardUpgrade = false;
			}
		}

		float	StartTime			= Time.realtimeSinceStartup;
		while( m_eState == State.DISAPEAR )
		{
			if( Time.realtimeSinceStartup - StartTime > m_DestroyDelay )
			{
				break;
			}
			yield return new WaitForFixedUpdate();
		}

		DetachFromVehicle( gameObject );

		if( FromVehicle )
		{
			if( FromVehicle.m_ItemAffectedGuard == this )
			{
				FromVehicle.m_ItemAffectedGuard	= null;
			}
		}
		Destroy( gameObject );
	}
}
