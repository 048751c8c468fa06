/*
 * Sums per-source stat contributions and turns the totals into driving and boost tuning values on
 * the ZpVehicleBase of the same GameObject. Callers fill the source slots with InitializeStats,
 * and set part IDs with SetPartsID, before calling Apply. Apply first runs
 * SetEachSkillValuesFromTable, which copies skill-table values onto the vehicle and overwrites
 * several of this component's ADD/MUL coefficients. Only then does it evaluate its linear
 * formulas, so those table values, not the Inspector values, feed the results.
 */
using UnityEngine;

//! 캐릭터를 결정짓는 능력치(수치표) 스크립트. ( 05_PreferenceObjects.xlsx 내용 참조 )
public class ZpVehicleStats : MonoBehaviour
{
	/// <summary>
	/// These separator strings are not read anywhere in this class.
	/// </summary>
	public string m_Sep__________________________________________0; public string m_Sep__________________________________________1;
	/// <summary>
	/// Multiplies the speed total in the steering speed-loss formula; MUL1 multiplies the accel
	/// total. Both default to 0, so the result is just the ADD0 value unless they are set.
	/// </summary>
	public float m_SpeedDecreaseRatioOnSteer_MUL0;
	public float m_SpeedDecreaseRatioOnSteer_MUL1;


	public string m_Sep__________________________________________2; public string m_Sep__________________________________________3; public string m_Sep__________________________________________4;
	/// <summary>
	/// Multiplies the turbo total for the startup boost duration. Its default of 0 leaves the
	/// duration equal to the ADD0 value.
	/// </summary>
	public float m_BoostStartupDuration_MUL0;
	public string m_Sep__________________________________________5;
	/// <summary>
	/// Set by SetPartsID. Apply uses these IDs to look up part types in the item DB, and copies
	/// only the body ID onto the vehicle.
	/// </summary>
	public int m_iBodyID											= 0;
	public int m_iSpoilerID											= 0;
	public int m_iWheelID											= 0;
	
	public int m_iBodyType											= 0;
	public int m_iSpoilerType										= 0;
	public int m_iWheelType											= 0;
	
	/// <summary>
	/// Indexes both the incoming stat array of InitializeStats and m_ArrayStatTotal; END (4) equals
	/// the total array's length.
	/// </summary>
	public enum RM_PARAMETER
	{
		SPEED,														//! 차량 속도.
		ACCEL,														//! 차량 가속.
		HANDLE,														//! 차량 핸들.
		TURBO,														//! 차량 터보.
		END,
	};
	
	/// <summary>
	/// Selects the slot in each per-parameter stat array; END (3) equals those arrays' length.
	/// </summary>
	public enum TYPE
	{
		PARTS,														//파츠 세팅
		CONSUME,													//소비 아이템 세팅
		CHARACTER,													//캐릭터 성능치
		END,
	};
	
	//차량 타입
	public enum BODYTYPE
	{
		/// <summary>
		/// Compared with the body part type read from the item DB in Apply. ACCEL (2) adds an accel
		/// bonus and POWER (3) multiplies the turbo ratio; SPEED and BALANCE get no bonus in the
		/// shown code.
		/// </summary>
		SPEED = 1,
		ACCEL = 2,
		POWER = 3,
		BALANCE = 4,
	};
	
	/// <summary>
	/// Kept inside an NmssSvFloat and reached only through the property below; the initial value is
	/// 40.
	/// </summary>
	NMSSSV.NmssSvFloat MaxSpeedPerHourDefault_ADD0					= new NMSSSV.NmssSvFloat(40.0f);//기본 예상 차량최고속도(기어) km/h
	public float m_MaxSpeedPerHourDefault_ADD0
	{
		get { return(MaxSpeedPerHourDefault_ADD0.get()); }
		set { MaxSpeedPerHourDefault_ADD0.set(value); }
	}
	/// <summary>
	/// Max speed = ADD0 + speed total × MUL0. For example, a speed total of 100 gives 40 + 70 =
	/// 110.
	/// </summary>
	public float m_MaxSpeedPerHourDefault_MUL0						= 0.7f;//기본 예상 차량최고속도(기어) km/h
	/// <summary>
	/// Time to max speed = ADD0 + speed × MUL0 + accel × MUL1. With speed 100 and accel 80 this
	/// gives 5.5 + 1.0 − 2.0 = 4.5, so the negative MUL1 lets more accel shorten the time.
	/// </summary>
	public float m_TimeToMaxSpeedForward_ADD0						= 5.5f;//최대속도 도달 걸리는 시간
	public float m_TimeToMaxSpeedForward_MUL0						= 0.01f;//최대속도 도달 걸리는 시간
	public float m_TimeToMaxSpeedForward_MUL1						= -0.025f;//최대속도 도달 걸리는 시간

