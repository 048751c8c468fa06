/// <summary>
/// One grade of an achievement: the value to reach, its title and the reward it gives.
/// </summary>
public struct tagAchievementGradeInfo
{
	public long		goal;
	public string	title;
	public int		rewardId;
}
