using System.Collections.Generic;

/// <summary>
/// The player's achievements, one AchievementInfo for each, found by its index, the
/// KEY_ACHIEVEMENT value. InitAchievementList empties the list before a login fills it again.
/// </summary>
public class ZpAchievementDB
{
	private static ZpAchievementDB instance;

	private List<AchievementInfo> m_listAchievement = new List<AchievementInfo>();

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
