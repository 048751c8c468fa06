/*
 * A track booster that cycles through three colored levels and gives a zone speed-up, sized by the
 * current level, to a locally simulated vehicle with physics on. Start sets the per-level rates
 * and career guide conditions, then launches CoroutineChange. CoroutineChange waits for ON_GAME
 * and then loops forever: it recolors panels and effects, plays the three change clips and
 * advances m_CurrentIndex through GetNextIndex. The trigger and collision handlers, CheckDistance
 * and the highlight overrides all read m_CurrentIndex to pick level data and the career color
 * condition. A trigger entry adds a bonus from the road distance to the race leader; a collision
 * entry does not.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("BM-Script/@Trigger/ZpTriggerRandomSpeedUp")]
public class ZpTriggerRandomSpeedUp : ZpTrigger 
{
	/* 각 State 사이의 Animation 이름 */
	public string [] m_AnimationName;
	
	/* 지정 Animation의 재생 시간 */
	public float m_ChangeTime = 5.0f;
	
	/* 방향성을 가지는가 */
    public bool m_IsDirectional = false;
	
	/* 랜덤하게 바뀌어야 하는지 */	
	public bool m_IsRandomChange = false;
	
	/* 현재 보스터를 받을때 사용되는 Effect Index */
	public int			[] m_ArrayBoostEffectIndex = new int[]{1, 2, 3};
	
	/// <summary>
	/// Current level, 0 to 2 with the default arrays; it indexes every per-level array and picks
	/// the career color condition, and CoroutineChange advances it.
	/// </summary>
	public int m_CurrentIndex = 0;
	
	/* 랜덤 하게 Active 될 경우 Index의 확율 */
	public int			[] m_ArrayRandomRate;
	
	/* 무지개판 상태로 되어 있는 Mesh */
	public Renderer		[] m_ArrayPanelRenderer;
	
	/* 현재의 정적 모습의 Texture */
	public Texture 		[] m_ArrayPanelTexture;

    /* Effect의 Mesh */
    public Renderer     [] m_ArrayEffectRenderer;

    /* Effect의 Color */
    public Color        [] m_ArrayEffectColor;

	/* Level별 (Low, Middle, High) Speed Up 지속 시간 */
	public float [] m_DurationTime = new float[]{ 1.0f, 1.0f, 1.0f };

    /// <summary>
    /// Base boost per level in km/h; its length of three also sets how many levels GetNextIndex
    /// chooses from.
    /// </summary>
    float [] m_SpeedUpKMPerHour = new float[]{ 20.0f, 35.0f, 50.0f };

	/* 초당 변경 Speed의 양 계산 */
	float [] m_SpeedUpPerSec = new float[]{ 250.0f, 250.0f, 250.0f  };

	/* 현재 State의 Distance에 따른 가속 변수 */		
	float [] m_DistanceSpeed = new float[]{ 50.0f, 80.0f, 120.0f };
	/// <summary>
	/// Bonus percentages per level for the first distance band; CheckDistance picks one of these
	/// three arrays by band and then the entry by m_CurrentIndex.
	/// </summary>
	float [] m_AddSpeedOne = new float[]{ 10.0f, 15.0f, 20.0f };
	float [] m_AddSpeedTwo = new float[]{ 15.0f, 20.0f, 25.0f };
	float [] m_AddSpeedThree = new float[]{ 20.0f, 25.0f, 30.0f };
	
	public static ZpTriggerSpeedUp.Parameter CreateSpeedUpParameter (float InSpeedUp, float InSpeedUpPerSecond, float InDuration, Vector3 InDirection, ZpVehicleBase.BOOST InType)
	{
		ZpTriggerSpeedUp.Parameter returnParameter = new ZpTriggerSpeedUp.Parameter();
	
		returnParameter.InIncreaseSpeed			= InSpeedUp;
		returnParameter.InIncreasePerSecond 	= InSpeedUpPerSecond;
		returnParameter.InDuration 				= InDuration;
		returnParameter.InDirection 			= InDirection;
		returnParameter.BoostType				= InType;
		returnParameter.InBoostLevel			= 0;
		
		return returnParameter;
	}

	public static ZpTriggerSpeedUp.Parameter CreateSpeedUpParameter (float InSpeedUp, float InSpeedUpPerSecond, float InDuration, Vector3 InDirection, ZpVehicleBase.BOOST InType, int InBoostLevel)
	{
		return new ZpTriggerSpeedUp.Parameter()
		{
			InIncreaseSpeed			= InSpeedUp,
			InIncreasePerSecond 	= InSpeedUpPerSecond,
			InDuration 				= InDuration,
			InDirection 			= InDirection,
			BoostType				= InType,
			InBoostLevel			= InBoostLevel
		};
	}

	// Use this for initialization
	void Start () 
	{
        // Replaces the initial rates with one per duration entry: each is the level's km/h divided
        // by its duration, e.g. 20 over 1 s gives 20. m_SpeedUpKMPerHour is read at the same
        // index, so m_DurationTime must not be longer than it.
        m_SpeedUpPerSec = new float[m_DurationTime.Length];

        for(int nTimeIndex = 0; nTimeIndex < m_DurationTime.Length; nTimeIndex++)
        {
            m_SpeedUpPerSec[nTimeIndex] = m_SpeedUpKMPerHour[nTimeIndex] / m_DurationTime[nTimeIndex];
        }

        Animation anim = gameObject.GetComponent<Animation>();

        anim.cullingType = AnimationCullingType.AlwaysAnimate;
        m_strCullingCheckObjName = "BoostZoneInFrame";
        m_strPrefabName_HighLightPointObj = "prefabHighLightPoint";

        // The general condition is tried first, then green, blue and red; once any call returns
        // true, every later call is passed false.
        bool bCanAddElse = true;

        // 커리어 지도보기 튜토리얼 관련 추가
        if (true == AddCareerConditionForGuide(ConditionType.BOOSTZONE_USE_COUNT, bCanAddElse))
            bCanAddElse = false;

        if (true == AddCareerConditionForGuide(ConditionType.GREEN_BOOSTZONE_USE_COUNT, bCanAddElse))
            bCanAddElse = false;

        if (true == AddCareerConditionForGuide(ConditionType.BLUE_BOOSTZONE_USE_COUNT, bCanAddElse))
            bCanAddElse = false;

        AddCareerConditionForGuide(ConditionType.RED_BOOSTZONE_USE_COUNT, bCanAddElse);

		StartCoroutine("CoroutineChange");
    }

    /// <summary>
    /// Maps a level index to its career color condition: 0 green, 1 blue, 2 red; any other value,
    /// negatives included, falls to the default label and gives green.
    /// </summary>
    ConditionType GetCareerModeConditionTypeFromBoostType(int _nIndex)
    {
        switch(_nIndex)
        {
        default:
        case 0:
            return ConditionType.GREEN_BOOSTZONE_USE_COUNT;
        case 1:
            return ConditionType.BLUE_BOOSTZONE_USE_COUNT;
        case 2:
            return ConditionType.RED_BOOSTZONE_USE_COUNT;
        }
    }

    /// <summary>
    /// In career mode the linked highlight is force-hidden when neither the general booster
    /// condition nor this level's color condition is pending; a null link is returned as is.
    /// </summary>
    public override ZpHighLightPointObj LinkHighLightPointObj()
    {
        ZpHighLightPointObj linkObj = base.LinkHighLightPointObj();

        if (null != linkObj)
        {
            linkObj.Root.localEulerAngles = Vector3.zero;
            linkObj.transform.localScale = Vector3.one * 1.5f;

            // 커리어 모드 플레이 중, 부스터 미션이 없으면 표시 비활성화
            if (true == ZpCareerManager.IsCareerModeGame() &&
                false == IsContainConditionType(ConditionType.BOOSTZONE_USE_COUNT) &&
                false == IsContainConditionType(GetCareerModeConditionTypeFromBoostType(m_CurrentIndex)))
            {
                linkObj.ForceHideObj();
            }
        }

        return linkObj;
    }

    // 하이라이트 포인트 비활성화 처리 오버라이딩
    public override bool SetDisable(ConditionType _eConditionType, bool _bDisable, bool _bHideEndDestroy = false)
    {
        // Disabling a color other than this level's removes it here and skips the base: an empty
        // list disables everything through the two-argument overload and returns true, otherwise
        // false. Disabling this color or the general condition hides the highlight if the other
        // one is gone, then goes to the base.
        if (true == _bDisable)
        {
            if (_eConditionType != ConditionType.BOOSTZONE_USE_COUNT)
            {
                ConditionType eBoostColor = GetCareerModeConditionTypeFromBoostType(m_CurrentIndex);
                
                // 이 부스터의 색상과 다른 컨디션이다
                if (_eConditionType != eBoostColor)
                {
                    RemoveConditionTypeInHighLightPointObj(_eConditionType);

                    if (0 == ConditionTypeList.Count)
                    {
                        // 조건없이 전부 처리해주고 해당 함수 탈출.
                        SetDisable(_bDisable, _bHideEndDestroy);
                        return true;
                    }

                    if (false == IsContainConditionType(ConditionType.BOOSTZONE_USE_COUNT) &&
                        false == IsContainConditionType(eBoostColor))
                    {
                        // 남은 컨디션이 관련된것이 아니면 하이라이트 포인트를 감춰준다
                        EnableHighLightObj(false);
                    }

                    return false;
                }                
                else
                {
                    // 부스터 모두사용은 남아있는데 색상 관련 컨디션이 끝난 경우네 표시를 꺼준다..
                    if (false == IsContainConditionType(ConditionType.BOOSTZONE_USE_COUNT))
                    {
                        EnableHighLightObj(false);
                    }
                }
            }
            else if (false == IsContainConditionType(GetCareerModeConditionTypeFromBoostType(m_CurrentIndex)))
            {
                // 종료조건이 한개이고 비활성화 하려는 컨디션이 이 부스터의 컨디션인경우는 HighLight Object 비활성화
                EnableHighLightObj(false);
            }
        }
        else if (_eConditionType != ConditionType.BOOSTZONE_USE_COUNT &&
            _eConditionType != GetCareerModeConditionTypeFromBoostType(m_CurrentIndex))
        {
            // 색상이 현재것과 맞지 않으면 비활성화 시키지 않는다..
            return false;           
        }

        // Reached when disabling, or when enabling the general condition or this level's color;
        // enabling any other color already returned false.
        return base.SetDisable(_eConditionType, _bDisable, _bHideEndDestroy);
    }

	// 부스터 종류 변경용 코루틴 (색 변경, 효과음 설정 등의 일을 한다)
	IEnumerator CoroutineChange()
	{
		// Waits for the game manager to exist and reach ON_GAME. This relies on enum order, where
		// earlier states compare lower.
		while(null == ZpGameGlobals.m_ScriptGM || ZpGameMaster.GameState.ON_GAME > ZpGameGlobals.m_ScriptGM.GetGameState())
		{			
			yield return null;
		}
		
		// 시작시 변경 애니메이션이 겹치지 않도록 Frame의 끝을 기다려준다
		
		yield return new WaitForEndOfFrame();

        // Clip 0 plays as a level begins, clip 1 fills the wait in between and clip 2 plays after
        // the level changes.
        float StartTime = animation[m_AnimationName[0]].length;
        float EndTime = animation[m_AnimationName[2]].length;
        float IdleTime = m_ChangeTime - StartTime - EndTime;

        // Rounds the idle time up to whole idle-clip loops: with m_ChangeTime 5, start and end
        // clips of 1 s and an idle clip of 2 s, idle is 3, 3 % 2 is 1, so 1 is added for 4 s.
        IdleTime += IdleTime % animation[m_AnimationName[1]].length == 0 ?
            0 : animation[m_AnimationName[1]].length - IdleTime % animation[m_AnimationName[1]].length;

        while(true)
        {
            // 색상 설정
            foreach(Renderer ARenderer in m_ArrayPanelRenderer)
            {
                // Panel textures change only here, so during the end clip the panels still show
                // the old level while the effects already show the new one.
                ARenderer.material.mainTexture = m_ArrayPanelTexture[m_CurrentIndex];
            }


            foreach(Renderer ARenderer in m_ArrayEffectRenderer)
            {
                ARenderer.material.SetColor("_TintColor", m_ArrayEffectColor[m_CurrentIndex]);
            }

            animation.CrossFade(m_AnimationName[0], 0.0f);

            // In career mode, unless the general booster condition is pending, the highlight shows
            // only while this level's color condition is pending.
            if(true == ZpCareerManager.IsCareerModeGame() &&
               false == IsContainConditionType(ConditionType.BOOSTZONE_USE_COUNT))
            {
                EnableHighLightObj(IsContainConditionType(GetCareerModeConditionTypeFromBoostType(m_CurrentIndex)));
            }

            yield return new WaitForSeconds(StartTime);

            animation.CrossFade(m_AnimationName[1], 0.0f);

            yield return new WaitForSeconds(IdleTime);

            m_CurrentIndex = GetNextIndex(m_CurrentIndex);

            foreach(Renderer ARenderer in m_ArrayEffectRenderer)
            {
                ARenderer.material.SetColor("_TintColor", m_ArrayEffectColor[m_CurrentIndex]);
            }

            animation.CrossFade(m_AnimationName[2], 0.0f);

            if (true == ZpCareerManager.IsCareerModeGame() &&
               false == IsContainConditionType(ConditionType.BOOSTZONE_USE_COUNT))
            {
                EnableHighLightObj(IsContainConditionType(GetCareerModeConditionTypeFromBoostType(m_CurrentIndex)));
            }

            yield return new WaitForSeconds(EndTime + 0.1f);
        }

    }

	// Round Index Return 용 함수
	int GetNextIndex(int InCurrentIndex)
	{
		// Without random change the index steps 0, 1, 2, 0 through the levels.
		if(m_IsRandomChange)
		{
			if(m_ArrayRandomRate.Length == 0)
			{
				return Random.Range(0, m_SpeedUpKMPerHour.Length);
			}
			else
			{
				// Weighted pick of a roll from 0 to 99 against running totals: with rates {50, 30,
				// 20} a roll of 65 fails 50, passes 80 and gives index 1.
				int i = Random.Range(0, 100);
				int nValue = 0;

				for(int nIndex = 0; nIndex < m_ArrayRandomRate.Length; nIndex++)
				{
					nValue += m_ArrayRandomRate[nIndex];

					if(i < nValue)
					{
						return nIndex;
					}
				}

				// If the rates sum to under 100 and the roll is above their total, the last rated
				// index is used.
				return m_ArrayRandomRate.Length - 1;
			}
		}
		else
		{
			return (InCurrentIndex + 1) % m_SpeedUpKMPerHour.Length;
		}
	}

	/// <summary>
	/// Returns the km/h bonus for a distance behind the leader: the band picks the percentage array
	/// and m_CurrentIndex the entry. At level 2 a distance of 100 falls in the 80 to 120 band, so
	/// 25 percent of 50 km/h gives 12.5. Distances under 50, negatives included, give 0.
	/// </summary>
	public float CheckDistance (float InDistance)
	{
		float AddSpeed = 0.0f;
		float ReturnAdd = 0.0f;

		
		if(m_DistanceSpeed[0] <= InDistance && InDistance < m_DistanceSpeed[1])
		{
			AddSpeed = m_AddSpeedOne[m_CurrentIndex] *0.01f;
		}
		else if(m_DistanceSpeed[1] <= InDistance && InDistance < m_DistanceSpeed[2])
		{
			AddSpeed = m_AddSpeedTwo[m_CurrentIndex] *0.01f;
		}
		else if(m_DistanceSpeed[2] <= InDistance)
		{
			AddSpeed = m_AddSpeedThree[m_CurrentIndex] *0.01f;
		}

		if(AddSpeed == 0.0f)
		{
			return 0.0f;
		}

		ReturnAdd =  m_SpeedUpKMPerHour[m_CurrentIndex] * AddSpeed;

		return ReturnAdd;
		
	}
	
	/// <summary>
	/// Skipped during the dragon rush effect. The boost is the level's km/h plus the
	/// leader-distance bonus, converted to meters per second. For the local vehicle in career mode
	/// the entry also counts the general booster use and one color use.
	/// </summary>
	public void OnTriggerEnter (Collider InOther)
	{
		// 캐릭터가 보스터 영역에 들어 왔을 때 처리
		bool isLocalSimVhic = (null != InOther.attachedRigidbody) && ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.attachedRigidbody.gameObject);

		// 피직스 사용 중일 때만 가속 처리.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.attachedRigidbody.gameObject))
		{
			ZpVehicleBase AttachVehicle = ZpGameGlobals.GetVehicleScript(InOther.attachedRigidbody.gameObject);
			if(AttachVehicle)
			{
				// 부스터 발동 중이면 추가 부스터 적용 않함.
				if (AttachVehicle.m_OnItemEffectDragonRush)
				    return;

				float AddSpeed = 0.0f;
				float Distance = 0.0f;
				
				// 순위 정상 체크 해서 처리.
				System.Collections.ArrayList list = ZpGameGlobals.m_ScriptGM.GetCurrentRankList();
				ZpVehicleBase firstVehicle = null;
				
				if (list.Count > 0)
					firstVehicle = list[0] as ZpVehicleBase;

				// With an empty rank list the distance stays 0, so no bonus is added.
				if(null != firstVehicle && null != ZpGameGlobals.m_ScriptGM)
				{
					Distance = ZpGameGlobals.m_ScriptGM.GetDistanceByRoadDistance(false, AttachVehicle, firstVehicle);
				}
				
				AddSpeed = CheckDistance(Distance);
				
				float TotalKMPHSpeed = m_SpeedUpKMPerHour[m_CurrentIndex] + AddSpeed;

				Vector3 Direction = m_IsDirectional ? transform.forward : Vector3.zero;
				AttachVehicle.CancelSpeedUpZone (true, 0, 0);

                ZpTriggerSpeedUp.Parameter Parameter	= new ZpTriggerSpeedUp.Parameter();
				
				Parameter.InIncreaseSpeed				= ZpUtility.ConvertKMPerHourToMetersPerSecond(TotalKMPHSpeed);
				Parameter.InIncreasePerSecond			= m_SpeedUpPerSec[m_CurrentIndex];
				Parameter.InDuration					= m_DurationTime[m_CurrentIndex];
				Parameter.InDirection					= Direction;
				Parameter.BoostType						= ZpVehicleBase.BOOST.ZONE;
				

				// Levels missing from m_ArrayBoostEffectIndex fall back to boost level 1.
				if(m_ArrayBoostEffectIndex.Length > m_CurrentIndex)
				{
					Parameter.InBoostLevel				= m_ArrayBoostEffectIndex[m_CurrentIndex];
				}
				else
				{
					Parameter.InBoostLevel				= 1;
				}
                
                // Stopping the coroutine by name first ends any zone boost already running on the
                // vehicle.
                AttachVehicle.StopCoroutine("CommandSpeedUpZone");
				AttachVehicle.StartCoroutine("CommandSpeedUpZone", Parameter);

				if(0.0f < AddSpeed && AttachVehicle == ZpGameGlobals.GetVehicleLOCAL()) 
				{
					/* UI PlusBooster Show */
					ZpNotificationCenter.instance.PostNotification("UI_SHOW_PLUSBOOSTER", m_CurrentIndex);
				}

				base.OnTriggerEnter(InOther);

                if (AttachVehicle.IsVehicleLocal())
                {
                    // 튜토리얼 Ingame 관련 추가
                    ZpEventListener.Broadcast(E_TutorialEvent.TUTORIAL_INGAME_BOOSTER_INGAME.ToString());

                    if (true == ZpCareerManager.IsCareerModeGame())
                    {
                        ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BOOSTZONE_USE_COUNT, transform.position);

                        // 컬러 부스터 타입별로 가치를 다르게 측정해준다.
                        if (m_ArrayBoostEffectIndex.Length > m_CurrentIndex)
                        {
                            // The color is chosen by matching the boost level against the first
                            // two effect entries: with the default {1, 2, 3}, level 1 counts
                            // green, 2 blue and any other red.
                            if (Parameter.InBoostLevel == m_ArrayBoostEffectIndex[0])
                            {
                                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.GREEN_BOOSTZONE_USE_COUNT, transform.position);
                            }
                            else if (Parameter.InBoostLevel == m_ArrayBoostEffectIndex[1])
                            {
                                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BLUE_BOOSTZONE_USE_COUNT, transform.position);
                            }
                            else
                            {
                                ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.RED_BOOSTZONE_USE_COUNT, transform.position);
                            }
                        }
                        else
                        {
                            // An effect array too short for the current level counts the use as
                            // green.
                            ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.GREEN_BOOSTZONE_USE_COUNT, transform.position);
                        }
                    }
                }
			}
		}
	}
	
	/// <summary>
	/// Same boost as a trigger entry but with no distance bonus, no UI notice and only the general
	/// career count.
	/// </summary>
	public void OnCollisionEnter (Collision InOther)
	{
		// 캐릭터가 장애물을 지났을 때 처리
		bool isLocalSimVhic = ZpGameGlobals.IsLocalSimPlayerGameObject(InOther.gameObject);
		
		// 피직스 사용 중일 때만 가속 처리.
		if(isLocalSimVhic && ZpGameGlobals.IsPhysicsEnabled(InOther.gameObject))
		{
			ZpVehicleBase AttachVehicle = ZpGameGlobals.GetVehicleScript(InOther.gameObject);
			if(AttachVehicle)
			{
                // 부스터 발동 중이면 추가 부스터 적용 않함.
                if (AttachVehicle.m_OnItemEffectDragonRush)
                    return;

				
				Vector3 Direction = m_IsDirectional ? transform.forward : Vector3.zero;
				AttachVehicle.CancelSpeedUpZone (true, 0, 0);

                ZpTriggerSpeedUp.Parameter Parameter	= new ZpTriggerSpeedUp.Parameter();
				
				Parameter.InIncreaseSpeed				= ZpUtility.ConvertKMPerHourToMetersPerSecond(m_SpeedUpKMPerHour[m_CurrentIndex]);
				Parameter.InIncreasePerSecond			= m_SpeedUpPerSec[m_CurrentIndex];
				Parameter.InDuration					= m_DurationTime[m_CurrentIndex];
				Parameter.InDirection					= Direction;
				Parameter.BoostType						= ZpVehicleBase.BOOST.ZONE;
				
				if( m_ArrayBoostEffectIndex.Length > m_CurrentIndex )
				{
					Parameter.InBoostLevel				= m_ArrayBoostEffectIndex[m_CurrentIndex];
				}
				else
				{
					Parameter.InBoostLevel				= 1;
				}
                
                AttachVehicle.StopCoroutine("CommandSpeedUpZone");
				AttachVehicle.StartCoroutine("CommandSpeedUpZone", Parameter);
				
				base.OnCollisionEnter(InOther);

                if (true == AttachVehicle.IsVehicleLocal() && true == ZpCareerManager.IsCareerModeGame())
                {
                    ZpSingleton<ZpCareerManager>.instance.UpdateConditionData(ConditionType.BOOSTZONE_USE_COUNT, transform.position);
                }

			}
		}
	}
}