	public float m_SpeedDecreaseRatioOnSteer_ADD0					= 9.0f;//코너시 속도 감소량 0(커브 회전 0시) ~ 1(커브 회전 100%)
	
	/// <summary>
	/// Apply always overwrites the three gauge-boost ADD0/MUL0 pairs from the skill table before
	/// using them, so these initializers do not reach the vehicle through Apply.
	/// </summary>
	public float m_DriftGaugeBoostDuration1L_ADD0					= 2.5f;//빨간 게이지 부스트 시간
	public float m_DriftGaugeBoostDuration1L_MUL0					= 0.01f;//빨간 게이지 부스트 시간
	public float m_DriftGaugeBoostDuration2L_ADD0					= 3.0f;//노란 게이지 부스트 시간
	public float m_DriftGaugeBoostDuration2L_MUL0					= 0.01f;//노란 게이지 부스트 시간
	public float m_DriftGaugeBoostDuration3L_ADD0					= 3.5f;//파란 게이지 부스트 시간
	public float m_DriftGaugeBoostDuration3L_MUL0					= 0.01f;//파란 게이지 부스트 시간
	
	/// <summary>
	/// The instant-boost pairs are replaced from the skill table only when a game manager exists.
	/// Otherwise these defaults apply: a turbo total of 100 gives 0.7 + 0.5 = 1.2 for level 0.
	/// </summary>
	public float m_DriftInstantBoostTimeL0_ADD0						= 0.7f;//빨간 순간 부스트 시간
	public float m_DriftInstantBoostTimeL0_MUL0						= 0.005f;//빨간 순간 부스트 시간
	public float m_DriftInstantBoostTimeL1_ADD0						= 2.2f;//노란 순간 부스트 시간
	public float m_DriftInstantBoostTimeL1_MUL0						= 0.005f;//노란 순간 부스트 시간
	public float m_DriftInstantBoostTimeL2_ADD0						= 3.0f;//파란 순간 부스트 시간
	public float m_DriftInstantBoostTimeL2_MUL0						= 0.005f;//파란 순간 부스트 시간
	
	/// <summary>
	/// Like the instant-boost values, this is replaced from the skill table only when a game
	/// manager exists.
	/// </summary>
	public float m_BoostStartupDuration_ADD0						= 1.2f;//스타트 부스트 시간
	/// <summary>
	/// Nitro duration = ADD + turbo total × MUL. For example, turbo 50 gives 2.5 + 0.5 = 3.0.
	/// </summary>
	public float m_NitroItemSpeedUpDuration_ADD						= 2.5f;//니트로 아이템 사용시 부스트 지속 시간
	public float m_NitroItemSpeedUpDuration_MUL					= 0.01f;//니트로 아이템 사용시 부스트 지속 시간
	public float m_NitroItemSpeedUpUpgradeDuration_ADD				= 3.5f;//니트로 아이템 UPGRADE 사용시 부스트 지속 시간(Upgrade 아이템 전용 등급0~3(등급별 기본 개수 25/50/75/100)
	public float m_NitroItemSpeedUpUpgradeDuration_MUL				= 0.01f;//니트로 아이템 UPGRADE 사용시 부스트 지속 시간(Upgrade 아이템 전용 등급0~3(등급별 기본 개수 25/50/75/100)
	
	/// <summary>
	/// One slot per TYPE source. Apply sums every slot, so sources that were never initialized
	/// simply add 0.
	/// </summary>
	public float[] m_ArrayStatMaxSpeed								= new float[3];//최대속도 스탯
	public float[] m_ArrayStatAccelation							= new float[3];//가속력 스탯
	public float[] m_ArrayStatHandling								= new float[3];//핸들링 스탯
	public float[] m_ArrayStatTurbo									= new float[3];//터보 스탯
	
