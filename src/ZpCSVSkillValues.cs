/*
 * Loads named float tuning values for skills and items from a local CSV and answers lookups by
 * name. RegisterData fills app with one key and value per row. TryGetValue(string) and GetValue
 * each read a single entry, while TryGetValue(out skillValues) copies a fixed list of named
 * entries into one skillValues value for callers that need them all.
 */
using UnityEngine;
using System.Collections.Generic;

////////////////////////////////////////////////////////
// 스킬 데이터를 관리하는 클래스이다.
////////////////////////////////////////////////////////
public class ZpCSVSkillValues : ZpCSVLoadBase<Dictionary<string, float>>
{
	skillValues m_SkillValues;

	public ZpCSVSkillValues()
    {
	}
    // csv파일의 데이터.
	public bool TryGetValue(string _key, out float _value)
	{
		// On a missing key this returns false and _value is 0.
		bool bResult = app.TryGetValue(_key, out _value);				
		return bResult;
	}
	
    // csv파일에서 읽어온 데이터.
    public bool TryGetValue(out skillValues values)
    {
        // Keys are compared exactly and case-sensitively, so each string must be spelled as in the
        // CSV key column. A name that is absent leaves its field at 0, because
        // Dictionary.TryGetValue writes the default to its out argument. Every lookup result is
        // ignored and the method always returns true, so true does not mean that all names were
        // found.
        app.TryGetValue("MulPowerMove",	out values.m_MulPowerMove);
		app.TryGetValue("MulDecreaseRatio",	out values.m_MulDecreaseRatio);
		app.TryGetValue("MulSteerAbs",	out values.m_MulSteerAbs);

        // The gauge and instant boosters each use six keys: a duration and a multiplier for each
        // of levels 1 to 3.
        app.TryGetValue("DurationGaugeBoosterLv1",	out values.m_DurationGaugeBoosterLv1);
		app.TryGetValue("MulGaugeBoosterLv1",	out values.m_MulGaugeBoosterLv1);
        app.TryGetValue("DurationGaugeBoosterLv2", out values.m_DurationGaugeBoosterLv2);
		app.TryGetValue("MulGaugeBoosterLv2",	out values.m_MulGaugeBoosterLv2);
        app.TryGetValue("DurationGaugeBoosterLv3", out values.m_DurationGaugeBoosterLv3);
		app.TryGetValue("MulGaugeBoosterLv3",	out values.m_MulGaugeBoosterLv3);
		app.TryGetValue("MulNitroOilMastery",	out values.m_MulNitroOilMastery);
	    app.TryGetValue("ExcellentTime",	out values.m_ExcellentTime);
		app.TryGetValue("DurationStartUp",	out values.m_DurationStartUp);
		app.TryGetValue("MulWhenExcellent",	out values.m_MulWhenExcellent);
		app.TryGetValue("BaseTimeWhenFailed",	out values.m_BaseTimeWhenFailed);
		app.TryGetValue("AdditionalSpeedByStartBooster",	out values.m_AdditionalSpeedByStartBooster);
		app.TryGetValue("AdditionalAccelByExcellentStartBooster",	out values.m_AdditionalAccelByExcellentStartBooster);
		app.TryGetValue("AdditionalAccelByFailedStartBooster",	out values.m_AdditionalAccelByFailedStartBooster);
        app.TryGetValue("DurationInstantBoosterLv1", out values.m_DurationInstantBoosterLv1);
		app.TryGetValue("MulInstantBoosterLv1",	out values.m_MulInstantBoosterLv1);
        app.TryGetValue("DurationInstantBoosterLv2", out values.m_DurationInstantBoosterLv2);
		app.TryGetValue("MulInstantBoosterLv2",	out values.m_MulInstantBoosterLv2);
        app.TryGetValue("DurationInstantBoosterLv3", out values.m_DurationInstantBoosterLv3);
		app.TryGetValue("MulInstantBoosterLv3",	out values.m_MulInstantBoosterLv3);
		app.TryGetValue("DistanceActivateLastSpurt",	out values.m_DistanceActivateLastSpurt);
		app.TryGetValue("AdditionalSpeedByLastSpurt",	out values.m_AdditionalSpeedByLastSpurt);
		app.TryGetValue("AdditionalAccelByLastSpurt",	out values.m_AdditionalAccelByLastSpurt);
		app.TryGetValue("DurationLapBooster",	out values.m_DurationLapBooster);
		app.TryGetValue("AdditionalAccelByLapBooster",	out values.m_AdditionalAccelByLapBooster);
		app.TryGetValue("MulLapBoosterMastery",	out values.m_MulLapBoosterMastery);

		app.TryGetValue("DurationStopByMissile",	out values.m_DurationStopByMissile);
		
		app.TryGetValue("DurationSlowDownByHammer",	out values.m_DurationSlowDownByHammer); 
		app.TryGetValue("DurationStopByUpgradeHammer",	out values.m_DurationStopByUpgradeHammer); 
		app.TryGetValue("SlowDownPerSecByHammer",	out values.m_SlowDownPerSecByHammer); 
		app.TryGetValue("MinSpeedByHammer",	out values.m_MinSpeedByHammer); 

		app.TryGetValue("DurationSlowDownbyTurtle",	out values.m_DurationSlowDownbyTurtle); 
		app.TryGetValue("DurationSlowDownByUpgradeTurtle",	out values.m_DurationSlowDownByUpgradeTurtle); 
		app.TryGetValue("SlowDownPerSecByTurtle",	out values.m_SlowDownPerSecByTurtle); 
		app.TryGetValue("MinSpeedByTurtle",	out values.m_MinSpeedByTurtle); 
		app.TryGetValue("MinSpeedByUpgradeTurtle",	out values.m_MinSpeedByUpgradeTurtle); 
		app.TryGetValue("RadiusSlowDownByUpgradeTurtle",	out values.m_RadiusSlowDownByUpgradeTurtle); 
		app.TryGetValue("DurationSlowDownInRadiusOfUpgradeTurtle",	out values.m_DurationSlowDownInRadiusOfUpgradeTurtle); 

		app.TryGetValue("DurationSpeedUpByNitro",	out values.m_DurationSpeedUpByNitro); 
		// Key and field spellings differ in this group, for example Upgarade in this key and
		// Upgrade in the next; only the key text has to match the CSV.
		app.TryGetValue("DurationSpeedUpByUpgaradeNitro",	out values.m_DurationSpeedUpByUpgaradeNitro); 
		app.TryGetValue("AdditionalSpeedByNitro",	out values.m_AdditionalSpeedByNitro); 
		app.TryGetValue("AdditionalSpeedByUpgradeNitro",	out values.m_AdditionalSpeedByUpgaradeNitro); 

		app.TryGetValue("DistanceGateInSpawnByWarp",	out values.m_DistanceGateInSpawnByWarp); 
		app.TryGetValue("DistanceGateOutSpawnByWarp",	out values.m_DistanceGateOutSpawnByWarp); 
		app.TryGetValue("DistanceGateInSpawnByUpgradeWarp",	out values.m_DistanceGateInSpawnByUpgradeWarp); 
		app.TryGetValue("DistanceGateOutSpawnByUpgradeWarp",	out values.m_DistanceGateOutSpawnByUpgradeWarp); 
		app.TryGetValue("LifeTimeOfWarpGate",	out values.m_LifeTimeOfWarpGate); 
		app.TryGetValue("LifeTimeOfUpgradeWarpGate",	out values.m_LifeTimeOfUpgradeWarpGate); 

		app.TryGetValue("DurationSlowDownByBanana",	out values.m_DurationSlowDownByBanana); 
		app.TryGetValue("SlowDownPerSecByBanana",	out values.m_SlowDownPerSecByBanana); 
		app.TryGetValue("MinSpeedByBanana",	out values.m_MinSpeedByBanana); 

		app.TryGetValue("DurationSlowDownByThunder",	out values.m_DurationSlowDownByThunder); 
		app.TryGetValue("DurationStopByUpgradeThunder",	out values.m_DurationStopByUpgradeThunder); 
		app.TryGetValue("SlowDownPerSecByThunder",	out values.m_SlowDownPerSecByThunder); 
		app.TryGetValue("MinSpeedByThunder",	out values.m_MinSpeedByThunder); 

		app.TryGetValue("LifeTimeIceField",	out values.m_LifeTimeIceField); 
		app.TryGetValue("LifeTimeUpgradeIceField",	out values.m_LifeTimeUpgradeIceField); 
		app.TryGetValue("CapturedTimeIcePoly",	out values.m_CapturedTimeIcePoly);  
		app.TryGetValue("CapturedTimeIceCube",	out values.m_CapturedTimeIceCube); 

        return true;
	}

