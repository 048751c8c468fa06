/*
 * Attaches a timed magnetic field effect to a target vehicle. Spawn creates it at the vehicle's
 * pose and stores the item type, duration and owner; Start registers it on the vehicle and enters
 * ACTIVATE. ACTIVATE_STATE plays the sound for the local vehicle, attaches to the target, turns on
 * the effect and waits for the duration in real time. DISAPEAR_STATE stops the sound, turns off
 * the effect, detaches after a fixed step, unregisters and destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class ZpPatternMagnetic : ZpPatternItemBase
{
	public GameObject m_SmokeRoot;
	ParticleSystem m_Effect;

	public enum State
	{
		ACTIVATE = 0,
		DISAPEAR = 1,
	};
	State m_eState;
	float m_MagneticDuration;

	//------------------------------------------------------------------------
	public static void Spawn( GameObject InPrefab, ZpVehicleBase InTargetVehicle, float InDuration )
	{
		if ( InPrefab == null || InTargetVehicle == null )
			return;

		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation );
		ZpPatternMagnetic AScript = AInstancedObject.GetComponent<ZpPatternMagnetic> ();
		if ( AScript )
		{
			AScript.m_ItemType = BMItemType.MAGNETIC_FIELD;
			AScript.TargetVehicle = InTargetVehicle;
			AScript.m_MagneticDuration = InDuration;

			AScript.m_Owner = ZpItemTurtle.ms_ItemDefault;
		}
		else
		{
			Destroy ( AInstancedObject );
		}
	}

	public override void OnStop()
	{
		// A stop request that arrives when the state is already DISAPEAR is ignored.
		if ( m_eState == State.DISAPEAR )
			return;

		SetNextState ( State.DISAPEAR );
		NextState ();
	}

	private void NextState()
	{
		string 		AStateName = m_eState.ToString () + "_STATE";
		MethodInfo	AMethodInfo = GetType ().GetMethod ( AStateName, BindingFlags.NonPublic | BindingFlags.Instance );
		StartCoroutine ( (IEnumerator)AMethodInfo.Invoke ( this, null ) );
	}

	public void SetNextState( State InNext )
	{
		m_eState = InNext;
	}

	void Start()
	{		
		if ( TargetVehicle != null )
		{
			TargetVehicle.AddPattern ( this );
		}

		SetNextState ( State.ACTIVATE );
		NextState ();
	}
	
	IEnumerator ACTIVATE_STATE()
	{
		if ( TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.MAGNETICFIEID );
		}

		float StartTime = Time.realtimeSinceStartup;

		AttachTargetVehicle( this.gameObject );
		SetOptionalEffectState ( true );

		while ( m_eState == State.ACTIVATE )
		{
			// The duration is measured in real time from when the sound and attachment started.
			if ( Time.realtimeSinceStartup - StartTime > m_MagneticDuration )
			{
				SetNextState ( State.DISAPEAR );
				break;
			}
			yield return new WaitForFixedUpdate ();
		}

		NextState ();
	}

	IEnumerator DISAPEAR_STATE()
	{
		if ( TargetVehicle && TargetVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC )
			ZpGameGlobals.m_ScriptSC.StopSoundFx(SOUND_FX.MAGNETICFIEID);

		SetOptionalEffectState ( false );
		yield return new WaitForFixedUpdate();

		// Detachment waits one fixed step after the effect is turned off.
		DetachTargetVehicle ( this.gameObject );

		// When the target is gone there is nothing to unregister, so the object is only destroyed.
		if ( TargetVehicle == null )
		{
			Destroy ( this.gameObject );
			yield break;
		}

		TargetVehicle.RemovePattern ( this );

		Destroy ( this.gameObject );
	}
}
