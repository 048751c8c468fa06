/// <summary>
/// Upgrade levels of a car part. cs_PartsUpgradePrice holds one price for each level a part can
/// be upgraded from, 0 to MAX - 1, after the part's index.
/// </summary>
public enum MAX_PARTS_LEVEL
{
	MAX = 10,
}
