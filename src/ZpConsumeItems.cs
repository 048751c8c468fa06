/*
 * Tracks one vehicle's passive consumables and its single usable race item, and drives their
 * effects during the race. AddPassiveItem turns item-DB ids into Define entries keyed by TYPE.
 * When the vehicle state reaches ON_GAME, the stored types are broadcast to the UI outside
 * time-attack and career, and a last-spurt distance check begins. SetRandomItem hands in the held
 * race item, and each press through EVENT_CONSUME_USE_ITEM_FIRST creates or reuses that item,
 * executes it and clears the selection once it is used up. The selection, the kept item and the
 * Define dictionary are shared by the event handlers, the notification handler and the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpConsumeItems : MonoBehaviour 
{
	public static bool ms_BanUseConsumeOnTutorial = false;		// 첫번째 단계에서는 비활성으로 처리함 
	
	public const float m_ConstLastSpurtDelay = 0.75f;
	public const float m_ConstLastSpurtSpeed = 25f;
	public const float m_ConstSlipStream = 2f;
	public const float m_ConstInstantBoostDuration = 1f;
	public const float m_ConstInstantBoostSpeed = 1f;
	public const float m_ConstLabBoostSpeed = 0f;
	public const float m_ConstLabBoostDuration = 1.5f;
	
	public enum TYPE
	{ 
		START_BOOST = 0,
		STAT_UP,
		INSTANT_BOOST,
		LAST_SPURT,
		RARA_BONUS,
		SLIP_STREAM,
		LAP_BOOSTER,
		END
	};
	
	/// <summary>
	/// One passive consumable: m_Index keeps the item-DB id it was read from, and the two params
	/// hold that item's f_Consumvalue1 and f_Consumvalue2 entries.
	/// </summary>
	[System.Serializable]
	public class Define	
	{
		public int m_Index;			//	ID
		public TYPE m_Type;
		
		public float m_Param_1;
		public float m_Param_2;
		
		public Define(int InIndex, TYPE InType, float InParam_1, float InParam_2)
		{
			m_Index = InIndex;
			m_Type = InType;
			
			m_Param_1 = InParam_1;
			m_Param_2 = InParam_2;
		}
	};
	
	public List<Define> m_ListConsumeInspector;						//	레이스중에 보관된 아이템들의 리스트, Inspector View 에서만 쓰자
	
	/// <summary>
	/// Holds at most one Define per TYPE: the first item added for a type stays, and later ones of
	/// that type are ignored.
	/// </summary>
	private Dictionary<TYPE, Define> m_DictionaryConsume;
	//	============================================================================================================================
	private ZpConsumeItemsRace m_RandomSelection;
	//	============================================================================================================================
	private ZpItemBase m_RaceItemFirst;
	private ZpItemBase m_RaceItemSecond;
	/// <summary>
	/// Realtime of the last horn, used to drop repeat presses that come within 0.3 s while no item
	/// is held.
	/// </summary>
	private float m_ItemExecutePressedTime = 0f;

	void Awake()
	{
		m_DictionaryConsume = new Dictionary<TYPE, Define>();
		m_ListConsumeInspector = new List<Define>();
		
		ZpEventListener.AddListener("EVENT_CONSUME_ITEM_APPLY", this);
		ZpEventListener.AddListener("EVENT_CONSUME_USE_ITEM_FIRST", this);
		ZpNotificationCenter.instance.AddObserver(this, OnVehicleNoti, "VEHICLE_NOTIFICATION");
	}

	void Start () 
	{		
	}
	
	void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
		ZpEventListener.RemoveListener (this);
	}
	
	
	/// <summary>
	/// Reads the item's type string and two values from the item DB, and keeps them only if no item
	/// of that type was added yet, so a second LAST_SPURT item is ignored. An unparsable type is
	/// logged and stored under END like any other type. The value lookups are unboxing casts, so
	/// both keys must hold floats or the cast throws.
	/// </summary>
	public void AddPassiveItem(int InConsumeID)		
	{
		Debug.LogError(InConsumeID);
		string AType = (string)ZpItemDB.Instance.GetItemDB(InConsumeID, KEY_ITEMDB.s_Type.ToString());
		TYPE ConsumeType = TYPE.END;
		
		try
		{
		ConsumeType = ZpUtility.ParsingStringToEnumType<TYPE>(AType);
		}
	 	catch (System.Exception e)
		{
			ConsumeType = TYPE.END;
			Debug.LogError(e.Message);
			Debug.LogError(e.StackTrace);
		}
		
		float AValue1 = (float)ZpItemDB.Instance.GetItemDB(InConsumeID, KEY_ITEMDB.f_Consumvalue1.ToString());
		float AValue2 = (float)ZpItemDB.Instance.GetItemDB(InConsumeID, KEY_ITEMDB.f_Consumvalue2.ToString());
		
		if(m_DictionaryConsume.ContainsKey(ConsumeType) == false)
		{
			Debug.LogError(ConsumeType);
			Define ADefine = new Define(InConsumeID, ConsumeType, AValue1, AValue2);
			m_DictionaryConsume.Add (ConsumeType, ADefine);
			m_ListConsumeInspector.Add (ADefine);
		}
	}
	
	/// <summary>
	/// Until this is called the selection is null and item presses only sound the horn; an m_Item_0
	/// of BMItemType.END likewise means no item is held.
	/// </summary>
	public void SetRandomItem(ZpConsumeItemsRace InSelection)
	{
		m_RandomSelection = InSelection;
	}
	
	/// <summary>
	/// When no kept item is passed in, a new item of InType is taken from the pool for the vehicle
	/// and upgraded if flagged; otherwise the kept item, such as a banana with charges left, is
	/// executed again. The caller stores the returned item back as m_RaceItemFirst.
	/// </summary>
	private ZpItemBase ExecuteConsumeItem(ZpItemBase InRaceItem, BMItemType InType, bool IsUpgraded, ZpVehicleBase InScriptVehicle)
	{
		ZpItemBase AScriptItem;
		
		if(InRaceItem == false)
		{
			AScriptItem = ZpGameGlobals.m_ScriptItemPool.Create(InType, InScriptVehicle);
			
			if(IsUpgraded)
			{
				AScriptItem.Upgrade();
			}
		}
		else
		{
			AScriptItem = InRaceItem;
		}
		
		AScriptItem.Execute(0f, true);
		
		return AScriptItem;
	}

	/// <summary>
	/// Tells the UI an item was used and reports whether it is gone. A banana with 2 charges left
	/// broadcasts InEventName + "_BANANA" with 2 and returns false, so the caller keeps it. At 0
	/// charges or fewer, or for any other item type, the plain event is sent and true is returned.
	/// </summary>
	private bool PostUIEventRaceItemExecuted(ZpItemBase InRaceItem, string InEventName)
	{
		bool AVanished = true;
		
		if(InRaceItem.m_BaseType == BMItemType.BANANA)
		{
			ZpItemBanana AItemBanana = InRaceItem as ZpItemBanana;
			
			if(AItemBanana.m_CurrentCount <= 0)
			{
				ZpEventListener.Broadcast(InEventName);
			}
			else
			{
				ZpEventListener.Broadcast(InEventName + "_BANANA", new object[]{AItemBanana.m_CurrentCount});
				AVanished = false;
			}
		}
		else
		{
			ZpEventListener.Broadcast(InEventName);
		}
		
		return AVanished;
	}
	
	private void EVENT_CONSUME_USE_ITEM_FIRST()
	{
		if(ms_BanUseConsumeOnTutorial) { return; }
		
		ZpVehicleBase AScriptVehicle = GetComponent<ZpVehicleBase>();
		
		if(AScriptVehicle == null)
		{
			return;
		}
		
		if(m_RandomSelection == null || m_RandomSelection.m_Item_0 == BMItemType.END)
		{
			
			// The stamp changes only when the horn plays, so presses at 10.0 s and 10.2 s give one
			// horn, and a third press at 10.4 s gives another.
			if(Time.realtimeSinceStartup - m_ItemExecutePressedTime < 0.3f)
			{
				return;
			}
			m_ItemExecutePressedTime = Time.realtimeSinceStartup;
			ZpNotificationCenter.instance.PostNotification ("PLAY_HORN", null);
			return;
		}
		
		m_RaceItemFirst = ExecuteConsumeItem(m_RaceItemFirst, m_RandomSelection.m_Item_0, m_RandomSelection.m_Upgraded_0, AScriptVehicle);
		
		bool AVanished = PostUIEventRaceItemExecuted(m_RaceItemFirst, "EVENT_UI_USE_CONSUME_FIRST");

		// Clearing both fields sends later presses to the horn branch until a new item is set.
		if(AVanished)
		{
			m_RaceItemFirst = null;
			m_RandomSelection.m_Item_0 = BMItemType.END;
		}
		
		if(ZpGameGlobals.m_ScriptSC)
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ACTIVE_USE);
		}
	}
	
	/// <summary>
	/// START_BOOST and STAT_UP do nothing here, and types with no case, such as INSTANT_BOOST or
	/// SLIP_STREAM, pass through the switch untouched.
	/// </summary>
	private void EVENT_CONSUME_ITEM_APPLY(TYPE InType)
	{
		
		ZpVehicleBase AScriptVehicle = GetComponent<ZpVehicleBase>();
		
		if(AScriptVehicle == null)
		{
			return;
		}
		switch(InType)
		{
		case TYPE.START_BOOST:
			break;
		case TYPE.STAT_UP:
			break;
		case TYPE.LAST_SPURT:
			float ASpeed = ZpUtility.ConvertKMPerHourToMetersPerSecond(AScriptVehicle.m_fAdditionalSpeedByLastSpurt + AScriptVehicle.m_fLastSpurtSpeedUpBonus);
			ZpTriggerSpeedUp.Parameter ALastSpurtSpeedUpParamter = 
				ZpTriggerSpeedUp.CreateSpeedUpParameter(
				ASpeed, 
				AScriptVehicle.m_fAdditionalAccelByLastSpurt,
				0, Vector3.zero, 
				ZpVehicleBase.BOOST.GAUGE, 
				0);
			AScriptVehicle.StartCoroutine("CommandSpeedUpLastSpurt", ALastSpurtSpeedUpParamter);
			ZpEventListener.Broadcast("EVENT_UI_PASSIVE_MESSAGE_LASTSPURT");
			
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LASTSPURT_ICON);
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LASTSPURT);
			}
			break;
		case TYPE.LAP_BOOSTER:
			float ADuration = AScriptVehicle.m_fDurationLapBooster;
			float AMinVelocityMPS = ZpUtility.ConvertKMPerHourToMetersPerSecond(0);
			float ALapBoosterMasterVal = 0;
			
			if(AScriptVehicle.m_PartFunction)
			{
				ALapBoosterMasterVal = AScriptVehicle.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.LAPBOOSTER_MASTER, 0.0f) * AScriptVehicle.m_fMulLapBoosterMastery;
			}

			// The lap-booster value is the parts LAPBOOSTER_MASTER value scaled by
			// m_fMulLapBoosterMastery. Without a parts function, or with a value of zero, the lap
			// booster is skipped entirely, including its message and sounds.
			if(ALapBoosterMasterVal == 0)
			{
				break;
			}

			// Mastery lengthens the boost in proportion: a 2 s base with a value of 0.5 gives 2 +
			// 2 * 0.5 = 3 s.
			ADuration = ADuration + (ADuration * ALapBoosterMasterVal);

			ZpTriggerSpeedUp.Parameter AParameter = 
			ZpTriggerSpeedUp.CreateSpeedUpParameter(
				AMinVelocityMPS, AScriptVehicle.m_fAdditionalAccelByLapBooster,
				ADuration, Vector3.zero, 
				ZpVehicleBase.BOOST.GAUGE, 
				0);
			
			
			AScriptVehicle.StartCoroutine("CommandSpeedUp", AParameter);
			ZpEventListener.Broadcast("EVENT_UI_PASSIVE_MESSAGE_LAPBOOSTER");
			
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.LASTSPURT_ICON);
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_LAPBOOSTER, 0.5f);
			}
			break;
		}
	}
		
	public Define GetDefine(TYPE InType)
	{
		Define AResult = null;
		m_DictionaryConsume.TryGetValue(InType, out AResult);
		
		return AResult;
	}
	

	
	/// <summary>
	/// COUNT_STARTED schedules the item and gauge reveals. STATE_ACTIVATED with ON_GAME announces
	/// passive items and starts the last-spurt check, and with START_COUNT it shows the accelerate
	/// message.
	/// </summary>
	public void OnVehicleNoti(System.Object InObject)
	{
		ZpVehicleNotify ANotify = InObject as ZpVehicleNotify;
		
		switch(ANotify.m_Event.m_Type)
		{
			case ZpVehicleEvent.Type.COUNT_STARTED:
		
				if(m_RandomSelection != null)
				{
					//레벤가 1위거리 달성 보스 레이스는 아이템 연출 스킵 
					if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedRaceItemSystem())
					{
						StartCoroutine("CoroutineAnimConsumeShow");
					}


					//레벤가 1위거리 달성 보스 레이스는 기어업 게이지 overlay 연출 스킵!
					if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.NeedDriftSystem())
					{
						StartCoroutine("CoroutineAnimGaugeupShow");
					}
				}
			
				break;
				
			case ZpVehicleEvent.Type.STATE_ACTIVATED:
				
				if(ANotify.m_Event.m_ValueINT == (int)(ZpGameMaster.GameState.ON_GAME))
				{
					
					if(ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.TIMEATTACK) == false
							&& ZpGameGlobals.m_ScriptGM.IsGameMode(SolleNixMode.CAREER) == false)
					{					
						int i = 0;
						// The keys are copied in the dictionary's enumeration order, so the UI
						// gets them as one array argument.
						TYPE[] arrayType = new TYPE[m_DictionaryConsume.Count];
						foreach(TYPE key in m_DictionaryConsume.Keys)
						{
							arrayType[i] = key;
							i = i +1;
						}
						
						if(arrayType.Length > 0)
							ZpEventListener.Broadcast("EVENT_UI_PASSIVE_CONSUME_ON_START", new object[]{arrayType});
						else
							ZpEventListener.Broadcast("EVENT_UI_PASSIVE_CONSUME_ON_START_EMPTY");
					}
					
				}
				
				if(ANotify.m_Event.m_ValueINT == (int)(ZpGameMaster.GameState.ON_GAME))
				{
					StartLastSpurt();
				}

				if(ANotify.m_Event.m_ValueINT == (int)(ZpGameMaster.GameState.START_COUNT))
				{
					ZpEventListener.Broadcast("EVENT_UI_ACCEL_MESSAGE");
				}

				break;
			}
	}

	
	/// <summary>
	/// After 0.5 s, shows the held item and its upgraded flag, unless the slot is already empty by
	/// then.
	/// </summary>
	private IEnumerator CoroutineAnimConsumeShow()
	{
		yield return new WaitForSeconds(0.5f);
		
		if(m_RandomSelection.m_Item_0 != BMItemType.END)
		{
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.ACTIVE_ICON_IN);
			}
			
			ZpEventListener.Broadcast("EVENT_UI_SET_CONSUME_FIRST", new object[]{m_RandomSelection.m_Item_0, m_RandomSelection.m_Upgraded_0});
		}
	}
	
	/// <summary>
	/// After 0.5 s, starts the gauge-up sequence with a fraction of the item's i_GaugeGetRate
	/// percent: 30 becomes 0.3, and a negative rate becomes 0. With no selection, or an id of 0 or
	/// less, the sequence still starts at 0 and no sound plays.
	/// </summary>
	private IEnumerator CoroutineAnimGaugeupShow()
	{
		yield return new WaitForSeconds(0.5f);

		if(m_RandomSelection != null && m_RandomSelection.m_ConsumeID_0 > 0)
		{
			int APercentINT = (int)(ZpGlobals.s_ScriptItemDB.GetItemDB(m_RandomSelection.m_ConsumeID_0, KEY_ITEMDB.i_GaugeGetRate.ToString()));
			if(ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.SYSV_INGAME_GAUGE_UP);
			}
			
			if(APercentINT >= 0)
			{
				float APercentFLOAT = (APercentINT / 100.0f);
				ZpEventListener.Broadcast("EVENT_GUI_START_GAUGEUP_SEQUENCE", APercentFLOAT);
			}
			else
			{
				ZpEventListener.Broadcast("EVENT_GUI_START_GAUGEUP_SEQUENCE", 0f);
			}
		}
		else
		{
			ZpEventListener.Broadcast("EVENT_GUI_START_GAUGEUP_SEQUENCE", 0f);
		}
	}
	
	/// <summary>
	/// The lookup here defaults to 0, so a vehicle without parts, or with a LASTSPURT_MASTER value
	/// of zero, never starts the check. The trigger distance comes from the game master.
	/// </summary>
	public void StartLastSpurt()
	{
		ZpVehicleBase AScriptVehicle = GetComponent<ZpVehicleBase>();
		float ALastSpurtMasterVal = 0;
		
		if(AScriptVehicle.m_PartFunction)
		{
			ALastSpurtMasterVal = AScriptVehicle.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.LASTSPURT_MASTER, ALastSpurtMasterVal);
		}

		if(ALastSpurtMasterVal == 0)
		{
			return;
		}

		StartCoroutine("CoroutineCheckLastSpurt", ZpGameGlobals.m_ScriptGM.m_fDistanceActivateLastSpurt);
	}
	
	/// <summary>
	/// Polls every 0.1 s until the vehicle is nearer the goal than the scaled distance, then
	/// applies LAST_SPURT once and ends.
	/// </summary>
	private IEnumerator CoroutineCheckLastSpurt(float InRemainDistance)
	{
		bool LastSpurtActivated = false;
		ZpVehicleBase AScriptVehicle = GetComponent<ZpVehicleBase>();
		float AMasterVal = 0f;

		if(AScriptVehicle.m_PartFunction)
		{
			AMasterVal = AScriptVehicle.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.LASTSPURT_MASTER, 0.01f);
		}
		
		// With 500 remaining and a mastery value of 0.2, the trigger point is 500 + 500 * 0.2 =
		// 600. The lookup default here is 0.01 rather than 0.
		float LastSpurtDistance = InRemainDistance 
							+ (InRemainDistance * AMasterVal);
		
		while(true)
		{
			if(LastSpurtActivated == false && AScriptVehicle.m_DistanceToGoal < LastSpurtDistance)
			{
				EVENT_CONSUME_ITEM_APPLY(TYPE.LAST_SPURT);
				LastSpurtActivated = true;
				
				break;
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}
}
