/*
 * Builds the chat macro button grid, with custom macros from PlayerPrefs first and localized
 * default macros after. Three structures are kept in step: custom_macro_list maps each slot to its
 * text, with an empty string for a free slot; custom_macro_count counts the non-empty slots;
 * macro_button_list holds the spawned buttons. Listeners are registered under event names that
 * match this class's methods. A button press broadcasts "SetMacroText" with the macro text, while
 * edits and deletions update the dictionary, PlayerPrefs and the grid. After each change,
 * RefreshMacroButtonList re-binds the existing buttons in grid order, customs before defaults.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZpChatting_Macro : MonoBehaviour
{
	public UIDraggablePanel drag_panel;
	public ZpChatting_MacroSetting	Macro_Setting;
	public UILabel	txt_add_macro;
	
	UIGrid  m_Grid;
	/// <summary>
	/// Number of default macros, read once from the constant table; their texts use the keys
	/// "MacroTextDefault0" upward.
	/// </summary>
	int default_macro_count;
	int custom_macro_count;
	
	List<string> default_macro_list;	
	/// <summary>
	/// Keyed by slot number from 0 up to the configured maximum; every slot gets an entry at
	/// startup, even an empty one.
	/// </summary>
	Dictionary<int, string> custom_macro_list;
	
	List<ZpChatting_MacroGridButton>	macro_button_list;

	#region // private Override MonoBehaviour functions

	void Awake() 
	{
		m_Grid = drag_panel.GetComponentInChildren<UIGrid>();
		
		custom_macro_list	= new Dictionary<int, string>();
		default_macro_list	= new List<string>();
		macro_button_list	= new List<ZpChatting_MacroGridButton>();
		
		default_macro_count = (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("MacroTextDefaultNum");
		
		txt_add_macro.text = string.Format( ZpGlobalText.Instance.GetString( "MacroAddButton" ), "+" );
		AddEventListener();		
		NGUITools.SetActiveSelf( Macro_Setting.gameObject, true );
	}

	void Start() 
	{
		Macro_Setting.Init();
		InitMacroButtonsList();
	}
	#endregion

	void AddEventListener()
	{
		ZpEventListener.AddListener( "PressButtonCustomMacro", this );
		ZpEventListener.AddListener( "PressButtonDefaultMacro", this );
		ZpEventListener.AddListener( "SetActiveMacroSetting", this );
		ZpEventListener.AddListener( "ChangeMacroMessage", this );
		ZpEventListener.AddListener( "DeleteMacro", this );
	}
	
	
	/// <summary>
	/// Customs are created before defaults so they come first among the grid children, the order
	/// RefreshMacroButtonList and DeleteAllCustomMacro rely on.
	/// </summary>
	void InitMacroButtonsList()
	{
		// custom
		InitCustomMacroList();
		
		// default
		InitDefaultMacroList();	
		
		// grid reposition
		m_Grid.Reposition();
	}
	
	void InitDefaultMacroList()
	{
		for( int i = 0; i < default_macro_count; i++ )
		{
			default_macro_list.Add( ZpGlobalText.Instance.GetString( "MacroTextDefault" + i ) );
			AddGridItemMacroButton( i, true, default_macro_list[i] );
		}
	}
	
	void InitCustomMacroList()
	{
		// Every slot up to this maximum is read and handed to the setting popup, filled or not, so
		// the popup has one row per slot.
		int nMaxCustomMacroCount = (int)(ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue( "MacroCostumeTextMaxNum" ));
		
		for( int i = 0; i < nMaxCustomMacroCount; i++ )
		{
			string macro = ZpUIHelper.GetPlayerPrefbsToIncoding( kNamePlayerPrefsMacroName + i );
			
			Macro_Setting.AddMacroSettingItem( i, macro );
						
			// The slot is stored even when empty so later lookups by slot number find a key; only
			// non-empty texts get a grid button and raise the count.
			custom_macro_list.Add( i, macro );
			if( !string.IsNullOrEmpty( macro ) )
			{
				AddGridItemMacroButton( i, false, macro );
				custom_macro_count ++;
			}
		}
		
		PlayerPrefs.SetInt( kNamePlayerPrefsMacroCount, custom_macro_count );
	}
	
	void PressButtonCustomMacro( int _nIndex )
	{
		// The index is the button's Macro_Idx, which for custom buttons is the slot number, not
		// the grid position.
		ZpEventListener.Broadcast( "SetMacroText", custom_macro_list[_nIndex] );
	}
	
	void PressButtonDefaultMacro( int _nIndex )
	{
		// Default text is read again from the localized table, not from default_macro_list.
		ZpEventListener.Broadcast( "SetMacroText", ZpGlobalText.Instance.GetString( "MacroTextDefault" + _nIndex ) );
	}
	
	void PressButtonAddMacroMessage( GameObject _obj )
	{
		SetActiveMacroSetting( _obj );
	}
		
	void AddGridItemMacroButton( int macro_index, bool is_default_macro, string text )
	{
		// New buttons are added as grid children; their on-screen position comes from the next
		// Reposition.
		GameObject obj = zpPrefabLoadUtil.PrefabLoad( m_Grid.gameObject, zpPrefabLoadUtil.kPathGridContents+"prefabGridChattingMacroButton" );
		
		ZpChatting_MacroGridButton gridbutton	= obj.GetComponent<ZpChatting_MacroGridButton>();
		gridbutton.Init( macro_index, is_default_macro, text );
		macro_button_list.Add( gridbutton );		
	}
	
	/// <summary>
	/// Editing an empty slot, or one not yet in the dictionary, adds a button and raises the count.
	/// Editing a filled slot only replaces its text. In every case the text is saved to PlayerPrefs
	/// and the buttons are re-bound.
	/// </summary>
	void ChangeMacroMessage( int macro_idx, string text )
	{
		if( custom_macro_list.ContainsKey( macro_idx ) )
		{
			if( custom_macro_list[macro_idx] == string.Empty )
			{
				AddGridItemMacroButton( macro_idx, false, text );
				custom_macro_count ++;	
			}
			custom_macro_list[macro_idx] = text;
		}
		else
		{
			AddGridItemMacroButton( macro_idx, false, text );
			custom_macro_list.Add( macro_idx, text );
			custom_macro_count ++;
		}
		ZpUIHelper.SetPlayerPrefbsToIncoding( kNamePlayerPrefsMacroName + macro_idx, text );		
		RefreshMacroButtonList();
	}
	
	void DeleteMacro( int _nIndex )
	{
		// With no custom macros, nothing is removed from the dictionary, PlayerPrefs or the grid.
		if( custom_macro_count < 1 )
		{
			return;
		}
		
		// 커스텀 리스트 데이터 삭제
		if( custom_macro_list.ContainsKey( _nIndex ) )
		{
			custom_macro_list[_nIndex] = string.Empty;
			custom_macro_count --;
		}
		
		// 플레이어 프랩스에서 지우기		
		PlayerPrefs.DeleteKey( kNamePlayerPrefsMacroName + _nIndex.ToString() );
		PlayerPrefs.SetInt( kNamePlayerPrefsMacroCount, custom_macro_count );		
		
		// 그리드 표시 버튼 지우기
		if( _nIndex >= macro_button_list.Count )
		{
			// A slot number can be past the end of the button list, so it is clamped to the last
			// button. The remaining buttons get their texts again from RefreshMacroButtonList.
			_nIndex = macro_button_list.Count -1;
		}
		
		// Deactivating first hides the button at once and drops it from GetComponentsInChildren,
		// because Destroy takes effect only at frame end.
		NGUITools.SetActiveSelf( macro_button_list[_nIndex].gameObject, false );
		Destroy( macro_button_list[_nIndex].gameObject );
		
		macro_button_list.RemoveAt( _nIndex );

		// 위치 재정렬
		RefreshMacroButtonList();
	}
	
	void DeleteAllCustomMacro()
	{
		// Slots are addressed as 0 up to Count minus 1, the keys InitCustomMacroList creates.
		for( int i = 0; i < custom_macro_list.Count; i++ )
		{
			custom_macro_list[i] = string.Empty;
			PlayerPrefs.DeleteKey( kNamePlayerPrefsMacroName + i.ToString() );
		}
		// 설정창 전체 지우기
		Macro_Setting.RemoveAllMacroSettingGridItem();
		
		GameObject obj;
		
		// 그리드 전체 지우기
		for( int i = 0; i < custom_macro_count; i++ )
		{			
			// Custom buttons are the first custom_macro_count children. Destroyed children stay in
			// the hierarchy until frame end, so GetChild(i) still sees them and the indexes do not
			// shift.
			obj = m_Grid.transform.GetChild( i ).gameObject;
			NGUITools.SetActiveSelf( obj, false );
			macro_button_list.Remove( obj.GetComponent<ZpChatting_MacroGridButton>() );
			Destroy( obj );
		}
		custom_macro_count = 0;
		PlayerPrefs.SetInt( kNamePlayerPrefsMacroCount, custom_macro_count );
		
		RefreshMacroButtonList();
	}
	
	void RefreshMacroButtonList()
	{
		// Only active buttons are returned, so buttons deactivated during a deletion are skipped.
		ZpChatting_MacroGridButton[] array = m_Grid.GetComponentsInChildren<ZpChatting_MacroGridButton>();
		
		string[] strMacroArray;
		int[] nIndex;
		GetCustomMacroTextList( out strMacroArray, out nIndex );
		int nCount = 0;
		for( int i = 0; i < array.Length; i++ )
		{			
			// 원래 그리드 리스트를 넘어서면
			if( nCount >= macro_button_list.Count )
			{
				// Positions past macro_button_list's length are leftover objects and are removed.
				NGUITools.SetActiveSelf( array[i].gameObject, false );
				Destroy( array[i].gameObject );
			}
			else if( nCount < custom_macro_count )	// 커스텀 인덱스
			{
				// The first custom_macro_count positions get the filled slots in slot order. For
				// example, with slots 0 and 3 filled, position 0 shows slot 0, position 1 shows
				// slot 3, and position 2 shows default 0.
				array[i].Init( nIndex[nCount], false, strMacroArray[nCount] );
			}
			else									// 디폴트 인덱스
			{
				int nDefaultIndex = nCount - custom_macro_count;
				array[i].Init( nDefaultIndex, true, default_macro_list[nDefaultIndex] );
			}
			
			nCount++;
		}
		
		m_Grid.Reposition();
		
		RefreshMacroDragPanel();
	}
	
	void GetCustomMacroTextList( out string[] _arrayMacro, out int[] _arrayIndex )
	{
		// 커스텀 매크로가 없으면
		if( custom_macro_count < 1 )
		{
			// Null arrays are safe here because the custom branch of RefreshMacroButtonList cannot
			// be taken while the count is below 1.
			_arrayMacro = null;
			_arrayIndex = null;
			
			return;
		}		
		
		// Sized by custom_macro_count, which has to match the number of non-empty slots for the
		// fill loop to line up.
		_arrayMacro = new string[custom_macro_count];
		_arrayIndex = new int[custom_macro_count];
		
		string macro;
		int nCount = 0;
		for( int i = 0; i < custom_macro_list.Count; i++ )
		{
			macro = custom_macro_list[i];
			if( !string.IsNullOrEmpty( macro ) )	// 데이터가 있는 것만
			{
				_arrayMacro[nCount] = macro;
				_arrayIndex[nCount] = i; 
				nCount++;
			}
		}
	}
	
	void SetActiveMacroSetting( GameObject _obj )
	{
		Macro_Setting.Init( _obj );
		// Converts the pressed object's world position into the popup's local space and uses it as
		// the start position of the show tween.
		Macro_Setting.SetStartCenterPosition( Macro_Setting.transform.InverseTransformPoint( _obj.transform.position ) );
		Macro_Setting.ShowTweenAlphaScale( Macro_Setting.GetStartPosition(), null, null );
	}
	
	public void RefreshMacroDragPanel()
	{
		drag_panel.ResetPositionAndDragAmount();		
	}
	
	const string kNamePlayerPrefsMacroName = "CUSTOM_MACRO_";
	/// <summary>
	/// Stored key names are used exactly as spelled, mixed case included.
	/// </summary>
	const string kNamePlayerPrefsMacroCount = "CUSTOm_MACRO_COUNT";
	const float GridDistance = -80.0f;
}
