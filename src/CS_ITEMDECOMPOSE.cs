/// <summary>
/// Members run from 0, so END comes out as 6, the number before it.
/// </summary>
public enum CS_ITEMDECOMPOSE
{
	target_class, 
	upgrade_level, 
	target_ElementType, 
	target_ElementClass, 
	quantity, 
	rate, 
	END
}
