/// <summary>
/// Power steering level, as stored under "_POWER_HANDLE_LEVEL_" by the option screens: 0 turns
/// power steering off (auto), 1 to 3 are normal, hard and most hard.
/// </summary>
public enum ePowerHandleSensitivity
{
	Auto = 0,
	Normal,
	Hard,
	MostHard,
}
