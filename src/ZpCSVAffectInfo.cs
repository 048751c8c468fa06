/*
 * Loads affect display info from a local CSV into a dictionary keyed by integer affect type: name,
 * text, icon names and use-item type. Each lookup has an int overload and a PARTS_FUNC overload;
 * the PARTS_FUNC one casts to int and delegates, so both key spaces must match. GetDataList
 * filters and sorts entries by use-item type. GetSkillList and GetDataListKeys return unfiltered
 * copies.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpCSVAffectInfo : ZpCSVLoadBase<Dictionary<int, tagAffectInfo>>
{
	public bool TryGetValue( int type, out tagAffectInfo info )
	{
		return app_.TryGetValue(type, out info);
	}

	public bool TryGetValue( PARTS_FUNC type, out tagAffectInfo info )
	{
		return TryGetValue((int)type, out info);
	}

	public string GetSkillNameForAffectType( int affect_type )
	{
		// A missing key logs an error and returns an empty string. The icon lookup below follows
		// the same pattern.
		if( app_.ContainsKey(affect_type) )
		{
			return app_[affect_type].Name;
		}
		else
		{
			Debug.LogError("Not Found Contain Key : "+affect_type);
		}
		
		return string.Empty;
	}

	public string GetSkillNameForAffectType( PARTS_FUNC affect_type )
	{
		return GetSkillNameForAffectType((int)affect_type);
	}

	public string GetBigIconNameForAffectType( int affect_type )
	{
		if( app_.ContainsKey(affect_type) )
		{
			return app_[affect_type].IconName_big;
		}
		else
		{
			Debug.LogError("Not Found Contain Key : "+affect_type);
		}
		
		return string.Empty;
	}

	public string GetBigIconNameForAffectType( PARTS_FUNC affect_type )
	{
		return GetBigIconNameForAffectType((int)affect_type);
	}
	
	protected override void LoadLocal()
	{
		if( m_bComplate )
		{
			return;
		}
		
		TextAsset tpFile;
		
		tpFile = ZpLocalResource.GetCSVTextAsset(	"c_AffectInfo" );
		RegisterData(	"c_AffectInfo", tpFile.text );
	}
	
	
	protected override bool RegisterData( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
		
		app_ = new Dictionary<int, tagAffectInfo>();
		
		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{
			tagAffectInfo tpInfo = new tagAffectInfo();
			
			tpInfo.AffectType = tmpCSV.getInt();
			tpInfo.AffectUseItemType = tmpCSV.getInt();
			tpInfo.Name = tmpCSV.getString();
			tpInfo.Text = tmpCSV.getString();
			tpInfo.IconName_big = tmpCSV.getString();
			tpInfo.IconName_small = tmpCSV.getString();
					
			// A repeated AffectType makes Dictionary.Add throw, which ends the load before
			// m_bComplate is set.
			app_.Add( tpInfo.AffectType, tpInfo);
		}
		
		m_bComplate = true;
		
		return true;
	}


	public List<int> GetDataListKeys()
	{
		// Returns a copy, so the caller can change it without touching the table.
		return new List<int>(app_.Keys);	
	}

	
	public List<tagAffectInfo> GetDataList(eAffectUseItemType type=eAffectUseItemType.ALL)
	{
		List<tagAffectInfo> list = new List<tagAffectInfo>();
		
		foreach( tagAffectInfo i in app_.Values )
		{
			// The match is exact. The default ALL is compared like any other code, so it selects
			// only rows stored with ALL's numeric value, not every row.
			if( i.AffectUseItemType == (int)type )
			{
				list.Add(i);	
			}
		}
		
		// Sorts ascending by AffectType, because the order of dictionary values is not a defined
		// sort.
		list.Sort( (tagAffectInfo lSkill, tagAffectInfo rSkill) => {
				return lSkill.AffectType.CompareTo(rSkill.AffectType);
			}
		);
		
		return list;
	}
	
	public List<tagAffectInfo> GetSkillList()
	{
		// Returns an unfiltered, unsorted copy of all entries.
		return new List<tagAffectInfo>(app_.Values);
	}
}
