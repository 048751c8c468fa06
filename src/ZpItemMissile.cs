/*
 * Fires homing missiles from just ahead of and right of the owner vehicle. Execute plays the throw
 * animation, reads the MISSILE_MASTER part value and spreads m_BaseMaxTarget missiles over the
 * vehicles in m_ListTarget, starting one Launch coroutine per missile with staggered delays. Each
 * Launch waits, decides whether its target can be hit, and fires a targeted or untargeted
 * ZpPatternMissile; only targeted launches are broadcast in multiplayer. Upgrade raises the
 * missile count to 3 and ClearAll sets it back to 1.
 */
using System.Collections;
using UnityEngine;

public class ZpItemMissile : ZpItemBase
{
    private const float m_ParticleDisapearTime = 2.5f;
	public static float m_RatioDeAcceleration = 0.01f;
	public static float m_DurationDeAcceleration = 1.5f;
    public static float m_DurationStop = 1.5f;
    public static float m_TimeInterval = 0.2f;
    public static float m_SlowdonwPerSec = 250f;
    public static float m_RisingTime = 0.3f;
    public static float m_RunAfterTime = 1.7f;
    public int m_NumOfTargetOnUpgrade = 2;
    public GameObject m_PrefabMissile;
    public GameObject m_PrefabMissileLockedOn;
    public GameObject m_PrefabMissileHit;
    public static GameObject m_PrefabPatternMissileHit;
    public static GameObject m_PrefabPatternMissileLockedOn;
    private float m_SpwanOffsetForward = 1;
	private float m_SpwanOffsetUp = 1.5f;
	private float m_SpwanOffsetRight = 0.25f;
    private float m_buildup_value;
	void Awake()
	{
		base.Awake();

        // The static prefabs are filled by the first instance whose Awake finds them empty, and
        // later instances leave them unchanged.
        if (m_PrefabPatternMissileHit == null)
        {
            m_PrefabPatternMissileHit = m_PrefabMissileHit;
        }
        if (m_PrefabPatternMissileLockedOn == null)
        {
            m_PrefabPatternMissileLockedOn = m_PrefabMissileLockedOn;
        }		
	}

	// 차량의 정면 약간 우측에서 미사일 발사,
	public void LaunchByNetwork(ZpVehicleBase InFromVehicle, ZpVehicleBase InTargetVehicle,float buildupvalue)
	{
		// Nothing is launched when either vehicle is missing, but ClearAll is still scheduled.
		if (InFromVehicle && InTargetVehicle)
		{
			// 파티클 이펙트 시작 위치를 보정해준다. 
			Vector3 Position = CalculateSpawnOffset(InFromVehicle.gameObject);
			Quaternion Rotation = InFromVehicle.gameObject.transform.rotation;
			
			GameObject prefab = m_PrefabMissile;
            // Network launches pass no owning item and use launch index 0.
            ZpPatternMissile.Launch(prefab, Position, Rotation, InFromVehicle, InTargetVehicle.m_ObjectCollider, null, InTargetVehicle, buildupvalue,0);
		}

		Invoke("ClearAll", 60F);
	}
	
    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        ZpVehicleEvent.Type tmpType = (m_Upgraded ? ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2 : ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1);
        ZpVehicleNotify.SendNotify(tmpType, m_ScriptOwner.m_GameObj);
		
