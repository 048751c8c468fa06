/*
 * Drives a character's legacy Animation clips from vehicle events through a small state machine
 * built from coroutines. Initialize stores the vehicle, subscribes to VEHICLE_NOTIFICATION and
 * builds a table that maps each AnimationID to a clip name, wrap mode, priority and blend time.
 * Events for this vehicle reach ProcessVehicleEvent, which asks SetNextState for a new state and
 * table entry; the request is kept only if its priority is at least that of the running entry. The
 * running state coroutine sees the request at its next check, exits and calls NextState, which
 * starts the coroutine named after the new state, so states chain one after another. PlayCheck is
 * the only method that starts clips, cross-fading only when the target clip is not already
 * playing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/*/
-----------------------------------------------------------------------------
Name : ZpCharacterAnimation
Desc : 캐릭터 애니메이션 관리
-----------------------------------------------------------------------------
/*/
[AddComponentMenu("BM-Script/ZpCharacterAnimation")]
public class ZpCharacterAnimation : MonoBehaviour
{
	/// <summary>
	/// Integer values matter here: RANDOM_STATE and CHARACTER_RANDOM_IDLE_ANI draw ids from the
	/// DRIVING_RANDOM1 run, the award code adds 0 or 1 to AWARD_1ST1, AWARD_2ND1 and AWARD_3RD1,
	/// and GetCurrentAnimationID and PlayCheck_NET pass ids as ints. Reordering or inserting
	/// members inside those runs changes which clips are picked. An id needs a row in
	/// InitializeAnimations; ids without one are ignored by every lookup.
	/// </summary>
	public enum AnimationID
	{
		NONE = 0,

		READY_TO_START,
		START_BOOSTER,
		BREAK,

		DRIVING_NORMAL,
		DRIVING_RANDOM1,
		DRIVING_RANDOM2,
		DRIVING_RANDOM3,
		DRIVING_RANDOM4,

		DRIVING_BACKWARD,
		DRIVING_BACKWARD_R,
		DRIVING_BACKWARD_L,

		CORNERING_R,
		CORNERING_L,

		DRIFT_R,
		DRIFT_L,

		GOAL_1ST,
		GOAL_WIN,
		GOAL_DEFEAT,
		GOAL_2ST,
		GOAL_3ST,
		GOAL_4ST,

		BOOST_INSTANT_1L,
		BOOST_INSTANT_2L,
		BOOST_INSTANT_3L,

		BOOST_1L,
		BOOST_2L,
		BOOST_3L,

		BOOST_ZONE,
		FLYING,

		GLIDING1,
		GLIDING2,
		GLIDING3,

		COLLIDE_FENCE_1F,
		COLLIDE_FENCE_1B,
		COLLIDE_FENCE_1L,
		COLLIDE_FENCE_1R,

		COLLIDE_FENCE_2F,
		COLLIDE_FENCE_2B,
		COLLIDE_FENCE_2L,
		COLLIDE_FENCE_2R,

		COLLIDE_FENCE_3L1,
		COLLIDE_FENCE_3R1,
		COLLIDE_FENCE_3L2,
		COLLIDE_FENCE_3R2,

		COLLIDE_FENCE_4,


		COLLIDE_DROP1,

		COLLIDE_OBJECT_1F,
		COLLIDE_OBJECT_1B,
		COLLIDE_OBJECT_1L,
		COLLIDE_OBJECT_1R,

		COLLIDE_RESET_L,
		COLLIDE_RESET_R,
		COLLIDE_RESET_ESCAPE,

		COLLIDE_VEHICLE_1F,
		COLLIDE_VEHICLE_1B,
		COLLIDE_VEHICLE_1L,
		COLLIDE_VEHICLE_1R,

		ITEM_THROW_F1,
		ITEM_THROW_F2,
		ITEM_THROW_B1,

		ITEM_SUCCESS1,
		ITEM_SUCCESS2,
		ITEM_FAIL1,
		ITEM_FAIL2,

		ITEM_ICE_FREEZE,
		ITEM_ICE_SHIVER,

		ITEM_MISSILE_HIT,
		ITEM_HAMMER_HIT1,
		ITEM_HAMMER_HIT2,
		ITEM_HAMMER_HIT3,

		ITEM_ELECTRIC_SHOCK,

		ITEM_TURTLE_DRIVING,

		ITEM_APPROACH,
		ITEM_TIMEBOMB_APPROACH,
		ITEM_TIMEBOMB_ATTACHED,

		AWARD_1ST1,
		AWARD_1ST2,
		AWARD_1ST3,

		AWARD_2ND1,
		AWARD_2ND2,
		AWARD_2ND3,

		AWARD_3RD1,
		AWARD_3RD2,
		AWARD_3RD3,

		ITEM_GLUEHIT,
	};

	/// <summary>
	/// NextState appends "_STATE" to a member's name and finds the coroutine by reflection, so a
	/// member and its NAME_STATE method must be renamed together; when no method by that name
	/// exists, Invoke is called on a null MethodInfo and throws.
	/// </summary>
	private enum StateAnim
	{
		NONE = 0,
		ONCE,
		LOOP,
		DRIVING,
		RANDOM,
		HAMMER_HIT,
		MISSILE_HIT,
		TIME_BASED,
		END	,
	};

	/// <summary>
	/// One row of the animation table. Every lookup of an id returns the same instance, so
	/// m_QuitLoop is shared state: Quit sets it, LOOP_STATE reads it, and GetAnimation, Play and
	/// PlayCheck clear it.
	/// </summary>
	private class ZpAnimation
	{
		public AnimationID  m_ID;
		/// <summary>
		/// Clip name in the Animation component; several ids share one clip, for example BOOST_1L,
		/// BOOST_ZONE and FLYING all use Boost1.
		/// </summary>
		public string       m_Target;
		/// <summary>
		/// Wrap mode applied to the clip each time it goes through Play, PlayCheck or
		/// PlayCheck_NET.
		/// </summary>
		public WrapMode     m_Mode;
		/// <summary>
		/// Compared in SetNextState: a request is accepted when its priority is at least the
		/// running entry's. Rows use 0 for plain driving, 1 for start, cornering and drift, 2 for
		/// boosts, gliding, collisions and item throws, 3 for item hits, 4 for goals and 5 for
		/// awards.
		/// </summary>
		public int          m_Priority;
		/// <summary>
		/// Cross-fade duration in seconds handed to Animation.CrossFade by PlayCheck; 0 switches
		/// clips at once, as for hammer hits and awards.
		/// </summary>
		public float        m_BlendTime;
		/// <summary>
		/// Set by Quit; LOOP_STATE watches it to leave a looping entry and return to DRIVING.
		/// </summary>
		public bool         m_QuitLoop;

		public static ZpAnimation Create(AnimationID InID, string InTarget, WrapMode InMode, int InPriority, float InBlendTime)
		{
			return new ZpAnimation{m_ID = InID, m_Target = InTarget, m_Mode = InMode, m_Priority = InPriority, m_BlendTime = InBlendTime};
		}
	}

	/// <summary>
	/// Filled once by InitializeAnimations and searched linearly by id; the first matching row
	/// wins.
	/// </summary>
	List< ZpAnimation > m_ListAnimation         = new List< ZpAnimation >();
	/// <summary>
	/// Set by an accepted SetNextState and cleared by NextState; every state loop except NONE and
	/// END exits as soon as it is true.
	/// </summary>
	bool                m_StateEnd              = false;
	/// <summary>
	/// When true, ProcessVehicleEvent drops every event; CoroutineAwardAnimation sets it and
	/// nothing in this class sets it back.
	/// </summary>
	bool                m_IgnoreEvent           = false;
	/// <summary>
	/// Last id passed to Play, or to a PlayCheck call that actually started a clip; reported by
	/// GetCurrentAnimationID.
	/// </summary>
	AnimationID         m_CurrentID             = AnimationID.NONE;



	/// <summary>
	/// Most recently accepted state; it names the coroutine NextState will start, and running state
	/// loops compare against it to know they have been superseded.
	/// </summary>
	StateAnim           m_eState		        = StateAnim.NONE;
    /// <summary>
    /// Entry requested together with m_eState; it becomes m_AnimationCurrent when NextState runs.
    /// Null for states that choose their own clips, such as DRIVING and RANDOM.
    /// </summary>
    ZpAnimation			m_AnimationNext         = null;
	/// <summary>
	/// Entry of the running state, used by ONCE and LOOP to choose their clip and by SetNextState
	/// for the priority check. While DRIVING or RANDOM runs it is null, so any request is accepted
	/// then.
	/// </summary>
	ZpAnimation			m_AnimationCurrent      = null;

	/// <summary>
	/// Vehicle this character belongs to; read for drift, steering and velocity in DRIVING_STATE
	/// and used to filter notifications.
	/// </summary>
	ZpVehicleBase	    m_ScriptVehicle;

	//---------------------------------------------------------------
	// Desc : State는 AnimationState의 시작에서 변경된다.
    //        ex) Once State가 시작되면 Driving State로 바꾸어 준다.
    //---------------------------------------------------------------
    void					NextState()
	{
		// Example: with m_eState == StateAnim.ONCE this resolves the method ONCE_STATE.
		string      MethodName = m_eState.ToString() + "_STATE";
		// Only non-public instance methods are searched, so the state coroutines must stay
		// non-public.
		System.Reflection.MethodInfo Method = GetType().GetMethod(MethodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);

		// The pending entry becomes current before the coroutine starts, so the coroutine reads
		// the entry that was requested with this state.
		m_AnimationCurrent  = m_AnimationNext;
		// Cleared before starting so the new coroutine's loop does not exit at once on the flag
		// the previous request raised.
		m_StateEnd          = false;
		// Each state coroutine ends by calling NextState itself, which is how one state hands over
		// to the next.
		StartCoroutine( (IEnumerator) Method.Invoke(this, null) );
	}

    void					SetNextState(StateAnim InNext, ZpAnimation InNextAnimation)
	{
        // A request with no entry, or one made while no entry is current, always passes.
        bool Setable = true;

	    if( InNextAnimation != null &&   m_AnimationCurrent != null)
	    {
            // Ties pass. Example: a fence collision (2) replaces a running boost (2), but is
            // refused during ITEM_ICE_FREEZE (3).
            Setable = (InNextAnimation.m_Priority >= m_AnimationCurrent.m_Priority);
	    }

        if(Setable == true)
        {
            // Raising the flag makes the running state loop exit on its next check and call
            // NextState. Two accepted requests before that happens leave only the later one, since
            // both are compared with the same m_AnimationCurrent.
            m_StateEnd		    = true;
            m_eState		    = InNext;
	        m_AnimationNext     = InNextAnimation;
		}
	}

	IEnumerator				SetNextStateDelayed(StateAnim InNext, ZpAnimation InNextAnimation, float InDelay)
	{
	    // The priority check happens after the delay, against whatever entry is current then, not
	    // when this coroutine was started.
	    yield return new WaitForSeconds(InDelay);
		
        SetNextState(InNext, InNextAnimation);
	}

	//---------------------------------------------------------------
	// Name : Vehicle Event
	// Desc : 차량 이벤트
	//---------------------------------------------------------------
	public void					OnVehicleNoti(object InObject)
	{		
		// Callback registered in Initialize after m_ScriptVehicle is assigned, so the vehicle
		// reference is set whenever this runs.
		ZpVehicleNotify VehicleNoti = InObject as ZpVehicleNotify;

        // Every instance receives every vehicle notification; only events whose game object is
        // this vehicle's are processed.
        if(VehicleNoti.m_GameObject == m_ScriptVehicle.m_GameObj)
        {
            ProcessVehicleEvent(VehicleNoti.m_Event);
        }		
	}

	void                    OnDestroy()
	{
		// Uses the same notification name as Initialize, so the callback is removed before the
		// component goes away.
		ZpNotificationCenter.instance.RemoveObserver(this, "VEHICLE_NOTIFICATION");
	}

	public void					Initialize(ZpVehicleBase in_ZpVehicle, GameObject in_BaseModel)
	{
		// Assigned first because both the notification filter and InitializeAnimations read it.
		m_ScriptVehicle = in_ZpVehicle;

		ZpNotificationCenter.instance.AddObserver(this, OnVehicleNoti, "VEHICLE_NOTIFICATION");

		InitializeAnimations();      
	}

	void                    InitializeAnimations()
	{
		// Each row pairs an id with a clip name, wrap mode, priority and blend time. ClampForever
		// holds the last frame, so states that play such clips end them by timing the clip length
		// rather than by waiting for playback to stop.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.READY_TO_START,  "ReadyStart",       WrapMode.ClampForever,  1,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.START_BOOSTER,  "BoostInstant",      WrapMode.ClampForever,  1,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BREAK,           "HitBreak",          WrapMode.Once,      1,  0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_NORMAL,  "DrivingNormal",     WrapMode.Loop,      0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_RANDOM1, "DrivingIdle1",      WrapMode.ClampForever,  0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_RANDOM2, "DrivingIdle2",      WrapMode.ClampForever,  0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_RANDOM3, "DrivingIdle3",      WrapMode.ClampForever,  0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_RANDOM4, "DrivingIdle4",      WrapMode.ClampForever,  0,   0.25f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_BACKWARD, "DriveBackward",    WrapMode.Loop,      0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_BACKWARD_R, "DriveBackwardR", WrapMode.Loop,      0,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIVING_BACKWARD_L, "DriveBackwardL", WrapMode.Loop,      0,   0.25f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.CORNERING_R,  "CorneringR",          WrapMode.Loop,      1,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.CORNERING_L,  "CorneringL",          WrapMode.Loop,      1,   0.25f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIFT_R,  "DriftR",                  WrapMode.Loop,      1,   0.25f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.DRIFT_L,  "DriftL",                  WrapMode.Loop,      1,   0.25f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_1ST, "Goal1st",                 WrapMode.Loop,      4,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_2ST, "Goal2st",                 WrapMode.Loop,      4,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_3ST, "Goal3st",                 WrapMode.Loop,      4,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_4ST, "Goal4st",                 WrapMode.Loop,      4,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_WIN, "GoalWin",                 WrapMode.Loop,      4,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GOAL_DEFEAT, "GoalDefeat",           WrapMode.Loop,      4,   0.2f));

		// Shares the BoostInstant clip with START_BOOSTER; because PlayCheck skips a clip that is
		// already playing, moving between ids that share a clip keeps it running and leaves
		// m_CurrentID unchanged.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_INSTANT_1L,"BoostInstant",     WrapMode.Loop,      2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_INSTANT_2L,"DriftBoost2",      WrapMode.Loop,      2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_INSTANT_3L,"DriftBoost3",      WrapMode.Loop,      2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_1L, "Boost1",                  WrapMode.Loop,      2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_2L, "Boost2",                  WrapMode.Loop,      2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_3L, "Boost3",                  WrapMode.Loop,      2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.BOOST_ZONE, "Boost1",                WrapMode.Loop,      2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.FLYING, "Boost1",                    WrapMode.Loop,      2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GLIDING1, "Gliding1",				WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GLIDING2, "Gliding2",				WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.GLIDING3, "Gliding3",				WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_1F, "Collide1F",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_1B, "Collide1B",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_1L, "Collide1L",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_1R, "Collide1R",       WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_2F, "Collide2F",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_2B, "Collide1B",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_2L, "Collide2L",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_2R, "Collide2R",       WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_3L1, "Collide3",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_3R1, "Collide3",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_3L2, "Collide3",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_3R2, "Collide3",       WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_FENCE_4, "Collide4",         WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_DROP1, "CollideDrop1",       WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_OBJECT_1F, "Collide1F",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_OBJECT_1B, "Collide1B",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_OBJECT_1L, "Collide1L",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_OBJECT_1R, "Collide1R",       WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_RESET_L, "CollideReset",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_RESET_R, "CollideReset",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_RESET_ESCAPE, "CollideDrop1", WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_VEHICLE_1F, "Collide1F",     WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_VEHICLE_1B, "Collide1B",     WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_VEHICLE_1L, "Collide1L",     WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.COLLIDE_VEHICLE_1R, "Collide1R",     WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_THROW_F1, "ThrowF1",            WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_THROW_F2, "ThrowF2",            WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_THROW_B1, "ThrowB1",            WrapMode.ClampForever,  2,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_SUCCESS1, "ItemSuccess1",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_SUCCESS2, "ItemSuccess2",       WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_FAIL1, "ItemFail1",             WrapMode.ClampForever,  2,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_FAIL2, "ItemFail2",             WrapMode.ClampForever,  2,   0.2f));

		// Freeze loops with priority 3 and stays until a request of priority 3 or more, or one
		// with no entry, replaces it.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_ICE_FREEZE, "Freeze1",          WrapMode.Loop,      3,   0.2f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_ICE_SHIVER, "Shiver1",          WrapMode.ClampForever,  3,   0.2f));

		// Named as the kart's own missile-hit clip, as the collision clips share the kart's names.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_MISSILE_HIT, "MissileHit1",     WrapMode.ClampForever,  3,   0.2f));

		// Blend time 0 lets HAMMER_HIT_STATE switch between the three hit clips without a
		// cross-fade.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_HAMMER_HIT1, "HammerHit1",      WrapMode.ClampForever,  3,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_HAMMER_HIT2, "HammerHit2",      WrapMode.ClampForever,  3,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_HAMMER_HIT3, "HammerHit3",      WrapMode.ClampForever,  3,   0.0f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_ELECTRIC_SHOCK,"ElectricShock1",WrapMode.ClampForever,  3,   0.2f));

		// Loops until a request with equal or higher priority, or one with no entry such as
		// ITEM_ANI_DRIVE_TURTLE_END, replaces it.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_TURTLE_DRIVING,"DrivingTurtle1",WrapMode.Loop,  3,   0.2f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_APPROACH, "ItemApproach1",      WrapMode.Loop,      3,   0.35f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_TIMEBOMB_APPROACH, "BoomHit1",  WrapMode.Once,      3,   0.1f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_TIMEBOMB_ATTACHED, "BoomHit2",  WrapMode.Loop,      3,   0.35f));

		// Award clips use Once, so they stop at their end; CoroutineAwardAnimation relies on that
		// when it waits for animation.isPlaying to turn false.
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_1ST1, "Award1st1",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_1ST2, "Award1st2",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_1ST3, "Award1st3",             WrapMode.Once,      5,   0.0f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_2ND1, "Award2st1",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_2ND2, "Award2st2",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_2ND3, "Award2st3",             WrapMode.Once,      5,   0.0f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_3RD1, "Award3st1",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_3RD2, "Award3st2",             WrapMode.Once,      5,   0.0f));
		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.AWARD_3RD3, "Award3st3",             WrapMode.Once,      5,   0.0f));

		m_ListAnimation.Add(ZpAnimation.Create(AnimationID.ITEM_GLUEHIT, "GlueHit",             WrapMode.Once,      3,   0.0f));
            
        // Starts the default driving loop on every instance before deciding whether to run the
        // state machine.
        PlayCheck(AnimationID.DRIVING_NORMAL);        
        // Only a locally simulated vehicle gets the state coroutines; otherwise SetNextState only
        // records requests, since no state coroutine runs to act on them, and only direct
        // PlayCheck calls such as the GOAL event change clips.
        if(m_ScriptVehicle.IsLocalSimulate())
        {
            // Bootstrap order: SetNextState stores DRIVING with no entry, then NextState starts
            // DRIVING_STATE.
            SetNextState(StateAnim.DRIVING, null);
            NextState();            
        }        
	}

	public int                  GetCurrentAnimationID()
	{
		// Returns m_CurrentID as its enum integer; NONE (0) until a clip has been started.
		return (int) m_CurrentID;
	}

	bool                    IsPlaying(AnimationID InID)
	{
		// Looks up the clip name for the id and asks the Animation component; false when the id
		// has no row. Ids that share a clip report true for one another.
		bool IsPlaying = false;

		foreach(ZpAnimation Anim in m_ListAnimation)
		{
			if(Anim.m_ID == InID)
			{
				IsPlaying = animation.IsPlaying(Anim.m_Target);
				break;
			}
		}

		return IsPlaying;
	}

	ZpAnimation             GetAnimation(AnimationID InID)
	{
		// Returns the shared row for the id or null. Every lookup clears the row's m_QuitLoop, so
		// fetching an entry to pass to SetNextState also undoes an earlier Quit on it.
		ZpAnimation Result = null;

		foreach (ZpAnimation Anim in m_ListAnimation)
		{
			if (Anim.m_ID == InID)
			{
				Result              = Anim;
				Result.m_QuitLoop   = false;
				break;
			}
		}

		return Result;
	}

	float                   GetAnimationLength(AnimationID InID)
	{
		// Clip length in seconds, or 0 when the id has no row or the Animation component has no
		// clip by that name; the timed states then end almost at once.
		float Result = 0.0f;

		foreach (ZpAnimation Anim in m_ListAnimation)
		{
			if (Anim.m_ID == InID && animation.GetClip(Anim.m_Target))
			{
                Result = animation[Anim.m_Target].length;
				break;
			}
		}

		return Result;
	}



	void                    Quit(AnimationID InID)
	{
		// Marks the row so a LOOP_STATE running it hands over to DRIVING at its next frame check;
		// other states ignore the flag.
		ZpAnimation Anim = GetAnimation(InID);

		if (Anim != null)
		{
			Anim.m_QuitLoop = true;
		}
	}


	//---------------------------------------------------------------
	// Desc : Animation을 플레이한다. 처리는 AnimationState에서 한다.
    //        루프는 QuitLoop가 true가 될때 까지 계속된다.
	//---------------------------------------------------------------
	void                    Play(AnimationID InID)
	{
		// Unlike PlayCheck, this only sets the wrap mode and m_CurrentID; it does not start or
		// cross-fade the clip.
		ZpAnimation Anim = GetAnimation(InID);

		if (Anim != null)
		{
            animation[Anim.m_Target].wrapMode   = Anim.m_Mode;
			Anim.m_QuitLoop     = false;
            m_CurrentID         = InID;
		}		
	}

	//---------------------------------------------------------------
	// Desc : Animation을 플레이한다. 처리는 AnimationState에서 한다.
	//        루프는 QuitLoop가 true가 될때 까지 계속된다.
	//---------------------------------------------------------------
	void                    PlayCheck(AnimationID InID)
	{
		ZpAnimation Anim = GetAnimation(InID);

		if (Anim != null)
		{
			// Ids whose clip is missing from this model are skipped silently, leaving the current
			// clip and m_CurrentID alone.
			if(animation.GetClip(Anim.m_Target) != null)
			{
	            // Once the clip is playing nothing is redone, which is why DRIVING_STATE and the
	            // hammer state can call this on every frame.
	            if(animation.IsPlaying(Anim.m_Target) == false)
				{
		            animation[Anim.m_Target].wrapMode   = Anim.m_Mode;
					// StopAll fades out every other clip, so one clip is kept at a time; the blend
					// time comes from the row.
					animation.CrossFade(Anim.m_Target, Anim.m_BlendTime, PlayMode.StopAll);
		            Anim.m_QuitLoop     = false;
		            m_CurrentID         = InID;
				}
			}
		}		
	}

	public void             PlayCheck_NET(int InID)
	{
		// Takes the same integer encoding GetCurrentAnimationID returns. It only sets the clip's
		// wrap mode when the clip is not playing; it neither starts the clip nor changes
		// m_CurrentID, and unknown ids do nothing.
		ZpAnimation Anim = GetAnimation((AnimationID)InID);

		if (Anim != null)
		{
			if(animation.IsPlaying(Anim.m_Target) == false )
			{
	            animation[Anim.m_Target].wrapMode   = Anim.m_Mode;
			}
		}
	}

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 종료 상태시에
	//---------------------------------------------------------------
	IEnumerator				END_STATE()
    {
        // Unlike the other states it neither checks m_StateEnd nor calls NextState, so once END is
        // left this coroutine starts no further state.
        while(m_eState == StateAnim.END)
        {
            yield return new WaitForEndOfFrame();
        }
	}

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 대기 상태시에
	//---------------------------------------------------------------
	IEnumerator				NONE_STATE()
    {   
        // Ignores m_StateEnd and only waits for m_eState to change, then hands over through
        // NextState.
        while(m_eState == StateAnim.NONE)
        {
            yield return new WaitForEndOfFrame();
        }

		NextState();
    }

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 1번 플레이되고 상태가 Driving 상태로 넘어옴.
	//---------------------------------------------------------------
	IEnumerator				ONCE_STATE()
    {
        // An entry already playing is not restarted, yet the timer below still counts its full
        // length from now.
        if(animation.IsPlaying(m_AnimationCurrent.m_Target) == false)
        {
            PlayCheck(m_AnimationCurrent.m_ID);
        }
        
	    // realtimeSinceStartup is not scaled by Time.timeScale, so the timed states measure real
	    // seconds.
	    float StartTime     = Time.realtimeSinceStartup;
        float AnimLength    = GetAnimationLength(m_AnimationCurrent.m_ID);

        while(m_eState == StateAnim.ONCE && m_StateEnd == false)
		{
            // Example: a 1.2 s collision clip started now leads to a DRIVING request on the first
            // check after 1.2 s; that request carries no entry, so it is always accepted.
            if((Time.realtimeSinceStartup - StartTime) > AnimLength)
            {                
                SetNextState(StateAnim.DRIVING, null);
            }

            // WaitForEndOfFrame makes each check, and any hand-over, happen once per rendered
            // frame.
            yield return new WaitForEndOfFrame();       
	    }

		NextState();
    }

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 종료명령 때까지 Loop되고 상태 Driving 상태로 넘어옴.
	//---------------------------------------------------------------
	IEnumerator				LOOP_STATE()
	{
        // A loop ends only when its row's m_QuitLoop is set or another accepted request arrives,
        // such as BOOST_OFF or FLY_OFF asking for DRIVING.
        if(animation.IsPlaying(m_AnimationCurrent.m_Target) == false)
        {
            PlayCheck(m_AnimationCurrent.m_ID);
        }            

        while (m_eState == StateAnim.LOOP && m_StateEnd == false)
        {
            if (m_AnimationCurrent.m_QuitLoop == true)
            {
                // SetNextState raises m_StateEnd, so the while condition fails on the next pass
                // and NextState starts DRIVING.
                SetNextState(StateAnim.DRIVING, null);
            }

            yield return new WaitForEndOfFrame();
        }

		NextState();
    }

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 종료명령 때까지 조건에 따라 Loop되기도 하고
    //        조건에 따라 Once 되기도 한다.
	//        종료명령 CollisionNoti,ItemNoti 
	//---------------------------------------------------------------
	IEnumerator				DRIVING_STATE()
    {   
	    float StartTime     = Time.realtimeSinceStartup;
        // A new delay is drawn each time DRIVING starts, so an idle clip follows every 2.5 to 5
        // seconds of uninterrupted driving.
        float RandomTime    = Random.Range(2.5f, 5.0f);

        while(m_eState == StateAnim.DRIVING && m_StateEnd == false)
        {
            // Steering counts only beyond ±0.5, and forward means local z velocity above -5, so
            // slow backward motion still uses forward clips. Example: steer 0.7 at z -2 without
            // drift plays CORNERING_R; steer 0.7 at z -8 plays DRIVING_BACKWARD_R.
            bool OnDrift        = m_ScriptVehicle.m_OnDriftState;
            bool OnRightSteer   = m_ScriptVehicle.m_CurrentSteer > 0.5f;
            bool OnLeftSteer    = m_ScriptVehicle.m_CurrentSteer < -0.5f;
            bool OnForward      = m_ScriptVehicle.m_VelocityLocal.z > -5.0f; 

            // Drifting forward swaps the cornering clips for drift clips and falls back to
            // DRIVING_NORMAL under the steering threshold; drifting backward uses the same
            // backward clips as normal driving.
            if(OnDrift == true)
            {
                if(OnForward == true)
                {
                    if(OnRightSteer == true)
                    {
                        PlayCheck(AnimationID.DRIFT_R);
                    }
                    else if(OnLeftSteer == true)
                    {
                        PlayCheck(AnimationID.DRIFT_L);
                    }
                    else
                    {
                        PlayCheck(AnimationID.DRIVING_NORMAL);
                    }
                }
                else
                {
                    if(OnRightSteer == true)
                    {
                        PlayCheck(AnimationID.DRIVING_BACKWARD_R);
                    }
                    else if(OnLeftSteer == true)
                    {
                        PlayCheck(AnimationID.DRIVING_BACKWARD_L);
                    }
                    else
                    {
                        PlayCheck(AnimationID.DRIVING_BACKWARD);
                    }
                }
            }
            else if(OnForward == true)
            {
                if(OnRightSteer == true)
                {
                    PlayCheck(AnimationID.CORNERING_R);
                }
                else if(OnLeftSteer == true)
                {
                    PlayCheck(AnimationID.CORNERING_L);
                }
                else
                {
                    PlayCheck(AnimationID.DRIVING_NORMAL);
                }
            }
            else
            {
                if(OnRightSteer == true)
                {
                    PlayCheck(AnimationID.DRIVING_BACKWARD_R);
                }
                else if(OnLeftSteer == true)
                {
                    PlayCheck(AnimationID.DRIVING_BACKWARD_L);
                }
                else
                {
                    PlayCheck(AnimationID.DRIVING_BACKWARD);
                }
            }

            // The RANDOM request has no entry, so it is always accepted and this loop exits on its
            // next check.
            if((Time.realtimeSinceStartup - StartTime) > RandomTime)
            {                
                SetNextState(StateAnim.RANDOM, null);
            }

            yield return new WaitForEndOfFrame();       
        }

        NextState();
    }

	//---------------------------------------------------------------
	// Name : State Animation
	// Desc : 랜덤 Random Animation 생성후 Driving 상태로 넘어감.
	//---------------------------------------------------------------
	IEnumerator				RANDOM_STATE()
    {   
        // Random.Range with int arguments excludes the maximum, hence the +1 so DRIVING_RANDOM4
        // can be drawn; the four ids must stay consecutive in AnimationID.
        AnimationID RandomID = (AnimationID)Random.Range((int)(AnimationID.DRIVING_RANDOM1), (int)(AnimationID.DRIVING_RANDOM4) + 1);

        PlayCheck(RandomID);
        
	    float StartTime     = Time.realtimeSinceStartup;
        // The idle clips use ClampForever, so the clip length, not playback stopping, decides when
        // DRIVING resumes.
        float AnimLength    = GetAnimationLength(RandomID);

        while(m_eState == StateAnim.RANDOM && m_StateEnd == false)
		{
            if((Time.realtimeSinceStartup - StartTime) > AnimLength)
            {                
                SetNextState(StateAnim.DRIVING, null);
            }

            yield return new WaitForEndOfFrame();       
	    }

		NextState();
    }


	//---------------------------------------------------------------
	// Name : State Animation
	//---------------------------------------------------------------
	IEnumerator				HAMMER_HIT_STATE()
    {               
	    // The three hit clips play back to back on a cumulative timeline. Example: lengths 0.5,
	    // 0.4 and 0.6 s give limits 0.5, 0.9 and 1.5 s, so HIT2 starts after 0.5 s, HIT3 after 0.9
	    // s, and the state ends after 1.5 s.
	    float StartTime     = Time.realtimeSinceStartup;
        float AnimTime1     = GetAnimationLength(AnimationID.ITEM_HAMMER_HIT1);
        float AnimTime2     = GetAnimationLength(AnimationID.ITEM_HAMMER_HIT2) + AnimTime1;
        float AnimTime3     = GetAnimationLength(AnimationID.ITEM_HAMMER_HIT3) + AnimTime2;

        while(m_eState == StateAnim.HAMMER_HIT && m_StateEnd == false)
		{
            if((Time.realtimeSinceStartup - StartTime) < AnimTime1)
            {                
                PlayCheck(AnimationID.ITEM_HAMMER_HIT1);
            }
            else if((Time.realtimeSinceStartup - StartTime) < AnimTime2)
            {                
                PlayCheck(AnimationID.ITEM_HAMMER_HIT2);
            }
            else if((Time.realtimeSinceStartup - StartTime) < AnimTime3)
            {                
                PlayCheck(AnimationID.ITEM_HAMMER_HIT3);
            }
            else
            {
                break;
            }

            // This state and MISSILE_HIT wait on fixed updates instead of end of frame, so their
            // checks follow the physics step.
            yield return new WaitForFixedUpdate();       
	    }
        
        // Passing null makes this request always succeed, so leaving the loop for any reason,
        // including a new accepted request, ends with DRIVING as the next state.
        SetNextState(StateAnim.DRIVING, null);

		NextState();
    }

	//---------------------------------------------------------------
	// Name : State Animation
	//---------------------------------------------------------------
	IEnumerator				MISSILE_HIT_STATE()
    {               
	    float StartTime     = Time.realtimeSinceStartup;
        float AnimTime      = GetAnimationLength(AnimationID.ITEM_MISSILE_HIT);

        // The clip starts after its length is read; the state ends once that length has passed and
        // then returns to DRIVING the same way as the hammer state.
        PlayCheck(AnimationID.ITEM_MISSILE_HIT);

        while(m_eState == StateAnim.MISSILE_HIT && m_StateEnd == false)
		{
            if((Time.realtimeSinceStartup - StartTime) > AnimTime)
            {                
                break;
            }

            yield return new WaitForFixedUpdate();       
	    }
        
        SetNextState(StateAnim.DRIVING, null);

		NextState();
    }

	//---------------------------------------------------------------
	// Name : Award Animation
	//---------------------------------------------------------------
	void					AwardAnimation(AnimationID InAnimation)
	{
		// Started by method name, so the award loop can be stopped with StopCoroutine using that
		// same name or with StopAllCoroutines.
		StartCoroutine("CoroutineAwardAnimation", InAnimation);        
	}

	IEnumerator				CoroutineAwardAnimation(AnimationID InAnimation)
	{   
		bool AwardLoop  = true;
        bool AwardState = true;

		// From here on vehicle events are dropped so they cannot interrupt the award clips.
		m_IgnoreEvent   = true;

        // Moving to NONE and starting NONE_STATE at once leaves the state machine waiting, so the
        // usual driving and idle states stop choosing clips while this loop runs.
        SetNextState(StateAnim.NONE, null);
        NextState();

        // Only the three *1 award ids start a clip here; any other InAnimation plays nothing until
        // the loop's first DRIVING_NORMAL.
        if(InAnimation == AnimationID.AWARD_1ST1)
        {            
            // Random.Range(0, 2) gives 0 or 1, so this plays AWARD_1ST1 or AWARD_1ST2; the same
            // offset rule applies to the 2nd and 3rd place blocks.
            int Magic = Random.Range(0, 2);
            PlayCheck((AnimationID)((int)AnimationID.AWARD_1ST1 + Magic));
        }

        if(InAnimation == AnimationID.AWARD_2ND1)
        {            
            int Magic = Random.Range(0, 2);
            PlayCheck((AnimationID)((int)AnimationID.AWARD_2ND1 + Magic));
        }

        if(InAnimation == AnimationID.AWARD_3RD1)
        {            
            int Magic = Random.Range(0, 2);
            PlayCheck((AnimationID)((int)AnimationID.AWARD_3RD1 + Magic));
        }



        float DrivingNormalTimeStart = Time.realtimeSinceStartup;
        float DrivingNormalTime      = Random.Range(2.0f, 5.0f);

        AwardState = true;

        // The loop alternates: once the Once-wrapped award clip has stopped, DRIVING_NORMAL plays
        // for a random 1 to 3 seconds, then another award clip is drawn, and so on until the
        // coroutine is stopped.
        while(AwardLoop == true)
        {
            if(AwardState == true)
            {                
                // animation.isPlaying is false only when no clip at all is playing on the
                // component.
                if(animation.isPlaying == false)
                {
                    DrivingNormalTimeStart  = Time.realtimeSinceStartup;
                    PlayCheck(AnimationID.DRIVING_NORMAL);
                    AwardState              = false;

                    DrivingNormalTime       = Random.Range(1.0f, 3.0f);
                }
            }
            else
            {
                if((Time.realtimeSinceStartup - DrivingNormalTimeStart) > DrivingNormalTime)
                {
                    AwardState = true;

                    if(InAnimation == AnimationID.AWARD_1ST1)
                    {            
                        int Magic = Random.Range(0, 2);
                        PlayCheck((AnimationID)((int)AnimationID.AWARD_1ST1 + Magic));
                    }

                    if(InAnimation == AnimationID.AWARD_2ND1)
                    {            
                        int Magic = Random.Range(0, 2);
                        PlayCheck((AnimationID)((int)AnimationID.AWARD_2ND1 + Magic));
                    }

                    if(InAnimation == AnimationID.AWARD_3RD1)
                    {            
                        int Magic = Random.Range(0, 2);
                        PlayCheck((AnimationID)((int)AnimationID.AWARD_3RD1 + Magic));
                    }
                }
            }

            if( AwardLoop == false )
            {
                break;
            }

            yield return new WaitForEndOfFrame();
        }
	}

	//---------------------------------------------------------------
	// Desc : 이벤트에 맞는 Animation으로 State 변화를 시켜준다.
	//---------------------------------------------------------------
	void					ProcessVehicleEvent(ZpVehicleEvent InEvent)
	{
		// Events before Initialize, or after an award has started, are dropped.
		if(m_ScriptVehicle == null || m_IgnoreEvent == true)
		{
			return;
		}

		switch( InEvent.m_Type )
		{
		case ZpVehicleEvent.Type.BOOST_ON:
			{
				// m_ValueINT1 chooses the boost family and m_ValueINT the level. Examples: (0, 1)
				// loops BOOST_1L; (0, 3) goes through SetDriftAnimation to BOOST_INSTANT_3L; (2,
				// 2) loops BOOST_2L; (2, 0) or an unlisted m_ValueINT1 requests nothing.
				if(InEvent.m_ValueINT1 == 0 || InEvent.m_ValueINT1 == 4) 
				{
					if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_1L));
					}
					else
					{
						SetDriftAnimation(InEvent.m_ValueINT);				            				            
					}						
				}
				else if(InEvent.m_ValueINT1 == 1)
				{
					// Families 1 and 3 map levels the same way, to the BOOST_INSTANT rows.
					if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_1L));
					}
					else if(InEvent.m_ValueINT == 2)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_2L));
					}
					else if(InEvent.m_ValueINT == 3)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_3L));
					}
				}
				else if(InEvent.m_ValueINT1 == 2)
				{
                    if(InEvent.m_ValueINT == 1)
                    {
                        SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_1L));
                    }
                    else if(InEvent.m_ValueINT == 2)
                    {
                        SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_2L));
                    }
                    else if(InEvent.m_ValueINT == 3)
                    {
                        SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_3L));
                    }
				}
				else if(InEvent.m_ValueINT1 == 3)
				{
					if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_1L));
					}
					else if(InEvent.m_ValueINT == 2)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_2L));
					}
					else if(InEvent.m_ValueINT == 3)
					{
						SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.BOOST_INSTANT_3L));
					}
				}	
			}
			break;
        case ZpVehicleEvent.Type.BOOST_OFF:
            {
                // A request with no entry is never refused, so this ends whatever state is
                // running, whatever its priority.
                SetNextState(StateAnim.DRIVING, null);
            }
            break;
        case ZpVehicleEvent.Type.FLY_ON:
            {
                // The flying clip is requested only while the vehicle reports it is driving.
                if(m_ScriptVehicle.m_OnDriving == true)
                {
	                SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.FLYING));
                }
            }
			break;
        case ZpVehicleEvent.Type.FLY_OFF:
            {
                SetNextState(StateAnim.DRIVING, null);
            }
			break;
        case ZpVehicleEvent.Type.COLLIDE:
			{
	 			// For collisions the event carries a CollisionEvent value in m_ValueINT.
	 			ProcessVehicleEventCollide((CollisionEvent) InEvent.m_ValueINT);
			}
			break;
		case ZpVehicleEvent.Type.GOAL:
			{
				// Positions 1 to 4 pick their clip and any other value plays GOAL_DEFEAT. The clip
				// starts here directly, bypassing priorities and the state machine.
				if(InEvent.m_ValueINT == 1)
				{
					PlayCheck(AnimationID.GOAL_1ST);
				}
				else if(InEvent.m_ValueINT == 2)
				{
					PlayCheck(AnimationID.GOAL_2ST);
				}
				else if(InEvent.m_ValueINT == 3)
				{
                    PlayCheck(AnimationID.GOAL_3ST);
				}
				else if(InEvent.m_ValueINT == 4)
				{
                    PlayCheck(AnimationID.GOAL_4ST);
				}
				else
				{
                    PlayCheck(AnimationID.GOAL_DEFEAT);
				}
                // END is accepted because the entry is null; the running state hands over to
                // END_STATE, which only waits, so the goal clip keeps playing.
                SetNextState(StateAnim.END, null);
			}
			break;
		case ZpVehicleEvent.Type.STATE_ACTIVATED:
			{
				// Only value 1 triggers the ready clip, which runs as ONCE for its clip length
				// before DRIVING.
				if(InEvent.m_ValueINT == 1) 
				{
					SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.READY_TO_START));
				}
			}
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.ITEM_THROW_F1));
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.ITEM_THROW_F2));
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THROW_BACKWARD1:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.ITEM_THROW_B1));
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS1:
		case ZpVehicleEvent.Type.ITEM_ANI_RESULT_SUCCESS2:
		case ZpVehicleEvent.Type.ITEM_ANI_RESULT_GUARD_SUCCESS:
			{
				int Magic = Random.Range(0, 2);
				AnimationID SuccessAniID = (Magic == 0 ? AnimationID.ITEM_SUCCESS1 : AnimationID.ITEM_SUCCESS1);
				SetNextState(StateAnim.ONCE, GetAnimation(SuccessAniID));
			}			
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1:
		case ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2:
            // A failure clip is skipped while either success clip is still playing, so a success
            // is not cut short by a later failure.
            if((IsPlaying(AnimationID.ITEM_SUCCESS1) == false)
            && (IsPlaying(AnimationID.ITEM_SUCCESS2) == false))
            {
                int Magic = Random.Range(0, 2);
                AnimationID FailAniID = (Magic == 0 ? AnimationID.ITEM_FAIL1 : AnimationID.ITEM_FAIL1);
                SetNextState(StateAnim.ONCE, GetAnimation(FailAniID));
            }
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1:
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK2:
            SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.ITEM_ELECTRIC_SHOCK));
			break;
		// These end events request nothing: the shock runs as ONCE and returns to DRIVING after
		// its clip length.
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1_END:
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK2_END:
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_HAMMER_HIT1:
			// Only the first hit row is passed; HAMMER_HIT_STATE plays all three, and that row's
			// priority 3 guards the whole sequence.
			SetNextState(StateAnim.HAMMER_HIT, GetAnimation(AnimationID.ITEM_HAMMER_HIT1));
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT1:
		case ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT2:
			SetNextState(StateAnim.MISSILE_HIT, GetAnimation(AnimationID.ITEM_MISSILE_HIT));
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE:
            SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.ITEM_TURTLE_DRIVING));
            break;
		case ZpVehicleEvent.Type.ITEM_ANI_DRIVE_TURTLE_END:
            SetNextState(StateAnim.DRIVING, null);
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_ICE_FREEZE:
			SetNextState(StateAnim.LOOP, GetAnimation(AnimationID.ITEM_ICE_FREEZE));
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_ICE_SHIVER:
            // GetAnimation runs now but the priority check runs one second later, where shiver (3)
            // can replace ice freeze (3) because ties pass.
            StartCoroutine(SetNextStateDelayed(StateAnim.ONCE, GetAnimation(AnimationID.ITEM_ICE_SHIVER), 1.0f));
			break;

		case ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT1:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_4));
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT2:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_4));
			break;


		case ZpVehicleEvent.Type.ITEM_ANI_APPROACH:
			// Started by name; ApproachItem runs the one-second approach loop.
			StartCoroutine("ApproachItem");
			break;

		case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_CANCEL:
			SetNextState(StateAnim.DRIVING, null);
			break;

        case ZpVehicleEvent.Type.ITEM_CANCEL:
            SetNextState(StateAnim.DRIVING, null);
            break;

		case ZpVehicleEvent.Type.CHARACTER_RANDOM_IDLE_ANI:
			{
				// The +1 makes DRIVING_RANDOM3 reachable, but DRIVING_RANDOM4 lies outside this
				// range; the pick runs as ONCE for its clip length.
				AnimationID Random_Animation = (AnimationID)Random.Range((int)AnimationID.DRIVING_RANDOM1, (int)AnimationID.DRIVING_RANDOM3 + 1);
				SetNextState(StateAnim.ONCE, GetAnimation(Random_Animation));
			}
			break;

		case ZpVehicleEvent.Type.VEHICLE_WAITING_EFFECT:
			// DRIVING_NORMAL loops, but ONCE still ends it after one clip length and returns to
			// DRIVING.
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.DRIVING_NORMAL));
			break;
		}
	}

	IEnumerator				Goal1st()
	{
		// Plays GOAL_WIN, polls every 0.05 s until its clip length has passed in real time, then
		// plays GOAL_1ST; both go through PlayCheck, so neither is subject to priorities or the
		// state machine.
		ZpAnimation AnimGoal = GetAnimation(AnimationID.GOAL_WIN);
		PlayCheck(AnimationID.GOAL_WIN);
		float StartTime = Time.realtimeSinceStartup;
		float AnimTime = animation[AnimGoal.m_Target].length;
        while(true)
		{
            if((Time.realtimeSinceStartup - StartTime) > AnimTime)
            {                
                break;
            }
			yield return new WaitForSeconds(0.05f);
		}

		PlayCheck(AnimationID.GOAL_1ST);
	}   

	//---------------------------------------------------------------
	// Name : 아이템 효과
	//---------------------------------------------------------------
	IEnumerator				ApproachItem()
    {
		// Skipped while the approach clip already plays, so repeated events inside the second do
		// not stack.
		if(IsPlaying(AnimationID.ITEM_APPROACH) == false)
		{
			SetNextState( StateAnim.LOOP, GetAnimation(AnimationID.ITEM_APPROACH) );
			yield return new WaitForSeconds(1.0f);
			// The DRIVING request has no entry and is always accepted, even if a higher-priority
			// state took over during the wait.
			SetNextState(StateAnim.DRIVING, null);
		}
	}

	void					ProcessVehicleEventCollide(CollisionEvent InType)
	{
		// Maps collision codes to ONCE rows; codes not listed leave the state as it is. Both C3
		// fence codes map to the COLLIDE_FENCE_3*2 rows, and all four COLLIDE_FENCE_3 rows share
		// the Collide3 clip.
		switch (InType)
		{
		case CollisionEvent.C1F_VEHICLE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_VEHICLE_1F));
			break;
		case CollisionEvent.C1L_VEHICLE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_VEHICLE_1L));
			break;
		case CollisionEvent.C1R_VEHICLE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_VEHICLE_1R));
			break;
		case CollisionEvent.C1B_VEHICLE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_VEHICLE_1B));
			break;

		case CollisionEvent.C1F_OBJECT:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_OBJECT_1F));
			break;
		case CollisionEvent.C1L_OBJECT:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_OBJECT_1L));
			break;
		case CollisionEvent.C1R_OBJECT:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_OBJECT_1R));
			break;
		case CollisionEvent.C1B_OBJECT:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_OBJECT_1B));
			break;

		case CollisionEvent.C_DROP1:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_DROP1));
			break;

		case CollisionEvent.C1R_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_1R));
			break;
		case CollisionEvent.C1L_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_1L));
			break;
		case CollisionEvent.C2F_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_2F));
			break;
		case CollisionEvent.C2R_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_2R));
			break;
		case CollisionEvent.C2L_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_2L));
			break;
		case CollisionEvent.C3R1_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_3R2));
			break;
		case CollisionEvent.C3L1_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_3L2));
			break;
		case CollisionEvent.C4_FENCE:
			SetNextState(StateAnim.ONCE, GetAnimation(AnimationID.COLLIDE_FENCE_4));
			break;
		}
	}
	
	void					SetDriftAnimation(int InAnimationNum)
	{
		ZpAnimation AnimBoost = null;

		// Levels 2 and 3 pick BOOST_INSTANT_2L and BOOST_INSTANT_3L; any other value, or a failed
		// row lookup, falls back to BOOST_1L. Example: 4 gives BOOST_1L.
		switch(InAnimationNum)
		{
		case 2:
			AnimBoost = GetAnimation(AnimationID.BOOST_INSTANT_2L);
			break;
		case 3:
			AnimBoost = GetAnimation(AnimationID.BOOST_INSTANT_3L);
			break;
		}

		if( AnimBoost == null )
		{
			AnimBoost = GetAnimation(AnimationID.BOOST_1L);
		}

		SetNextState( StateAnim.LOOP, AnimBoost );
	}
}
