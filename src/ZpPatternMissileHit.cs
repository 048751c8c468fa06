/*
 * Plays a missile-hit reaction on one vehicle as a self-destroying object run by a two-step state
 * machine. Spawn creates it at the target and chooses the hit animation event and the lifetime.
 * Start makes it the vehicle's active pattern and runs ACTIVATE_STATE, which notifies the vehicle,
 * steers the local camera and, once the lifetime passes, hands over to DISAPEAR_STATE.
 * DISAPEAR_STATE cancels the item effect, unregisters from the vehicle and destroys the object.
 * OnStop jumps straight to DISAPEAR.
 */
using UnityEngine;
using System.Collections;

public class ZpPatternMissileHit : ZpPatternItemBase
{
	private ZpVehicleEvent.Type m_AnimationEvent;
	public float m_CameraLookatTime = 1.2f;

	public float m_DelayTime = 1f;

	// life time of this bomb (while effect is playing)
	private float m_LifeTime = 2.5f;

	// state of pattern
	public enum State
	{
		ACTIVATE,
		DISAPEAR
	}
	private State m_eState;

	public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, bool InUpgrade, float buildup_value)
	{
		if (InPrefab == null || InTargetVehicle == null)
			return;

		GameObject NewPatternGB = (GameObject)GameObject.Instantiate(InPrefab, InTargetVehicle.transform.position, InTargetVehicle.transform.rotation);
		ZpPatternMissileHit NewPattern = NewPatternGB.GetComponent<ZpPatternMissileHit>();
		if (NewPattern)
		{
			NewPattern.m_ItemType = BMItemType.MISSILE;
			NewPattern.TargetVehicle = InTargetVehicle;
			// Both branches set the delay to zero and take the lifetime from buildup_value, so
			// InUpgrade only chooses HIT2 over HIT1 as the animation event.
			if (InUpgrade)
			{
				NewPattern.m_AnimationEvent = ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT2;

				// No Delay
				NewPattern.m_DelayTime = 0;

				NewPattern.m_LifeTime = buildup_value;
			}
			else
			{
				NewPattern.m_AnimationEvent = ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT1;

				// No Delay
				NewPattern.m_DelayTime = 0;

				NewPattern.m_LifeTime = buildup_value;
			}
		}
	}

	private void NextState()
	{
		// Runs the coroutine named after the current state plus "_STATE", so DISAPEAR runs
		// DISAPEAR_STATE. Renaming a State value without renaming its private method makes
		// GetMethod return null.
		System.Type c = this.GetType();
		string MethodName = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo mi = c.GetMethod(MethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		StartCoroutine((IEnumerator)mi.Invoke(this, null));
	}

	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}

	// clean up if pattern is cancelled
	public override void OnStop()
	{
		SetNextState(State.DISAPEAR);
		NextState();
	}

	private void Start()
	{
		if (TargetVehicle != null)
		{
			// Stopping the vehicle's current pattern before adding this one leaves this hit as the
			// pattern affecting it.
			TargetVehicle.StopNowAffectedPattern();
			TargetVehicle.AddPattern(this);
		}

		SetNextState(State.ACTIVATE);
		NextState();
	}

	IEnumerator ACTIVATE_STATE()
	{
		float StartTime = Time.realtimeSinceStartup;
		
		if (TargetVehicle != null)
		{
			ZpVehicleNotify Noti = new ZpVehicleNotify();
			Noti.m_GameObject = TargetVehicle.gameObject;
			Noti.m_Event = ZpVehicleEvent.Create(m_AnimationEvent);
			// The delay travels with the animation event, and Spawn always sets it to 0.
			Noti.m_Event.m_ValueFLT = m_DelayTime;
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
		}
		
		// play sound
		if (ZpGameGlobals.m_ScriptSC && TargetVehicle && TargetVehicle.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.MISSILE_EXPLOSION);
		}

		// Timing uses realtimeSinceStartup, so Time.timeScale does not stretch it. ElapseTime is
		// refreshed at the end of each pass, so each check sees the previous frame's value.
		float ElapseTime = Time.realtimeSinceStartup - StartTime;
		while (m_eState == State.ACTIVATE)
		{
			if (ElapseTime > m_LifeTime)
			{
				SetNextState(State.DISAPEAR);
				break;
			}
			else
			{
				// With the defaults (lookat 1.2, lifetime 2.5), the local player's camera is held
				// on the body root for about 1.2 s. It then returns to normal updates until the
				// hit ends near 2.5 s. A state change from OnStop also ends this loop.
				if (ElapseTime > m_CameraLookatTime)
				{
					ZpGameGlobals.m_ScriptCamera.m_IsUpdate = true;
				}
				else if (TargetVehicle && TargetVehicle.IsVehicleLocal())
				{
					ZpGameGlobals.m_ScriptCamera.transform.LookAt(TargetVehicle.m_BodyRoot);
				}
			}
			
			ElapseTime = Time.realtimeSinceStartup - StartTime;
			yield return new WaitForFixedUpdate();
		}

		NextState();
	}

	IEnumerator DISAPEAR_STATE()
	{
		ZpVehicleNotify Noti = new ZpVehicleNotify();

		if (TargetVehicle != null)
		{
			Noti.m_GameObject = TargetVehicle.gameObject;
			Noti.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_CANCEL);
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Noti);
			ZpGameGlobals.m_ScriptCamera.m_IsUpdate = true;
			// This stores scaled game time, unlike the real-time loop above.
			TargetVehicle.m_ItemLastTimeAffected = Time.time;
			TargetVehicle.RemovePattern(this);
		}
		DetachTargetVehicle(gameObject);
		
		Destroy(this.gameObject);
		yield break;
	}
}
