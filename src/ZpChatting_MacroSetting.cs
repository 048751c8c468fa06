/*
 * The popup where custom macro slots are edited, with one row per slot up to the constant-table
 * maximum, placed 80 units apart going down. m_macroTextList keeps the last known text of each
 * slot in slot order. Rows are created once and then re-initialized. The "ChangeMacroMessage" and
 * "DeleteMacro" listeners keep that list current with changes broadcast from rows. On close, each
 * row is compared against the list and changed rows broadcast their new text; Close then hides the
 * popup instead of destroying it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpChatting_MacroSetting : ZpPopupDialogBase
{
	public GameObject list_parent;
	public UIDraggablePanel drag_panel;
	
	// 매크로 설정창 그리드 아이템 리스트
	List<ZpChatting_MscroSettingGridItem> m_macroList;
	
	// 텍스트 편집 창을 열 때 초기화해주는 값.
	// 마지막에 팝업 창이 닫힐 때 몇 개가 저장되어 있는지 판단할 때 사용
	List<string> m_macroTextList;
	
	const float GridDistance = -80.0f;
	#region // private Override MonoBehaviour functions
	void Awake() 
	{
		base.Initialize( true );
		ZpEventListener.AddListener( "AddMacroSettingItem", this );
		ZpEventListener.AddListener( "ChangeMacroMessage", this );
		ZpEventListener.AddListener( "DeleteMacro", this );
		
		// Init repeats these checks, so whichever runs first creates the lists.
		if( m_macroList == null )
		{
			m_macroList = new List<ZpChatting_MscroSettingGridItem>();
		}
		
		if( m_macroTextList == null )
		{
			m_macroTextList = new List<string>();
		}
				
		m_LabelTitle.text = string.Format( ZpGlobalText.Instance.GetString( "MacroAddButton" ), string.Empty );
		NGUITools.SetActiveSelf( gameObject, false );	
	}
	#endregion
	
	
	public void Init( GameObject _obj = null )
	{
		if( m_macroList == null )
		{
			m_macroList = new List<ZpChatting_MscroSettingGridItem>();
		}
		
		if( m_macroTextList == null )
		{
			m_macroTextList = new List<string>();
		}
		
		int nMaxMacroCount = (int)(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "MacroCostumeTextMaxNum" ));
		
		// Only slots past the existing rows are created, so repeat calls keep the rows already
		// there.
		if( m_macroList.Count < nMaxMacroCount )
		{
			for( int i = m_macroList.Count; i < nMaxMacroCount; i++ )
			{
				AddMacroSettingItem( i, string.Empty );
			}	
		}
		
		m_objSelected = _obj;
	}
	
	public override bool PressButton_Close ()
	{
		// 변경된 매크로는 바로 반영
		if( base.PressButton_Close () )
		{			
			for( int i = 0; i < m_macroList.Count; i++ )
			{			
				// Rows with no recorded text are not compared and broadcast nothing.
				if( i < m_macroTextList.Count )
				{
					if( m_macroList[i].IsChanged( m_macroTextList[i] ) )
					{
						m_macroList[i].ChangeMessage();
					}	
				}
			}
			return true;
		}
		return false;		
	}
	
	protected override void Close()
	{	
		ResetPanelPosition();	
		NGUITools.SetActiveSelf( gameObject, false );
		EnableButton();
	}

	#region Method(public)
	/// <summary>
	/// An index below the row count re-initializes that row. Otherwise a new row is loaded at y =
	/// -80 × idx, so slot 3 sits at -240. The text list is written at idx, or appended when idx is
	/// past its end.
	/// </summary>
	public void AddMacroSettingItem( int idx, string text )
	{
		if( m_macroList != null )
		{
			if( m_macroList.Count > idx )
			{
				m_macroList[idx].Init( idx, text );
			}
			else
			{
				GameObject obj = zpPrefabLoadUtil.PrefabLoad( list_parent, zpPrefabLoadUtil.kPathGridContents+ "PrefabCustomMacroSettingGridItem" );
				obj.transform.localPosition = new Vector3( 0, GridDistance * idx, 0 );
				ZpChatting_MscroSettingGridItem item = obj.GetComponent<ZpChatting_MscroSettingGridItem>();
				if( item != null )
				{
					item.Init( idx, text );
					m_macroList.Add( item );
				}				
			}
			if( idx < m_macroTextList.Count )
			{
				m_macroTextList[idx] = text;
			}
			else
			{
				m_macroTextList.Add( text );
			}
		}
	}
	
	public void RemoveAllMacroSettingGridItem()
	{
		foreach( ZpChatting_MscroSettingGridItem item in m_macroList )
		{
			// Rows are blanked rather than destroyed; passing -1 keeps each row's slot index.
			item.Init( -1, string.Empty );
		}
		ResetPanelPosition();
	}
	
	void ChangeMacroMessage( int _nIndex, string _strText )
	{
		// Appending keeps slot order only when the index equals the current list length.
		if( _nIndex < m_macroTextList.Count )
		{
			m_macroTextList[_nIndex] = _strText;
		}
		else
		{
			m_macroTextList.Add( _strText );			
		}
	}
	
	void DeleteMacro( int _nIndex )
	{
		if( _nIndex < m_macroTextList.Count )
		{			
			m_macroTextList[_nIndex] = string.Empty;
		}
		else
		{
			m_macroTextList.Add( string.Empty );			
		}
	}
	#endregion
	
	void ResetPanelPosition()
	{
		drag_panel.ResetPositionAndDragAmount();		
	}
}
