using UnityEngine;

/// <summary>
/// The mission list beside the race screen: it sits on the side away from the joystick and marks
/// each condition when it is cleared or failed during the race.
/// </summary>
public class ZpCareerMode_MissionList_PlayGameUI : ZpCareerMode_MissionList
{
	public float m_fSideOffsetX = 0f;

	public bool SetIsRight
	{
		set
		{
			if(m_ConditionListRoot == null)
				return;
			Vector3 vPos = m_ConditionListRoot.transform.localPosition;
			vPos.x = value ? Mathf.Abs(m_fSideOffsetX) : -Mathf.Abs(m_fSideOffsetX);
			m_ConditionListRoot.transform.localPosition = vPos;
		}
	}

	public void InitMissionListOnPlayGameUI()
	{
		InitMissionList();
		ShowCareerModeConditionList();
	}

	public void Show(bool _bShow)
	{
		NGUITools.SetActiveSelf(gameObject, _bShow);
	}

	public void ShowPlayGameUI(bool _bShow)
	{
		NGUITools.SetActiveSelf(m_ConditionListRoot, _bShow);
	}

	public void SetCompleteCondition(ConditionType _eType)
	{
		ZpCareerMode_StageMission mission = FindMission(_eType);
		if(mission != null)
			mission.StartCoroutine(mission.CoroutineCompleteAnimation());
	}

	public void SetFailedCondition(ConditionType _eType)
	{
		ZpCareerMode_StageMission mission = FindMission(_eType);
		if(mission != null)
			mission.StartCoroutine(mission.CoroutineFailedAnimation());
	}

	ZpCareerMode_StageMission FindMission(ConditionType _eType)
	{
		foreach(ZpCareerMode_StageMission mission in m_ArrayMission)
		{
			if(mission.gameObject.activeSelf && mission.IsSameConditionType(_eType))
				return mission;
		}
		return null;
	}
}
