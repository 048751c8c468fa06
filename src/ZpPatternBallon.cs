/*
 * Shows a balloon on a vehicle for a set time, and the balloon can absorb one hit. Spawn creates
 * the instance and copies in its duration, chance, upgrade flag and guard seed. Unity then calls
 * Start, which registers the balloon with the vehicle and enters ACTIVE. Each state runs as a
 * coroutine that NextState finds by name, so ACTIVE_STATE and DISAPEAR_STATE share m_eState and
 * m_ActiveGuard. CheckGuard or Guard sets m_ActiveGuard, which ends ACTIVE early and makes
 * DISAPEAR play the burst instead of the normal ending before the object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpPatternBallon : ZpPatternItemBase
{
	public enum State
	{
		ACTIVE = 0,
		DISAPEAR,
	}

	/// <summary>
	/// Current state. Each coroutine loop runs only while this holds its own value, and NextState
	/// reads it to choose the next coroutine.
	/// </summary>
	private State					m_eState;

	/// <summary>
	/// Seconds of real time, counted from the start of ACTIVE_STATE, after which the balloon leaves
	/// ACTIVE without a hit.
	/// </summary>
	private float					m_ActiveDuration;
	private float					m_BallonPercent;
	/// <summary>
	/// Set by Guard. ACTIVE_STATE reads it to end early, and DISAPEAR_STATE reads it to choose the
	/// burst animation and sound.
	/// </summary>
	private	bool					m_ActiveGuard = false;
	private bool					m_Upgraded;
	
	readonly private string			AttachName			= "M_Spoiler_C1";
	readonly private Vector3		InitLocalPos		= new Vector3(0f, 0.8f, -0.6f);
	/// <summary>
	/// Seconds DISAPEAR_STATE waits after removing the balloon from the vehicle, before it detaches
	/// and destroys it.
	/// </summary>
	readonly private float			m_EffectTime		= 3.36f;
	/// <summary>
	/// Wait before the disappear animation starts. It begins at 1, but Guard overwrites it, with 0
	/// by default.
	/// </summary>
	private float					m_DestroyDelay = 1f;

	// 풍선 ( 여러개 ) 위치 조정
	private float[]					m_AddBallonLocXOne	= new float[1] {0.0f};
	/// <summary>
	/// LocationRenewal's number indexes these tables. Each table holds the X offsets for that many
	/// balloons, spaced 0.4 apart and centred on zero.
	/// </summary>
	private float[]					m_AddBallonLocXTwo	= new float[2] {-0.2f, 0.2f};
	private float[]					m_AddBallonLocXThree = new float[3]{-0.4f, 0f, 0.4f};
	private float[]					m_AddBallonLocXFour = new float[4]{-0.6f, -0.2f, 0.2f, 0.6f};
	private float[]					m_AddBallonLocXFive = new float[5]{-0.8f, -0.4f, 0f, 0.4f, 0.8f};
	/// <summary>
	/// Y offsets used only when there are three balloons; they lower the middle one by 0.2.
	/// </summary>
	private float[]					m_AddBallonLocYThree = new float[3]{0.0f, -0.2f, 0.0f};

	private float					m_Yloc = 0.8f;

	public Animation				BallonAnimation;
	
	public string					m_AnimStart;
	public string					m_AnimIdle;
	public string					m_AnimBoom;
	public string					m_AnimEnd;

	/// <summary>
	/// Next index into m_Seed. It wraps to zero when it reaches the array length.
	/// </summary>
	private	int						m_SeedCount			= 0;
	/// <summary>
	/// Prepared guard outcomes, used in order instead of a random roll. When this is null or empty,
	/// CheckGuard rolls m_BallonPercent instead.
	/// </summary>
	private bool[]					m_Seed				= null;

	/// <summary>
	/// Does nothing when either argument is null. Otherwise the copy is placed at the vehicle's
	/// pose and configured before Unity calls its Start. If the prefab lacks this component, the
	/// copy is destroyed at once.
	/// </summary>
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InFromVehicle, float InDuration, float InPercent, bool IsUpgrade, bool[] InPercentValue)
	{
		if (null==InPrefab || null==InFromVehicle)
		{
			return;
		}

		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGuardSphere] - Spawn.InPrefab;" + InPrefab);
		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternGuardSphere] - Spawn.InFromVehicle;" + InFromVehicle);

		GameObject Obj = (GameObject)Instantiate(InPrefab, InFromVehicle.transform.position, InFromVehicle.transform.rotation);
		ZpPatternBallon Script = Obj.GetComponent<ZpPatternBallon>();
		if (Script)
		{
			Script.m_ItemType = BMItemType.BALLON;
			Script.FromVehicle = InFromVehicle;
			Script.m_ActiveDuration = InDuration;
			Script.m_BallonPercent = InPercent;
			Script.m_Upgraded = IsUpgrade;
			Script.m_Seed = InPercentValue;
		}
		else
		{
			Destroy(Obj);
		}
	}

	public float GetBallonPercent()
	{
		return m_BallonPercent;
	}

	public void Guard(float _fDestroyDelay = 0)
	{
		m_ActiveGuard = true;

		m_DestroyDelay = _fDestroyDelay;
	}

	/// <summary>
	/// Decides whether this balloon blocks a hit and, if it does, arms it through Guard. With
	/// seeds, outcomes replay in a cycle: for seeds {false, true}, successive calls return false,
	/// true, false, true.
	/// </summary>
	public bool CheckGuard(float _fDestroyDelay = 0)
	{
		/// 시드가 없을때
		if (m_Seed == null || m_Seed.Length == 0)
		{
			/// 확률이 성공 했다면
			if (ZpUtility.RandomPercent(GetBallonPercent()))
			{
				Guard(_fDestroyDelay);
				return true;
			}
			return false;
		}
		else
		{
			if (m_Seed.Length == m_SeedCount)
			{
				m_SeedCount = 0;
			}

			bool isGuard = m_Seed[m_SeedCount];
			m_SeedCount++;

			if (isGuard)
			{
				Guard(_fDestroyDelay);
			}

			return isGuard;
		}
	}

	/// <summary>
	/// Returns the outcome the next CheckGuard would use without advancing the index, though it
	/// still wraps the index to zero at the end. Returns false when there is no seed.
	/// </summary>
	public bool GetCurrentSeed()
	{
		if (m_Seed == null || m_Seed.Length == 0)
		{
			return false;
		}

		if (m_Seed.Length == m_SeedCount)
		{
			m_SeedCount = 0;
		}

		return m_Seed[m_SeedCount];
	}

	/// <summary>
	/// Places this balloon as entry number out of length balloons by adding that table's offsets to
	/// InitLocalPos. number must be below length, or the array read throws. A length of zero leaves
	/// the position unchanged, and a length above five leaves the balloon at InitLocalPos. Example:
	/// length 3, number 1 gives (0, 0.6, -0.6).
	/// </summary>
	public void LocationRenewal(int number, int length)
	{
		if (length == 0) return;

		float tX = 0;
		float tY = 0;
		transform.localPosition = InitLocalPos;

		switch (length)
		{
			case 1:
				tX = transform.localPosition.x + m_AddBallonLocXOne[number];
				transform.localPosition = new Vector3(tX, transform.localPosition.y, transform.localPosition.z);
				break;
			case 2:
				tX = transform.localPosition.x + m_AddBallonLocXTwo[number];
				transform.localPosition = new Vector3(tX, transform.localPosition.y, transform.localPosition.z);
				break;
			case 3:
				tX = transform.localPosition.x + m_AddBallonLocXThree[number];
				tY = transform.localPosition.y + m_AddBallonLocYThree[number];
				transform.localPosition = new Vector3(tX, tY, transform.localPosition.z);
				break;
			case 4:
				tX = transform.localPosition.x + m_AddBallonLocXFour[number];
				transform.localPosition = new Vector3(tX, transform.localPosition.y, transform.localPosition.z);
				break;
			case 5:
				tX = transform.localPosition.x + m_AddBallonLocXFive[number];
				transform.localPosition = new Vector3(tX, transform.localPosition.y, transform.localPosition.z);
				break;
		}
	}
	
	/// <summary>
	/// Finds the private instance method named after the current state plus "_STATE" and runs its
	/// enumerator as a coroutine. Every State value needs a matching method, or Invoke is called on
	/// a null MethodInfo.
	/// </summary>
	void NextState()
	{
		string StrNext = m_eState.ToString() + "_STATE";
		System.Reflection.MethodInfo MethodInfo = GetType().GetMethod(StrNext,
			System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

		ZpLog.Normal(ZpLog.E_Category.None, "[ZpPatternBallon] - NextState():" + MethodInfo);

		StartCoroutine((IEnumerator)MethodInfo.Invoke(this, null));
	}
	
	public void SetNextState(State InNext)
	{
		m_eState = InNext;
	}
	
	/// <summary>
	/// Starts the disappear sequence unless it is already running. The ACTIVE loop then sees the
	/// changed state and exits without calling NextState, so DISAPEAR_STATE starts only once.
	/// </summary>
	public override void OnStop()
	{
		if (m_eState == State.DISAPEAR)
		{
			return;
		}
		
		SetNextState(State.DISAPEAR);
		NextState();
	}
	
	public void SetSeed(bool[] InPercentValue)
	{
		m_Seed = InPercentValue;
	}
	
	void Start()
	{
		if (null != FromVehicle)
		{
			FromVehicle.AddBallon(this);
		}
		
		SetNextState(State.ACTIVE);
		NextState();
	}
	
	IEnumerator ACTIVE_STATE()
	{
		AttachFromVehicle(gameObject);

		SelectAttachFromVehicle(gameObject, AttachName, false);

		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		
		if (null != FromVehicle)
		{
			FromVehicle.BallonLocRenewal();
		}

		// The timers use real time, so they ignore Time.timeScale.
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime	= BallonAnimation[m_AnimStart].length;
		bool isIdleAnim	= false;
		bool isEnded	= false;
		while (m_eState == State.ACTIVE)
		{
			// Once the start clip's length has passed, cross-fades to the idle clip; isIdleAnim
			// keeps this from repeating.
			if ((Time.realtimeSinceStartup - StartTime) >= AnimTime && !isIdleAnim)
			{
				isIdleAnim = true;
				BallonAnimation.CrossFade(m_AnimIdle);
			}
			
			if (m_ActiveGuard
				||
				(Time.realtimeSinceStartup - StartTime) > m_ActiveDuration)
			{
				SetNextState(State.DISAPEAR);
				isEnded = true;
				break;
			}

			yield return new WaitForFixedUpdate();
		}
		
		// Only a timed or guarded end calls NextState here. When OnStop changed the state, it has
		// already started DISAPEAR_STATE.
		if (isEnded)
		{
			NextState();
		}
	}
	
	IEnumerator DISAPEAR_STATE()
	{
		// After a guard hit, Guard's delay applies here; after OnStop alone, the default of 1
		// second applies.
		yield return new WaitForSeconds(m_DestroyDelay);

		if (m_ActiveGuard)
		{
			BallonAnimation.CrossFade(m_AnimBoom, 0.01f);

			// Sound plays only for the local player's vehicle.
			if (FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BALLON_BOOM);
			}
		}
		else
		{
			BallonAnimation.CrossFade(m_AnimEnd, 0.01f);

			if (FromVehicle && FromVehicle.IsVehicleLocal() && ZpGameGlobals.m_ScriptSC)
			{
				ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.BALLON_END);
			}
		}
		
		// Removal and relayout happen right after the animation starts, so the remaining balloons
		// reposition while this one plays out for m_EffectTime.
		if (FromVehicle)
		{
			FromVehicle.RemoveBallon(this);
			FromVehicle.BallonLocRenewal();
		}
		
		yield return new WaitForSeconds(m_EffectTime);
		
		DetachFromVehicle(gameObject);

		Destroy(gameObject);
		
		yield return null;
	}
}
