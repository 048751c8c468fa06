/// <summary>
/// Explicit values with gaps: body 0, spoiler 3, wheel 6; eTAB_MAX is 7.
/// </summary>
public enum E_CONSUME_TAB_TYPE
{
	eTAB_BODY = 0,
	eTAB_SPOILER = 3,
	eTAB_WHEEL = 6,
	eTAB_MAX = 7
}
