using System.Collections.Generic;

/// <summary>
/// Track bonus table of the data pool's first stage. Nothing in the game reads a track bonus, so
/// the table reads no file and holds no rows.
/// </summary>
public class ZpCSVTrackBonus : ZpCSVLoadBase<Dictionary<int, int>>
{
	public ZpCSVTrackBonus() { }

	protected override void LoadLocal()
	{
	}
}
