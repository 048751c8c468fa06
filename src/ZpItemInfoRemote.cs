/*
 * Pairs an item type, cast from a raw int, with an upgraded flag.
 */
using UnityEngine;

public class ZpItemInfoRemote
{
    public BMItemType m_Type;
    public bool m_Upgraded;

    public ZpItemInfoRemote(int InType, bool Upgraded)
    {
        m_Type = (BMItemType)InType;
        m_Upgraded = Upgraded;
    }
}
