/*
 * Runs the warp item, which places an entry gate and an exit gate ahead of its owner. Execute
 * starts the local use and calls ThrowDealy, which launches the throw pattern after the base throw
 * interval. SpawnWarpGate then runs _SpawnWarpGate. That searches forward along the track for
 * ground positions for both gates, spawns them, and in multiplayer broadcasts their exact
 * transforms. ExecuteByNetwork rebuilds the same pair from those transforms, so remote clients
 * skip the search.
 */
using UnityEngine;
using System.Collections;

public class ZpItemWarp : ZpItemBase
{
	/// <summary>
	/// The distances are measured forward from the owner along the track; the upgrade only moves
	/// the exit further, from 115 to 160.
	/// </summary>
	public static float m_GateInSpawnDistance = 70.0f;
	public static float m_GateOutSpawnDistance = 115.0f;
	public static float m_GateUpgradeInSpawnDistance = 70.0f;
	public static float m_GateUpgradeOutSpawnDistance = 160.0f;
	public static float m_LifeTimeWarpGate = 3.5f;
	public static float m_LifeTimeWarpGateUpgrade = 3.5f;
	public static float m_SpeedUpDuration = 2.0f;
	public static float m_SpeedUpDurationUpgarade = 2.0f;
	public static float m_PecentOfSpeedUp = 5.0f;
	public static float m_PecentOfSpeedUpUpgrade = 5.0f;
	public static float m_SpeedUpRatioPerHour = 250.0f;

	public GameObject m_PrefabWarpThrow;
	public GameObject m_PrefabWarpIn;
	public GameObject m_PrefabWarpOut;
	public GameObject m_PrefabWarpUpgradeIn;
	public GameObject m_PrefabWarpUpgradeOut;
	/// <summary>
	/// Latency handed to ZpPatternWarpThrow.Throw; it is per instance, unlike the static latency
	/// fields on other items.
	/// </summary>
	public float m_LatencyWarpGate = 0;

	public void Awake()
	{
		base.Awake();
	}

	/// <summary>
	/// Build-up value from the owner's WARP_MASTER part; it only travels in the multiplayer
	/// broadcast.
	/// </summary>
	private float m_buildupvalue;

	/// <summary>
	/// Spawns both gates from the positions, rotations and distance received, using the lifetime
	/// for the given upgrade flag.
	/// </summary>
	public void ExecuteByNetwork(ZpVehicleBase scriptOwner,
		bool upgraded, Vector3 positionIn, Quaternion rotationIn,
		Vector3 positionExit, Quaternion rotationExit, float distanceToExit, float buildupvalue)		
	{
		float lifeWarpGate = upgraded ? m_LifeTimeWarpGateUpgrade : m_LifeTimeWarpGate;
		ZpPatternWarpGateIn.Spawn(upgraded ? m_PrefabWarpUpgradeIn : m_PrefabWarpIn,
			scriptOwner, positionIn, rotationIn, positionExit, rotationExit, distanceToExit,
			lifeWarpGate, upgraded);
		ZpPatternWarpGateOut.Spawn(upgraded ? m_PrefabWarpUpgradeOut : m_PrefabWarpOut,
			scriptOwner, positionExit, rotationExit, lifeWarpGate);

		Invoke("ClearAll", 60);
	}

	public override bool Execute(float InPressedTime, bool InForward = true)
	{
		ZpVehicleNotify.SendNotify(m_Upgraded ? ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2 : ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1, m_ScriptOwner.gameObject);

		if(m_ScriptOwner.m_PartFunction)
		{
			m_buildupvalue = 
				m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.WARP_MASTER, 0.0f);
		}

		// Cleared before the throw coroutine starts, so the item is already marked used during the
		// throw delay.
		m_IsValidInInven = false;

		StartCoroutine(ThrowDealy(InForward, InPressedTime));

