/// <summary>
/// The client's own version numbers, season.required.recommended, for each store build. The
/// version check sends them to the server (ZpNetwork.GetVersion_*), and the patch step compares
/// them with the required version that the patch config names.
/// </summary>
public class KMCommonString
{
	public const short ClientVersionSeason_IOS = 2;
	public const short ClientVersionRequired_IOS = 1;
	public const short ClientVersionRecommended_IOS = 0;

	public const short ClientVersionSeason_Android = 2;
	public const short ClientVersionRequired_Android = 1;
	public const short ClientVersionRecommended_Android = 0;
}
