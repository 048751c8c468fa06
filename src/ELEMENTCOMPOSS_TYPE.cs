/// <summary>
/// NONE is 5 and 4 is skipped. A zero-initialized value reads as MULTI, not NONE. COMPOSS
/// (compound) and BIG are element kinds of the item DB's i_ElementType, after NONE.
/// </summary>
public enum ELEMENTCOMPOSS_TYPE
{
	MULTI,
	RECIPE,
	ELEMENT,
	EVOLUTION_KITS,
	NONE = 5,
	COMPOSS,
	BIG
}
