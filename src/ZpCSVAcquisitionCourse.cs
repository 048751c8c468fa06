/*
 * Loads the item acquisition course table from a local CSV text asset into a dictionary keyed by
 * item type, and answers lookups from it. LoadLocal fetches the asset and passes its text to
 * RegisterData. RegisterData reads each record's type label, maps it to an enum value through
 * GetItemType, and reads the four course integers that follow it. Lookups go through TryGetValue,
 * and GetAcquisitionCourseData adds an error log when the key is missing.
 */
using UnityEngine;
using System.Collections.Generic;
using AldaRo;

public class ZpCSVAcquisitionCourse : ZpCSVLoadBase<Dictionary<int, tagItemAcquisitionCourse>>
{	
	static Dictionary<string, int> 		s_dicColumNameTable;
	
	public bool TryGetValue( int _Level, out tagItemAcquisitionCourse _outInfo )
	{	 
		bool tpReturn = app_.TryGetValue(_Level, out _outInfo);
		return tpReturn;
	}	

	public tagItemAcquisitionCourse GetAcquisitionCourseData(eAcquisitionItemType itemType)
    {
		tagItemAcquisitionCourse info;
		// The enum value is the key because RegisterData stores each row under (int)type. On a
		// miss the error is logged and the default value left in info is returned.
		bool bSuccess = TryGetValue((int)itemType, out info);
		if( !bSuccess ){
			Debug.LogError("Not found tagItemAcquisitionCourse data");
		}
		return info;
    }

	protected eAcquisitionItemType GetItemType(string typename)
	{
		eAcquisitionItemType itemType = eAcquisitionItemType.NONE;
		
		// Any label not listed here stays NONE.
		switch(typename)
		{
			case "제작 파츠":              itemType = eAcquisitionItemType.PARTS_MAKE;                 break;      
			case "일반 파츠":              itemType = eAcquisitionItemType.PARTS_NORMAL;               break;      
			case "캐릭터":                 itemType = eAcquisitionItemType.CHARACTER;                  break;      
			case "설계도":                 itemType = eAcquisitionItemType.RECIPE;                     break;      
			case "분해 재료":              itemType = eAcquisitionItemType.DISASSEMBLE_ELEMENTS;       break;      
			case "Play 재료":              itemType = eAcquisitionItemType.PLAY_ELEMENTS;              break;      
			case "S급 이상 합성 재료":      itemType = eAcquisitionItemType.S_CLASS_ASSEMBLE_ELEMENTS;  break;
			case "진화 재료":       itemType = eAcquisitionItemType.EVOLUTION_KITS;  break;
		}	
		
		return itemType;
	}
	

	protected override void LoadLocal()
	{
		// m_bComplate is set only after RegisterData finishes, so later calls skip the reload.
		if( m_bComplate )
		{
			return;
		}
		
		TextAsset tpFile = ZpLocalResource.GetCSVTextAsset("C_ItemAcquisitionCourse");
		RegisterData( "C_ItemAcquisitionCourse", tpFile.text );
	}
	
	
	protected override bool RegisterData( string _strFileName, string _strData )
	{
		ZpCSVParser tmpCSV = LoadFileRowCol(_strFileName, _strData );
		if( null == tmpCSV )
			return false;
		
		app_ = new Dictionary<int, tagItemAcquisitionCourse>();
		
		// getString and getInt step through the parsed cells in sequence, so the reads must follow
		// the table's column order: the label, then four course values.
		for( int tpNum = 1; tpNum < Info_Row; ++tpNum )
		{

			tagItemAcquisitionCourse tpInfo = new tagItemAcquisitionCourse();
			
			tpInfo.typename = tmpCSV.getString();
			tpInfo.type = GetItemType( tpInfo.typename );

			tpInfo.arr_Course = new int[ 4 ];
			tpInfo.arr_Course[0] = tmpCSV.getInt();
			tpInfo.arr_Course[1] = tmpCSV.getInt();
			tpInfo.arr_Course[2] = tmpCSV.getInt();
			tpInfo.arr_Course[3] = tmpCSV.getInt();
			
			// Dictionary.Add throws on a duplicate key, so each label may appear only once. Any
			// two unrecognized labels both map to NONE and collide.
			app_.Add((int)tpInfo.type, tpInfo);
		}
		
		m_bComplate = true;
		
		return true;
	}
}
