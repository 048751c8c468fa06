/*
 * Groups the skill item IDs of a local CSV by class, building one ID list per class value. Callers
 * fetch a class's list through GetSkillItemListForClass.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpCSVAffectGachaInfo : ZpCSVLoadBase<Dictionary<int, List<int>>>
{
	public List<int> GetSkillItemListForClass( int class_ )
	{
		// The indexer throws KeyNotFoundException for a class with no rows. It returns the stored
		// list itself, so any change the caller makes alters the table.
		return app_[class_];
	}

	protected override void LoadLocal()
	{
		if( m_bComplate )
		{
			return;
		}
		
		TextAsset tpFile;
		
		tpFile = ZpLocalResource.GetCSVTextAsset(	"cs_AffectGachaInfo" );
		RegisterData(	"cs_AffectGachaInfo", tpFile.text );
	}
	
	protected override bool RegisterData( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
		
		app_ = new Dictionary<int, List<int>>();
		
		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{
			int ID = tmpCSV.getInt();
            int Class = tmpCSV.getInt();
            // Read so the parser moves past this column; it is not stored.
            int GachaRating = tmpCSV.getInt();

			// Class별로 Dictionary<int, List<int>> 히스토그램을 작성한다.
			if( !app_.ContainsKey(Class) ){
				List<int> tpIDList = new List<int>();
				app_.Add(Class, tpIDList);
			}
			app_[Class].Add(ID);
		}
		
		m_bComplate = true;
		
		return true;
	}
}
