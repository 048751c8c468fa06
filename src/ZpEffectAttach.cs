using UnityEngine;

/// <summary>
/// Marks an effect of a vehicle prefab that belongs under the vehicle's effect root.
/// ZpVehicleEffect.ResetEffects attaches each one before it scans the effects.
/// </summary>
public class ZpEffectAttach : MonoBehaviour
{
	public void Attach(GameObject InTarget)
	{
		transform.parent = InTarget.transform;
	}
}
