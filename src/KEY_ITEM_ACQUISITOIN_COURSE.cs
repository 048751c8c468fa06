/// <summary>
/// Route ids of the item acquisition table (C_ItemAcquisitionCourse): each row holds four of
/// them, and empty marks an unused slot. ZpGarage_GetItemRoute.CourseType takes the same values.
/// </summary>
public static class KEY_ITEM_ACQUISITOIN_COURSE
{
	public const int empty				= 0;
	public const int item_gacha			= 1;
	public const int item_make			= 2;
	public const int item_disassemble	= 3;
	public const int item_match_multy	= 4;
	public const int item_match_single	= 5;
}
