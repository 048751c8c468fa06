/*
 * Item kinds, numbered from zero in the order written.
 */
using UnityEngine;

//--------------------------------------------------------------------
public enum BMItemType {
    NITRO,
    MISSILE,
    HAMMER,
    ICEBALL,
    TURTLE,
    GUARD,
    BANANA,
    WARP,
	THUNDER,
	PAINT,
	DRAGON_RUSH,
	GOD_SHIELD,
	BALLON,
	MAGNETIC_FIELD,

    /// <summary>
    /// END equals 14, the number of item kinds, and stays last.
    /// </summary>
    END,
}
