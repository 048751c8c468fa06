/*
 * Throws paint at opposing vehicles. Execute posts the throw animation, marks the item spent and
 * starts ThrowDelay, which waits m_BaseThrowInterval and throws the plain or upgraded paint
 * projectile with this item attached. Paint spawns a ZpPatternPaint on each eligible vehicle, and
 * ExecuteByNetwork spawns one for a given owner and target. Both take their prefabs and times from
 * ms_ItemDefault.
 */
using System.Collections;
using UnityEngine;

public class ZpItemPaint : ZpItemBase
{
    public float m_LatencyPaint = 2.1f;
	public float m_PaintTime = 3.0f;
	public float m_PaintTimeUpgrade = 4.0f;
    public float m_PaintCleanStartTime = 1.0f;
    public GameObject m_PrefabPaint;
    public GameObject m_PrefabPaintUpgrade;
    public GameObject m_PrefabPaintThrow;
    public GameObject m_PrefabPaintThrowUpgrade;

	public static bool ms_OnPaintWorking = false;
    public static ZpItemPaint ms_ItemDefault;
    
    void Awake()
	{
		base.Awake();
		// The first instance to wake becomes ms_ItemDefault and also resets the static
		// ms_OnPaintWorking flag.
		if (!ms_ItemDefault)
		{
			ms_ItemDefault = this;
		    ms_OnPaintWorking = false;
		}
	}

	public void ExecuteByNetwork(ZpVehicleBase scriptOwner, ZpVehicleBase scriptTarget, bool upgraded)
	{
		m_Upgraded = upgraded;

		if (m_Upgraded)
		{
            // Prefabs and durations come from ms_ItemDefault rather than this instance, so a
            // default item must already exist.
            ZpPatternPaint.Spawn(ms_ItemDefault.m_PrefabPaintUpgrade, scriptOwner, scriptTarget, ms_ItemDefault.m_PaintTimeUpgrade);
		}
		else
		{
            ZpPatternPaint.Spawn(ms_ItemDefault.m_PrefabPaint, scriptOwner, scriptTarget, ms_ItemDefault.m_PaintTime);
		}

		Invoke("ClearAll", 60F);
	}

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        if (m_Upgraded)
        {
		    ZpVehicleNotify notify = new ZpVehicleNotify(); 
		    notify.m_GameObject = m_ScriptOwner.gameObject;
		    notify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2);
		    ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", notify);
        }
        else
        {
            ZpVehicleNotify notify = new ZpVehicleNotify();
            notify.m_GameObject = m_ScriptOwner.gameObject;
            notify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1);
            ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", notify);
        }
        m_IsValidInInven = false;
        // The sound below plays at once, while the throw itself happens only after the coroutine's
        // wait.
        StartCoroutine(ThrowDelay(InForward, InPressedTime));
		
		if (ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			//SoundFx
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded ? SOUND_FX.PAINT_UP_USE : SOUND_FX.PAINT_USE);
		}
		return true;
	}

	private IEnumerator ThrowDelay(bool InForward, float InPressedTime)
	{
		yield return new WaitForSeconds(m_BaseThrowInterval);

        // The prefab is chosen after the wait, so an upgrade made during the wait still affects
        // the throw.
        if (m_Upgraded)
        {
            ZpPatternPaintThrow.Throw(m_PrefabPaintThrowUpgrade, this, m_ScriptOwner, m_LatencyPaint);
        }
        else
        {
            ZpPatternPaintThrow.Throw(m_PrefabPaintThrow, this, m_ScriptOwner, m_LatencyPaint);
        }

        Invoke("ClearAll", 60f);
	}

    public void Paint()
	{
		int CountPaintActivate = 0; 
		foreach(ZpVehicleBase InTarget in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
		{
            // Null vehicles and vehicles under the dragon-rush effect are skipped and not counted.
            if (InTarget && !InTarget.m_OnItemEffectDragonRush)
            {
				// 아이템 사용 차량은 팀전에서 찾는 대상이 아님.
				if (m_ScriptOwner == InTarget)
				{
					continue;
				}
				
				// 팀전에서는 같은 팀은 찾는 대상이 아님.
				if (ZpGameGlobals.m_ScriptGM.IsTeamMode() && InTarget.m_Team == m_ScriptOwner.m_Team)
				{
					continue;
				}

                // Each target gets its own TCP broadcast, sent with part value 0.0f.
                if (ZpGameGlobals.OnMultiPlay())
                {
                    ZpEventListener.Broadcast("SendTCP_UseItem", unchecked((int)m_BaseType), m_ScriptOwner.m_PlayerSlot, InTarget.m_PlayerSlot, m_Upgraded, 0.0f);
                }

                if (m_Upgraded)
				{
                    ZpPatternPaint.Spawn(ms_ItemDefault.m_PrefabPaintUpgrade, m_ScriptOwner, InTarget, ms_ItemDefault.m_PaintTimeUpgrade);
				}
				else
				{
                    ZpPatternPaint.Spawn(ms_ItemDefault.m_PrefabPaint, m_ScriptOwner, InTarget, ms_ItemDefault.m_PaintTime);
				}
                ++CountPaintActivate;
            }
		}

		// When no vehicle qualified, the owner plays the fail animation that matches its upgrade
		// state.
		if (CountPaintActivate < 1)
		{
			ZpVehicleNotify notify = new ZpVehicleNotify(); 
			notify.m_GameObject = m_ScriptOwner.gameObject;
			notify.m_Event = ZpVehicleEvent.Create((m_Upgraded ? ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2 : ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1));
			ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", notify);
		}
	}

	/// <summary>
	/// Ends the camera paint on the given target; it only posts a notification and changes no state
	/// in this item.
	/// </summary>
	public void Stop(ZpVehicleBase InTarget)
	{
		ZpVehicleNotify notify = new ZpVehicleNotify(); 
		notify.m_GameObject = InTarget.gameObject;
		notify.m_Event = ZpVehicleEvent.Create(ZpVehicleEvent.Type.ITEM_PAINT_CAMERA_PAINT_END);
		ZpNotificationCenter.instance.PostNotification("VEHICLE_NOTIFICATION", notify);
	}
}
