using UnityEngine;
using System.Collections.Generic;
using AldaRo;

/// <summary>
/// Test tool on the race master: when m_UseSkillTool is on, an offline race gives each slot the
/// kart part skills and character skills set here instead of its own.
/// </summary>
public class ZpSkillTool : MonoBehaviour
{
	[System.Serializable]
	public class SlotSkill
	{
		public tagSkillInfo[]	m_CarPartsSkill		= new tagSkillInfo[0];
		public KMPropertyInfo[]	m_CharacterSkill	= new KMPropertyInfo[0];
	}

	public bool			m_UseSkillTool	= false;
	public SlotSkill[]	m_ArraySlotSkill	= new SlotSkill[0];

	public List<tagSkillInfo> GetCarPartsSkillList(int InSlot)
	{
		return (InSlot >= 0 && InSlot < m_ArraySlotSkill.Length) ? new List<tagSkillInfo>(m_ArraySlotSkill[InSlot].m_CarPartsSkill) : new List<tagSkillInfo>();
	}

	public List<KMPropertyInfo> GetCharacterSkillList(int InSlot)
	{
		return (InSlot >= 0 && InSlot < m_ArraySlotSkill.Length) ? new List<KMPropertyInfo>(m_ArraySlotSkill[InSlot].m_CharacterSkill) : new List<KMPropertyInfo>();
	}
}
