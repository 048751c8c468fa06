/// <summary>
/// The values are implicit, with NONE at 0. END is 29, the count of members before it, so add new
/// events above END.
/// </summary>
public enum CollisionEvent
{
	NONE,
	C1F_FENCE,
	C1R_FENCE,
	C1L_FENCE,
	C1B_FENCE,
	C2F_FENCE,
	C2R_FENCE,
	C2L_FENCE,
	C2B_FENCE,
	C3R1_FENCE,
	C3L1_FENCE,
	C3R2_FENCE,
	C3L2_FENCE,
	C4_FENCE,
	C_DROP1,
	C1F_OBJECT,
	C1R_OBJECT,
	C1L_OBJECT,
	C1B_OBJECT,
	CL_RESET,
	CR_RESET,
	C1F_VEHICLE,
	C1R_VEHICLE,
	C1L_VEHICLE,
	C1B_VEHICLE,
	C3_VEHICLE_L,
	C3_VEHICLE_R,
	DRIFT_SPIN_PENALTY_LEFT,
	DRIFT_SPIN_PENALTY_RIGHT,
	END
}
