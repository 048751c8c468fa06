using System.Collections.Generic;

/// <summary>
/// One row of cs_LeagueDailyReward: the reward ids of a league class and tier for each day of the
/// week, Sunday first.
/// </summary>
public class tagLeagueRewardText
{
	public KMLeagueClass	Class;
	public int				Tier;
	public List<int>		DayReWard = new List<int>();
}
