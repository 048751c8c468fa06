/*
 * Names the fields of an AI level entry, numbered from zero in the order written.
 */
using UnityEngine;

public enum AILEVELVALUES {
    i_Index = 0,
    s_AIName,
    s_AIAvatar,
    i_AICostume,
    i_AIBody,
    i_AISpolier,
    i_AIWheel,
    i_AIPaint,
    f_AIOptimalCoursePercent,
    f_AIAutoDriftPercent,
    f_GainUpgradeItemPercent,
    f_AIStartBoosterPercent,
    f_AIEvadeObtaclePercent,
    i_AIWPointSet,
    b_waitingroom,
	i_AIBody_UpLv,
	i_AISpolier_UpLv,
	i_AIWheel_UpLv,
	i_AIBody_Skill_UpLv,
	i_AISpoiler_Skill_UpLv,
	i_AIWheel_Skill_UpLv,
	i_AICharacter_Skill_UpLv,

    /// <summary>
    /// END equals 22, the count of entries above it, so new entries belong before it.
    /// </summary>
    END
}
