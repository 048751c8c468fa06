using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The skills of a kart's parts (tagSkillInfo: a PARTS_FUNC number with its value for the part's
/// class and level). The race master gives each kart its room player's skills.
/// </summary>
public class ZpPartsFunction : MonoBehaviour
{
	List<tagSkillInfo> m_ListSkill = new List<tagSkillInfo>();

	public void SetSkill(List<tagSkillInfo> InListSkill)
	{
		m_ListSkill = new List<tagSkillInfo>(InListSkill);
	}

	/// <summary>
	/// The summed value of the kart's skills of that function, times InRatio (0.01 turns a percent
	/// into a ratio); a ratio of 0 gives the plain value. 0 when the kart has no such skill.
	/// </summary>
	public float GetPartsFunctionValue(PARTS_FUNC InFunction, float InRatio)
	{
		float AValue = 0f;
		foreach(tagSkillInfo ASkill in m_ListSkill)
		{
			if(ASkill.nSkillID == (int)InFunction)
				AValue += ASkill.fValue;
		}
		return (InRatio != 0f) ? AValue * InRatio : AValue;
	}

	/// <summary>
	/// Rolls the kart's defence against an item: its defence skill for that item plus the
	/// all-items defence, in percent. Immunity skills always defend.
	/// </summary>
	public bool IsSuccessDefence(BMItemType InType, bool IsUpgrade, ZpVehicleBase InVehicle)
	{
		PARTS_FUNC ADefence = PARTS_FUNC.NONE;
		switch(InType)
		{
		case BMItemType.ICEBALL:	ADefence = PARTS_FUNC.DEFENCE_ICEBALL;	break;
		case BMItemType.MISSILE:	ADefence = PARTS_FUNC.DEFENCE_MISSILE;	break;
		case BMItemType.BANANA:		ADefence = PARTS_FUNC.DEFENCE_BANANA;	break;
		case BMItemType.THUNDER:	ADefence = PARTS_FUNC.DEFENCE_THUNDER;	break;
		case BMItemType.TURTLE:		ADefence = PARTS_FUNC.DEFENCE_TURTLE;	break;
		case BMItemType.HAMMER:		ADefence = PARTS_FUNC.DEFENCE_HAMMER;	break;
		}

		if((InType == BMItemType.HAMMER && GetPartsFunctionValue(PARTS_FUNC.IMUNE_HAMMER, 0f) > 0f)
		   || (InType == BMItemType.THUNDER && GetPartsFunctionValue(PARTS_FUNC.IMUNE_THUNDER, 0f) > 0f))
			return true;

		if(ADefence == PARTS_FUNC.NONE)
			return false;

		float APercent = GetPartsFunctionValue(ADefence, 0f) + GetPartsFunctionValue(PARTS_FUNC.DEFENCE_ALL, 0f);
		return Random.Range(0f, 100f) < APercent;
	}
}
