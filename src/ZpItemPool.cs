/*
 * Creates item objects from prefabs and registers itself as the global item pool while it exists.
 * Start also makes sure ZpItemIceBall.ms_ItemDefault is set, keeping the ice ball it creates
 * without an owner only when no default existed before.
 */
using UnityEngine;

public class ZpItemPool : MonoBehaviour
{
    public GameObject[] m_ArrayPrefabItem;

    void Awake()
    {
        ZpGameGlobals.m_ScriptItemPool = this;
    }

    void Start()
    {
        ZpItemIceBall TempIceBall = ZpGameGlobals.m_ScriptItemPool.Create(BMItemType.ICEBALL, null) as ZpItemIceBall;
        if (!ZpItemIceBall.ms_ItemDefault)
        {
            ZpItemIceBall.ms_ItemDefault = TempIceBall;
        }
		if (TempIceBall && ZpItemIceBall.ms_ItemDefault != TempIceBall)
        {
            Destroy(TempIceBall.gameObject);
        }
    }

    void OnDestroy()
    {
        ZpGameGlobals.m_ScriptItemPool = null;
    }

    public ZpItemBase Create(BMItemType InType, ZpVehicleBase InOwner)
    {
        // The enum value indexes the prefab array, so the array order must match BMItemType.
        GameObject newGO = (GameObject)Instantiate(m_ArrayPrefabItem[(int)InType]);
        newGO.transform.parent = gameObject.transform;

        ZpItemBase IB = newGO.GetComponent<ZpItemBase>();
        IB.m_BaseType = InType;
        // Owner, active flag and inventory flag are set only when an owner is given.
        if (InOwner)
        {
            IB.m_ScriptOwner = InOwner;
            IB.m_GameObjectOwner = InOwner.gameObject;
            IB.m_Active = true;
            IB.m_IsValidInInven = true;
        }
        return IB;
    }
}
