using UnityEngine;

/// <summary>
/// The conditions of the career stage being raced, one line each (m_ArrayMission), as the pause
/// popup shows them.
/// </summary>
public class ZpCareerMode_MissionList : MonoBehaviour
{
	public GameObject					m_ConditionListRoot	= null;
	public ZpCareerMode_StageMission[]	m_ArrayMission		= new ZpCareerMode_StageMission[0];

	/// <summary>
	/// Fills a line for each condition of the stage, marked when already cleared in this race;
	/// the other lines are hidden.
	/// </summary>
	public void InitMissionList()
	{
		ZpCareerManager careerMng = ZpSingleton<ZpCareerManager>.instance;
		CareerStageInfo careerInfo = careerMng.CurrentPlayCareerInfo;
		int nCount = (careerInfo != null) ? careerInfo.conditionList.Count : 0;

		NGUITools.SetActiveSelf(m_ConditionListRoot, nCount > 0);
		for(int i = 0; i < m_ArrayMission.Length; ++i)
		{
			NGUITools.SetActiveSelf(m_ArrayMission[i].gameObject, i < nCount);
			if(i >= nCount)
				continue;

			ConditionType eType = careerInfo.conditionList[i].conditionType;
			ZpCareerManager.cCareerConditionData data = careerMng.GetConditionData(eType);
			bool bCompleted = data != null && ZpCareerManager.GetStarRankCountByCompletedList(data.arrayCompleted) > 0;
			m_ArrayMission[i].SetMission(eType, careerMng.GetConditionResultDesc(eType), false, bCompleted);
		}
	}

	public void ShowCareerModeConditionList()
	{
		foreach(ZpCareerMode_StageMission mission in m_ArrayMission)
		{
			if(mission.gameObject.activeSelf)
				mission.ShowMission(0.3f);
		}
	}
}
