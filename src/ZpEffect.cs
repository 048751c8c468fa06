using UnityEngine;

/// <summary>
/// Effect that vehicle effect prefabs carry. ZpVehicleEffect groups them by name and plays or
/// stops a group; the look is art that the prefab holds.
/// </summary>
public class ZpEffect : MonoBehaviour
{
	public void EffectPlay()
	{
		enabled = true;
	}

	public void EffectStop()
	{
		enabled = false;
	}
}