		if(ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.WARP_USE);
		}

		return true;
	}

	IEnumerator ThrowDealy(bool InForward, float InPressedTime)
	{
		yield return new WaitForSeconds(m_BaseThrowInterval);

		ZpPatternWarpThrow.Throw(m_PrefabWarpThrow, this, m_ScriptOwner, m_LatencyWarpGate);

		Invoke("ClearAll",60);
	}
	
	public void SpawnWarpGate()
	{
		StartCoroutine("_SpawnWarpGate");
	}

	/// <summary>
	/// Forward step used when a ground position cannot be found, and the margin kept before the
	/// goal line.
	/// </summary>
	private const float m_MinRaycastDistance = 250.0f;
	private const float m_CalcGroundPosIncrease = 20;
	private const float m_GoalDistanceOffset = 25.0f;	//골인라인 넘어가는것을 방지 하기위한 보정값
	/// <summary>
	/// Places the entry gate first and the exit gate after it. Every forward shift needed to place
	/// the entry is added to the exit distance. Gates spawn only if both positions are found within
	/// 200 tries per search.
	/// </summary>
	IEnumerator _SpawnWarpGate()
	{
		float CurrentDistanceOut = 0;
		float IncreasedDistance = 0;			//In이 생성되지 못할때 증가한 거리. Out도 같이 갱신 시키기위해. 뒤로갈수록 추가 지형이 있을수 있기 때문
		int LoopCount = 0;						//무한루프에 빠지지 않게
		int MaxLoop = 200;
		bool SuccessIn = false;
		bool SuccessOut = false;

		Vector3 PositionIn = new Vector3();
		Vector3 NormalIn   = new Vector3();
		Vector3 DirectionIn = new Vector3();

		Vector3 PositionOut = new Vector3();
		Vector3 NormalOut   = new Vector3();
		Vector3 DirectionOut = new Vector3();

		float CurrentDistanceIn = m_Upgraded ? m_GateUpgradeInSpawnDistance : m_GateInSpawnDistance;
		PositionIn = ZpGameGlobals.m_ScriptTrackM.GetForwardPosition (
			m_ScriptOwner.gameObject, CurrentDistanceIn, out NormalIn);

		// 게이트 Z 포시션 생성. 생성될 때까지 거리 증가시킴
		while(!SuccessIn && LoopCount++ < MaxLoop)
		{
			SuccessIn =	ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(
				m_ScriptOwner.gameObject, CurrentDistanceIn, out PositionIn, out NormalIn, out DirectionIn);
			// 생성에 실패하면 기본 지면에서만 In 포지션을 구하기 때문에, 지형이 없는 곳에서는 앞으로 계속 증가시켜 줌
			if (!SuccessIn)
			{
				CurrentDistanceIn	+= m_CalcGroundPosIncrease;
				IncreasedDistance	+= m_CalcGroundPosIncrease;
			}
		}

		if(SuccessIn)
		{
			// The exit search gets its own 200 tries.
			LoopCount = 0;
			float GateOutDistance = m_Upgraded ? m_GateUpgradeOutSpawnDistance : m_GateOutSpawnDistance;

			GateOutDistance += IncreasedDistance;
			// The exit is pulled back to 25 before the goal when that point lies between the owner
			// and the planned exit. Example: with 500 to the goal the exit stays at 115; with 100
			// to the goal it becomes 75.
			if(m_ScriptOwner.m_DistanceToGoal - m_GoalDistanceOffset < GateOutDistance &&
					m_ScriptOwner.m_DistanceToGoal - m_GoalDistanceOffset > 0)
				CurrentDistanceOut = m_ScriptOwner.m_DistanceToGoal - m_GoalDistanceOffset;
			else
				CurrentDistanceOut = GateOutDistance;

			// 엑시트가 뒤로 가버리면 안됨. In이랑 같은곳이거나 타원컨트롤 curve 영향 받지 않는 영역이면 실패.
			// 이 체크 실패되면 바로 아웃으로 순간이동하여 인벤트 버그됨.
			if(CurrentDistanceIn < CurrentDistanceOut - m_GoalDistanceOffset)
			{
				// 게이트 Out 포시션 구함. 실제 출력 Z 위치를 구하는 과정...
				while(!SuccessOut && LoopCount++ < MaxLoop)
				{
					SuccessOut = 
						ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(
						m_ScriptOwner.gameObject, CurrentDistanceOut, out PositionOut, out NormalOut, out DirectionOut);

					if(!SuccessOut)
					{
						CurrentDistanceOut += m_CalcGroundPosIncrease;
					}
					else
					{
						// 성공이라 할지라도, 경사가 심한 지형에서는 2번째 구해진 값이 실제로는 문제가 있을 수 있으므로,
						// z 값을 어느정도 띄워 본다.
						CurrentDistanceOut += 10;
						SuccessOut = 
							ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(m_ScriptOwner.gameObject, CurrentDistanceOut,
							out PositionOut, out NormalOut, out DirectionOut);

						if(!SuccessOut)
						{
							CurrentDistanceOut -= 10;
							SuccessOut = 
								ZpGameGlobals.m_ScriptTrackM.GetForwardPosition(m_ScriptOwner.gameObject, CurrentDistanceOut,
								out PositionOut, out NormalOut, out DirectionOut);

						}
					}

				}
			}
		}

		// 바로 위에서 구한 위치 데이터로 In, Out 게이트 생성
		if (SuccessIn && SuccessOut)
		{
			// Track distance between the gates, passed to the entry gate along with the exit
			// transform.
			float Distance = CurrentDistanceOut - CurrentDistanceIn;
			float LifeWarpGate = m_Upgraded ? m_LifeTimeWarpGateUpgrade : m_LifeTimeWarpGate;
			
			GameObject PrefabIn = m_Upgraded ? m_PrefabWarpUpgradeIn : m_PrefabWarpIn;
			GameObject PrefabOut = m_Upgraded ? m_PrefabWarpUpgradeOut : m_PrefabWarpOut;
			
			// Each gate faces along the track direction, with its up axis on the ground normal at
			// that point.
			Quaternion InRotation = Quaternion.LookRotation(DirectionIn, NormalIn);
			Quaternion ExitRotation = Quaternion.LookRotation(DirectionOut, NormalOut);
			
			ZpPatternWarpGateIn.Spawn(PrefabIn, m_ScriptOwner,
			                          PositionIn, InRotation, PositionOut, ExitRotation,
			                          Distance, LifeWarpGate, m_Upgraded);
			
			// The exit gate appears 0.1 s after the entry gate.
			yield return new WaitForSeconds(0.1f);
			
			ZpPatternWarpGateOut.Spawn(PrefabOut, m_ScriptOwner,
			                           PositionOut, ExitRotation, LifeWarpGate);
			
			// 로컬에서는 In-Out에 같은 Vector3x7 값을 넣어준 packet 을 보내서, 로컬머신과 같도록 소환
			if(ZpGameGlobals.OnMultiPlay())
			{
				ZpEventListener.Broadcast("SendTCP_UseItemWarp", (int)m_BaseType,
				                          m_Upgraded, m_ScriptOwner.m_PlayerSlot,
				                          PositionIn, InRotation, PositionOut, ExitRotation,
				                          Distance, m_buildupvalue);
			}
		}
		else
		{
			ZpLog.Normal(ZpLog.E_Category.None, "[ZpItemWarp] - Warp failed... ");
		}
	}
	
	/// <summary>
	/// Starts the base CoroutineCreateItemEffect once for each of the five gate and throw prefabs.
	/// </summary>
	public override void CreateAllItemEffect()
	{
		StartCoroutine("CoroutineCreateItemEffect",m_PrefabWarpIn);
		StartCoroutine("CoroutineCreateItemEffect",m_PrefabWarpOut);
		StartCoroutine("CoroutineCreateItemEffect",m_PrefabWarpThrow);
		
		StartCoroutine("CoroutineCreateItemEffect",m_PrefabWarpUpgradeIn);
		StartCoroutine("CoroutineCreateItemEffect",m_PrefabWarpUpgradeOut);
	}
	
	/// <summary>
	/// Position, facing direction and up vector for one gate; the empty constructor leaves all
	/// three at zero.
	/// </summary>
	public class GateTransform
	{
		public Vector3 m_Position;
		public Vector3 m_Direction;
		public Vector3 m_Up;
		
		public GateTransform()
		{
			
		}
		
		public GateTransform(Vector3 InPos, Vector3 InDirection, Vector3 InUp)
		{
			m_Position = InPos;
			m_Direction = InDirection;
			m_Up = InUp;
		}
	}
}
