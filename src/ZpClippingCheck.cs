using UnityEngine;

/// <summary>
/// A component of the gacha card prefab. ZpItemGachaInappStore_ItemGachaContents keeps it only on
/// the highlighted cash cards and destroys it on every other card; nothing calls into it.
/// </summary>
public class ZpClippingCheck : MonoBehaviour
{
}
