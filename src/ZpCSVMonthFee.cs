using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <para> [기능 설명] 월정액 정보 테이블 </para>
/// </summary>
public class ZpCSVMonthFee : ZpCSVLoadBase<Dictionary<int , tagMonthFreeInfo>>
{
    public ZpCSVMonthFee() { }

	/// <summary>
	/// Returns the ID of the first data row. An empty table makes the indexer throw.
	/// </summary>
	public int OnProductID()
	{
		return app[1].ID;
	}

	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
    {
		if( isLoad == true )            return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_MonthFee");
		
		RegisterData( "cs_MonthFee", asset.text );                
    }

    protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
    {
        ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
        if(csvParserLocal == null)
        {
            return false;
        }

        app = new Dictionary<int, tagMonthFreeInfo>();

        for (int i=1; i<Info_Row; ++i)
        {
			tagMonthFreeInfo	info;
			info = new tagMonthFreeInfo();
        
			info.ID	= csvParserLocal.getInt();		// (일련 번호)    column    1 
			info.s_PayDay = csvParserLocal.getString();
			info.s_ItemIndex = csvParserLocal.getString();

			info.i_Quantity = csvParserLocal.getInt();

			// Keying by i means duplicate IDs in the file never collide.
			app.Add(i, info);
        }

        isLoad = true;
        return true;
    }
}
