/*
 * A grid button bound to one macro; a press broadcasts the default or custom event with its index,
 * for ZpChatting_Macro to resolve into text.
 */
using UnityEngine;

public class ZpChatting_MacroGridButton : MonoBehaviour
{
	public UILabel txt_btn_desc;
	public UISprite spr_btn_bg;
		
	public int Macro_Idx = -1;
	public bool is_default_macro = false;

	public void Init( int idx, bool is_default, string text )
	{
		is_default_macro = is_default;
		SetButtonText( text );
		Macro_Idx = idx;
	}
	
	public void SetButtonText( string text )
	{
		string strTemp = text;
		// Texts of 8 or more characters show their first 8 characters followed by "...".
		if( text.Length >= 8 )
		{
			strTemp = text.Substring( 0, 8 ) + "...";
		}
		txt_btn_desc.text = strTemp;
	}
	
	void PressButtonMacro()
	{
		if( is_default_macro )
		{
			ZpEventListener.Broadcast( "PressButtonDefaultMacro", Macro_Idx );
		}
		else
		{
			ZpEventListener.Broadcast( "PressButtonCustomMacro", Macro_Idx );
		}
	}
}
