/*
 * Declares an item pattern type with a static spawn entry point.
 */
using UnityEngine;

public class ZpPatternMagneticFieldUpgrade : ZpPatternItemBase
{
	public static void Spawn(GameObject InPrefab, ZpVehicleBase InTargetVehicle, bool IsUpgrade, float buildupvalue)
	{

	}
}
