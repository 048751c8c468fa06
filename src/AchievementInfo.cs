/// <summary>
/// One achievement of the player: its grades (contents, from the first to the last), how many of
/// them are completed and the progress value counted against the goal of the grade in progress.
/// </summary>
public class AchievementInfo
{
	public int							index;
	public ACHIEVEMENT_TYPE				type	= ACHIEVEMENT_TYPE.NONE;
	public string						desc	= string.Empty;
	public long							value;
	public int							completedGrade;
	public tagAchievementGradeInfo[]	contents	= new tagAchievementGradeInfo[0];

	public bool isAllCompleted
	{
		get { return completedGrade >= contents.Length; }
	}

	/// <summary>
	/// The grade after the one in progress, or the last grade.
	/// </summary>
	public ACHIEVEMENT_GRADE getNextGrade()
	{
		return (ACHIEVEMENT_GRADE)System.Math.Max(0, System.Math.Min(completedGrade + 1, contents.Length - 1));
	}

	/// <summary>
	/// A grade's goal, title and reward; past the last grade, the last one.
	/// </summary>
	public tagAchievementGradeInfo getGradeInfo(ACHIEVEMENT_GRADE _eGrade)
	{
		if(contents.Length == 0)
			return new tagAchievementGradeInfo();
		return contents[System.Math.Min((int)_eGrade, contents.Length - 1)];
	}
}
