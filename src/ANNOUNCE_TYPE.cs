using UnityEngine;

/// <summary>
/// Announcement kinds, stored in one byte with fixed values 0 to 3.
/// </summary>
public enum ANNOUNCE_TYPE : byte {
	E_ANNOUNCE_TOTAL_GACHA = 0,
	E_ANNOUNCE_PAINT_GACHA = 1,
	E_ANNOUNCE_PRODUCT_ITEM = 2,
	E_ANNOUNCE_TIMEATTACK = 3,
}
