/*
 * Plays a vehicle's legacy Animation clips in response to vehicle notifications and to its driving
 * state. Start finds the ZpVehicleBase on the same object and gives each known clip a layer: 0 for
 * driving and drift, 1 for acceleration, boost and gliding, 2 for collisions and electric shock,
 * and 3 for item hits and side dashes. Start also builds the ordered name list used as animation
 * IDs and subscribes OnVehicleNoti. Events and Update only act when the vehicle simulates locally.
 * GetCurrentAnimationID turns the top playing clip into a list index, and PlayCheck_NET plays a
 * clip from such an index.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("BM-Script/ZpVehicleAnimation")]
public class ZpVehicleAnimation : MonoBehaviour
{
	/// <summary>
	/// Found in Start; the local-simulation flag and the driving state read in Update both come
	/// from it.
	/// </summary>
	ZpVehicleBase m_ScriptVehicle = null;
	/// <summary>
	/// Name of the last clip started through CrossFade or picked by GetCurrentAnimationID;
	/// GetCurrentAnimationID falls back to it when no listed clip is playing.
	/// </summary>
	string m_CurrentAnimation;
	
    public string m_AnimStartAccel = "AccelStart"; // 이제 막 급발진했을때
    public string m_AnimStartBooster = "BoostInstant"; // 부스터가 시작되었을때
    public string m_AnimBreak = "HitBreak"; // 브레이크를 밟았을때
    public string m_AnimDrivingNormal = "DrivingNormal"; // 평상시의 달리기
    public string m_AnimDrivingRough = "DrivingRough"; // 주행중 거칠게 흔들리는 주행
	public string m_AnimDrivingRoadSide = "DrivingRoadside"; // 로드사이드 주행중
    public string m_AnimBoostInstant1L = "BoostInstant"; // 순간부스터 1레벨
    public string m_AnimBoostInstant2L = "DriftBoost2"; // 순간부스터 2레벨
    public string m_AnimBoostInstant3L = "DriftBoost3"; // 순간부스터 3레벨
    public string m_AnimBoost1L = "Boost1"; // 부스터 1레벨(적당한 부스터, 모바일용)
    public string m_AnimBoost2L = "Boost2"; // 부스터 2레벨(센부스터, 모바일용)
    public string m_AnimBoost3L = "Boost3"; // 부스터 3레벨(강한 부스터, 모바일용)
    /// <summary>
    /// The boost zone and jump zone default to the Boost1 clip, so they share its layer and resolve
    /// to the same list index as m_AnimBoost1L.
    /// </summary>
    public string m_AnimBoostZone = "Boost1"; // 부스터영역 슬립스트림
    public string m_AnimJumpZone = "Boost1"; // 점프대 진입했을때.
    public string m_AnimDriftNormal = "DriftNormal"; // 일반 드리프트
	// Gliding Animation
    public string m_AnimGlidingNormal = "GlidingNormal"; // 글라이딩 '아.'
    public string m_AnimGlidingR1 = "GlidingR1"; // 글라이딩 오른쪽 대각선으로 나감
    public string m_AnimGlidingR2 = "GlidingR2"; // 글라이딩 오른쪽으로 90도 회전해서 나감
    public string m_AnimGlidingV1 = "GlidingV1"; // 글라이딩 왼쪽 대각선으로 나감
    public string m_AnimGlidingV2 = "GlidingV2"; // 글라이딩 왼쪽으로 90도 회전해서 나감
    public string m_AnimGlidingT1 = "GlidingT1"; // 글라이딩 위로 치솟음 (공중범위벗어나는거)
    public string m_AnimGlidingT2 = "GlidingT2"; // 글라이딩 아래로 처박힘 (트랙 무작위 낙하)
	// Fence Collide Animation
	public string m_AnimFenceCollide1F = "Collide1F";
	public string m_AnimFenceCollide1B = "Collide1B";
	public string m_AnimFenceCollide1L = "Collide1L";
	public string m_AnimFenceCollide1R = "Collide1R";
	public string m_AnimFenceCollide2F = "Collide2F";
	public string m_AnimFenceCollide2B = "Collide1B";
	public string m_AnimFenceCollide2L = "Collide2L";
	public string m_AnimFenceCollide2R = "Collide2R";
	public string m_AnimFenceCollide3L1 = "Collide3L1";
	public string m_AnimFenceCollide3R1 = "Collide3R1";
	public string m_AnimFenceCollide3L2 = "Collide3L2";
	public string m_AnimFenceCollide3R2 = "Collide3R2";
	public string m_AnimFenceCollide4 = "Collide4";
	// Other Animation
	public string m_AnimCollideDrop1 = "CollideDrop1";
	// Object Collide
	public string m_AnimObjectCollide1F = "Collide1F";
	public string m_AnimObjectCollide1B = "Collide1B";
	public string m_AnimObjectCollide1L = "Collide1L";
	public string m_AnimObjectCollide1R = "Collide1R";
	// Reset Animation (우측에서 충돌했으니 좌측으로 튕기도록, 좌측에서 충돌했으니 우측으로 튕기도록)
	public string m_AnimResetCollideL = "Collide3R1";
	public string m_AnimResetCollideR = "Collide3L1";
	public string m_AnimResetEscape = "CollideDrop1";
	// Vehicle Collide
	public string m_AnimVehicleCollide1F = "Collide1F";
	public string m_AnimVehicleCollide1B = "Collide1B";
	public string m_AnimVehicleCollide1L = "Collide1L";
	public string m_AnimVehicleCollide1R = "Collide1R";
	// Item Animation
	// missile
	public string m_AnimMissileHit1 = "MissileHit1";
	public string m_AnimMissileHit2 = "MissileHit2";
	// electric shock
	public string m_AnimElectricShock = "ElectricShock2";
	public string m_AnimElectricShockRestore = "Restore1";
	// banana
	public string m_AnimBananaCollide1 = "BananaCollide1";
	// time bomb
	public string m_AnimTimeBombHitR = "TimeBombHitR";
	public string m_AnimTimeBombHitL = "TimeBombHitL";
	// Dragon Rush
	public string m_AnimSideDashR = "SideDashR";
	public string m_AnimSideDashL = "SideDashL";
	public string m_AnimSideHitR = "SideHitR";
	public string m_AnimSideHitL = "SideHitL";
	/// <summary>
	/// A clip's position in this list is the integer ID returned by GetCurrentAnimationID and
	/// accepted by PlayCheck_NET, so changing the order or a field's default shifts the IDs. Names
	/// can repeat: "BoostInstant" sits at both 4 and 6, and IndexOf reports the first.
	/// </summary>
	private List<string> m_ListAnimationName = new List<string>();
	// [NET] 애니메이션을 체크하기 위해 이쪽으로 애니메이션을 모음.

	private bool IsThereClip(string InClipName)
	{
		// animation[name] returns null for a clip the component lacks, so every layer, speed and
		// play call checks here first.
		return animation.GetClip(InClipName) != null;
	}
	
	/// <summary>
	/// The observer is registered under the shared "VEHICLE_NOTIFICATION" name, so the m_GameObject
	/// check drops notifications addressed to other objects. The argument must be a ZpVehicleNotify
	/// or the cast throws.
	/// </summary>
	public void OnVehicleNoti(object n)
	{
		if(((ZpVehicleNotify)n).m_GameObject == gameObject)
		{
			ProcessVehicleEvent(((ZpVehicleNotify)n).m_Event);
		}
	}	
	
	/// <summary>
	/// Maps one event to a clip change. Returns early when the vehicle component is missing or
	/// destroyed (a UnityEngine.Object then converts to false) or when the vehicle is not simulated
	/// locally. Event types without a case, and the empty cases, change nothing.
	/// </summary>
	private void ProcessVehicleEvent(ZpVehicleEvent InEvent)
	{
		if(m_ScriptVehicle == false) return;
		if(m_ScriptVehicle.IsLocalSimulate() == false) return;
			
		switch(InEvent.m_Type)
		{
		case ZpVehicleEvent.Type.CHARACTER_RANDOM_IDLE_ANI:
			CrossFade(m_AnimDrivingNormal);
			break;
		case ZpVehicleEvent.Type.VEHICLE_WAITING_EFFECT:
			CrossFade(m_AnimStartAccel);
			break;
		case ZpVehicleEvent.Type.ACCEL_ON:
			// The start-acceleration clip only plays while m_OnDriving is false, with a short 0.1
			// s fade; accelerating while already driving leaves the current clip alone.
			if(m_ScriptVehicle.m_OnDriving == false)
			{
				CrossFade(m_AnimStartAccel , 0.1f);
			}
			break;
		case ZpVehicleEvent.Type.BRAKE:
			break;
		case ZpVehicleEvent.Type.BOOST_OFF:
			// BOOST_OFF changes no clip; it only tells listeners on this object to deactivate the
			// boost parts.
			ZpEventListener.Broadcast("EVENT_ANIM_PART_BOOST_ACTIVATE" , false , gameObject);
			break;
		case ZpVehicleEvent.Type.BOOST_ON:
			ZpEventListener.Broadcast("EVENT_ANIM_PART_BOOST_ACTIVATE" , true , gameObject);
		
			// m_ValueINT1 picks the boost kind and m_ValueINT the level. These ifs test distinct
			// values, so at most one runs, and any other m_ValueINT1 only broadcasts. Example:
			// kind 0 at level 3 goes to SetDriftAnimation(3), which plays DriftBoost3 or falls
			// back to Boost1.
			if(InEvent.m_ValueINT1 == 0 ||
			   InEvent.m_ValueINT1 == 4)
			{
				// 드리프트부스터 발동!!
				if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1 )
				{
					CrossFade(m_AnimBoost1L);
				}
				else
				{
					SetDriftAnimation(InEvent.m_ValueINT);
				}
			}
			if(InEvent.m_ValueINT1 == 1)
			{
				if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1)
				{
					CrossFade(m_AnimBoostInstant1L);
				}
				else if(InEvent.m_ValueINT == 2)
				{
					CrossFade(m_AnimBoostInstant2L);
				}
				else if(InEvent.m_ValueINT == 3)
				{
					CrossFade(m_AnimBoostInstant3L);
				}
			}
			// For kind 2, level 0 matches no branch, so the clip stays unchanged; levels 1 to 3
			// choose Boost1, Boost2 and Boost3.
			if(InEvent.m_ValueINT1 == 2)
			{
				if(InEvent.m_ValueINT == 1)
				{
					CrossFade(m_AnimBoost1L);
				}
				else if(InEvent.m_ValueINT == 2)
				{
					CrossFade(m_AnimBoost2L);
				}
				else if(InEvent.m_ValueINT == 3)
				{
					CrossFade(m_AnimBoost3L);
				}
			}
			// Same mapping as kind 1; separate ifs give the same result because the level values
			// are exclusive.
			if(InEvent.m_ValueINT1 == 3)
			{
				if(InEvent.m_ValueINT == 0 || InEvent.m_ValueINT == 1)
				{
					CrossFade(m_AnimBoostInstant1L);
				}
				if(InEvent.m_ValueINT == 2)
				{
					CrossFade(m_AnimBoostInstant2L);
				}
				if(InEvent.m_ValueINT == 3)
				{
					CrossFade(m_AnimBoostInstant3L);
				}
			}
			break;
		case ZpVehicleEvent.Type.BOOST_START:
			CrossFade(m_AnimBoost1L);
			break;
		case ZpVehicleEvent.Type.DRIFT_ON:
		case ZpVehicleEvent.Type.DRIFT_ON1:
		case ZpVehicleEvent.Type.DRIFT_ON2:
		case ZpVehicleEvent.Type.DRIFT_ON3:
			// Every drift level uses the same clip, and the check keeps repeated drift events from
			// restarting it while it plays.
			CrossFadeCheck(m_AnimDriftNormal , 0.5f);
			break;
		case ZpVehicleEvent.Type.DRIFT_OFF:
			// CrossFade's default mode fades out only clips on the target clip's layer, so
			// DrivingNormal is moved onto the drift clip's layer for the call and then returned to
			// layer 0.
			animation[m_AnimDrivingNormal].layer = animation[m_AnimDriftNormal].layer;
			CrossFade(m_AnimDrivingNormal);
			animation[m_AnimDrivingNormal].layer = 0;
			break;
		case ZpVehicleEvent.Type.FLY_ON:
			break;
		case ZpVehicleEvent.Type.FLY_OFF:
			break;
		case ZpVehicleEvent.Type.JUMP:
			CrossFade(m_AnimJumpZone);
			break;
		case ZpVehicleEvent.Type.COLLIDE:
			// For this event type m_ValueINT carries a CollisionEvent value.
			ProcessVehicleEventCollide((CollisionEvent)InEvent.m_ValueINT);
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1:
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK1_END:
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK2:
			CrossFade(m_AnimElectricShock);
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_THUNDER_ELECTRIC_SHOCK2_END:
			// The restore crossfade runs at once, because the coroutine does its work before its
			// first yield.
			StartCoroutine("CoroutineElectricShockEnd");
			break;		
		case ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT1:
			CrossFade(m_AnimMissileHit1);
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_MISSILE_HIT2:
			// A second missile hit does not restart MissileHit2 while it plays, whereas
			// MissileHit1 restarts on every hit.
			CrossFadeCheck(m_AnimMissileHit2);
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT1:
			CrossFade(m_AnimBananaCollide1);
			break;
		case ZpVehicleEvent.Type.ITEM_ANI_BANANA_HIT2:
			CrossFade(m_AnimBananaCollide1);
			break;
		case ZpVehicleEvent.Type.ITEM_HAMMER_UPGRADE_CANCEL: //축소시간 되면 다시 축소로
		case ZpVehicleEvent.Type.ITEM_CANCEL:
			// Stop halts clips on every layer, including higher-layer item clips that would
			// otherwise keep overriding, before fading back to DrivingNormal.
			animation.Stop();
			CrossFade(m_AnimDrivingNormal);
			break;		
		case ZpVehicleEvent.Type.SLIP_STREAM_ON:
			CrossFade(m_AnimBoostZone);
			break;
		case ZpVehicleEvent.Type.ITEM_NITRO_START:
			CrossFade(m_AnimBoost1L);
			break;
		case ZpVehicleEvent.Type.ITEM_NITRO_START_UPGRADE:
			CrossFade(m_AnimBoost2L);
			break;
		case ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_PUSH_ANIMATION_R:
			CrossFade(m_AnimSideDashR);
			break;
		case ZpVehicleEvent.Type.ITEM_DRAGON_RUSH_PUSH_ANIMATION_L:
			CrossFade(m_AnimSideDashL);
			break;
		}
	}

	/// <summary>
	/// Crossfades to the restore clip and ends immediately; it performs no waiting.
	/// </summary>
	IEnumerator CoroutineElectricShockEnd()
	{
		CrossFade(m_AnimElectricShockRestore , 0.1f);
		yield break;		
	}		
	
	/// <summary>
	/// Collision clips switch with a 0.0 fade, so the hit pose appears immediately. Collision types
	/// without a case play nothing.
	/// </summary>
	private void ProcessVehicleEventCollide(CollisionEvent InType)
	{
		switch(InType)
		{
		case CollisionEvent.C1F_VEHICLE:
			CrossFade(m_AnimVehicleCollide1F , 0.0f);
			break;
		case CollisionEvent.C1L_VEHICLE:
			CrossFade(m_AnimVehicleCollide1L , 0.0f);
			break;
		case CollisionEvent.C1R_VEHICLE:
			CrossFade(m_AnimVehicleCollide1R , 0.0f);
			break;
		case CollisionEvent.C1B_VEHICLE:
			CrossFade(m_AnimVehicleCollide1B , 0.0f);
			break;
		case CollisionEvent.C1F_OBJECT:
			CrossFade(m_AnimObjectCollide1F , 0.0f);
			break;
		case CollisionEvent.C1L_OBJECT:
			CrossFade(m_AnimObjectCollide1L , 0.0f);
			break;
		case CollisionEvent.C1R_OBJECT:
			CrossFade(m_AnimObjectCollide1R , 0.0f);
			break;
		case CollisionEvent.C1B_OBJECT:
			CrossFade(m_AnimObjectCollide1B , 0.0f);
			break;
		case CollisionEvent.C_DROP1:
			CrossFade(m_AnimCollideDrop1 , 0.0f);
			break;
		case CollisionEvent.C1R_FENCE:
			CrossFade(m_AnimFenceCollide1R , 0.0f);
			break;
		case CollisionEvent.C1L_FENCE:
			CrossFade(m_AnimFenceCollide1L , 0.0f);
			break;
		case CollisionEvent.C2F_FENCE:
			CrossFade(m_AnimFenceCollide2F , 0.0f);
			break;
		case CollisionEvent.C2R_FENCE:
			CrossFade(m_AnimFenceCollide2R , 0.0f);
			break;
		case CollisionEvent.C2L_FENCE:
			CrossFade(m_AnimFenceCollide2L , 0.0f);
			break;
		case CollisionEvent.C3R1_FENCE:
			CrossFade(m_AnimFenceCollide3R2 , 0.0f);
			break;
		case CollisionEvent.C3L1_FENCE:
			CrossFade(m_AnimFenceCollide3L2 , 0.0f);
			break;
		case CollisionEvent.C4_FENCE:
			CrossFade(m_AnimFenceCollide4 , 0.0f);
			break;
		}		
	}

	// Use this for initialization
	void Start ()
	{
		// The vehicle component must be on the same GameObject: Start and Update both call into it
		// directly.
		m_ScriptVehicle = GetComponent( typeof(ZpVehicleBase) ) as ZpVehicleBase;
		// A clip on a higher layer takes weight over lower ones, so boosts play over the driving
		// loop, collisions over boosts, and item hits over all. Layers belong to clips, so fields
		// sharing a clip name share the last layer assigned to it.
		if(IsThereClip(m_AnimDrivingNormal)) 
		{
			animation[m_AnimDrivingNormal].layer = 0;
		}
		if(IsThereClip(m_AnimDrivingRough)) 
		{
			animation[m_AnimDrivingRough].layer = 0;
		}
		if(IsThereClip(m_AnimDrivingRoadSide)) 
		{
			animation[m_AnimDrivingRoadSide].layer = 0;
		}
		if(IsThereClip(m_AnimDriftNormal)) 
		{
			animation[m_AnimDriftNormal].layer = 0;
			// The drift clip plays at five times normal speed.
			animation[m_AnimDriftNormal].speed = 5.0f;
		}
		if(IsThereClip(m_AnimStartAccel)) 
		{
			animation[m_AnimStartAccel].layer = 1;
		}
		if(IsThereClip(m_AnimStartBooster)) 
		{
			animation[m_AnimStartBooster].layer = 1;
		}
		if(IsThereClip(m_AnimBreak)) 
		{
			animation[m_AnimBreak].layer = 1;
		}
		if(IsThereClip(m_AnimBoostInstant1L)) 
		{
			animation[m_AnimBoostInstant1L].layer = 1;
		}
		if(IsThereClip(m_AnimBoostInstant2L)) 
		{
			animation[m_AnimBoostInstant2L].layer = 1;
		}
		if(IsThereClip(m_AnimBoostInstant3L)) 
		{
			animation[m_AnimBoostInstant3L].layer = 1;
		}
		if(IsThereClip(m_AnimBoost1L)) 
		{
			animation[m_AnimBoost1L].layer = 1;
		}
		if(IsThereClip(m_AnimBoost2L)) 
		{
			animation[m_AnimBoost2L].layer = 1;
		}
		if(IsThereClip(m_AnimBoost3L)) 
		{
			animation[m_AnimBoost3L].layer = 1;
		}
		if(IsThereClip(m_AnimBoostZone)) 
		{
			animation[m_AnimBoostZone].layer = 1;
		}
		if(IsThereClip(m_AnimJumpZone)) 
		{
			animation[m_AnimJumpZone].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingNormal)) 
		{
			animation[m_AnimGlidingNormal].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingR1)) 
		{
			animation[m_AnimGlidingR1].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingR2)) 
		{
			animation[m_AnimGlidingR2].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingV1)) 
		{
			animation[m_AnimGlidingV1].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingV2)) 
		{
			animation[m_AnimGlidingV2].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingT1)) 
		{
			animation[m_AnimGlidingT1].layer = 1;
		}
		if(IsThereClip(m_AnimGlidingT2)) 
		{
			animation[m_AnimGlidingT2].layer = 1;
		}
		if(IsThereClip(m_AnimFenceCollide1F)) 
		{
			animation[m_AnimFenceCollide1F].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide1B)) 
		{
			animation[m_AnimFenceCollide1B].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide1L)) 
		{
			animation[m_AnimFenceCollide1L].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide1R)) 
		{
			animation[m_AnimFenceCollide1R].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide2F)) 
		{
			animation[m_AnimFenceCollide2F].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide2B)) 
		{
			animation[m_AnimFenceCollide2B].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide2L)) 
		{
			animation[m_AnimFenceCollide2L].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide2R)) 
		{
			animation[m_AnimFenceCollide2R].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide3L1)) 
		{
			animation[m_AnimFenceCollide3L1].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide3R1)) 
		{
			animation[m_AnimFenceCollide3R1].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide3L2)) 
		{
			animation[m_AnimFenceCollide3L2].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide3R2)) 
		{
			animation[m_AnimFenceCollide3R2].layer = 2;
		}
		if(IsThereClip(m_AnimFenceCollide4)) 
		{
			animation[m_AnimFenceCollide4].layer = 2;
		}
		if(IsThereClip(m_AnimCollideDrop1)) 
		{
			animation[m_AnimCollideDrop1].layer = 2;
		}
		if(IsThereClip(m_AnimObjectCollide1F)) 
		{
			animation[m_AnimObjectCollide1F].layer = 2;
		}
		if(IsThereClip(m_AnimObjectCollide1B)) 
		{
			animation[m_AnimObjectCollide1B].layer = 2;
		}		
		if(IsThereClip(m_AnimObjectCollide1L)) 
		{
			animation[m_AnimObjectCollide1L].layer = 2;
		}
		if(IsThereClip(m_AnimObjectCollide1R)) 
		{
			animation[m_AnimObjectCollide1R].layer = 2;
		}
		if(IsThereClip(m_AnimResetCollideL)) 
		{
			animation[m_AnimResetCollideL].layer = 2;
		}
		if(IsThereClip(m_AnimResetCollideR)) 
		{
			animation[m_AnimResetCollideR].layer = 2;
		}
		if(IsThereClip(m_AnimResetEscape)) 
		{
			animation[m_AnimResetEscape].layer = 2;
		}
		if(IsThereClip(m_AnimVehicleCollide1F)) 
		{
			animation[m_AnimVehicleCollide1F].layer = 2;
		}
		if(IsThereClip(m_AnimVehicleCollide1B)) 
		{
			animation[m_AnimVehicleCollide1B].layer = 2;
		}
		if(IsThereClip(m_AnimVehicleCollide1L)) 
		{
			animation[m_AnimVehicleCollide1L].layer = 2;
		}
		if(IsThereClip(m_AnimVehicleCollide1R)) 
		{
			animation[m_AnimVehicleCollide1R].layer = 2;
		}
		if(IsThereClip(m_AnimElectricShock)) 
		{
			animation[m_AnimElectricShock].layer = 2;
		}
		if(IsThereClip(m_AnimElectricShockRestore)) 
		{
			animation[m_AnimElectricShockRestore].layer = 2;
		}
		if(IsThereClip(m_AnimMissileHit1)) 
		{
			animation[m_AnimMissileHit1].layer = 3;
		}
		if(IsThereClip(m_AnimMissileHit2)) 
		{
			animation[m_AnimMissileHit2].layer = 3;
		}
		if(IsThereClip(m_AnimTimeBombHitL)) 
		{
			animation[m_AnimTimeBombHitL].layer = 3;
		}
		if(IsThereClip(m_AnimTimeBombHitR)) 
		{
			animation[m_AnimTimeBombHitR].layer = 3;
		}
		if(IsThereClip(m_AnimBananaCollide1)) 
		{
			animation[m_AnimBananaCollide1].layer = 3;
		}
		if(IsThereClip(m_AnimSideDashR)) 
		{
			animation[m_AnimSideDashR].layer = 3;
		}
		if(IsThereClip(m_AnimSideDashL)) 
		{
			animation[m_AnimSideDashL].layer = 3;
		}
		if(IsThereClip(m_AnimSideHitR)) 
		{
			animation[m_AnimSideHitR].layer = 3;
		}
		if(IsThereClip(m_AnimSideHitL)) 
		{
			animation[m_AnimSideHitL].layer = 3;
		}
		if(IsThereClip(m_AnimCollideDrop1)) 
		{
			// CollideDrop1 plays at double speed; m_AnimResetEscape defaults to the same clip and
			// so shares this speed.
			animation[m_AnimCollideDrop1].speed = 2.0f;
		}
		
		// [NET] Temp check
		m_ListAnimationName.Add(m_AnimDrivingNormal);
		m_ListAnimationName.Add(m_AnimDrivingRough);
		m_ListAnimationName.Add(m_AnimDrivingRoadSide);
		m_ListAnimationName.Add(m_AnimStartAccel);
		m_ListAnimationName.Add(m_AnimStartBooster);
		m_ListAnimationName.Add(m_AnimBreak);
		m_ListAnimationName.Add(m_AnimBoostInstant1L);
		m_ListAnimationName.Add(m_AnimBoostInstant2L);
		m_ListAnimationName.Add(m_AnimBoostInstant3L);
		m_ListAnimationName.Add(m_AnimBoost1L);
		m_ListAnimationName.Add(m_AnimBoost2L);
		m_ListAnimationName.Add(m_AnimBoost3L);
		m_ListAnimationName.Add(m_AnimBoostZone);
		m_ListAnimationName.Add(m_AnimJumpZone);
		m_ListAnimationName.Add(m_AnimDriftNormal);
	    m_ListAnimationName.Add(m_AnimFenceCollide1F);
	    m_ListAnimationName.Add(m_AnimFenceCollide1B);
	    m_ListAnimationName.Add(m_AnimFenceCollide1L);
	    m_ListAnimationName.Add(m_AnimFenceCollide1R);
	    m_ListAnimationName.Add(m_AnimFenceCollide2F);
	    m_ListAnimationName.Add(m_AnimFenceCollide2B);
	    m_ListAnimationName.Add(m_AnimFenceCollide2L);
	    m_ListAnimationName.Add(m_AnimFenceCollide2R);
	    m_ListAnimationName.Add(m_AnimFenceCollide3L1);
	    m_ListAnimationName.Add(m_AnimFenceCollide3R1);
	    m_ListAnimationName.Add(m_AnimFenceCollide3L2);
	    m_ListAnimationName.Add(m_AnimFenceCollide3R2);
	    m_ListAnimationName.Add(m_AnimFenceCollide4);
	    m_ListAnimationName.Add(m_AnimCollideDrop1);
	    m_ListAnimationName.Add(m_AnimObjectCollide1F);
	    m_ListAnimationName.Add(m_AnimObjectCollide1B);
	    m_ListAnimationName.Add(m_AnimObjectCollide1L);
	    m_ListAnimationName.Add(m_AnimObjectCollide1R);
		m_ListAnimationName.Add(m_AnimResetCollideL);
		m_ListAnimationName.Add(m_AnimResetCollideR);
		m_ListAnimationName.Add(m_AnimResetEscape);				
		m_ListAnimationName.Add(m_AnimVehicleCollide1F);
		m_ListAnimationName.Add(m_AnimVehicleCollide1B);
		m_ListAnimationName.Add(m_AnimVehicleCollide1L);
		m_ListAnimationName.Add(m_AnimVehicleCollide1R);
		m_ListAnimationName.Add(m_AnimCollideDrop1);		
		m_ListAnimationName.Add(m_AnimElectricShock);
		m_ListAnimationName.Add(m_AnimElectricShockRestore);
		m_ListAnimationName.Add(m_AnimMissileHit1);
		m_ListAnimationName.Add(m_AnimMissileHit2);
		m_ListAnimationName.Add(m_AnimBananaCollide1);
		m_ListAnimationName.Add(m_AnimTimeBombHitL);
		m_ListAnimationName.Add(m_AnimTimeBombHitR);
		m_ListAnimationName.Add(m_AnimSideDashR);
		m_ListAnimationName.Add(m_AnimSideDashL);
		m_ListAnimationName.Add(m_AnimSideHitR);
		m_ListAnimationName.Add(m_AnimSideHitL);
		if(IsThereClip(m_AnimGlidingNormal)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingNormal);
		}
		if(IsThereClip(m_AnimGlidingR1)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingR1);
		}
		if(IsThereClip(m_AnimGlidingR2)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingR2);
		}
		if(IsThereClip(m_AnimGlidingV1)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingV1);
		}
		if(IsThereClip(m_AnimGlidingV2)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingV2);
		}
		if(IsThereClip(m_AnimGlidingT1)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingT1);
		}
		if(IsThereClip(m_AnimGlidingT2)) 
		{
			m_ListAnimationName.Add(m_AnimGlidingT2);
		}
		
		// For a vehicle not simulated locally every listed clip goes to layer 0, so each
		// PlayCheck_NET crossfade replaces the current clip rather than layering over it.
		if(m_ScriptVehicle.IsLocalSimulate() == false)
		{ // Remote User
			foreach(string Animation in m_ListAnimationName)
			{ // The animation components of other car are not support to 3-4 players.
				if(IsThereClip(Animation))
				{
					animation[Animation].layer = 0;
				}
			}
		}
		
		// The notification center calls OnVehicleNoti from here on; OnDestroy removes this
		// registration.
		ZpNotificationCenter.instance.AddObserver( this , new ZpNotificationCenter.NTCFunction( OnVehicleNoti ) , "VEHICLE_NOTIFICATION" );		
	}
	
	void OnDestroy()
	{
		ZpNotificationCenter.instance.RemoveObserver( this , "VEHICLE_NOTIFICATION" );
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Remote vehicles get no automatic driving loop; within this class, only PlayCheck_NET
		// changes their clips.
		if(m_ScriptVehicle.IsLocalSimulate() == false) return;
		bool OnRoadPlane = m_ScriptVehicle.m_ListCurrentGroundTag.Get( 1 );
		// Rough driving needs all three conditions: ground tag 1 set, any wheel grounded, and
		// speed strictly above 25. At 30 on that ground with a wheel down the vehicle is rough,
		// while exactly 25 stays normal. The drift state also selects the rough clip.
		bool IsDrivingRough = 
			OnRoadPlane &&
			m_ScriptVehicle.m_IsWheelGroundedAny &&
			m_ScriptVehicle.m_CurrentSpeedPerHour > 25.0f;

		if(IsDrivingRough || m_ScriptVehicle.m_OnDriftState == true)
		{
			// Both loops are layer-0 clips. The check stops Update from re-triggering a running
			// loop every frame, and the 0.5 s fade smooths the switch between them.
			CrossFadeCheck(m_AnimDrivingRough , 0.5f);
		}
		else
		{
			CrossFadeCheck(m_AnimDrivingNormal , 0.5f);
		}
	}
	
	/// <summary>
	/// Starts the clip only when it is not already playing, so repeated calls leave a running clip
	/// alone.
	/// </summary>
	private void CrossFadeCheck(string InAnimation)
	{
		if(animation.IsPlaying(InAnimation) == false)
		{
			CrossFade( InAnimation );
		}
	}
	
	private void CrossFadeCheck(string InAnimation, float InFade)
	{
		if(animation.IsPlaying(InAnimation) == false)
		{
			CrossFade( InAnimation, InFade );
		}
	}
	
	/// <summary>
	/// A name without a clip is ignored and leaves m_CurrentAnimation unchanged;
	/// Animation.CrossFade's default fade length applies here.
	/// </summary>
	private void CrossFade( string InAnimation )
	{
		if( IsThereClip(InAnimation) )
		{
			animation.CrossFade( InAnimation );
			m_CurrentAnimation = InAnimation;
		}
	}	
	
	/// <summary>
	/// Same as the one-argument form but with an explicit fade in seconds; 0.0 switches at once.
	/// </summary>
	private void CrossFade( string InAnimation , float InFade )
	{
		if(IsThereClip(InAnimation))
		{
			animation.CrossFade( InAnimation , InFade );
			m_CurrentAnimation = InAnimation;
		}
	}
	
	/// <summary>
	/// Picks the playing listed clip on the highest layer, and overwrites m_CurrentAnimation with
	/// it. Ties keep the earlier entry because the test is strictly greater. Example: with
	/// DrivingNormal (layer 0) and Boost1 (layer 1) playing, the result is 9. When no listed clip
	/// is playing, it returns the index of the last crossfaded name, or -1 if that name is not
	/// listed.
	/// </summary>
	public int GetCurrentAnimationID()
	{
		int CurrentLayer = -1;
		foreach(string Animation in m_ListAnimationName)
		{
			if(IsThereClip(Animation) &&
				animation.IsPlaying(Animation) == true &&
				animation[Animation].layer > CurrentLayer)
			{
				m_CurrentAnimation = Animation;
				CurrentLayer = animation[Animation].layer;
			}
		}
		
		return m_ListAnimationName.IndexOf(m_CurrentAnimation);
	}
	
	/// <summary>
	/// Plays the clip at a list index with a 0.1 s fade. Indices outside 0 to Count-1 do nothing,
	/// as does a clip that is missing or already playing. The clip stays on layer 0 afterwards,
	/// which also changes its layer for later local events.
	/// </summary>
	public void PlayCheck_NET(int InAnimationID)
	{
		if(m_ListAnimationName == null)	return;
		
		if(InAnimationID > -1 && InAnimationID < m_ListAnimationName.Count)
		{
			string Animation = m_ListAnimationName[InAnimationID];
			if(Animation != null)
			{
				if(!animation.IsPlaying(Animation) && IsThereClip(Animation))
				{
					animation[Animation].layer = 0;
	            	animation.CrossFade(Animation, 0.1f);
				}
			}
		}
	}
	
	/// <summary>
	/// BOOST_ON calls this for levels other than 0 and 1. Levels 2 and 3 try the matching
	/// instant-boost clip and fall back to Boost1 when it is missing.
	/// </summary>
	private void SetDriftAnimation(int InAnimationNum)
	{
		string StrAnimation = string.Empty;
		switch(InAnimationNum)
		{
		case 2:
			StrAnimation = m_AnimBoostInstant2L;
			break;
		case 3:
			StrAnimation = m_AnimBoostInstant3L;
			break;
		}
		
		if(IsThereClip(StrAnimation))
		{
			CrossFade(StrAnimation);
		}
		else
		{
			CrossFade(m_AnimBoost1L);
		}
	}
}
