public partial class ZpConst
{
	/// <summary>
	/// Values of the "new" notice flags kept in PlayerPrefs: CHECK01 (1) shows the notice.
	/// </summary>
	public enum CHECK_TYPE
	{
		CHECK01 = 1,
	}
}
