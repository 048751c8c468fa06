/// <summary>
/// Implicit values run from i_Index at 0; END is 10, the count of members before it.
/// </summary>
public enum DEFAULTVEHICLE
{
	i_Index,
	i_DefaultHandle,
	i_DefaultChair,
	i_DefaultSpoiler,
	i_DefaultMuffler,
	i_DefaultSuspension,
	i_DefaultWheel,
	i_DefaultEngine,
	i_DefaultPaint,
	i_DefaultSuspensionBase,
	END
}
