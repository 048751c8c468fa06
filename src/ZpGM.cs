using UnityEngine;

/// <summary>
/// Base of the race game master (ZpGameMaster): finds a race vehicle by its player slot.
/// </summary>
public abstract class ZpGM : MonoBehaviour
{
	public abstract ZpVehicleBase GetVehicleFromPlayerID(int InPlayerSlot);
}
