/*
 * Drives scrolling for a chat text area. text_Area_.mScroll is a line offset from 0 up to total
 * lines minus visible lines. The scrollbar, the up and down buttons and AddText all move that
 * offset and keep the bar in step. The bar's thumb shrinks as more lines are hidden, and the bar
 * fades in, with its colliders enabled, only while there is something to scroll.
 */
using UnityEngine;

public class ZpChatting_TextAreaManager : MonoBehaviour
{
	public GameObject m_ScrollBar_Parent;
	public UIScrollBar scroll_Bar;
	float scroll_Value_;			
	float scroll_size_;							
	
	public ZpTextArea username_area_;
	public ZpTextArea gap_Area_;
	public ZpTextArea text_Area_;
	
	public UILabel dummy_label_;
	
	const float kMinScrollSize = 0.2f;
	const float kMinusScrollSize = 0.03f;	
	
	bool m_bEnableScrollbar;
	void Awake ()
	{
		scroll_Bar.onChange += new UIScrollBar.OnScrollBarChange( OnChangeScroll );
		SetScrollBarValue();
		SetScrollBarSize();
		
		ZpEventListener.AddListener( "AddText", this );
		
		ShowScrollBar( false, 0.0f );
	}
	
	void Start()
	{
		UIEventListener ButtonFilter = UIEventListener.Get( scroll_Bar.gameObject );
		ButtonFilter.onPress += scroll_Bar.OnPressForeground;
		ButtonFilter.onDrag += scroll_Bar.OnDragForeground;
	}
	
	void OnChangeScroll( UIScrollBar sb )
	{
		// Maps the bar's 0 to 1 value to a line offset; for example, 50 lines in a 10-line view at
		// 0.5 gives 20. Max keeps the offset at 0 when the text is shorter than the view.
		float val = Mathf.Lerp( 0f, (float)( text_Area_.mTotalLines - text_Area_.ViewMaxLine ), scroll_Bar.scrollValue );
		text_Area_.mScroll = Mathf.Max( 0, val );		
		text_Area_.UpdateVisibleText();
	}
	
	void PressButtonScrollUp()
	{
		if( text_Area_.mScroll - 1 < 0 )
		{
			return;
		}
		
		text_Area_.mScroll = Mathf.Max( 0, text_Area_.mScroll - 1 );		
		
		text_Area_.UpdateVisibleText();
		SetScrollBarValue();
	}
	
	void PressButtonScrollDown()
	{
		// Stops when one more line would pass total lines minus visible lines.
		if( text_Area_.mScroll + 1 > text_Area_.mTotalLines - text_Area_.ViewMaxLine )
		{
			return;
		}
		
		text_Area_.mScroll = Mathf.Max( 0, text_Area_.mScroll + 1 );
		
		text_Area_.UpdateVisibleText();
		SetScrollBarValue();
	}

	void SetScrollBarValue()
	{
		// Inverse of OnChangeScroll: offset 20 in a range of 40 gives 0.5, and the clamp keeps the
		// result between 0 and 1.
		scroll_Value_ = 1 / (float)( text_Area_.mTotalLines - text_Area_.ViewMaxLine ) * text_Area_.mScroll;
		scroll_Bar.scrollValue = Mathf.Clamp01( scroll_Value_ );
	}

	void SetScrollBarSize()
	{
		if( text_Area_.mTotalLines <= text_Area_.ViewMaxLine )
		{
			scroll_size_ = 1f;
			if( m_bEnableScrollbar )
			{
				ShowScrollBar( false );
			}
		}
		else
		{
			if( !m_bEnableScrollbar )
			{
				ShowScrollBar( true );
			}
			
			// The thumb shrinks by 0.03 per hidden line, so 10 hidden lines give 0.7. From 27
			// hidden lines on (1 - 0.81 = 0.19), it stays at the 0.2 floor, and the offset is
			// re-applied from the bar value.
			if( 1 > kMinusScrollSize * ( text_Area_.mTotalLines - text_Area_.ViewMaxLine ) && kMinScrollSize < 1 - kMinusScrollSize * ( text_Area_.mTotalLines - text_Area_.ViewMaxLine ) )
			{
				scroll_size_ = 1 - kMinusScrollSize * ( text_Area_.mTotalLines - text_Area_.ViewMaxLine );
			}
			else
			{
				scroll_size_ = kMinScrollSize;
				OnChangeScroll( null );
			}
		}
		
		scroll_Bar.barSize = scroll_size_;
	}

	public void AddText( string user_name, string text, bool another_user )
	{		
		// The bar jumps to the end before the new line is added.
		scroll_Bar.scrollValue = 1;
		
		if( another_user )
		{
			text_Area_.AddText( user_name + " : " + text, true );
		}
		else
		{
			// The local player's own lines are wrapped in NGUI color tags, with "[-]" closing the
			// color.
			text_Area_.AddText( "[00FF00]" + user_name + " : " + text + "[-]", true );			
		}
		
		SetScrollBarSize();
	}
	
	#region private Method
	int GetLineEnterCountForText( string text )
	{
		dummy_label_.text = text;
		float label_height = ZpUIHelper.GetLabelSize( dummy_label_ ).y;

		if( label_height > dummy_label_.transform.localScale.y )
		{			
			// Returns how many label heights the text spans, or 0 when it fits in one.
			return (int)(label_height / dummy_label_.transform.localScale.y);
		}
		
		return 0;
		
	}
	
	void ShowScrollBar( bool _bShow, float _fDuration = 0.2f )
	{
		Collider[] array = m_ScrollBar_Parent.GetComponentsInChildren<Collider>();
		foreach( Collider col in array )
		{
			col.enabled = _bShow;
		}
		
		m_bEnableScrollbar = _bShow;
		
		TweenAlpha tween = TweenAlpha.Begin( m_ScrollBar_Parent, _fDuration, _bShow ? 1f : 0f );
		tween.method = UITweener.Method.EaseIn;
	}
	#endregion
}
