/// <summary>
/// eSORT_LEVEL is 0 and eSORT_CLASS is 1; eSORT_MAX, at 2, is their count.
/// </summary>
public enum E_GRID_SORT_TYPE
{
	eSORT_LEVEL,
	eSORT_CLASS,
	eSORT_MAX
}