	/// <summary>
	/// Filled by Apply with the per-parameter sums, indexed by RM_PARAMETER.
	/// </summary>
	public float[] m_ArrayStatTotal									= new float[4];//스탯 총합
	
	//파츠의 ID설정
	public void SetPartsID(int _bodyID, int _spoilerID, int _wheelID)
	{
		// Only stores the IDs; nothing is looked up until Apply.
		m_iBodyID = _bodyID;
		m_iSpoilerID = _spoilerID;
		m_iWheelID = _wheelID;
	}
	
	//스탯의 설정
	public void InitializeStats(int[] ArrayStat, TYPE InType)
	{
		// ArrayStat needs at least four entries in RM_PARAMETER order. Calling again with the same
		// InType replaces that source's earlier values instead of adding to them.
		m_ArrayStatMaxSpeed[(int)InType] = ArrayStat[(int)RM_PARAMETER.SPEED];
		m_ArrayStatAccelation[(int)InType] = ArrayStat[(int)RM_PARAMETER.ACCEL];
		m_ArrayStatHandling[(int)InType] = ArrayStat[(int)RM_PARAMETER.HANDLE];
		m_ArrayStatTurbo[(int)InType] = ArrayStat[(int)RM_PARAMETER.TURBO];
	}
	
	public void Apply()
	{
		// Without a ZpVehicleBase on this GameObject, Apply does nothing, not even the totals.
		ZpVehicleBase AVehBase = GetComponent<ZpVehicleBase>(); 
		if(AVehBase)
		{
			float ATotalSpeed = 0.0f;
			float ATotalAccl = 0.0f;
			float ATotalHandle = 0.0f;
			float ATotalTurbo = 0.0f;
					
			foreach(float AValue in m_ArrayStatMaxSpeed)
			{
				ATotalSpeed += AValue;
			}
			
			foreach(float AValue in m_ArrayStatAccelation)
			{
				ATotalAccl += AValue;
			}
			
			foreach(float AValue in m_ArrayStatHandling)
			{
				ATotalHandle += AValue;
			}
			
			foreach(float AValue in m_ArrayStatTurbo)
			{
				ATotalTurbo += AValue;
			}
		
			m_ArrayStatTotal[(int)RM_PARAMETER.SPEED] = ATotalSpeed;
			m_ArrayStatTotal[(int)RM_PARAMETER.ACCEL] = ATotalAccl;
			m_ArrayStatTotal[(int)RM_PARAMETER.HANDLE] = ATotalHandle;
			m_ArrayStatTotal[(int)RM_PARAMETER.TURBO] = ATotalTurbo;
			
			// Must run before the formulas below, because it replaces the coefficient fields they
			// read.
			SetEachSkillValuesFromTable(AVehBase);
			
			//! Vehicle + Boost Setting (값 설정).
			if(ZpGlobals.PlayerM == null && ZpGameGlobals.m_ScriptGM != null && ZpGameGlobals.m_ScriptGM.GetUseAccelPowerType())
			{
				// This block runs only with no PlayerM, a game manager present and the accel power
				// type enabled. Otherwise the vehicle's part types, accel ratio and turbo ratio
				// are left as they were.
				AVehBase.m_iBodyType = (int)ZpItemDB.Instance.GetItemDB(m_iBodyID, KEY_ITEMDB.i_CarPartsType.ToString());
				AVehBase.m_iSpoilerType = (int)ZpItemDB.Instance.GetItemDB(m_iSpoilerID, KEY_ITEMDB.i_CarPartsType.ToString());
				AVehBase.m_iWheelType = (int)ZpItemDB.Instance.GetItemDB(m_iWheelID, KEY_ITEMDB.i_CarPartsType.ToString());
				
				//! 가속타입 세팅
				AVehBase.m_fStatAccel = ATotalAccl;
				// Speed-up ratio = base ratio + accel total / denominator, all from the game
				// manager. An ACCEL body then adds accel total × bonus ratio on top.
				AVehBase.m_fSpeedUpRatio = ZpGameGlobals.m_ScriptGM.GetAccelBaseRatio() + ATotalAccl / ZpGameGlobals.m_ScriptGM.GetAccelDenominator();
				if(AVehBase.m_iBodyType == (int)BODYTYPE.ACCEL)
				{
					AVehBase.m_fSpeedUpRatio += ATotalAccl * ZpGameGlobals.m_ScriptGM.GetAccelBonusRatio();
				}
				
				//! 터보타입 세팅
				AVehBase.m_fStatTurbo = ATotalTurbo;
				// Turbo ratio = base + turbo total / denominator. A POWER body multiplies the
				// whole ratio by the bonus, and the unmodified base is stored separately.
				AVehBase.m_fTurboRatio = ZpGameGlobals.m_ScriptGM.GetTurboBaseRatio() + (float)ATotalTurbo / ZpGameGlobals.m_ScriptGM.GetTurboDenominator();
				AVehBase.m_fTurboBaseRatio = ZpGameGlobals.m_ScriptGM.GetTurboBaseRatio();
				if(AVehBase.m_iBodyType == (int)BODYTYPE.POWER)
				{
					AVehBase.m_fTurboRatio *= ZpGameGlobals.m_ScriptGM.GetTurboBonusRatio();
				}
			}

			//! Vehicle Speed Setting (값 설정). 
			AVehBase.m_MaxSpeedPerHourDefault				= m_MaxSpeedPerHourDefault_ADD0
															+ ATotalSpeed * m_MaxSpeedPerHourDefault_MUL0;
															
			AVehBase.m_TimeToMaxSpeedForward				= m_TimeToMaxSpeedForward_ADD0 
															+ ATotalSpeed * m_TimeToMaxSpeedForward_MUL0 
															+ ATotalAccl * m_TimeToMaxSpeedForward_MUL1;
							
			AVehBase.m_SpeedDecreaseRatioOnSteer				= m_SpeedDecreaseRatioOnSteer_ADD0
																+ ATotalSpeed * m_SpeedDecreaseRatioOnSteer_MUL0 
																+ ATotalAccl * m_SpeedDecreaseRatioOnSteer_MUL1;
			
			//! Nitro Booster Setting (값 설정). 
			AVehBase.m_DriftGaugeBoostDuration1L			= m_DriftGaugeBoostDuration1L_ADD0
															+ ATotalTurbo * m_DriftGaugeBoostDuration1L_MUL0;
															
			AVehBase.m_DriftGaugeBoostDuration2L			= m_DriftGaugeBoostDuration2L_ADD0
															+ ATotalTurbo * m_DriftGaugeBoostDuration2L_MUL0;
															
			AVehBase.m_DriftGaugeBoostDuration3L			= m_DriftGaugeBoostDuration3L_ADD0
															+ ATotalTurbo * m_DriftGaugeBoostDuration3L_MUL0;

			AVehBase.m_DriftInstantBoostDuration_L0			= m_DriftInstantBoostTimeL0_ADD0
															+ ATotalTurbo * m_DriftInstantBoostTimeL0_MUL0;
															
			AVehBase.m_DriftInstantBoostDuration_L1			= m_DriftInstantBoostTimeL1_ADD0
															+ ATotalTurbo * m_DriftInstantBoostTimeL1_MUL0;
															
			AVehBase.m_DriftInstantBoostDuration_L2			= m_DriftInstantBoostTimeL2_ADD0
															+ ATotalTurbo * m_DriftInstantBoostTimeL2_MUL0;

			AVehBase.m_BoostStartupDuration					= m_BoostStartupDuration_ADD0
															+ ATotalTurbo * m_BoostStartupDuration_MUL0;

			AVehBase.m_NitroItemBoostDuration				= m_NitroItemSpeedUpDuration_ADD
															+ ATotalTurbo * m_NitroItemSpeedUpDuration_MUL;
			
			AVehBase.m_NitroItemBoostDurationUpgrade		= m_NitroItemSpeedUpUpgradeDuration_ADD
															+ ATotalTurbo * m_NitroItemSpeedUpUpgradeDuration_MUL;

			// Only the body ID is copied to the vehicle; the spoiler and wheel IDs stay here.
			AVehBase.m_iBodyID								= m_iBodyID; //차량 부품의 설정
		}
	}
	/// <summary>
	/// Reads one skillValues record from the CSV data pool and spreads its fields over three
	/// targets: the vehicle, this component's boost coefficients and the game manager.
	/// </summary>
	public void SetEachSkillValuesFromTable(ZpVehicleBase scriptVehicle)
	{
		ZpCSVSkillValues	ASkillValues	= ZpGlobals.s_ScriptCSVDataPool.IfSkillValues;
		skillValues			ASkill;
		ASkillValues.TryGetValue(out ASkill);

		scriptVehicle.m_fMulPowerMove												= ASkill.m_MulPowerMove;
		scriptVehicle.m_DriftActionSpeedDecreaseKPS									= ASkill.m_MulDecreaseRatio;
		scriptVehicle.m_DriftActionSpeedDecreaseKPSBySteer							= ASkill.m_MulSteerAbs;		
		m_DriftGaugeBoostDuration1L_ADD0											= ASkill.m_DurationGaugeBoosterLv1;
		m_DriftGaugeBoostDuration1L_MUL0											= ASkill.m_MulGaugeBoosterLv1;
		m_DriftGaugeBoostDuration2L_ADD0											= ASkill.m_DurationGaugeBoosterLv2;
		m_DriftGaugeBoostDuration2L_MUL0											= ASkill.m_MulGaugeBoosterLv2;
		m_DriftGaugeBoostDuration3L_ADD0											= ASkill.m_DurationGaugeBoosterLv3;
		m_DriftGaugeBoostDuration3L_MUL0											= ASkill.m_MulGaugeBoosterLv3;
		scriptVehicle.m_SkillBoosterDurationAddMAX									= ASkill.m_MulNitroOilMastery;
		
		// Without a game manager, the startup and instant-boost coefficients keep their current
		// values and the vehicle's startup, last-spurt and lap-booster fields are not set.
		if (ZpGameGlobals.m_ScriptGM)
		{
			scriptVehicle.m_BoostStartupExcellentTime									= ASkill.m_ExcellentTime;
			m_BoostStartupDuration_ADD0													= ASkill.m_DurationStartUp;
			scriptVehicle.m_BoostStartupExcellentRatio									= ASkill.m_MulWhenExcellent;
			// These fields live on the shared game manager, so each call overwrites the value left
			// by any earlier call.
			ZpGameGlobals.m_ScriptGM.m_fMaxMulDurationForFailedStartBooster				= ASkill.m_BaseTimeWhenFailed;
			scriptVehicle.m_BoostStartupSpeedupKPH										= ASkill.m_AdditionalSpeedByStartBooster;
			scriptVehicle.m_BoostStartupSpeedUpRatio									= ASkill.m_AdditionalAccelByExcellentStartBooster;
			scriptVehicle.m_BoostStartupSpeedUpRatioOnFail								= ASkill.m_AdditionalAccelByFailedStartBooster;
			m_DriftInstantBoostTimeL0_ADD0												= ASkill.m_DurationInstantBoosterLv1;
			m_DriftInstantBoostTimeL0_MUL0												= ASkill.m_MulInstantBoosterLv1;
			m_DriftInstantBoostTimeL1_ADD0												= ASkill.m_DurationInstantBoosterLv2;
			m_DriftInstantBoostTimeL1_MUL0												= ASkill.m_MulInstantBoosterLv2;
			m_DriftInstantBoostTimeL2_ADD0												= ASkill.m_DurationInstantBoosterLv3;
			m_DriftInstantBoostTimeL2_MUL0												= ASkill.m_MulInstantBoosterLv3;
			ZpGameGlobals.m_ScriptGM.m_fDistanceActivateLastSpurt						= ASkill.m_DistanceActivateLastSpurt;
			scriptVehicle.m_fAdditionalSpeedByLastSpurt									= ASkill.m_AdditionalSpeedByLastSpurt;
			scriptVehicle.m_fAdditionalAccelByLastSpurt									= ASkill.m_AdditionalAccelByLastSpurt;
			scriptVehicle.m_fDurationLapBooster											= ASkill.m_DurationLapBooster;
			scriptVehicle.m_fAdditionalAccelByLapBooster								= ASkill.m_AdditionalAccelByLapBooster;
			scriptVehicle.m_fMulLapBoosterMastery										= ASkill.m_MulLapBoosterMastery;
		}
	}
}
