using System;

/// <summary>
/// Wall-clock time, as opposed to the engine's game time.
/// </summary>
public class ZpRealTime
{
	/// <summary>
	/// The time the game started.
	/// </summary>
	public static readonly DateTime StartGameTime = DateTime.Now;

	public static DateTime NowRealTime()
	{
		return DateTime.Now;
	}
}
