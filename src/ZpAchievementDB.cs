using System.Collections.Generic;

/// <summary>
/// The player's achievements, one AchievementInfo for each, found by its index, the
/// KEY_ACHIEVEMENT value. InitAchievementList empties the list before a login fills it again.
/// What each achievement is (its type, description and each grade's goal, title and reward) comes
/// from the table cs_Achievement, one row a grade, read when the tables load.
/// </summary>
public class ZpAchievementDB
{
	private static ZpAchievementDB instance;

	private List<AchievementInfo> m_listAchievement = new List<AchievementInfo>();

	private Dictionary<int, AchievementInfo> m_definitions = new Dictionary<int, AchievementInfo>();

	public static ZpAchievementDB Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new ZpAchievementDB();
			}
			return instance;
		}
	}

	private ZpAchievementDB()
	{
		ZpCSVParser parser = new ZpCSVParser("cs_Achievement");
		parser.readTextString(ZpLocalResource.GetCSVTextAsset("cs_Achievement").text);
		int rows = 0, columns = 0;
		parser.getFileRowCol(ref rows, ref columns);
		for (int column = 0; column < columns; ++column)
		{
			parser.getString();
		}
		for (int i = 1; i < rows; ++i)
		{
			int index = parser.getInt();
			AchievementInfo definition;
			if (!m_definitions.TryGetValue(index, out definition))
			{
				definition = new AchievementInfo();
				definition.index = index;
				m_definitions[index] = definition;
			}
			definition.type = ZpUtility.ParsingStringToEnumType<ACHIEVEMENT_TYPE>(parser.getString());
			definition.desc = parser.getString();
			tagAchievementGradeInfo grade = new tagAchievementGradeInfo();
			grade.goal = parser.getInt();
			grade.title = parser.getString();
			grade.rewardId = parser.getInt();
			System.Array.Resize(ref definition.contents, definition.contents.Length + 1);
			definition.contents[definition.contents.Length - 1] = grade;
		}
	}

	public void InitAchievementList()
	{
		m_listAchievement.Clear();
	}

	public List<AchievementInfo> getAchivementList()
	{
		return m_listAchievement;
	}

	public KEY_ACHIEVEMENT getKeyDefine(int _nAchievementID)
	{
		return (KEY_ACHIEVEMENT)_nAchievementID;
	}

	/// <summary>
	/// Null for an achievement the list does not hold.
	/// </summary>
	public AchievementInfo getAchievementInfo(KEY_ACHIEVEMENT _eKey)
	{
		foreach (AchievementInfo info in m_listAchievement)
		{
			if (info.index == (int)_eKey)
				return info;
		}
		return null;
	}

	/// <summary>
	/// Takes an achievement as the server reports it: the count gained, the grades completed out of
	/// its LastStep grades and the goal (Condition) of the grade in progress. One the list does not
	/// hold yet is added.
	/// </summary>
	public void setAchievementInfo(AldaRo.KMAchievement _Achievement)
	{
		AchievementInfo info = getAchievementInfo((KEY_ACHIEVEMENT)_Achievement.GoalID);
		if (info == null)
		{
			info = new AchievementInfo();
			info.index = _Achievement.GoalID;
			AchievementInfo definition;
			if (m_definitions.TryGetValue(info.index, out definition))
			{
				info.type = definition.type;
				info.desc = definition.desc;
				info.contents = (tagAchievementGradeInfo[])definition.contents.Clone();
			}
			m_listAchievement.Add(info);
		}
		info.value = _Achievement.GainedCount;
		info.completedGrade = _Achievement.CurrentStep;
		System.Array.Resize(ref info.contents, _Achievement.LastStep);
		if (info.completedGrade < info.contents.Length)
			info.contents[info.completedGrade].goal = _Achievement.Condition;
	}

	/// <summary>
	/// The number of grades of one achievement; 0 for one the list does not hold.
	/// </summary>
	public int getAchievementInfoCount(int _nIndex)
	{
		AchievementInfo info = getAchievementInfo((KEY_ACHIEVEMENT)_nIndex);
		return info == null ? 0 : info.contents.Length;
	}

	public int getCompletedCount()
	{
		int nCount = 0;
		foreach (AchievementInfo info in m_listAchievement)
		{
			if (info.isAllCompleted)
				++nCount;
		}
		return nCount;
	}

	public int getTotalCount()
	{
		return m_listAchievement.Count;
	}
}
