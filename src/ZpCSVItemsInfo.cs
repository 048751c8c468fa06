using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// <para> [기능 설명] 아이템 정보 테이블 </para>
/// </summary>
public class tagItemsInfo
{
	public int m_nId;				// 인덱스 번호
	public int m_nTargetItemId;		// 타겟 아이템 번호
	public int m_nQuantity;			// 갯수
}

/// <summary>
/// Item list entries keyed by m_nId. Each row holds three integer columns, and a repeated ID makes
/// Add throw.
/// </summary>
public class ZpCSVItemsInfo : ZpCSVLoadBase<Dictionary<int, tagItemsInfo>>
{
	public ZpCSVItemsInfo()	{ }
	
	/// <summary>
	/// Returns false and a null info for an unknown key.
	/// </summary>
	public bool TryGetValue(int key, out tagItemsInfo info )
	{
		return app.TryGetValue(key, out info );
	}
	
	protected override void LoadLocal()                                         // 로컬의 데이터 초기화 수행
	{
		if( isLoad == true )            return;
		
		TextAsset asset = ZpLocalResource.GetCSVTextAsset("cs_Items");
		
		RegisterData( "cs_Items", asset.text );                
	}
	
	protected override bool RegisterData(string _strFileName, string _strData)    // CSV파일로 부터 데이터를 입력(파일을 로드 하지 않고 데이터만 입력함)
	{
		ZpCSVParser csvParserLocal = LoadFileRowCol(_strFileName, _strData);
		if (csvParserLocal == null)
		{
			return false;
		}
		
		app = new Dictionary<int, tagItemsInfo>();
		
		for (int i = 1; i < Info_Row; i++)
		{
			tagItemsInfo tagLocalData = new tagItemsInfo();
			
			tagLocalData.m_nId					= csvParserLocal.getInt();		// Column - 1:번호
			tagLocalData.m_nTargetItemId		= csvParserLocal.getInt();		// Column - 2:타겟 인덱스 번호
			tagLocalData.m_nQuantity			= csvParserLocal.getInt();		// Column - 3:갯수
			
			app.Add(tagLocalData.m_nId, tagLocalData);
		}
		
		isLoad = true;
		
		return true;
	}
}
