/*
 * Loads the c_magicboxGoodsList CSV into a map from day count to goods ID, read through
 * TryGetValue after LoadLocal or RegisterData has filled it.
 */
using UnityEngine;
using System.Collections.Generic;


public class ZpCSVMagicBoxGoodsListInfo : ZpCSVLoadBase<Dictionary<int, int>>
{
	public ZpCSVMagicBoxGoodsListInfo()	{ }
	
	public bool TryGetValue(int _iDayCount, out int _nGoodsID )
	{
		// Returns false and sets _nGoodsID to 0 when the day count has no row.
		return app.TryGetValue(_iDayCount, out _nGoodsID );
	}
	
    protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
		if( isLoad == true )            return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("c_magicboxGoodsList");
		
		RegisterData( "c_magicboxGoodsList", asset.text );                
    }
    
	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }
        
        app = new Dictionary<int, int>();

        // Each row keeps columns 1 and 3 and drops 2 and 4. A repeated day count makes Add throw
        // and leaves isLoad false.
        for (int i=1; i<Info_Row; ++i)
        {
            int nDayCount = int.Parse( csvParserLocal.getTok(0));                                             // column 1
			csvParserLocal.getTok(0);                 			// column 2
            int nGoodsId = int.Parse( csvParserLocal.getTok(0) );                                             // column 3
			csvParserLocal.getTok(0);                 			// column 4

            app.Add( nDayCount , nGoodsId );
        }

        isLoad = true;

		return true;
    }
}
