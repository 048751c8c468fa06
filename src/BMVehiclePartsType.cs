/*
 * Vehicle part kinds from zero; END equals 11, the number of kinds.
 */
using UnityEngine;

public enum BMVehiclePartsType {

    BODY,
    HANDLE,
    CHAIR,

    SPOILER,
    MUFFLER,
    SUSPENSION,
	WHEEL,
    ENGINE,
	OIL,
	PAINT,
	SUSPENSION_BASELINK,


	END,
}
