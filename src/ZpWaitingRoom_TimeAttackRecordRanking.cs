using UnityEngine;
using System;
using System.Collections.Generic;
using AldaRo;

/// <summary>
/// Popup listing the top-ten time-attack records, always padded to ten rows.
/// </summary>
public class ZpWaitingRoom_TimeAttackRecordRanking : ZpPopupDialogBase
{
	public ZpUIDraggablePanelEx m_DragPanel;
	private List<ZpParameter>	m_RecordList = new List<ZpParameter>(); 
	
	void Awake()
	{
		Initialize(true);
		
		m_LabelTitle.text = ZpGlobals.s_ScriptCSVGlobalText.GetString("TimeAttack_TopRanker_Title");
	}
	
	
	public void Initialize(KMTimeAttackResult[] _recordList)
	{
		//! 받아온 기록들의 정보를 구조체에 넣고,
		//! List로 만들어 (기존의 구조체가 배열이기도 하며, 기록 갯수가 10개 미만일 수도 있으므로)
		//! 기록이 없는 순위는 빈 구조체로 채운다 ( -- : -- : -- 로 표시 )
		m_RecordList.Clear ();
		// Always ten rows. Ranks past the end of _recordList get an empty result, so the row shows
		// dashes instead of being dropped.
		for( int i = 0; i < 10; ++i )
		{
			// Row parameter layout is [rank starting at 1, result], and the list item reads them
			// by these positions.
			object[] objList = new object[]{ i+1, i < _recordList.Length ? _recordList[i] : new KMTimeAttackResult() };
			
			ZpParameter paramInput = new ZpParameter( objList );
			m_RecordList.Add( paramInput );
		}
		
		m_DragPanel.Initialize( m_RecordList.Count, SetRecordContents, 0 );
	}
	
	private void SetRecordContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		_Contents.index = index;
		
		if( _Contents.contents )
		{
			_Contents.contents.Initialize( m_RecordList[index] );
		}
	}
}