    /// <summary>
    /// Returns 0 for an unknown key, so a missing entry looks the same as a stored 0; use
    /// TryGetValue when the difference matters.
    /// </summary>
    public float GetValue(string _key)
    {
        float fValue = 0.0f;
        app.TryGetValue(_key, out fValue);
        return fValue;
    }

    /// <summary>
    /// bLoaded is set inside RegisterData, so a failed parse leaves it false and the next call
    /// tries again.
    /// </summary>
    protected override void LoadLocal()
    {
        if (bLoaded == true)
        {
            return;
        }

        TextAsset taSystemGuide = ZpLocalResource.GetCSVTextAsset("c_SkillValues");
        // The result is ignored here; success shows only through bLoaded.
        RegisterData("c_SkillValues", taSystemGuide.text);
    }

    protected override bool RegisterData(string _strFileName, string _strData)
    {
        ZpCSVParser csvParser = this.LoadFileRowCol(_strFileName, _strData);

        if (null == csvParser)
        {
            return false;
        }
        
        // Replacing app drops the values from any earlier load.
        app = new Dictionary<string, float>();

        // Row 0 is the header. Each row holds a key and then a value, and each is followed by a
        // dropped getTok(0). A repeated key makes app.Add throw.
        for (int i = 1; i < Info_Row; i++)
        {
            //Key
            string		key = csvParser.getTok(0);	csvParser.getTok(0);

            //Value
            float		value = float.Parse(csvParser.getTok(0), System.Globalization.CultureInfo.InvariantCulture);	csvParser.getTok(0);

            // value was parsed with the invariant culture, so a dot is always the decimal point
            // whatever the device locale, and a comma counts as a group separator: "1,5" becomes
            // 15.
            app.Add(key, value);
        }
        // Set even when the file has only a header row, which leaves app empty.
        bLoaded = true;

        return true;
    }

}
