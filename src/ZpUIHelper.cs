/*
 * Static helpers for NGUI labels and small UI effects. They fit text into a label's width by
 * narrowing its x scale, format numbers with comma grouping and strip bracketed tags. They also
 * read enum descriptions, store Base64 text in PlayerPrefs and drive scale, alpha and notice
 * tweens. Resizing runs from the public AutoUILabelResize or AutoUINumberResize, which turn
 * lineWidth into an allowed width and measure the text with the label's font, into the private
 * overload that sets scale and text and, for multi-line text, refits to the longest line.
 * ScaleEffect keeps no state itself: the caller owns the timer and step passed by ref and calls it
 * every frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Text;
using System.Globalization;

#region ZpUIHelper

public class ZpUIHelper : MonoBehaviour
{
	#region setUI
	
	/// <summary>
	/// The whole text as the typing effects show it: a backslash and the character after it make
	/// one line break, and a backslash at the end shows nothing.
	/// </summary>
	public static string GetTypedText( string _text )
	{
		// Each run of backslashes counts once: the run plus the one character after it, even a
		// letter or a space, becomes a single newline. For example a, backslash, n, b becomes a,
		// newline, b, and two backslashes then x still give one newline.
		return System.Text.RegularExpressions.Regex.Replace( _text, @"\\+([\s\S]?)", m => m.Groups[1].Length > 0 ? "\n" : string.Empty );
	}
	
	/* 숫자배치시 */
	public static void AutoUINumberResize( UILabel num_label, long num )
	{
		if( num_label == null )
		{
			return;
		}
		
		// A maxLineCount of 0 is treated as one line.
		int lineCount = Mathf.Max( 1, num_label.maxLineCount );
		// The allowed width is lineWidth divided by the y scale, times the line count, and is
		// compared with the font's printed size. With lineWidth 300, y scale 30 and 2 lines the
		// allowed width is 20. Unlike the string overload, the quotient is not truncated.
		float max_digit = num_label.lineWidth / num_label.transform.localScale.y * lineCount;
					
		string _text = ZpUIHelper.GetValueToCommaNumber( num ); // " " 사용하지말고 "," 사용
		
		_text = _text.Replace( "\\n", "\n" );
		
		// A lineWidth of 0 or less gives no allowed width, so the text is set without touching the
		// scale.
		if( max_digit > 0 )
			AutoUILabelResize( num_label, _text, num_label.font.CalculatePrintedSize( _text , num_label.supportEncoding, num_label.symbolStyle ).x, max_digit );
		else
			num_label.text = _text;
	}
	
	/* 라벨배치시 */
	public static void AutoUILabelResize( UILabel label, string text, bool _bSetCommaNumber = true )
	{
		if( label == null )
		{
			return;
		}
		
		// Null or empty text is assigned as is and the scale is left unchanged.
		if( string.IsNullOrEmpty(text) )
		{
			label.text = text;
			return;
		}
		
		// 숫자는 무조건 "," 체크
		if( _bSetCommaNumber && ZpUtility.IsNumberLetter(text) )
		{
			int nValue = 0;
			// Text that IsNumberLetter accepts and that fits in an int is reformatted with comma
			// grouping by the number overload. Text too large for an int fails TryParse and is
			// shown unchanged below.
			if( int.TryParse(text, out nValue) )
			{
				AutoUINumberResize(label, nValue);
				return;
			}
		}
	
		int lineCount = Mathf.Max( 1, label.maxLineCount );
		// Here the per-line width is truncated before the line count is applied, so 310 / 30
		// counts as 10, not 10.33.
		float max_digit = (int)(label.lineWidth / label.transform.localScale.y) * lineCount;
		
		// A literal backslash followed by n becomes a real line break before measuring, so the
		// measured text and the shown text are the same.
		text = text.Replace( "\\n", "\n" );
						
		if( max_digit > 0 )
			AutoUILabelResize( label, text, label.font.CalculatePrintedSize(text , label.supportEncoding, label.symbolStyle).x, max_digit );
		else
			label.text = text;
	}
	
	/* 사이즈 조절 */
	private static void AutoUILabelResize( UILabel label, string text, float printedSize, float max_digit )
	{
		Vector3 vScale = label.transform.localScale;	
		// Text wider than allowed shrinks the x scale by the ratio, less 0.1, never below 10. With
		// y scale 30, allowed 200 and printed 400, x becomes 30 * 0.5 - 0.1 = 14.9.
		if( max_digit < printedSize )
		{
			float _value = (float)max_digit/printedSize;
			vScale.x = Mathf.Max( 10f, vScale.y*_value-0.1f);
			label.transform.localScale = vScale;
		}
		else
		{
			// Text that fits gets x equal to y, which undoes any squeeze left from earlier text on
			// the same label.
			vScale.x = vScale.y;
			label.transform.localScale = vScale;
		}
	
		label.enabled = true;
	
		label.text = text;
		
		// For multi-line labels or text with breaks, the first pass compared the whole text with
		// the total width. Here the longest line is measured alone against one line's width, and
		// its result replaces the scale set above.
		if(label.maxLineCount > 1 || text.IndexOf("\n")>=0)
		{
			List<string> string_list = new List<string>();
			// processedText is the label's text after wrapping and is split at each newline. Lines
			// before the last newline come from processedText; the last line is taken from the
			// original text, starting where that tail is found. With no newline the list stays
			// empty and the first-pass scale stays.
			string lastString = label.processedText;
			int idxIdx = 0;
			int lastIdx = 0;
			lastIdx = lastString.IndexOf("\n", idxIdx);
	    	while (lastIdx != -1)
			{
	    		string_list.Add(lastString.Substring(idxIdx, lastIdx - idxIdx));
				idxIdx = lastIdx + 1;
				lastIdx = lastString.IndexOf("\n", idxIdx);
				if( lastIdx == -1 )
				{
					int pos = text.IndexOf(lastString.Substring(idxIdx, lastString.Length - idxIdx));
    				string_list.Add(text.Substring( pos ));
				}
			}
			
			if( string_list.Count > 0)
			{
				int lineIdx = 0;
				// Picks the index of the first line with the most characters. Character count
				// decides, not printed width, and a later line of equal length does not replace
				// it.
				int maxCnt = string_list[0].Length;
				
				for(int i=0; i<string_list.Count; ++i)
				{
					for(int j=0; j<string_list.Count; j++)
					{
						if( i != j && maxCnt < string_list[j].Length )
						{
							lineIdx = j;
							maxCnt = string_list[j].Length;
						}
					}
				}
				
				float printedSizeMax = label.font.CalculatePrintedSize(string_list[lineIdx], label.supportEncoding, label.symbolStyle).x;											
				// The allowed width for one line, with no line count and no truncation.
				float max_digitMax = label.lineWidth / label.transform.localScale.y;
				if( max_digitMax < printedSizeMax )
				{
					float _value = (float)max_digitMax/printedSizeMax;
					// Same shrink as the first pass, but without subtracting 0.1.
					vScale.x = Mathf.Max( 10f, vScale.y*_value);
					label.transform.localScale = vScale;
				}
				else
				{
					vScale.x = vScale.y;								
					label.transform.localScale = vScale;
				}
			}
		}
	}
	
    public static string GetValueToCommaNumber( long _value )
	{
		string strReturn = string.Empty;
        // Values under 1000, negatives included, go through ZpUtility.ConvertToString. Larger ones
        // use "#,#" with invariant culture, so 1234567 becomes "1,234,567".
        if( _value < 1000L )
		    strReturn = ZpUtility.ConvertToString( _value );
		else
		    strReturn = _value.ToString( "#,#", CultureInfo.InvariantCulture );
		return strReturn;
    }
	
	public static string GetValueToCommaNumber( float _value )
	{
		string strReturn = string.Empty;
		// Rounded to two decimals first. From 1000 up, "#,#" shows no fraction, so 1234.56 becomes
		// "1,235".
		_value = (float)System.Math.Round(_value, 2);
        if( _value < 1000f )
		    strReturn = ZpUtility.ConvertToString( _value );
		else
		    strReturn = _value.ToString( "#,#", CultureInfo.InvariantCulture );
		return strReturn;
    }
	
	public static string GetValueRoundToCommaNumber( float _value )
	{
		string strReturn = string.Empty;		
		
		float fRounded = 0;
		// Rounds to one decimal: 12.34 * 10 = 123.4, rounded to 123, divided by 10 gives 12.3.
		fRounded = Mathf.Round(_value * 10)/10;
		
        if( fRounded < 1000f )
		    strReturn = ZpUtility.ConvertToString( fRounded );
		else
		    strReturn = fRounded.ToString( "#,#", CultureInfo.InvariantCulture );
		return strReturn;
    }
	
	// 처리해서 보낸다.
	public static string GetExclusionColorInfoString( string _strText )
	{
		// Removes each span from a [ to the next ], brackets included, so "[b]Bold[/b] x" becomes
		// "Bold x". The search restarts at the removal point, so "[a[b]c]" becomes "c]". An
		// opening bracket with no closing one ends the loop and is kept.
		string _text = _strText;
		int _found = 0;
		int _posStart = 0;
		
		while(_found != -1)
		{
			// Find"[" open bracket
			_found = _text.IndexOf("[", _posStart);
			
			// If it exists
			if(_found != -1)
			{
				// Save in a variable
				_posStart = _found;
				
				// Find the "]" close bracket
				_found = _text.IndexOf("]", _posStart);
				
				// If the cross bracket
				if(_found != -1)
				{
					// Find the difference of two positions of value
					int _tmpValue = _found - _posStart;

					// Remove the text from the first position and delete to the "]" close bracket
					_text = _text.Remove(_posStart, _tmpValue+1);
					// Keeps the next search start inside the shortened string. On empty text it
					// becomes 0, and IndexOf then returns -1, ending the loop.
					_posStart = Mathf.Clamp(_posStart, 0, Mathf.Max(0, _text.Length - 1));
				}
				else
				{
					break;
				}
			}
			else
			{
				break;
			}
		}
		return _text;
	}
	
	/* 라벨사이즈 */
	public static Vector2 GetLabelSize( UILabel label )
	{
		Vector2 vAreaSize = label.relativeSize;
		int fontSize = label.font.size;
		
		// Width is the relative size scaled by x plus one font size; height is scaled by y only.
		var realWidth = vAreaSize.x * label.transform.localScale.x + fontSize;
		var realHeight = vAreaSize.y * label.transform.localScale.y;				
		Vector2 vSize = new Vector2(realWidth, realHeight);
		
		return vSize;
    }

    public static string GetDescription( Enum e )
    {
        Type enumType = e.GetType();
        // Looks up the member by its name. A combined flags value or an undefined number has no
        // single member name, so nothing matches and the ToString text is returned.
        MemberInfo[] members = enumType.GetMember( e.ToString() );
        if( members != null && members.Length > 0 )
        {
            object[] attributes = members[0].GetCustomAttributes( typeof(DescriptionAttribute), false );
            if( attributes != null && attributes.Length > 0 )
            {
                return ((DescriptionAttribute)attributes[0]).Description;
            }
        }
        return e.ToString();
    }

    public static string GetPlayerPrefbsToIncoding( string key )
    {
        string strReturn = string.Empty;
        // Reverses SetPlayerPrefbsToIncoding. A missing key reads as an empty string and decodes
        // to an empty result. A stored value that is not valid Base64 makes
        // Convert.FromBase64String throw FormatException.
        strReturn = Encoding.UTF8.GetString( Convert.FromBase64String( PlayerPrefs.GetString( key ) ) );
        return strReturn;
    }

    public static void SetPlayerPrefbsToIncoding( string key, string text )
    {
        // The UTF-8 bytes of the text are stored as Base64; the value is only encoded, and is read
        // back through the matching getter.
        string encoded = Convert.ToBase64String( Encoding.UTF8.GetBytes( text ) );
        PlayerPrefs.SetString( key, encoded );
    }

    public static void ActiveTweenScaleZeroToOne( GameObject go, bool is_Increasescale, UITweener.Method method = UITweener.Method.BounceIn )
    {
        // Tweens over 0.5 seconds to full scale when is_Increasescale is true, otherwise to zero,
        // starting from the object's current scale.
        TweenScale ScaleTween = TweenScale.Begin( go, 0.5f, is_Increasescale ? Vector3.one : Vector3.zero );
        ScaleTween.method = method;
    }

    #endregion

    #region UIHander

    /* 시간체크를 위한 처리 */
    public static string StringTime( float time )
    {
        int iTime = Mathf.FloorToInt( time );
        // hundredths holds hundredths of a second, so 75.456 gives iTime 75 and hundredths 45.
        int hundredths = Mathf.FloorToInt(time*100f) - iTime*100;

        int hour = iTime / 3600;
        int minute = iTime % 3600 / 60;
        int minute_10 = minute % 10;
        int second = iTime % 60;
        int second_10 = second / 10;
        int second_1 = second % 10;
        int hundredths_10 = hundredths / 10;
        int hundredths_1 = hundredths % 10;

        // The output is a fixed 0, the units digit of the minutes, then two-digit seconds and
        // hundredths: 75.456 gives "01:15:45". Minutes of 10 or more show only their last digit.
        StringBuilder sb = new StringBuilder( "0" );
        sb.Append( minute_10.ToString() ).Append( ":" ).Append( second_10.ToString() ).Append( second_1.ToString() ).Append( ":" ).Append( hundredths_10.ToString() ).Append( hundredths_1.ToString() );
        return sb.ToString();
    }
    
    public static void ScaleEffect( GameObject _tartget, ref float _fDeltaTime, ref int _nAnimationFlag )
    {
        // Frame time builds up in the caller's timer. The branches are else-if, so each call
        // advances at most one step, and step n fires only once its time has passed and the
        // counter equals n.
        _fDeltaTime += Time.deltaTime;
        // Steps at 0.2, 0.6, 0.8, 1.0, 1.2, 1.4 and 1.6 seconds tween the scale to 1.05, 0.9, 1.1,
        // 0.95, 1.02, 0.98 and finally 1. This gives a bounce that settles at full size.
        if( 0.2f < _fDeltaTime && _nAnimationFlag == 0 )
        {
            Vector3 Scale = new Vector3(1.05f, 1.05f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.4f, Scale);
            ScaleTween.method = UITweener.Method.EaseOut;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 0.6f < _fDeltaTime && _nAnimationFlag == 1 )
        {
            Vector3 Scale = new Vector3(0.9f, 0.9f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.Linear;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 0.8f < _fDeltaTime && _nAnimationFlag == 2 )
        {
            Vector3 Scale = new Vector3(1.1f, 1.1f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.EaseOut;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 1.0f < _fDeltaTime && _nAnimationFlag == 3 )
        {
            Vector3 Scale = new Vector3(0.95f, 0.95f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.Linear;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 1.2f < _fDeltaTime && _nAnimationFlag == 4 )
        {
            Vector3 Scale = new Vector3(1.02f, 1.02f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.EaseOut;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 1.4f < _fDeltaTime && _nAnimationFlag == 5 )
        {
            Vector3 Scale = new Vector3(0.98f, 0.98f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.Linear;
            // Animation update.
            _nAnimationFlag += 1;
        }
        else if( 1.6f < _fDeltaTime && _nAnimationFlag == 6 )
        {
            Vector3 Scale = new Vector3(1f, 1f);
            TweenScale ScaleTween = TweenScale.Begin(_tartget, 0.2f, Scale);
            ScaleTween.method = UITweener.Method.EaseOut;
            // Animation update.
            _nAnimationFlag += 1;
        }
        
        // After 2 seconds both ref values return to 0, so repeated calls replay the bounce in a
        // loop.
        if( 2.0f < _fDeltaTime )
        {
            // Reset value.
            _fDeltaTime = 0.0f;
            _nAnimationFlag = 0;
        }
    }
    
    public static void ShowNoticeEffect( MonoBehaviour _moveObj, GameObject _noticeObj, bool _bShow )
    {
        if( _bShow )
        {
            // Showing works only while the scene is LOAD_MAIN, the main menu scene exists, and its
            // previous state was neither channel select nor game mode select. Otherwise the call
            // does nothing.
            if( ZpGlobals.SceneM.CurrentScene == ZpSceneManager.RMScene.LOAD_MAIN
                && ZpGlobals.SceneM.MainMenuScene && ZpGlobals.SceneM.MainMenuScene.prevState != ZpMainMenuScene.MENU.CHANNEL_SELECT
                && ZpGlobals.SceneM.MainMenuScene.prevState != ZpMainMenuScene.MENU.GAMEMODE_SELECT )
            {
                NGUITools.SetActiveSelf( _moveObj.gameObject, true );
                // Started by name on _moveObj, so that component needs a CoroutineNoticeEffect
                // method. Starting it by string is what lets the StopCoroutine call below stop it.
                _moveObj.StartCoroutine( "CoroutineNoticeEffect", _noticeObj );
            }
        }
        else
        {
            _moveObj.StopCoroutine( "CoroutineNoticeEffect" );
            // Hiding deactivates the notice object, not _moveObj, which stays active.
            NGUITools.SetActiveSelf( _noticeObj, false );
        }
    }
    
    public static void SetNoticeSpriteEffect( GameObject _Go, float _fAlpha, GameObject _receiver = null, string _strFunction = null )
        {
        TweenAlpha alpha = TweenAlpha.Begin( _Go, 0.1f, _fAlpha );
        alpha.eventReceiver = _receiver;
        // callWhenFinished names the method invoked on eventReceiver when the 0.1 second fade
        // ends.
        alpha.callWhenFinished = _strFunction;
    }

    public static void SetGuideButtonState( ZpSystemGuide_GuideBtn _guideBtn, bool _bShow, eSystemGuideMenuType _eType )
    {
        if( _guideBtn != null )
        {
            NGUITools.SetActive( _guideBtn.gameObject, _bShow );
            // The menu type is set only when showing, so a hidden button keeps its last type.
            if( _bShow )
            {
                _guideBtn.m_guideMenuType = _eType;
            }
        }
    }
    
    #endregion
    
}
#endregion
