/*
 * Throws an ice projectile from a vehicle and spawns ice fields where it lands. Execute plays the
 * throw animation and sound, reads the vehicle's ICE_MASTER part value and marks the item spent.
 * It then schedules ThrowDealy after m_BaseThrowInterval, and ThrowDealy hands this item and that
 * value to the plain or upgraded throw pattern. SpawnIceField and NetSpawnIceField build the field
 * through ZpPatternIceField with prefabs taken from ms_ItemDefault, which ZpItemPool.Start
 * assigns, so that instance must exist before either is called.
 */
using UnityEngine;

public class ZpItemIceBall : ZpItemBase
{
    public float m_IceFieldDistance = 130;
    public float m_LifeTimeIceBall = 3;
    public float m_IceBallOffsetForward = 5;
    public float m_IceBallOffsetUp = 2.5f;
    public float m_IceBallOffsetRight = 0;

    public float m_ThrowLatency;
    public float m_IceBallAdditiveVelocityPerHour = 250;
    public GameObject m_PrefabIceThrow;
    public GameObject m_PrefabIceThrowUpgrade;
    public GameObject m_PrefabIcePoly;
    public GameObject m_PrefabIceCube;

    public GameObject m_PrefabIceBall;
    public GameObject m_PrefabIceField;
    public GameObject m_PrefabIceFieldUpgrade;

	public GameObject m_PrefabIceTarget;
	
    public static float m_LifeTimeIceField = 0.8f;
    public static float m_LifeTimeIceFieldUpgrade = 0.8f;

	public static float m_CapturedTimeIcePoly = 2.0f;
	public static float m_CapturedTimeIceCube = 2.0f;
	public static float m_IcePolySpeedPerHour = 30.0f;
	public static float m_IceCubeSpeedPerHour = 10.0f;

    public static ZpItemIceBall ms_ItemDefault;
    /// <summary>
    /// Per-stage end distances passed whole to ZpPatternIceThrowUpgrade on an upgraded throw.
    /// </summary>
    public float[] m_ArrayIceFieldUpgradeDistance; // 업그레이드시 최종지점

    public float m_DelayTiimeIceFieldUpgrade = 0.2f;

    private float m_ThrowDistance = 50;
    /// <summary>
    /// Shared by every instance and changed only by IncreaseCounter; both spawn methods pass its
    /// current value to ZpPatternIceField.Spawn.
    /// </summary>
    private static int field_counter = 0;
    private float m_builupvalue = 0;
    /// <summary>
    /// Bundles a landing point, its surface normal and the upgrade flag into one object.
    /// </summary>
    public class DropInfo
    {
        public Vector3 m_DropPos;
        public Vector3 m_DropNormal;
        public bool m_Upgrade;
        public DropInfo(Vector3 InPos, Vector3 InNormal, bool InUpgrade) { m_DropPos = InPos; m_DropNormal = InNormal; m_Upgrade = InUpgrade; }
    }
    // Ice force
    public static void SpawnIceField(ZpVehicleBase InFromVehicle, Vector3 InPos, Vector3 InNormal, bool InUpgraded,float buildupvalue)
    {
        // In multiplayer the field is announced over TCP with the same position, normal, upgrade
        // flag and part value before it is spawned locally.
        if (ZpGameGlobals.OnMultiPlay())
        {
            ZpEventListener.Broadcast("SendTCP_UseItemIcefield", InUpgraded, InFromVehicle.m_PlayerSlot, InPos, InNormal, buildupvalue);
        }   
        if (InUpgraded)
        {
            ZpPatternIceField.Spawn(ms_ItemDefault.m_PrefabIceFieldUpgrade, InFromVehicle, InPos, InNormal, m_LifeTimeIceFieldUpgrade, InUpgraded, field_counter,buildupvalue);
        }
        else
        {
            ZpPatternIceField.Spawn(ms_ItemDefault.m_PrefabIceField, InFromVehicle, InPos, InNormal, m_LifeTimeIceField, InUpgraded, field_counter, buildupvalue);
        }
    }

    /// <summary>
    /// Spawns exactly like SpawnIceField but sends nothing over the network, so calling it never
    /// announces the field again.
    /// </summary>
    public static void NetSpawnIceField(ZpVehicleBase InFromVehicle, Vector3 InPos, Vector3 InNormal, bool InUpgraded, float buildupvalue)
    {
        if (InUpgraded)
        {
            ZpPatternIceField.Spawn(ms_ItemDefault.m_PrefabIceFieldUpgrade, InFromVehicle, InPos, InNormal, m_LifeTimeIceFieldUpgrade, InUpgraded, field_counter, buildupvalue);
        }
        else
        {
            ZpPatternIceField.Spawn(ms_ItemDefault.m_PrefabIceField, InFromVehicle, InPos, InNormal, m_LifeTimeIceField, InUpgraded, field_counter,buildupvalue);
        }
    }

	public static void IncreaseCounter()
	{
		field_counter++;
	}
	
    void Awake()
    {
        base.Awake();
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        if (m_Upgraded)
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD2, m_ScriptOwner.gameObject);
        }
        else
        {
            ZpVehicleNotify.SendNotify(ZpVehicleEvent.Type.ITEM_ANI_THROW_FORWARD1, m_ScriptOwner.gameObject);
        }

        if (m_ScriptOwner.m_PartFunction)
        {
            // Stored in a field because the throw happens later in ThrowDealy, which forwards it
            // to the throw pattern; when the vehicle has no part function the previous value is
            // kept.
            m_builupvalue = m_ScriptOwner.m_PartFunction.GetPartsFunctionValue(PARTS_FUNC.ICE_MASTER, 0);
        }
        
		if (ZpGameGlobals.m_ScriptSC && m_ScriptOwner.IsVehicleLocal())
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFx(m_Upgraded?SOUND_FX.ICEBALL_UP_USE:SOUND_FX.ICEBALL_USE);
			ZpGameGlobals.m_ScriptSC.PlayVoiceByClass(m_ScriptOwner.m_ClassSound, SOUND_FX.BOY_ATTACKITEMUSE, 0.1f);
		}
		
        m_IsValidInInven = false;

        // Invoke finds the method by its string name, so renaming ThrowDealy stops the throw
        // without any compile error.
        Invoke("ThrowDealy", m_BaseThrowInterval);
        return true;
    }

    private void ThrowDealy()
    {
        if (m_Upgraded)
        {
            // Both branches set m_ThrowDistance from m_IceFieldDistance, but only the plain throw
            // passes it on; the upgraded throw uses the distance array and
            // m_DelayTiimeIceFieldUpgrade instead.
            m_ThrowDistance = m_IceFieldDistance;
            ZpPatternIceThrowUpgrade.Throw(m_PrefabIceThrowUpgrade, this, m_ScriptOwner, m_ArrayIceFieldUpgradeDistance, m_ThrowLatency, m_DelayTiimeIceFieldUpgrade, m_builupvalue);
        }
        else
        {
            m_ThrowDistance = m_IceFieldDistance;
            ZpPatternIceThrow.Throw(m_PrefabIceThrow, this, m_ScriptOwner, m_ThrowDistance, m_ThrowLatency, m_builupvalue);
        }
        
        Invoke("ClearAll", 60f);
    }
}
