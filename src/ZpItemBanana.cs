/*
 * Implements the banana item, which drops a banana pattern behind its owner after a short delay.
 * Execute is the local path. It reads the owner's BANANA_MASTER parts value and broadcasts the use
 * in multiplayer. If charges remain, it starts ThrowDealy, spends one charge and sends the throw
 * animation and sounds. ExecuteByNetwork replays another player's throw using values taken from
 * the message. Once the charges run out, the item is marked invalid in the inventory and ClearAll
 * is scheduled 60 seconds later, which destroys it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpItemBanana : ZpItemBase
{
    /// <summary>
    /// Bundles an instance ID with the position and surface normal where a banana landed.
    /// </summary>
    public class DropInfo
    {
        public int m_InstanceID;

        public Vector3 m_DropPos;

        public Vector3 m_DropNormal;

        public DropInfo(int InID, Vector3 InPos, Vector3 InNormal)
        {
            m_InstanceID = InID;
            m_DropPos = InPos;
            m_DropNormal = InNormal;
        }
    }

    public static float m_SpeedOnSlowDown = 30f;

    public static float m_DurationDeAcceleration = 2f;

    public static float m_SlowdownPerSec = 150f;

    public GameObject m_PrefabBanana;

    public GameObject m_PrefabBananaUpgrade;

    public GameObject m_PrefabStun;

    /// <summary>
    /// Shared by every banana item; Awake fills it from the first instance that runs while it is
    /// still null, and later instances leave it unchanged.
    /// </summary>
    public static GameObject m_PrefabBananaStun;

    [HideInInspector]
    public int m_CurrentCount = 1;

    private float m_buildup_value;

    private void Awake()
    {
        base.Awake();
        if (m_PrefabBananaStun == null)
        {
            m_PrefabBananaStun = m_PrefabStun;
        }
    }

    /// <summary>
    /// Takes the owner, upgrade flag and buildup value from the message instead of reading parts,
    /// leaves m_CurrentCount unchanged and always schedules destruction after 60 seconds.
    /// </summary>
    public void ExecuteByNetwork(ZpVehicleBase InScriptOwner, bool upgraded, float buildupvalue)
    {
        m_ScriptOwner = InScriptOwner;
        m_Upgraded = upgraded;
        m_buildup_value = buildupvalue;
        StartCoroutine("ThrowDealy");
        ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_THROW_BACKWARD1, InScriptOwner.m_GameObj);
        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        if ((bool)m_ScriptOwner.m_PartFunction)
        {
            m_buildup_value = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.BANANA_MASTER, 0f);
        }
        // The broadcast comes before the charge check, so it is sent on every Execute call,
        // whatever m_CurrentCount is.
        if (ZpGameGlobals.OnMultiPlay())
        {
            ZpEventListener.Broadcast("SendTCP_UseItem", (int)m_BaseType, m_ScriptOwner.m_PlayerSlot, 0, m_Upgraded, m_buildup_value);
        }
        // Example: after Upgrade the count is 3, so three calls each throw; the third leaves 0,
        // and the check below then invalidates the item.
        if (m_CurrentCount > 0)
        {
            StartCoroutine("ThrowDealy");
            m_CurrentCount--;
            if ((bool)m_ScriptOwner)
            {
                ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_THROW_BACKWARD1, m_ScriptOwner.m_GameObj);
                if ((bool)ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
                {
                    ZpGameGlobals.m_ScriptSC.PlaySoundFx((!m_Upgraded) ? SOUND_FX.BANANA_USE : SOUND_FX.BANANA_UP_USE);
                    ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
                }
                if (m_Upgraded && m_ScriptOwner.IsVehicleLocal())
                {
                    // The notification carries m_ItemSlotNum so the remaining count is tied to
                    // this inventory slot.
                    ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_BANANA_UPGRADE_COUNT_CHANGED, m_ScriptOwner.m_GameObj, m_ItemSlotNum);
                }
            }
        }
        if (m_CurrentCount <= 0)
        {
            m_IsValidInInven = false;
            Invoke("ClearAll", 60f);
        }
        return true;
    }

    /// <summary>
    /// Delays the spawn by m_BaseThrowInterval and reads m_Upgraded only when the wait ends;
    /// IsForward false spawns the banana behind the owner.
    /// </summary>
    private IEnumerator ThrowDealy()
    {
        yield return new WaitForSeconds(m_BaseThrowInterval);
        if (m_Upgraded)
        {
            ZpPatternBananaUpgrade.Spawn(m_PrefabBananaUpgrade, this, m_ScriptOwner, IsForward: false, 0, m_buildup_value);
        }
        else
        {
            ZpPatternBanana.Spawn(m_PrefabBanana, this, m_ScriptOwner, IsForward: false, 0, m_buildup_value);
        }
    }

    public override void Upgrade()
    {
        m_Upgraded = true;
        m_CurrentCount = 3;
    }

    /// <summary>
    /// The base call resets the shared state and destroys the GameObject; the count then goes back
    /// to 1.
    /// </summary>
    public override void ClearAll()
    {
        base.ClearAll();
        m_CurrentCount = 1;
    }
}
