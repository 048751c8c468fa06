/*
 * Spawns a magnetic field around the item owner through ZpPatternMagneticField, either from a
 * local Execute or from ExecuteByNetwork, and schedules ClearAll 60 seconds later in both cases.
 */
using UnityEngine;

public class ZpItemMagneticField : ZpItemBase
{
	public static float m_SlowTime = 1.5f;
    public static float m_SlowdownPerSec = 200.0f;
    public static float m_SlowDownSpeedPerHourUpgrade = 0.0f;
    public static float m_TargetSpeedOnSlowDownPercent = 0.1f;
    public static float m_OtherSpeedOnSlowDownPercent = 0.5f;
    public GameObject m_PrefabMagneticField;
    public GameObject m_PrefabMagneticFieldUpgrade;
    public GameObject m_PrefaHit;
    public static GameObject m_PrefabMagneticHit;
    private float m_buildup_value;
    public static ZpItemMagneticField ms_ItemDefault;

	void Awake()
	{
		base.Awake();
		// The first instance to wake becomes ms_ItemDefault, and the static hit prefab is filled
		// from m_PrefaHit only while it is still empty.
		if (!ms_ItemDefault)
        {
			ms_ItemDefault = this;
        }

        if (m_PrefabMagneticHit == null)
        {
            m_PrefabMagneticHit = m_PrefaHit;
        }
	}

    public void ExecuteByNetwork(ZpVehicleBase scriptOwner, bool upgraded, float buildupvalue)
    {
        // Owner, upgrade flag and part value come from the network arguments and overwrite this
        // item's state before the spawn reads them.
        m_ScriptOwner = scriptOwner;
        m_Upgraded = upgraded;
        m_buildup_value = buildupvalue;

        ZpPatternMagneticField.Spawn(m_Upgraded ? m_PrefabMagneticFieldUpgrade : m_PrefabMagneticField, m_ScriptOwner, m_Upgraded, m_buildup_value);

        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        GameObject prefab = m_Upgraded ? m_PrefabMagneticFieldUpgrade : m_PrefabMagneticField;
        ZpPatternMagneticField.Spawn(prefab, m_ScriptOwner, m_Upgraded, m_buildup_value);
        if (ZpGameGlobals.OnMultiPlay())
        {
            // The broadcast carries item type and owner slot, with target slot 0 and part value
            // 0.0f.
            ZpEventListener.Broadcast("SendTCP_UseItem", new object[]{unchecked((int)m_BaseType), m_ScriptOwner.m_PlayerSlot, 0, m_Upgraded, 0.0f});
        }        
        m_IsValidInInven = false;        

		Invoke("ClearAll", 60f);

		return true;
    }
}
