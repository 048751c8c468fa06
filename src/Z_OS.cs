/// <summary>
/// Platform codes of ZpConst.OS.
/// </summary>
public class Z_OS
{
	public const int WINDOW_PC	= 0;
	public const int ANDROID	= 1;
	public const int IOS		= 2;
}