        if (m_ScriptOwner.m_PartFunction)
        {
            m_buildup_value = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.MISSILE_MASTER, 0);
        }
		ZpEventListener.Broadcast("OnMissile", new object[]{m_Upgraded, m_ListTarget.Count});
        
		int CountMissileInitial = m_BaseMaxTarget;		

		if (m_ListTarget.Count > 0)
        {
			// Targets are cycled until every missile is assigned. Example: 3 missiles and two live
			// targets A and B give A index 0 at m_BaseThrowInterval, B index 1 at +0.2 s, then A
			// again as index 2 at +0.4 s.
			while (CountMissileInitial > 0)
			{
				int CountBeforePass = CountMissileInitial;
				foreach (ZpVehicleBase zvb in m_ListTarget)
				{
					if (zvb == null)
					{
						continue;
					}
					else
					{
						StartCoroutine(Launch(zvb, ((m_BaseMaxTarget - CountMissileInitial) * m_TimeInterval) + m_BaseThrowInterval, m_BaseMaxTarget - CountMissileInitial));
						CountMissileInitial--;
						if (CountMissileInitial < 1)
						{
							break;
						}
					}
				}
				// A pass that launches nothing means every entry is null, so the loop stops here
				// instead of spinning forever.
				if (CountBeforePass == CountMissileInitial)
				{
					break;
				}
			}
        }
        else
        {
            // With no targets, m_BaseMaxTarget untargeted missiles are launched; the delay counts
            // down as i rises, so a single missile waits 0.2 s plus m_BaseThrowInterval.
            for (int i = 0; i < m_BaseMaxTarget; ++i)
            {
                StartCoroutine(Launch(null, ((m_BaseMaxTarget - i) * m_TimeInterval) + m_BaseThrowInterval, i));
            }
        }                
        Invoke("ClearAll", 60F);
        m_IsValidInInven = false;
		return true;
	}

    public override void ClearAll()
    {
        base.ClearAll();
        // Resets the missile count that Upgrade raises to 3.
        m_BaseMaxTarget = 1;
    }

    public override void Upgrade()
    {
        m_Upgraded = true;
        m_BaseMaxTarget = 3; // Upgraded target
    }

	public Vector3 CalculateSpawnOffset(GameObject InGameObject)
	{
		return InGameObject.transform.position + InGameObject.transform.forward * m_SpwanOffsetForward 
			+ InGameObject.transform.up * m_SpwanOffsetUp 
			+ InGameObject.transform.right * m_SpwanOffsetRight; 
	}
	
	private IEnumerator Launch(ZpVehicleBase InTarget, float InDelay, int InLaunchCount)
	{
        // The owner object is read before the wait, so the missile spawns from that object, at
        // wherever it is once the wait ends.
        GameObject Owner = m_GameObjectOwner;
        ZpVehicleBase ScriptOwner = m_ScriptOwner;

		yield return new WaitForSeconds(InDelay);
		
		// 발사시 발생하는 시각적 이벤트들.
		// 파티클 이펙트 시작 위치를 보정해준다. 
		Vector3 Position = CalculateSpawnOffset(Owner); 
		Quaternion Rotation = Owner.transform.rotation; 

        // A missing target, a local target already hit by an item within unbeatableTime, or a
        // target on the owner's nonzero team turns this into an untargeted missile followed by a
        // delayed fail message.
        bool IsHitCondition = true;
        if (!InTarget)
        {
            IsHitCondition = false;
        }
        else
        {
            if (InTarget.IsVehicleLocal())
            {
                float dtime = Time.time - InTarget.m_ItemLastTimeAffected;

                if (dtime < unbeatableTime)
                {
                    IsHitCondition = false;
                }
            }
            if (InTarget.m_Team != 0 && InTarget.m_Team == m_ScriptOwner.m_Team)
            {
                IsHitCondition = false;
            }
        }

        if (IsHitCondition)
        {
			ZpPatternMissile.Launch(
				m_PrefabMissile, Position, Rotation,
				ScriptOwner, InTarget.m_ObjectCollider, this, InTarget, m_buildup_value, InLaunchCount);
            
            if (ZpGameGlobals.OnMultiPlay())
            {
                ZpEventListener.Broadcast("SendTCP_UseItem", unchecked((int)m_BaseType), m_ScriptOwner.m_PlayerSlot, InTarget.m_PlayerSlot, m_Upgraded, m_buildup_value);
            }
        }
        else
        {
			ZpPatternMissile.Launch(
				m_PrefabMissile, Position, Rotation,
				ScriptOwner, null, this, null, m_buildup_value, InLaunchCount);
		
            StartCoroutine("CoroutineDelayedFailMessage");
        }        
		if (ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			//SoundFx
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded ? SOUND_FX.MISSLE_UP_FIRE : SOUND_FX.MISSLE_FIRE);
			ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
		}
	}

    public void Hitted(int InPlayerID)
    {
		// The sender is looked up by player ID and receives an upgraded-missile hit event carrying
		// this item's part value.
		ZpVehicleBase sender = ZpGameGlobals.m_ScriptGM.m_dicVehicles[InPlayerID];
		if(sender)
		{
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_MISSILE_UPGRADE_HITTED, sender.m_GameObj, m_buildup_value);
		}
    }

    public void Suicide()
    {
        if (m_ScriptOwner)
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1, m_ScriptOwner.m_GameObj);
        }

		if (ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			//SoundFx
            ZpGameGlobals.m_ScriptSC.PlaySoundFx(SOUND_FX.MISSILE_EXPLOSION);
		}
    }

	public void Stop(ZpVehicleBase InTarget)
	{
		StopIgnoreCollision(InTarget);
	}
}
