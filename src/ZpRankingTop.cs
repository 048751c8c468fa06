/*
 * Lists ranking rows in a draggable panel: Initialize wraps each entry in a ZpParameter, and the
 * panel calls SetRankingContents to fill the row at each index.
 */
using UnityEngine;
using System.Collections.Generic;

using AldaRo;
public class ZpRankingTop : ZpPopupDialogBase
{
	public ZpUIDraggablePanelEx m_DragPanel;
	List<ZpParameter> m_RankingList = new List<ZpParameter>();
	void Awake()
	{
		Initialize( true );
	}

	public void setTitle( string _title )
	{
		m_LabelTitle.text = _title;
	}

	public void Initialize( KMRankList[] _rankList, int _length )
	{
		m_RankingList.Clear();
		// Only the first _length - 1 entries are shown: _length 10 gives indices 0 to 8. Each
		// row's highlight rank is 100000.
		_length -= 1;
		for( int i = 0; i < _length; ++i )
		{
			ZpParameter param = new ZpParameter( _rankList[i], 100000 );
			m_RankingList.Add( param );
		}

		m_DragPanel.Initialize( m_RankingList.Count, SetRankingContents, 0);
	}

	void SetRankingContents( ZpUIDraggablePanelEx.GridContents _Contents, int index )
	{
		_Contents.index = index;
		if ( _Contents.contents )
		{
			_Contents.contents.Initialize( m_RankingList[index] );
		}
	}

	protected override void Close()
	{
		base.Close();
	}
}
