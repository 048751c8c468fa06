/*
 * Reveals a manual tip through a chain of NGUI tween callbacks. ShowTipAnimation fades the panel
 * in, ShowLine scales each line sprite up in turn, ShowBalloon scales the balloon, and ShowEnd
 * sets the flag read through IsShowEnd. Awake hides every part and parses m_strManualType into an
 * enum. InitializeManualTip sets m_bEnable and the balloon text, and it runs before
 * ShowTipAnimation, which checks that flag.
 */
using UnityEngine;
using System;

public class ZpGUITutorial_Manual_TIP : ZpGUITutorial_ANIM 
{
	public UIPanel m_tipRoot;
	public UISprite[] m_arraySpriteLine;
	public GameObject m_objBalloonRoot;
	public UISprite m_spriteBalloon;
	public UILabel m_labelTip;
	public float m_fAdditionWidth;
	public float m_fAdditionHeight;
	public string m_strManualType;

	/// <summary>
	/// Stays END when m_strManualType is empty or fails to parse.
	/// </summary>
	eTutorial_Manual_TextType m_eManualType = eTutorial_Manual_TextType.END;
	public eTutorial_Manual_TextType GetManualType
	{
		get{ return m_eManualType; }
	}
	
	bool m_bEnable;
	public bool IsShowEnd
	{ 
		get{ return m_bShowEnd; }
	}
	bool m_bShowEnd;
	int m_nLineIndex;

	void Awake()
	{
		for(int n = 0; n < m_arraySpriteLine.Length; n++)
		{
			NGUITools.SetActive (m_arraySpriteLine [n].gameObject, false);
		}
		
		if(m_objBalloonRoot != null)
			NGUITools.SetActive (m_objBalloonRoot.gameObject, false);
		if(m_tipRoot != null)
		{
			m_tipRoot.alpha = 0f;
			NGUITools.SetActive (m_tipRoot.gameObject, false);
		}

		if(string.IsNullOrEmpty(m_strManualType) == false)
		{
			try
			{
				m_eManualType = ZpUtility.ParsingStringToEnumType<eTutorial_Manual_TextType>(m_strManualType);
			}
			catch(Exception err)
			{
				m_eManualType = eTutorial_Manual_TextType.END;
				Debug.LogError(err.Message);
				Debug.LogError(err.StackTrace);
			}
		}
		else
		{
			Debug.LogError("Manual type is empty");
		}

		// These timings drive the panel fade, the line and balloon scale tweens, and HideTip.
		m_ConstStepWaitTime = 0.05f;
		m_ConstPingPongTime = 0.1f;
		m_ConstStepDispearTime = 0.1f;
	}
	
	public void InitializeManualTip(bool _bEnable, string _strText)
	{
		if(!_bEnable)
			Debug.LogError("Manual tip is disable : " + GetManualType.ToString());

		m_bEnable = _bEnable;
		NGUITools.SetActiveSelf (gameObject, m_bEnable);

		if(m_bEnable == true && m_labelTip != null)
		{
			m_labelTip.text =_strText;
			ResizeSprite(m_spriteBalloon, m_labelTip);
		}
	}
	
	public void ShowTipAnimation()
	{
		if(m_tipRoot == null)
		{
			return;
		}

		// A disabled tip is marked as ended at once, with no animation.
		if(m_bEnable == false)
		{
			m_bShowEnd = true;
			return;
		}

		m_nLineIndex = 0;
		NGUITools.SetActiveSelf (m_tipRoot.gameObject, true);
		
		TweenAlpha panelAlpha = TweenAlpha.Begin(m_tipRoot.gameObject, m_ConstPingPongTime, 1f);	
		panelAlpha.from = 0f;
		panelAlpha.eventReceiver = gameObject;
		panelAlpha.callWhenFinished = "ShowLine";
	}

	/// <summary>
	/// Returns the fade duration so a caller can wait that long before acting.
	/// </summary>
	public float HideTip()
	{
		if(m_tipRoot == null)
			return 0f;

		var tween = TweenAlpha.Begin(m_tipRoot.gameObject, m_ConstStepDispearTime, 0f);	
		tween.delay = 0f;
		return m_ConstStepDispearTime;
	}
	
	void ShowLine()
	{   
		// The line time is split across all line sprites: with 0.05 seconds and 5 lines, each
		// tween lasts 0.01 seconds.
		TweenScale tween = ScaleAnimation(m_arraySpriteLine[m_nLineIndex].gameObject, m_ConstStepWaitTime * (1f / m_arraySpriteLine.Length), UITweener.Method.EaseInOut);
		if(tween != null)
		{	
			tween.from = Vector3.zero;
			tween.eventReceiver = gameObject;
			// Zeroing the scale after TweenScale.Begin has read it makes the tween grow from zero
			// to the original scale; zeroing it first would make the target zero.
			m_arraySpriteLine[m_nLineIndex].transform.localScale = Vector3.zero;
			
			// The last line hands off to ShowBalloon; every earlier line calls ShowLine again for
			// the next index.
			if(m_nLineIndex == m_arraySpriteLine.Length - 1)
			{
				tween.callWhenFinished = "ShowBalloon";
			}
			else
			{
				tween.callWhenFinished = "ShowLine";
			}
			
			m_nLineIndex ++;
		}
	}
	
	void ShowBalloon()
	{
		TweenScale tween = ScaleAnimation(m_objBalloonRoot, m_ConstPingPongTime, UITweener.Method.EaseInOut);
		// Without a balloon or a tween, the tip is marked as ended directly.
		if(m_objBalloonRoot != null && tween != null)
		{
			tween.from = Vector3.zero;
			tween.eventReceiver = gameObject;
			tween.callWhenFinished = "ShowEnd";
			m_objBalloonRoot.transform.localScale = Vector3.zero;
			return;
		}

		ShowEnd();
	}
	
	void ShowEnd()
	{
		m_bShowEnd = true;
	}

	void ResizeSprite(UISprite _sprite, UILabel _label)
	{
		if(_sprite == null || _label == null)
			return;

		Vector2 printPixelSize = GetLabelWidthSize(_label);
		Vector3 messageScale = _label.transform.localScale;
		Vector3 backGroundPictureScale = new Vector3(printPixelSize.x * messageScale.x + m_fAdditionWidth, printPixelSize.y * messageScale.y + m_fAdditionHeight, 1);
		_sprite.transform.localScale = backGroundPictureScale;
	}
	
	Vector2 GetLabelWidthSize(UILabel _label)
	{
		return _label.font.CalculatePrintedSize(_label.text, _label.supportEncoding, _label.symbolStyle);
	}

	TweenScale ScaleAnimation(GameObject target, float _fDuration, UITweener.Method _method)
	{
		if(target == null)
		{
			Debug.LogError("ScaleAnimation : target == null");
			return null;
		}

		NGUITools.SetActive (target, true);		
		Vector3 targetScale = target.transform.localScale;
		// The tween's end scale is the target's current scale, so callers set the start scale
		// afterwards.
		TweenScale tween = TweenScale.Begin(target, _fDuration, targetScale);
		tween.method = _method;
		return tween;
	}
}
