/*
 * Serves as the base for item behaviours, holding the owner, upgrade flag, target list and
 * inventory validity that subclasses share. Subclasses override Execute and usually schedule
 * ClearAll, which resets that state and destroys the item's GameObject. It also offers helpers
 * that subclasses call: turning off collisions between one vehicle and all others for a time,
 * finding an enemy by race rank while optionally skipping a team, and comparing teams. A delayed
 * failure animation and an off-screen effect spawn are available as coroutines that subclasses
 * start by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZpItemBase : MonoBehaviour
{
    public const float m_BaseDefaultLife = 60f;

    public static float m_CamShakeStr = 0.55f;

    public static Vector3 m_CamShakeMinDir = new Vector3(-0.3f, -0.15f, -0.3f);

    public static Vector3 m_CamShakeMaxDir = new Vector3(0.3f, 0.15f, 0.3f);

    public static float m_CamShakeStrUpgrade = 0.88f;

    public static Vector3 m_CamShakeMinDirUpgrade = new Vector3(-0.5f, -0.2f, -0.5f);

    public static Vector3 m_CamShakeMaxDirUpgrade = new Vector3(0.5f, 0.2f, 0.5f);

    public static float unbeatableTime = 2f;

    /// <summary>
    /// Subclasses cast this to int and send it as the item type in their SendTCP_UseItem
    /// broadcasts.
    /// </summary>
    public BMItemType m_BaseType = BMItemType.END;

    public bool m_BaseUpgradable = true;

    public float m_BaseThrowInterval = 0.5f;

    public int m_ItemSlotNum;

    public int m_BaseMaxTarget;

    public float m_MaxReduceTime;

    public int m_MaxReduceKeyCount = 40;

    public float m_ItemClearTime = -1f;

    [HideInInspector]
    public bool m_Active;

    [HideInInspector]
    public float m_CurrentGauge;

    [HideInInspector]
    public bool m_Upgraded;

    [HideInInspector]
    public ZpVehicleBase m_ScriptOwner;

    [HideInInspector]
    public GameObject m_GameObjectOwner;

    [HideInInspector]
    public List<ZpVehicleBase> m_ListTarget;

    /// <summary>
    /// Set to false by subclasses once the item has been spent.
    /// </summary>
    [HideInInspector]
    public bool m_IsValidInInven = true;

    /// <summary>
    /// This is not virtual, so Unity calls a subclass's own private Awake instead; each subclass
    /// shown calls base.Awake() so that m_ListTarget exists before ClearAll clears it.
    /// </summary>
    public void Awake()
    {
        m_ListTarget = new List<ZpVehicleBase>();
    }

    /// <summary>
    /// The default use spends the item and destroys it at once.
    /// </summary>
    public virtual bool Execute(float InPressedTime, bool InForward = true)
    {
        m_IsValidInInven = false;
        ClearAll();
        ZpLog.Normal(ZpLog.E_Category.None, "[ZpItemBase] - called ZpItemBase.Execute()");
        return true;
    }

    public virtual void Upgrade()
    {
        m_Upgraded = true;
    }

    /// <summary>
    /// Requires m_ListTarget to be non-null; Unity destroys the GameObject at the end of the frame,
    /// so code later in the same frame still runs.
    /// </summary>
    public virtual void ClearAll()
    {
        m_Active = false;
        m_ListTarget.Clear();
        m_Upgraded = false;
        m_CurrentGauge = 0f;
        m_BaseMaxTarget = 0;
        Object.Destroy(base.gameObject);
    }

    public virtual void OnReceiveInstanceID(int InType, int InInstanceID, ZpVehicleBase InTargetVehicle)
    {
    }

    /// <summary>
    /// Creates the list on demand in case this runs before Awake; the same target can be added more
    /// than once.
    /// </summary>
    public void AddTarget(ZpVehicleBase InTarget)
    {
        if (m_ListTarget == null)
        {
            m_ListTarget = new List<ZpVehicleBase>();
        }
        m_ListTarget.Add(InTarget);
    }

    /// <summary>
    /// Polls every 0.1 s against real time, which ignores timeScale, and spends and clears the item
    /// once InLifeTime has passed.
    /// </summary>
    private IEnumerator CoroutineCheckLifeTime(float InLifeTime)
    {
        float StartTime = Time.realtimeSinceStartup;
        while (true)
        {
            if (Time.realtimeSinceStartup - StartTime > InLifeTime)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        m_IsValidInInven = false;
        ClearAll();
    }

    public void StartIgnoreCollision(ZpVehicleBase InTarget, float InDuration)
    {
        StartCoroutine(IgnoreCollision(InTarget, InDuration));
    }

    /// <summary>
    /// Restores collisions at once but does not stop a running IgnoreCollision coroutine, which
    /// will restore them again when its wait ends.
    /// </summary>
    public void StopIgnoreCollision(ZpVehicleBase InTarget)
    {
        foreach (ZpVehicleBase value in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
        {
            if ((bool)value && value != InTarget)
            {
                Physics.IgnoreCollision(value.m_ColliderBody, InTarget.m_ColliderBody, ignore: false);
            }
        }
    }

    /// <summary>
    /// The vehicle dictionary is read again after the wait, so the restore pass covers whatever
    /// vehicles are registered at that moment.
    /// </summary>
    private IEnumerator IgnoreCollision(ZpVehicleBase InTarget, float InDuration)
    {
        foreach (ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
        {
            if ((bool)AVehicle && AVehicle != InTarget)
            {
                Physics.IgnoreCollision(AVehicle.m_ColliderBody, InTarget.m_ColliderBody, ignore: true);
            }
        }
        yield return new WaitForSeconds(InDuration);
        foreach (ZpVehicleBase AVehicle2 in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values)
        {
            if ((bool)AVehicle2 && AVehicle2 != InTarget)
            {
                Physics.IgnoreCollision(AVehicle2.m_ColliderBody, InTarget.m_ColliderBody, ignore: false);
            }
        }
    }

    protected ZpVehicleBase GetEnemyFromOnRaceRank(int InRank)
    {
        return GetEnemyFromOnRaceRank(InRank, BMTeamColor.NONE);
    }

    /// <summary>
    /// Walks from InRank down toward rank 1 and returns the first vehicle found; if InMyColor is
    /// not NONE, that vehicle must also be on another team. Example: InRank 3, where rank 3 is a
    /// teammate, rank 2 is empty and rank 1 is an enemy, returns rank 1. The result is null if
    /// InRank exceeds the vehicle count, is below 1, or no rank qualifies.
    /// </summary>
    protected ZpVehicleBase GetEnemyFromOnRaceRank(int InRank, BMTeamColor InMyColor)
    {
        if (ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count < InRank)
        {
            return null;
        }
        ZpVehicleBase zpVehicleBase = null;
        for (; zpVehicleBase == null && InRank >= 1; InRank--)
        {
            zpVehicleBase = ZpGameGlobals.m_ScriptGM.GetVehicleFromOnRaceRank(InRank);
            if (!zpVehicleBase)
            {
                continue;
            }
            if (InMyColor == BMTeamColor.NONE || InMyColor != zpVehicleBase.m_Team)
            {
                break;
            }
            zpVehicleBase = null;
        }
        return zpVehicleBase;
    }

    /// <summary>
    /// Outside team mode this returns false even when both vehicles have the same m_Team.
    /// </summary>
    public static bool IsSameTeam(ZpVehicleBase InLeft, ZpVehicleBase InRight)
    {
        if (!ZpGameGlobals.m_ScriptGM.IsTeamMode())
        {
            return false;
        }
        if (InLeft.m_Team == InRight.m_Team)
        {
            return true;
        }
        return false;
    }

    public virtual void CreateAllItemEffect()
    {
    }

    /// <summary>
    /// Places the instance far off at 10000 on each axis, keeps it for one second, then destroys
    /// it.
    /// </summary>
    private IEnumerator CoroutineCreateItemEffect(GameObject InPrefab)
    {
        GameObject Effect = (GameObject)Object.Instantiate(InPrefab);
        Effect.transform.position = new Vector3(10000f, 10000f, 10000f);
        yield return new WaitForSeconds(1f);
        Object.Destroy(Effect);
    }

    /// <summary>
    /// After one second, shows the fail animation only if the owner still exists and is simulated
    /// locally; the variant depends on m_Upgraded.
    /// </summary>
    private IEnumerator CoroutineDelayedFailMessage()
    {
        yield return new WaitForSeconds(1f);
        if ((bool)m_ScriptOwner && m_ScriptOwner.IsLocalSimulate())
        {
            ZpVehicleEvent.Type gMType = ((!m_Upgraded) ? ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL1 : ZpVehicleEvent.Type.ITEM_ANI_RESULT_FAIL2);
            ZpVehicleNotify.SendNotify(gMType, m_ScriptOwner.m_GameObj);
        }
    }
}
