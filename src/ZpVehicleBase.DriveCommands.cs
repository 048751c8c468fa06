/*
 * Applies item hits to the vehicle and runs the timed drive commands (auto-drive, boost, zone
 * boost, last-spurt boost and slowdown) as coroutines that change the rigidbody velocity on every
 * fixed step. Each item handler first tries the guard checks and skill defence and returns true if
 * one succeeds; otherwise it ends the drift, spawns the hit pattern and, under local simulation,
 * starts a slowdown or stop and plays sound, voice and camera feedback. Each timed command ends by
 * calling its matching Cancel method. Each Cancel method stops its command by name, which in Unity
 * only reaches coroutines started with the string overload of StartCoroutine. The boost and
 * zone-boost paths share m_OnBoostState and check each other's level and speed increase before
 * sending BOOST_OFF.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public partial class ZpVehicleBase : MonoBehaviour
{
	// 얼음 폴리곤 Buildup 적용 에러.. 차량런쳐 패턴에서 콜리전 호출할 때 빌드업을 인자로 넘겨주자..
	bool ITEM_ICE_FIELD_COLLIDE(float buildupvaule)	
	{
		// Returns true when a guard item or skill defence blocks the hit; otherwise it applies the
		// ice field and returns bNoti, which stays false here.
		Debug.LogError("ITEM_ICE_FIELD_COLLIDE");
		bool bNoti = false;
		
		if( IsGuardItem() ) return true;
		
		if( IsDefenceSuccessFromSkill(BMItemType.ICEBALL, false) ) 
		{
			SendNotiDefenceSuccess(BMItemType.ICEBALL);
			return true;
		}
		
		ForceDriftEnd();
		// The capture time sets how long the sound plays and what is passed to the slow-effect
		// clear. The speed value is the input to the buildup calculation.
		float fOriginalDuration = ZpItemIceBall.m_CapturedTimeIcePoly;
		float fSpeed			= ZpItemIceBall.m_IcePolySpeedPerHour;
		
		// fDuration is the buildup-adjusted ice poly speed in km/h. The Spawn call converts it to
		// m/s and uses it as the pattern's velocity along the car's direction of travel.
		float fDuration			= CalcItemBuildupValue( fSpeed, buildupvaule );		// 해당 아이템의 Local 빌드업 밸류..
		
		
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_ICE_FIELD_COLLIDE--------------------------------------------"	);
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : "	+ buildupvaule );
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : "	+ ZpItemIceBall.m_IcePolySpeedPerHour + "________duration value is : "	+ fDuration);
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------"	);
		
		// The pattern spawns one unit above the car and moves along the normalized velocity. If
		// the car is standing still, Unity's normalized returns a zero vector, so the pattern gets
		// no velocity. The raw buildup value is also passed on to the pattern.
		ZpPatternIcePoly.Spawn(ZpItemIceBall.ms_ItemDefault.m_PrefabIcePoly, m_Transform.position + m_Transform.up, m_Transform.rotation, m_RigidBody.velocity.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond(fDuration), this, fOriginalDuration, buildupvaule);
		// Local feedback needs two separate checks: local simulation allows the slow-effect clear,
		// and sounds, voice and camera shake also need IsVehicleLocal.
		if (IsLocalSimulate() == true)
		{
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() )
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ICEBALL_ROLLING_HIT );
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ICEBALL_ING, fOriginalDuration );
			}
			
			//local slow effect Active--------
			ItemSlowEffectClear(fOriginalDuration);
			
			
			if( IsVehicleLocal() )	ZpGameGlobals.m_ScriptCamera.Shake( ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir );	
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() ) ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMSUFFER );
		}
		
        return bNoti;
	}
	
	
	/// <summary>
	/// Same flow as the ice field, but this spawns an ice cube 2.5 units up at a fixed speed. The
	/// buildup is not applied to any local value here; it is only handed to the spawned pattern.
	/// </summary>
	bool ITEM_ICE_BALL_COLLIDE(float buildupvaule)	
	{
		bool bNoti = false;
		
		if( IsGuardItem() ) return true;
		
		if( IsDefenceSuccessFromSkill(BMItemType.ICEBALL, true) ) 
		{
			SendNotiDefenceSuccess(BMItemType.ICEBALL);
			return true;
		}
		
		ForceDriftEnd();
		ZpPatternIceCube.Spawn(ZpItemIceBall.ms_ItemDefault.m_PrefabIceCube, m_Transform.position + m_Transform.up * 2.5f, m_Transform.rotation, m_RigidBody.velocity.normalized * ZpUtility.ConvertKMPerHourToMetersPerSecond(ZpItemIceBall.m_IceCubeSpeedPerHour), this, ZpItemIceBall.m_CapturedTimeIceCube, buildupvaule);
		if (IsLocalSimulate() == true)
		{
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() )
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ICEBALL_UP_FREEZE_HIT );
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.ICEBALL_UP_ING, ZpItemIceBall.m_CapturedTimeIceCube );
			}
			// The upgrade shake settings are used here, while the ice field uses the normal ones.
			if( IsVehicleLocal() )	ZpGameGlobals.m_ScriptCamera.Shake( ZpItemBase.m_CamShakeStrUpgrade, ZpItemBase.m_CamShakeMinDirUpgrade, ZpItemBase.m_CamShakeMaxDirUpgrade  );
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() ) ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMSUFFER );
		}
		
		return bNoti;
	}

	/// <summary>
	/// Blocked by either the normal guard or the balloon guard (queried with 0). Otherwise it
	/// applies a timed slowdown whose length is the buildup-adjusted thunder time.
	/// </summary>
	bool ITEM_THUNDER_HITTED(float buildupvalue)	
	{
		bool bNoti = false;
		
		if( IsGuardItem() || IsGuardBallonItem(0) ) return true;
		
		if( IsDefenceSuccessFromSkill(BMItemType.THUNDER, false) )
		{
			SendNotiDefenceSuccess(BMItemType.THUNDER);
			return true;
		}
		
		ForceDriftEnd();
		if (IsLocalSimulate() == true)
		{
			// The buildup is only computed under local simulation, because the slowdown, sound and
			// hit pattern that use it are all inside this branch.
			float fDuration = CalcItemBuildupValue( ZpItemThunder.m_ThunderTime, buildupvalue );		// 해당 아이템의 Local 빌드업 밸류..
			
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_THUNDER_HITTED--------------------------------------------"	);
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : "	+ buildupvalue );
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : "	+ ZpItemThunder.m_ThunderTime + "________duration value is : "	+ fDuration);
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------"	);
			
			ZpTriggerSlowDown.Parameter Parameter = ZpTriggerSlowDown.CreateSlowDownParameter(0, ZpItemThunder.m_SlowdownPerSec, fDuration, ZpItemThunder.m_SpeedOnSlowDown);

			// Passing true cancels any running slowdown first, so this thunder slowdown replaces
			// it instead of running beside it.
			StartSlowDown(Parameter, true);

			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() )
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.THUNDERBOLT_ING, fDuration );
			}
			
			
			// The slow-effect clear receives the unadjusted thunder time, while the sound and the
			// hit pattern receive the buildup-adjusted fDuration.
			ItemSlowEffectClear(ZpItemThunder.m_ThunderTime);
			ZpPatternThunderHit.Spawn(ZpItemThunder.m_PrefabPatternThunderHit, this, fDuration);
			
			
			if( IsVehicleLocal() )	ZpGameGlobals.m_ScriptCamera.Shake( ZpItemBase.m_CamShakeStr, ZpItemBase.m_CamShakeMinDir, ZpItemBase.m_CamShakeMaxDir  );			
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() ) ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMSUFFER );
		}
		
        return bNoti;
	}
	/// <summary>
	/// The upgraded thunder stops the car outright instead of slowing it, and only the upgrade
	/// guard or the balloon guard blocks it.
	/// </summary>
	bool ITEM_THUNDER_UPGRADE_HITTED(float buildupvalue)	
	{
		bool bNoti = false;
		
		if( IsGuardUpgradItem() || IsGuardBallonItem(0) ) return true;
		
		if( IsDefenceSuccessFromSkill(BMItemType.THUNDER, true) ) 
		{
			SendNotiDefenceSuccess(BMItemType.THUNDER);
			return true;
		}
		
		ForceDriftEnd();
		if (IsLocalSimulate() == true)
		{
			// CancelStop runs before CommandStop is started by name, so this stop replaces any
			// earlier one instead of stacking with it.
			CancelStop();
			
			float fDuration = CalcItemBuildupValue( ZpItemThunder.m_ThunderTimeUpgade, buildupvalue );		// 해당 아이템의 Local 빌드업 밸류..
			
			
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_THUNDER_UPGRADE_HITTED--------------------------------------------"	);
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : "	+ buildupvalue );
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "original value is : "	+ ZpItemThunder.m_ThunderTime + "________duration value is : "	+ fDuration);
			ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------"	);

			StartCoroutine( "CommandStop", fDuration );
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() )
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx( SOUND_FX.THUNDERBOLT_ING, fDuration );
			}
			
			ItemSlowEffectClear(fDuration);
			
			ZpPatternThunderUpgradeHit.Spawn(ZpItemThunder.m_PrefabPatternThunderUpgradeHit, this, fDuration);
			
			if( IsVehicleLocal() )	ZpGameGlobals.m_ScriptCamera.Shake( ZpItemBase.m_CamShakeStrUpgrade, ZpItemBase.m_CamShakeMinDirUpgrade, ZpItemBase.m_CamShakeMaxDirUpgrade  );
			if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() ) ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMSUFFER );
		}
		
        return bNoti;
	}
	/// <summary>
	/// TargetNum selects the slowdown strength. The hit pattern spawns for any nonzero TargetNum
	/// even on remote vehicles; only the slowdown itself needs local simulation.
	/// </summary>
	bool ITEM_MAGNETIC_HITTED(float buildup_value, int TargetNum )
	{
		bool bNoti = false;
		
		if( IsGuardItem() ) return true;
		
		if( IsDefenceSuccessFromSkill(BMItemType.MAGNETIC_FIELD, false) ) 
		{
			SendNotiDefenceSuccess(BMItemType.MAGNETIC_FIELD);
			return true;
		}
		
		if( TargetNum != 0 ) ZpPatternMagnetic.Spawn(ZpItemMagneticField.m_PrefabMagneticHit, this, ZpItemMagneticField.m_SlowTime);
		
		if (false == IsLocalSimulate()) return bNoti;

		
		ForceDriftEnd();
		float fDuration = ZpItemMagneticField.m_SlowTime;
		float fPercent = 0f;
		
		// With 0, the method returns true after the drift has already been ended. With 1, the
		// configured percent is used. Any other value keeps the percent at 0, which makes the
		// target speed equal to the current forward speed.
		switch(TargetNum)
		{
		case 0:
			return true;
		case 1:
			fPercent = ZpItemMagneticField.m_OtherSpeedOnSlowDownPercent;
			break;
		default:
			break;
		}

		// Only the forward component of the velocity counts. Magnitude drops the sign, so
		// reversing at 20 km/h also gives 20. Example: 100 km/h forward with a percent of 0.3
		// gives a target speed of 70 km/h.
		Vector3 V = Vector3.Project(m_RigidBody.velocity, m_Transform.forward);

		float targetSpeed = ZpUtility.ConvertMeterPerSecondToKMPerHour(V.magnitude);
		targetSpeed -= targetSpeed * fPercent;
		
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "ITEM_MAGNETIC_HITTED--------------------------------------------"	);
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "Buildup_Protage is : "	+ buildup_value );
		ZpLog.Warning(ZpLog.E_Category.CharSkill, "----------------------------------------------------------------"	);
		
		ZpTriggerSlowDown.Parameter Parameter = ZpTriggerSlowDown.CreateSlowDownParameter(0, ZpItemMagneticField.m_SlowdownPerSec, fDuration, targetSpeed);
		
		StartSlowDown(Parameter, true);	
		// Unlike the ice and thunder hits, this passes 0 as the duration of the slow-effect clear.
		ItemSlowEffectClear(0.0f);	

		if( (ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal() ) ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMSUFFER );
		
        return bNoti;
	}
	bool ITEM_PAINT_HITTED()		
	{
		// A paint hit is never applied here; the result only reports whether the normal guard
		// blocked it.
		if( IsGuardItem() == true ) return true;
		
        return false;
	}
	bool ITEM_PAINT_UPGRADE_HITTED()		
	{
		if( IsGuardUpgradItem() == true ) return true;
		
		return false;
	}
	
	//------ System Function ------------------------------//
	public void CancelAllDriveCoroutine()
	{
		// CancelSpeedUp(true, 0, 0) always reaches the cancel branch unless last spurt is active,
		// because level 0 can never match an active zone level.
		CancelAutoDrive();
		CancelSpeedUp( true, 0, 0 );
		CancelSlowDown();
		CancelStop();
	}
	
	public void CancelAutoDrive()
	{
		// AUTODRIVE_OFF is posted only while auto-drive is active, so repeated calls notify once.
		// Steering input is re-enabled in every case.
		if ( m_OnAutoDrive == true )
		{
			ZpVehicleNotify Notify = new ZpVehicleNotify();
			Notify.m_GameObject = gameObject;
			Notify.m_Event = ZpVehicleEvent.Create( ZpVehicleEvent.Type.AUTODRIVE_OFF );
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Notify);
		}	
		
		m_DisableSteerInput = false;
		m_OnAutoDrive = false;
	}
	
	/// <summary>
	/// Drives toward InParam.InTarget in two phases until the car passes the target, then ends
	/// through CancelAutoDrive.
	/// </summary>
	public IEnumerator CommandAutoDrive(ZpTriggerAutoDrive.Parameter InParam)
	{
		bool OnAdjustDirection = true;
		
		float CurSpeed = m_RigidBody.velocity.magnitude;
		float LastTime = Time.realtimeSinceStartup;
		
		// The start-to-target direction is fixed once. The loop ends when the vector from the car
		// to the target points against it (dot below 0), meaning the car has passed the target.
		Vector3 Direction = InParam.InTarget - InParam.InStart;
		Direction = Direction.normalized;
		
		m_DisableSteerInput = true;
		m_OnAutoDrive = true;
				
		ZpVehicleNotify noti = new ZpVehicleNotify();
		noti.m_GameObject = gameObject;
		noti.m_Event = ZpVehicleEvent.Create( ZpVehicleEvent.Type.AUTODRIVE_ON );
		ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);
	
		while(true)
		{
			float DeltaTime = Time.realtimeSinceStartup - LastTime;
			
			Vector3 CurrentDirection = InParam.InTarget - m_Transform.position;			
			float DotValue = Vector3.Dot(Direction, CurrentDirection.normalized);
			
			
			if (DotValue < 0.0f)
				break;
			
			
			if (OnAdjustDirection == true)
			{

				// Phase one turns the velocity and the facing toward the target at the speed
				// recorded at the start, scaled by real time since LastTime.
				m_RigidBody.velocity = Vector3.Lerp(m_RigidBody.velocity.normalized, CurrentDirection.normalized, DeltaTime*2.0f)*CurSpeed;


				Vector3 LookAt = Vector3.Lerp(m_Transform.forward, CurrentDirection.normalized, DeltaTime*1.0f);
				m_Transform.LookAt(m_Transform.position + LookAt, m_Transform.up);
			}
			
			float AngleBetween = Vector3.Angle(m_Transform.forward, InParam.InStartDiretion);
			
			// Phase one ends once the car's forward axis is within 1 degree of InStartDiretion,
			// and restarts if the angle grows again.
			OnAdjustDirection = (AngleBetween < 1.0f)? false : true;
			
			// A positive dot with the right axis means the target is to the right. Within float
			// epsilon of zero, m_CurrentSteer is left unchanged.
			DotValue = Vector3.Dot(CurrentDirection.normalized, m_Transform.right);
			
			if (OnAdjustDirection == false)
			{
				if ( DotValue > float.Epsilon)
				{	m_CurrentSteer = 0.1f;		}

				if (DotValue < -float.Epsilon)
				{	m_CurrentSteer = -0.1f;		}
				
				// Phase two eases the speed toward InSpeed, converted from km/h, and keeps the
				// current heading.
				CurSpeed = Mathf.Lerp(CurSpeed, ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InSpeed), DeltaTime/2.0f);
				
				m_RigidBody.velocity = m_RigidBody.velocity.normalized * CurSpeed;
			}
			
			yield return new WaitForFixedUpdate();
			
		}
		
		CancelAutoDrive();
	}


	/// <summary>
	/// Stops the boost coroutine and clears boost-only state. While last spurt is active it returns
	/// right after the LOCAL_BOOST_OFF broadcast and changes nothing else.
	/// </summary>
	public void CancelSpeedUp(bool InCancel = false, int InBoostType = 0, int InBoostLevel = 0)
	{
		StopCoroutine("CommandSpeedUp");
		
		ZpEventListener.Broadcast("LOCAL_BOOST_OFF");
		
		if (m_OnBoostLastSpurt == true)
			return;
		
		m_CurrentMaxSpeedIncrease = 0.0f;
		
		m_CurrentEffectBoostLevel = 0;
			
		m_OnBoostInstantState = false;
		m_OnStartBoostState = false;

		// If a zone boost of the same nonzero level is still running, no BOOST_OFF is sent, so the
		// zone keeps the boost visible. Example: a level 2 boost ends inside a level 2 zone.
		if ( InBoostLevel == m_CurrentEffectBoostLevelZone && m_CurrentEffectBoostLevelZone != 0 )
			return;
		
		if (InCancel == true)
		{
			m_OnBoostState = false;
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_OFF, m_GameObj,InBoostLevel, InBoostType);
		}
		else
		{
			// Without InCancel, BOOST_OFF is sent only when no zone speed increase is active.
			if (m_CurrentMaxSpeedIncreaseZone == 0.0f)
			{
				m_OnBoostState = false;
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_OFF, m_GameObj);
			}
		}
	}
	
	/// <summary>
	/// Accelerates the car along its forward axis for InParam.InDuration seconds of fixed steps,
	/// then cancels itself with the type and level it announced.
	/// </summary>
	public IEnumerator CommandSpeedUp(ZpTriggerSpeedUp.Parameter InParam)
	{

		//------ start Boost -------------------------------------------------------------------------
		ZpEventListener.Broadcast("LOCAL_BOOST_OFF");
		
		// No new boost starts while last spurt is active.
		if (m_OnBoostLastSpurt == true)
			yield break;
		
		m_OnBoostState = true;
		m_OnBoostInstantState = (InParam.BoostType == BOOST.INSTANT || InParam.BoostType == BOOST.START) ? true : false;
		m_CurrentMaxSpeedIncrease = InParam.InIncreaseSpeed;
		
		m_CurrentEffectBoostLevel = InParam.InBoostLevel;
		
		// The acceleration arrives in km/h per second and is converted to m/s per second. The
		// accel-power ratio is applied only when the game master enables it.
		float IncreasePerSec = ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InIncreasePerSecond );

		// 캐릭터 스펙에 따른 Buff Type이라면 여기서 보정
		if( ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.GetUseAccelPowerType() == true )	
			IncreasePerSec *= m_fSpeedUpRatio;									
		
		// The level comes from the boost type: NONE gives 0, INSTANT or START use the drift-time
		// level, and the rest use the gauge level. A positive InBoostLevel overrides all of these.
		int BoostLevelValue = InParam.BoostType == BOOST.NONE ? 0 :
						InParam.BoostType == BOOST.INSTANT || InParam.BoostType == BOOST.START ? m_DriftTimeBoostLevel : m_DriftGaugeAcitvatLevel;
		if( InParam.InBoostLevel > 0 )
			BoostLevelValue = InParam.InBoostLevel;
		
		// The nitro upgrade flag is set for level 3 but is not cleared anywhere in this method or
		// in CancelSpeedUp.
		if( InParam.InBoostLevel == 3 ) 
			m_OnEffectNitroUpgrade = true;
		int BoostTypeValue = (int)InParam.BoostType;		
	
		// Level 4 announces TRIGGER_RALPH instead of BOOST_ON.
		if( BoostLevelValue == 4 )
		{
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.TRIGGER_RALPH, m_GameObj, BoostLevelValue, BoostTypeValue);	
		}else{
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_ON, m_GameObj, BoostLevelValue, BoostTypeValue);
		}
		
		
		if ( IsVehicleLocal() && InParam.BoostType == BOOST.GAUGE )
		{
			ZpEventListener.Broadcast("EVENT_UI_TURBO_MESSAGE");
		}
			
		
		if((ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal())
		{
			SOUND_FX BoostType = (InParam.BoostType == BOOST.INSTANT) ? SOUND_FX.BOOSTER_SHORT : (InParam.BoostType == BOOST.START ? SOUND_FX.BOOSTER_START : SOUND_FX.BOOSTER);
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( BoostType );
			
			if(InParam.BoostType != BOOST.INSTANT && InParam.BoostType != BOOST.NONE)
				ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMNITROUSE, 0.5f );
			
		}
		
		if ( IsVehicleLocal() && InParam.BoostType == BOOST.GAUGE )
		{
			ZpEventListener.Broadcast("LOCAL_BOOST_ON");
		}
		//-------------------------------------------------------------------------------------------------

		float TimeAccumulate = 0.0f;
		
		for (;;)
		{
			
			
			// Time is counted in fixedDeltaTime steps. With a 1.0 s duration and 0.02 s steps, the
			// loop ends after about 50 steps.
			TimeAccumulate += Time.fixedDeltaTime;

			float CurrentMaxSpeedPerSecondSquare = (m_CurrentMaxSpeedPerSecond * m_CurrentMaxSpeedPerSecond);

			
			if (m_IsWheelGroundedAny == true && m_RigidBody.isKinematic == false)
			{

				
				// Squared magnitudes avoid a square root. Acceleration happens only while grounded
				// and not kinematic, and one step can go over the cap by at most one increment.
				if (m_RigidBody.velocity.sqrMagnitude < CurrentMaxSpeedPerSecondSquare)
				{
				m_RigidBody.velocity = m_RigidBody.velocity + m_Transform.forward * IncreasePerSec * Time.fixedDeltaTime;
				}
			}
			
			if (TimeAccumulate > InParam.InDuration)
				break;
		
			yield return new WaitForFixedUpdate();
		}
		
		
		//------ end Boost ---------------------------------------------------------------------------
		CancelSpeedUp( true, BoostTypeValue, BoostLevelValue );
		ZpEventListener.Broadcast("LOCAL_BOOST_OFF");
		//-------------------------------------------------------------------------------------------
	}
	
	public IEnumerator CommandSpeedUpLastSpurt(ZpTriggerSpeedUp.Parameter InParam)
	{
		// This is scaled-time delay. The last spurt then runs until the game leaves the ON_GAME
		// state, not for a set duration.
		yield return new WaitForSeconds(0.75f);
		
		m_OnBoostState = true;
		// While this flag is set, both boost cancels return early and no new boost or zone boost
		// can start.
		m_OnBoostLastSpurt = true;
		m_CurrentMaxSpeedIncrease = InParam.InIncreaseSpeed;
		
		float IncreasePerSec = ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InIncreasePerSecond );
		
		// 캐릭터 스펙에 따른 Buff Type이라면 여기서 보정
		if( ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.GetUseAccelPowerType() == true )	
			IncreasePerSec *= m_fSpeedUpRatio;									
					
		ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_ON, m_GameObj, (int)3, (int)2);

		if(ZpGameGlobals.m_ScriptSC != null && IsVehicleLocal())
		{
			SOUND_FX BoostType = SOUND_FX.BOOSTER;
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( BoostType );
			
			if(InParam.BoostType != BOOST.INSTANT && InParam.BoostType != BOOST.NONE)	
				ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMNITROUSE, 0.5f );
		}
		
		for (;;)
		{
			float CurrentMaxSpeedPerSecondSquare = (m_CurrentMaxSpeedPerSecond * m_CurrentMaxSpeedPerSecond);
			
			if (m_IsWheelGroundedAny == true && m_RigidBody.isKinematic == false)
			{
				// Unlike the normal boost, the last spurt does not push the car while it is
				// stopped or slowed.
				if (m_RigidBody.velocity.sqrMagnitude < CurrentMaxSpeedPerSecondSquare &&
					m_OnStopState == false &&
					m_OnSlowDownState == false)
				{
					m_RigidBody.velocity = m_RigidBody.velocity + m_Transform.forward * IncreasePerSec * Time.fixedDeltaTime;
				}
			}
			
			if ( ZpGameGlobals.m_ScriptGM.IsGameState(ZpGameMaster.GameState.ON_GAME) == false )
				break;
			
			yield return new WaitForFixedUpdate();
		}
		
		
		// The flag has to be cleared before CancelSpeedUp runs; otherwise that call would return
		// early and leave the boost state on.
		m_OnBoostLastSpurt = false;
		CancelSpeedUp( true, 0, 0 );
	}
	
	/// <summary>
	/// Mirrors CancelSpeedUp for zone boosts but does not broadcast LOCAL_BOOST_OFF. It keeps the
	/// boost on while a normal boost of the same nonzero level is running.
	/// </summary>
	public void CancelSpeedUpZone(bool InCancel = false, int InBoostType = 0, int InBoostLevel = 0)
	{
		StopCoroutine("CommandSpeedUpZone");
		
		if (m_OnBoostLastSpurt == true)
			return;
		
		m_CurrentMaxSpeedIncreaseZone = 0.0f;
		
		m_CurrentEffectBoostLevelZone = 0;
		
		if ( InBoostLevel == m_CurrentEffectBoostLevel && m_CurrentEffectBoostLevel != 0)
			return;
		
		if (InCancel == true)
		{
			m_OnBoostState = false;
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_OFF, m_GameObj,InBoostLevel, InBoostType);
		}
		else
		{
			if (m_CurrentMaxSpeedIncrease == 0.0f)
			{
				m_OnBoostState = false;
				ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.BOOST_OFF, m_GameObj);
			}
		}
	}
	
	/// <summary>
	/// Zone boost timed with real time. It pushes along InParam.InDirection, or along the current
	/// velocity if no direction is given, and clamps the speed at the current maximum.
	/// </summary>
	public IEnumerator CommandSpeedUpZone(ZpTriggerSpeedUp.Parameter InParam)
	{
		if (m_OnBoostLastSpurt == true)
			yield break;
		
		m_OnBoostState = true;
		
		float StartTime = Time.realtimeSinceStartup;
		float LastTime = Time.realtimeSinceStartup;
		
		m_CurrentMaxSpeedIncreaseZone = InParam.InIncreaseSpeed;
		
		m_CurrentEffectBoostLevelZone = InParam.InBoostLevel;
		
		float IncreasePerSec = ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InIncreasePerSecond);
		
		// 캐릭터 스펙에 따른 Buff Type이라면 여기서 보정
		if( ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.GetUseAccelPowerType() == true )	
			IncreasePerSec *= m_fSpeedUpRatio;
		
		ZpVehicleEvent Event = ZpVehicleEvent.Create( ZpVehicleEvent.Type.BOOST_ON );
		
		Event.m_ValueINT = 0;
		
		if ( InParam.InBoostLevel > 0 )
			Event.m_ValueINT = InParam.InBoostLevel;
		
		Event.m_ValueINT1 = (int)InParam.BoostType;
		
		ZpVehicleNotify noti = new ZpVehicleNotify();
		noti.m_GameObject = gameObject;
		noti.m_Event = Event;
		ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", noti);
		
		if((ZpGameGlobals.m_ScriptSC != null) && IsVehicleLocal())
		{
			SOUND_FX BoostType = (InParam.BoostType == BOOST.INSTANT) ? SOUND_FX.BOOSTER_SHORT : (InParam.BoostType == BOOST.START ? SOUND_FX.BOOSTER_START : SOUND_FX.BOOSTER);
			ZpGameGlobals.m_ScriptSC.PlaySoundFx( BoostType );
			
			if(InParam.BoostType != BOOST.INSTANT && InParam.BoostType != BOOST.NONE)
				ZpGameGlobals.m_ScriptSC.PlayVoiceByClass( m_ClassSound, SOUND_FX.BOY_ITEMNITROUSE, 0.5f );			
		}
				
		for (;;)
		{
			// When paused, it waits one fixed step and then still runs the rest of the body in the
			// same iteration. ElapsedTime uses real time, so paused time counts toward the
			// duration.
			if(ZpGameGlobals.m_ScriptGM.IsPause()) {yield return new WaitForFixedUpdate();}
			
			float ElapsedTime = Time.realtimeSinceStartup - StartTime;
			
			float DeltaTime = Time.realtimeSinceStartup - LastTime;
						
			if (InParam.InDirection.magnitude > 0.0f)
			{
				// A directed zone sets the sideways stiffness to the drift stiffness on every
				// step.
				SetStiffnessSideway(m_DriftStiffness);
			}
			
			Vector3 SpeedUpDirection = (InParam.InDirection.magnitude > 0.0f) ? 
				(InParam.InDirection.normalized) :
				(rigidbody.velocity.normalized);
			
			
			if (rigidbody.isKinematic == false)
			{
				if ( rigidbody.velocity.magnitude < m_CurrentMaxSpeedPerSecond )
				{
					Vector3 Increase = SpeedUpDirection * IncreasePerSec * DeltaTime;
					
					float Temp = (rigidbody.velocity + Increase).magnitude;
					
					// If adding the increase would pass the maximum, the speed is set to exactly
					// the maximum. Example: with a 30 m/s cap, a car at 29.5 m/s with a 1 m/s
					// increase ends at 30 m/s.
					if (Temp > m_CurrentMaxSpeedPerSecond)
						rigidbody.velocity = rigidbody.velocity.normalized * m_CurrentMaxSpeedPerSecond;
					else
						rigidbody.velocity += Increase;
				}
			}
			
			LastTime = Time.realtimeSinceStartup;
				
			if (ElapsedTime > InParam.InDuration)
				break;
			
			yield return new WaitForFixedUpdate();
		}
		
		// The level and type stored in the BOOST_ON event are reused, so the BOOST_OFF matches
		// what was announced.
		CancelSpeedUpZone(true, Event.m_ValueINT1, Event.m_ValueINT);
	}
	
	public void SlowInstant(float InSlowRate)
	{
		// Scales the whole velocity at once. A rate of 0.25 keeps 75 percent of the velocity, and
		// the same factor is applied to the drift gauge.
		m_RigidBody.velocity = m_RigidBody.velocity * (1.0f - InSlowRate);
		
		DecreaseDriftGaugeAccumTemp(1.0f - InSlowRate);
	}

	
	
	public void CancelSlowDown()
	{
		StopCoroutine("CommandSlowDown");
		
		// This resets to the current max speed per hour, while the zone version resets its
		// decrease to 0.
		m_CurrentMaxSpeedDecrease = m_CurrentMaxSpeedPerHour;
		
		if(m_OnSlowDownState)
			ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.SLOWDOWN_OFF, m_GameObj);	// 이미 한번 끝나는 내역이 있었다면 중복으로 끝나는 noti 여러개 갈 필요가.. 여기서 차단..
		m_OnSlowDownState = false;
	}
	
	public void StartSlowDown(ZpTriggerSlowDown.Parameter InParam, bool _bBeforeCancel)
	{
		// Passing true stops every running CommandSlowDown first. Passing false lets several
		// slowdowns run at the same time.
		if(_bBeforeCancel)	CancelSlowDown();
		StartCoroutine("CommandSlowDown", InParam);
	}
	
	public IEnumerator CommandSlowDown(ZpTriggerSlowDown.Parameter InParam)
	{
		float StartTime = Time.realtimeSinceStartup;
		float LastTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime();
		
		// A slowdown always ends any running boost first.
		CancelSpeedUp( true, 0, 0 );
		
		m_OnSlowDownState = true;
		m_CurrentMaxSpeedDecrease = InParam.InSlowDownSpeed;
		
		float TargetSpeedPerSecond;
		
		// An explicit InSlowDownSpeed in km/h wins. Otherwise the target is the default max speed
		// reduced by the percent. Example: 200 km/h and 0.4 give 120 km/h, about 33.3 m/s.
		if (InParam.InSlowDownSpeed > 0.0f)
			TargetSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InSlowDownSpeed);
		else
			TargetSpeedPerSecond = ZpUtility.ConvertKMPerHourToMetersPerSecond(GetMaxSpeedKPHDefault() * (1.0f - InParam.InDecreasePercent));
		
		 
		// 슬로우를 당할 때 턱보 간격이 늘어나지 않도록 감속량을 턱보 비율로 나눔
		if(m_fTurboRatio > 1.0f )	InParam.InDecreasePerHour /= m_fTurboRatio;
		//-----------------------//
		for (;;)
		{
			float ElapsedTime = Time.realtimeSinceStartup - StartTime;
			// Paused time is subtracted from the step delta so the car does not lose speed during
			// a pause, while ElapsedTime still counts the pause.
			float DeltaTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime() - LastTime;
			
			Vector3 VelocityForward = Vector3.Project(m_RigidBody.velocity, m_Transform.forward);

			float DotProduct = Vector3.Dot(m_RigidBody.velocity, m_Transform.forward);

			// Moving forward subtracts along the forward axis and moving backward adds along it.
			// Both reduce the speed, and only while the forward speed is above the target.
			if ( DotProduct > 0.0f)
			{
				if (VelocityForward.magnitude > TargetSpeedPerSecond)
					m_RigidBody.velocity = m_RigidBody.velocity - m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InDecreasePerHour) * DeltaTime;
			}
			else
			{
				if (VelocityForward.magnitude > TargetSpeedPerSecond)
					m_RigidBody.velocity = m_RigidBody.velocity + m_Transform.forward * ZpUtility.ConvertKMPerHourToMetersPerSecond(InParam.InDecreasePerHour) * DeltaTime;
			}
			
			LastTime = Time.realtimeSinceStartup - ZpGameGlobals.m_ScriptGM.GetPausedTime();
			
			if (ElapsedTime > InParam.InDuration)
				break;
			
			yield return new WaitForFixedUpdate();
		}
		
		CancelSlowDown();
	}
	
	
	/// <summary>
	/// The shared m_OnSlowDownState flag is cleared here as well, so cancelling a zone slowdown
	/// also ends the flag set by a normal slowdown.
	/// </summary>
	public void CancelSlowDownZone()
	{
		StopCoroutine("CommandSlowDownZone");
		
		m_CurrentMaxSpeedDecreaseZone = 0.0f;
		
		if(m_OnSlowDownState)
		{
			ZpVehicleNotify Notify = new ZpVehicleNotify();
			Notify.m_GameObject = gameObject;
			Notify.m_Event = ZpVehicleEvent.Create( ZpVehicleEvent.Type.SLOWDOWN_OFF );
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", Notify);
		}
		
		m_OnSlowDownState = false;
	}
	
	
	
	public void StartSlowDownZone(ZpTriggerSlowDown.Parameter InParam, bool _bBeforeCancel)
	{		
		// Same cancel-then-start pattern as StartSlowDown, using the zone coroutine name.
		if(_bBeforeCancel)	CancelSlowDownZone();
		StartCoroutine("CommandSlowDownZone", InParam);
	}
}
