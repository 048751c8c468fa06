/*
 * Runs a shield that rides on a vehicle for a limited time and answers item hits aimed at that
 * vehicle with a guard-success notice, a voice line and a short hit effect. Spawn clones the
 * prefab and fills in duration, count and owner; Unity then calls Start, which records the shield
 * on the vehicle and enters ACTIVE. NextState turns the current State into a coroutine by name, so
 * ACTIVE_STATE hands over to DISAPEAR_STATE, which hides, detaches and destroys the object. Hit
 * events arrive through the VEHICLE_NOTIFICATION observer, which is registered only from
 * ACTIVE_STATE until DISAPEAR_STATE removes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using UnityEngine;



[Serializable]
public class ZpPatternGodShield : ZpPatternItemBase
{
    /// <summary>
    /// Seconds the hit effect stays shown after a guard, waited in scaled time by
    /// CoroutineHitEffect.
    /// </summary>
    public float m_HitEffectTime = 1.0f;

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
	/// Real seconds DISAPEAR_STATE keeps the hidden shield before detaching and destroying it, so
	/// at a time scale of 1 the object lives about 5 seconds past the end of ACTIVE.
	/// </summary>
	private const float		m_DestroyDelay							= 4.0f;

	/// <summary>
	/// Current state; the loops in ACTIVE_STATE and DISAPEAR_STATE poll it each fixed step and stop
	/// when another caller changes it.
	/// </summary>
	private State			m_eState;

	private float			m_ActiveDuration;
	/// <summary>
	/// Remaining guard count; ACTIVE_STATE ends when it is below 1 and CoroutineHitEffect then
	/// hides the whole shield. Guard in this class does not lower it, so here it ends the state
	/// only when spawned below 1.
	/// </summary>
	private int				m_ActiveTimes;
	private bool				m_Upgraded;

	/// <summary>
	/// Returns without spawning when either argument is null. Fields are written right after
	/// Instantiate, and Unity calls Start later, so Start and ACTIVE_STATE see the passed duration,
	/// count and owner. A prefab without this component is destroyed at once.
	/// </summary>
	public static void Spawn( GameObject InPrefab, ZpVehicleBase InFromVehicle, float InDuration, int InTimes, bool IsUpgrade )
	{
		if( InPrefab == null || InFromVehicle == null )
		{
			return;
		}

		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGodShield] - Spawn.InPrefab;" + InPrefab );
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGodShield] - Spawn.InFromVehicle;" + InFromVehicle );

		GameObject		AObj			= (GameObject)GameObject.Instantiate( InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation );
		ZpPatternGodShield	Pattern		= AObj.GetComponent<ZpPatternGodShield>();

		if( Pattern )
		{
			Pattern.m_ItemType		= BMItemType.GOD_SHIELD;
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
	/// A disabled component ignores hits. Every listed hit, plain or upgraded, is guarded the same
	/// way here; other event types pass through untouched.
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
		case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_TURTLE_HITTED:
		case ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_HITTED:
		case ZpVehicleEvent.Type.ITEM_TURTLE_UPGRADE_RADIUS:
		case ZpVehicleEvent.Type.ITEM_BANANA_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_ICE_FIELD_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_ICE_BALL_COLLIDE:
		case ZpVehicleEvent.Type.ITEM_THUNDER_HITTED:
		case ZpVehicleEvent.Type.ITEM_THUNDER_UPGRADE_HITTED:
			Guard( InEvent.m_Type );
			break;
		}
	}

	/// <summary>
	/// Sends the guard-success notice for the owning vehicle and plays the voice only on the local
	/// vehicle. The hit effect restarts only while its renderer is off, so hits arriving during an
	/// earlier effect still get the notice but no new effect.
	/// </summary>
	private void Guard( ZpVehicleEvent.Type ItemType )
	{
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
						// The string form of StartCoroutine lets the coroutine take the item type
						// as its one argument.
						StartCoroutine( "CoroutineHitEffect", ItemType );
					}
				}
			}
		}
	}

	/// <summary>
	/// Shows the hit renderer, bursts the sub effect's particles and plays any animation, then
	/// after m_HitEffectTime undoes all three. If the guard count is below 1 by then, every
	/// renderer under the shield is turned off too.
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
	/// Does nothing when already in DISAPEAR, so repeated stops start only one DISAPEAR_STATE.
	/// Changing the state also makes the running ACTIVE_STATE loop exit without calling NextState
	/// itself.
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



	/// <summary>
	/// Marks this shield on the vehicle before entering ACTIVE; OnDestroy and DISAPEAR_STATE clear
	/// the mark only while it still points here.
	/// </summary>
	private void Start()
	{
		if( FromVehicle )
		{
			FromVehicle.m_ItemAffectedGodShield	= this;
		}
		SetNextState(State.ACTIVE);
		NextState();
	}

	private void OnDestroy()
	{
		// Checks that the vehicle still points at this shield, so a newer shield that took its
		// place keeps its reference and flag.
		if( FromVehicle && FromVehicle.m_ItemAffectedGodShield == this )
		{
			FromVehicle.m_ItemAffectedGodShield	= null;
			FromVehicle.m_OnItemEffectGodShield	= false;
		}
	}

	/// <summary>
	/// Builds the coroutine name from the state, e.g. DISAPEAR gives DISAPEAR_STATE, and looks it
	/// up among private instance methods. Renaming a state or its method makes the lookup return
	/// null and the Invoke then throws.
	/// </summary>
	private void NextState()
	{
		string sState = m_eState.ToString() + "_STATE";
		MethodInfo methodInfo = GetType().GetMethod(sState, BindingFlags.NonPublic | BindingFlags.Instance);
		ZpLog.Normal( ZpLog.E_Category.None, "[ZpPatternGodShield] - NextState():" + methodInfo );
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
	public void OnVehicleNoti( System.Object n )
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
	/// Turns on the vehicle's shield flag, subscribes to vehicle notifications and attaches to the
	/// vehicle, then polls each fixed step. Elapsed time comes from realtimeSinceStartup, so the
	/// duration is measured in unscaled seconds.
	/// </summary>
	private IEnumerator ACTIVE_STATE()
	{
		if( FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.GODGUARD_ING );
		}

		if( FromVehicle != null )
		{
			FromVehicle.m_OnItemEffectGodShield = true;
		}

		ZpNotificationCenter.instance.AddObserver(this, this.OnVehicleNoti, "VEHICLE_NOTIFICATION");
		AttachFromVehicle( gameObject );
		float	StartTime		= Time.realtimeSinceStartup;
		// Set only when this loop ends ACTIVE itself; if OnStop switched the state it has already
		// started DISAPEAR_STATE, and calling NextState here would start a second one.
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
	/// Stops the loop sound, unsubscribes, waits one scaled second, hides all renderers and clears
	/// the vehicle flag, then waits up to m_DestroyDelay real seconds, or less if the state
	/// changes, before detaching, releasing the vehicle reference if still its own and destroying
	/// the object.
	/// </summary>
	private IEnumerator DISAPEAR_STATE()
	{
		if( FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.StopSoundFx( SOUND_FX.GODGUARD_ING );
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.GODGUARD_END );
		}

		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
		yield return new WaitForSeconds(1.0f);
		ZpUtility.EnableRendererRecursive( gameObject, false );
		if( FromVehicle != null)
		{
			FromVehicle.m_OnItemEffectGodShield = false;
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

		if( FromVehicle && FromVehicle.m_ItemAffectedGodShield == this )
		{
			FromVehicle.m_ItemAffectedGodShield = null;
		}
		Destroy( gameObject );
	}
}
