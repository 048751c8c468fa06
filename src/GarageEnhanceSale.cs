/// <summary>
/// Holds an item class together with one vehicle part slot from ZpInventory.
/// </summary>
public class GarageEnhanceSale
{
	public ItemClass itemclass;

	public ZpInventory.VEHICLE_PARTS itemparts;
}
