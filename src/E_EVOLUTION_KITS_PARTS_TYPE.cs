/// <summary>
/// A zero-initialized value reads as ePARTS_TYPE; body, spoiler and wheel follow at 1 to 3.
/// </summary>
public enum E_EVOLUTION_KITS_PARTS_TYPE
{
	ePARTS_TYPE,
	ePARTS_BODY,
	ePARTS_SPOILER,
	ePARTS_WHEEL
}
