/*
 * One editable row of the macro setting popup, holding its slot index. IsChanged compares the
 * input, or the label when the input is empty, with a stored text. ChangeMessage and
 * PressButtonDelete broadcast the row's edit or deletion with the slot index.
 */
using UnityEngine;

public class ZpChatting_MscroSettingGridItem : MonoBehaviour
{
	public UILabel txt_custom_desc;
	public UIInput input_;
	int custom_macro_index = -1;

	public void Init( int idx, string text )
	{
		// A negative index leaves the stored slot index unchanged.
		if( idx > -1 )
		{
			custom_macro_index = idx;
		}
		txt_custom_desc.text = text;
	}
	
	// UI 인풋에 저장된 텍스트와 다르면
	public bool IsChanged( string _strText )
	{
		string strInput = input_.text;
		if( string.IsNullOrEmpty( strInput ) )
		{
			strInput = txt_custom_desc.text;
		}
		
		return !strInput.Equals( _strText );
	}
	
	public void ChangeMessage()
	{
		// An empty label broadcasts nothing.
		if( string.IsNullOrEmpty( txt_custom_desc.text ) )
			return;
		
		// 필터 적용
		string strFilteredText = txt_custom_desc.text;
		
		strFilteredText = ZpGlobals.s_ScriptCSVDataPool.IfSlangInfo.Filter( strFilteredText );
		input_.text = strFilteredText;
		
		input_.UpdateLabel();
		
		ZpEventListener.Broadcast( "ChangeMacroMessage", custom_macro_index, txt_custom_desc.text );
	}
	
	void PressButtonDelete()
	{
		if( string.IsNullOrEmpty( txt_custom_desc.text ) )
			return;
		
		input_.text = string.Empty ;
		input_.UpdateLabel();
		
		ZpEventListener.Broadcast( "DeleteMacro", custom_macro_index );
	}
}
