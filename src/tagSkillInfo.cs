/*
 * Holds one skill's ID, level and computed value. The value comes either from the vehicle parts
 * upgrade table, by item class, or from the affect table for characters, both reached through the
 * global data pool.
 */
using UnityEngine;
using AldaRo;

public struct tagSkillInfo
{
    public int nSkillID;
    public int nLevel;
    public float fValue;

    public tagSkillInfo(int _nSkillID)
    {
        // Only the constructor clamps the ID to 0..49; the setters store IDs as given.
        nSkillID = Mathf.Clamp(_nSkillID, 0, 49);
        nLevel = 0;
        fValue = 0.0f;
    }

    public void SetVehiclePartsSkill(int _nSkillID, int _nLevel, int _nClass)
    {
        SetVehiclePartsSkill(_nSkillID, _nLevel, (ItemClass)_nClass);
    }

    public void SetVehiclePartsSkill(int _nSkillID, int _nLevel, ItemClass _eClass)
    {
        nSkillID = _nSkillID;
        nLevel = _nLevel;
        fValue = ZpGlobals.s_ScriptCSVDataPool.IfAffectSkillUpgradeInfo.GetSkillStatsValue(_eClass, _nSkillID, _nLevel);
    }

    public void SetCharacterSkill(int _nSkillID, int _nLevel)
    {
        nSkillID = _nSkillID;
        nLevel = _nLevel;
        // The affect value scales linearly with level: 2.5 at level 4 gives 10, and level 0 gives
        // 0.
        fValue = ZpGlobals.s_ScriptCSVDataPool.IfAffect.GetAffectValue(_nSkillID) * _nLevel;
    }
}
