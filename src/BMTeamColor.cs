/*
 * Team colors, where the default zero value is NONE; END equals 3.
 */
using UnityEngine;

public enum BMTeamColor {
    NONE,
    RED,
    BLUE,

    END,
}
