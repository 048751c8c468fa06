/*
 * Two price kinds: icon_silver_m3 is 0 and icon_gold_m3 is 1.
 */
using UnityEngine;

public enum BUY_PRICE_TYPE {
    icon_silver_m3,
    icon_gold_m3
}
