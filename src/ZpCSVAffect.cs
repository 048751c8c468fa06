/*
 * Loads two local CSV tables of affects and answers queries across both. The first holds per-type
 * definitions keyed by PARTS_FUNC in app_. The second holds per-ID values keyed by affect ID in
 * m_dicAffectValue. An affect ID carries its type in the hundreds, so ID-based queries first
 * derive the type with GetAffectTypeFromAffectID and then read the definition, while value queries
 * use the ID directly. Both tables keep only rows whose type lies between 1 and 48.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using AldaRo;


public class ZpCSVAffect : ZpCSVLoadBase<Dictionary<PARTS_FUNC, tagAffect>>
{
	/// <summary>
	/// Values keyed by the full affect ID. RegisterAffectValue fills this, so it is null until
	/// LoadLocal has run.
	/// </summary>
	Dictionary<int, tagAffectValue>     m_dicAffectValue;


	/// <summary>
	/// For example, type 7 gives ID 700.
	/// </summary>
	public int GetAffectIDFromAffectType( int _nAffectType )
	{
		return _nAffectType * 100;
	}
	
	/// <summary>
	/// Integer division drops the last two digits, so IDs 700 through 799 all resolve to type 7.
	/// </summary>
	public PARTS_FUNC GetAffectTypeFromAffectID( int _nAffectID )
	{
		return (PARTS_FUNC)(_nAffectID / 100);
	}
	
	public bool TryGetAffect( int _nAffectID, out tagAffect _affect )
	{
		return this.app_.TryGetValue( GetAffectTypeFromAffectID(_nAffectID), out _affect );
	}
	
	public bool TryGetAffectValue( int _nAffectID, out tagAffectValue _affectValue )
	{
		return m_dicAffectValue.TryGetValue( _nAffectID, out _affectValue );
	}

    public bool IsContainAffectID( int _nAffectID )
    {
        return m_dicAffectValue.ContainsKey(_nAffectID);
    }

    /// <summary>
    /// Uses the skill's SkillID as an affect ID. A null skill counts as absent.
    /// </summary>
    public bool IsContainAffectID(KMSkillInfo _skillInfo)
    {
        if (_skillInfo != null)
            return IsContainAffectID(_skillInfo.SkillID);

        return false;
    }

	// 어디 모드에서 쓸 수 있는가
	public int GetAffectGameModeForID( int _nAffectID )
	{
		// Returns -1 and logs an error on a miss, whereas GetGameModeTypeForAffectType returns 0
		// without logging.
		PARTS_FUNC tpPartsType = GetAffectTypeFromAffectID( _nAffectID );
		
		if( this.app_.ContainsKey(tpPartsType) )
		{
			return this.app_[tpPartsType].GameMode;
		}
		else
		{
			Debug.LogError("Not Found Contain Key : "+_nAffectID);
		}
		
		return -1;
	}
	
	public int GetGameModeTypeForAffectType( PARTS_FUNC _affectType )
	{
		int tpGameMode = 0;
		
		if( this.app_.ContainsKey(_affectType) )
		{
			tpGameMode = this.app_[_affectType].GameMode;
		}
				
		return tpGameMode;
	}
	
	public float GetAffectValue( int _nAffectID )
	{
		// Returns 0 for an unknown ID.
		if( this.m_dicAffectValue.ContainsKey(_nAffectID) )
		{
			return this.m_dicAffectValue[_nAffectID].Value;
		}  
		
		return 0.0f;
	}
	
	public string GetAffectValueNotiForID( int _nAffectID )
	{
		if( this.m_dicAffectValue.ContainsKey(_nAffectID) )
		{
			PARTS_FUNC tpPartsType = GetAffectTypeFromAffectID(_nAffectID);
			
			if( this.app_.ContainsKey(tpPartsType) )
			{
				// Builds the value converted by ZpUtility.ConvertToString followed by the type's
				// Notify suffix, so a value of 15 with a "%" suffix gives "15%". Both the ID and
				// its derived type must be known; otherwise a warning is logged and an empty
				// string returned.
				return ZpUtility.ConvertToString(this.m_dicAffectValue[_nAffectID].Value)+this.app_[tpPartsType].Notify;
			}
		}

		Debug.LogWarning("Not found Contain Key : "+_nAffectID);
		
		return string.Empty;
	}

	public string GetAffectItemNameForID( int _nAffectID )
	{
		PARTS_FUNC tpPartsType = GetAffectTypeFromAffectID(_nAffectID);

		if( this.app_.ContainsKey(tpPartsType) )
		{
			return this.app_[tpPartsType].Name;
		}

		Debug.LogWarning("Not found Contain Key : "+_nAffectID);
		
		return string.Empty;
	}

	
	public tagAffect.CALCULATE_METHOD GetCalculateMethod( PARTS_FUNC _nAffectType )
	{
		// Unknown types default to PERCENT, the same fallback used for an unrecognized symbol
		// while parsing.
		tagAffect.CALCULATE_METHOD tpMethod = tagAffect.CALCULATE_METHOD.PERCENT;
		
		if( this.app_.ContainsKey(_nAffectType) )
		{
			tpMethod = this.app_[_nAffectType].CalculateMethod;
		}
		
		return tpMethod;
	}

	protected override void LoadLocal()
	{
		if( m_bComplate )
		{
			return;
		}
		
		// Both tables reload on each call until m_bComplate is set, and only RegisterData sets it.
		TextAsset tpFile;
		
		tpFile = ZpLocalResource.GetCSVTextAsset(	"cs_Affect" );
		RegisterData(	"cs_Affect", tpFile.text );
		
		tpFile = ZpLocalResource.GetCSVTextAsset(	"cs_AffectValue" );
		RegisterAffectValue(	"cs_AffectValue", tpFile.text );
	}
	
	
	protected override bool RegisterData( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
        
		app_ = new Dictionary<PARTS_FUNC, tagAffect>();
		
		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{
			tagAffect tpInfo = new tagAffect();
			
			// Columns are read in fixed order: type, name, game type, mode, rule, calculation
			// symbol and notify text.
			int tpAffectType = tmpCSV.getInt();
			tpInfo.AffectType = (PARTS_FUNC)tpAffectType;
			tpInfo.Name = tmpCSV.getString();
			tpInfo.GameType = tmpCSV.getInt();
			tpInfo.GameMode = tmpCSV.getInt();
			tpInfo.GameRule = tmpCSV.getInt();
			string tpCalculate = tmpCSV.getString();
			// "%" selects PERCENT and "+" selects ADDITION. Any other symbol logs an error and
			// falls back to PERCENT.
			if( tpCalculate == "%" )
			{
				tpInfo.CalculateMethod = tagAffect.CALCULATE_METHOD.PERCENT;
			}
			else if( tpCalculate == "+" )
			{
				tpInfo.CalculateMethod = tagAffect.CALCULATE_METHOD.ADDITION;
			}
			else
			{
				Debug.LogError("Affect calculate method was wrong");
				tpInfo.CalculateMethod = tagAffect.CALCULATE_METHOD.PERCENT;
			}
			
			tpInfo.Notify = tmpCSV.getString();

			// Rows outside 1..48 are still read, which keeps the parser aligned, but are not
			// stored. A type repeated inside the range makes Dictionary.Add throw.
			if( 0 < tpAffectType && 49 > tpAffectType ){
				app_.Add(tpInfo.AffectType, tpInfo);	
			}
		}
		
		m_bComplate = true;
		
		return true;
	}
	
	private bool RegisterAffectValue( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
		
		m_dicAffectValue = new Dictionary<int, tagAffectValue>();

		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{
			tagAffectValue tpInfo = new tagAffectValue();
				
			tpInfo.AffectID = tmpCSV.getInt();
			
			int tpAffectType = tmpCSV.getInt();
			tpInfo.AffectType = (PARTS_FUNC)tpAffectType;
			
			// float.Parse uses the invariant culture's decimal separator.
			tpInfo.Value = float.Parse(tmpCSV.getString(), CultureInfo.InvariantCulture);
			tpInfo.UpgradePlusValue = float.Parse(tmpCSV.getString(), CultureInfo.InvariantCulture);

			// Applies the same 1..48 filter. A repeated AffectID logs an error and keeps the first
			// row.
			if( 0 < tpAffectType && 49 > tpAffectType ){
				if( false == m_dicAffectValue.ContainsKey(tpInfo.AffectID) )
				{
					m_dicAffectValue.Add(tpInfo.AffectID, tpInfo);
				}
				else
				{
					Debug.LogError("Affect ID duplicated - "+tpInfo.AffectID);
				}	
			}
		}

		return true;
	}
}
