/*
 * Player kinds from zero; END equals 5, the number of kinds.
 */
using UnityEngine;

public enum BMPlayerType {
    DISPLAY,
    LOCAL,
    REMOTE,
    AI,
	GHOST,

    END,
}
