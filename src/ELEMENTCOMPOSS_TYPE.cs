/// <summary>
/// NONE is 5 and 4 is skipped. A zero-initialized value reads as MULTI, not NONE.
/// </summary>
public enum ELEMENTCOMPOSS_TYPE
{
	MULTI,
	RECIPE,
	ELEMENT,
	EVOLUTION_KITS,
	NONE = 5
}
