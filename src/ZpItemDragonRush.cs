/*
 * Implements the dragon rush item. It cancels the owner's current speed-up and then spawns the
 * dragon rush pattern for m_SpeedUpDuration. The local path also broadcasts the use to other
 * players, and both paths destroy the item after 60 seconds. Other vehicles can be pushed with a
 * fixed-size force.
 */
using UnityEngine;

public class ZpItemDragonRush : ZpItemBase
{
    private const float m_ParticleDisapearTime = 2.5f;

    public GameObject m_PrefabDragonRush;

    /// <summary>
    /// Holds the first instance to awaken while the field was empty.
    /// </summary>
    public static ZpItemDragonRush ms_ItemDefault;

    public float m_SpeedUpDuration;

    public float m_PecentOfSpeedUp;

    public float m_OtherVehicleForce = 500f;

    private void Awake()
    {
        base.Awake();
        if (!ms_ItemDefault)
        {
            ms_ItemDefault = this;
        }
    }

    public void ExecuteByNetwork(ZpVehicleBase scriptOwner)
    {
        ZpLog.Normal(ZpLog.E_Category.None, "=========================== ZpItemDragonRush Execute By Network ==========================");
        scriptOwner.CancelSpeedUp(InCancel: false, 0, 0);
        ZpPatternDragonRush.Spawn(m_PrefabDragonRush, scriptOwner, m_SpeedUpDuration);
        Invoke("ClearAll", 60f);
    }

    public override bool Execute(float InPressedTime, bool InForward = true)
    {
        m_ScriptOwner.CancelSpeedUp(InCancel: false, 0, 0);
        ZpPatternDragonRush.Spawn(m_PrefabDragonRush, m_ScriptOwner, m_SpeedUpDuration);
        if (ZpGameGlobals.OnMultiPlay())
        {
            ZpEventListener.Broadcast("SendTCP_UseItemDragon", m_ScriptOwner.m_PlayerSlot);
        }
        Invoke("ClearAll", 60f);
        m_IsValidInInven = false;
        return true;
    }

    /// <summary>
    /// Only the direction is kept, so the push always has size m_OtherVehicleForce: (0,0,3) becomes
    /// (0,0,500), and a zero vector gives no force.
    /// </summary>
    public void PlayVehicleForce(ZpVehicleBase InTarget, Vector3 Direction)
    {
        InTarget.AddForceWithStiffness(Direction.normalized * m_OtherVehicleForce);
    }

    public override void CreateAllItemEffect()
    {
        // Starts the base class's private coroutine by name, passing the prefab as its argument.
        StartCoroutine("CoroutineCreateItemEffect", m_PrefabDragonRush);
    }
}
