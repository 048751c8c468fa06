/// <summary>
/// Its single member LAOHU takes the value 0, which is also the enum's default.
/// </summary>
public enum ChinaChannelType
{
	LAOHU
}
