/*
 * Loads the cs_MagicPoint CSV into a list of magic point entries kept in file order.
 */
using System.Collections.Generic;
using UnityEngine;


public class ZpCSVMagicPointInfo : ZpCSVLoadBase< List<tagMagicPointInfo> >
{
	public ZpCSVMagicPointInfo()	{	}

    /// <summary>
    /// Returns the live list, so callers that change it change the loaded table.
    /// </summary>
    public List<tagMagicPointInfo> GetMagicPointInfoList() { return app; }
	
    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
		if( isLoad == true )            return;

        TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_MagicPoint");

		RegisterData( "cs_MagicPoint", asset.text );                
    }
    
    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        app = new List<tagMagicPointInfo>();

        for (int i=1; i<Info_Row; ++i)
        {
			tagMagicPointInfo tagLocalData;
			tagLocalData = new tagMagicPointInfo();
        
			// Each row begins with a text field and has a second integer after the point value.
			// Both are read only to move the parser past them.
			csvParserLocal.getString();        
			tagLocalData.nMagicPoint			= csvParserLocal.getInt();
			csvParserLocal.getInt();
			tagLocalData.strImgName				= csvParserLocal.getString();	
			tagLocalData.strDesc				= csvParserLocal.getString();	

			app.Add(tagLocalData);
        }

        isLoad = true;

        return true;
    }
}   //end of Class : ZpCSVMagicPointInfo
