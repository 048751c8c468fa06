/*
 * Types the tutorial's system message for a step into m_LabelMessage, and reports through
 * IsCompleteTyping when it is done, which the step coroutines poll. A second coroutine ends the
 * typing early when any key or touch is detected. Passing NONE clears the label and reports
 * complete at once.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_INTRO_SYSMSG : ZpGUITutorial_ANIM
{
	//	OBJs
	public GameObject m_SystemRoot;
	public UILabel m_LabelMessage;
	public UISprite m_SpriteRewardGoods;
	

	/// <summary>
	/// Shared by the typing coroutine, the skip check and the callers; true also means no message
	/// is pending.
	/// </summary>
	private bool m_IsCompleteTyping = false;	
	

	private void Awake()
	{
		m_LabelMessage.text = string.Empty;
	}
	
	
	public bool IsCompleteTyping()
	{
		return	m_IsCompleteTyping;
	}	
	
	
	public void EnableSystemMessage(bool isActive)
	{
		NGUITools.SetActive(m_SystemRoot, isActive);
	}
	
	
	/// <summary>
	/// Clears the label and stops both coroutines first, so an earlier message cannot keep writing.
	/// NONE sets the flag true so callers' wait loops end.
	/// </summary>
	public void SetSystemMessage(ZpTutorial_INTRO.E_Step step)
	{
		m_LabelMessage.text = string.Empty;
		
		StopCoroutine("CoroutineSystemMsgTyping");
		StopCoroutine("CoroutineSystemMsgTypingSkipCheck");
		
		if(ZpTutorial_INTRO.E_Step.NONE != step)
		{
			m_IsCompleteTyping = false;			
			StartCoroutine("CoroutineSystemMsgTyping", step);
			StartCoroutine("CoroutineSystemMsgTypingSkipCheck");
		}
		else
		{
			m_IsCompleteTyping = true;
			
			//	Stop Talking Sound.
			StopVoice();
		}
	}
	
	
	public void SetSystemMessageSelectMode(ZpTutorial_INTRO.E_Step step)
	{
		if(ZpTutorial_INTRO.E_Step.NONE != step)
		{		
			NGUITools.SetActive(m_SpriteRewardGoods.gameObject, true);
			
			SetSystemMessage(step);
		}
		else
		{			
			DisableFadeOutAnimation(m_SpriteRewardGoods.gameObject);
			
			SetSystemMessage(step);
		}
	}
	
	
	private IEnumerator CoroutineSystemMsgTyping(ZpTutorial_INTRO.E_Step step)
	{		
		// The text key is "INTRO_" plus the step name, for example "INTRO_MOVE_ACTION".
		tagTutorialText data = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetTutorialData("INTRO_" + step.ToString());
			
		//	Just Move this part and change some code for letter color.
		string textDisplay = string.Empty;
		bool isFindEnter = false;
		for(int i = 0 ; i < data.text.Length ; i++)
		{
			if(m_IsCompleteTyping == true)		//	for Skip.
			{
				break;
			}
			
			char curC = data.text[i];
			// A backslash marks a line break: the backslash is dropped and the character after it
			// is replaced by "\n".
			if(curC == '\\')
			{
				isFindEnter = true;
				continue;
			}

			if(isFindEnter)
			{
				isFindEnter = false;
				textDisplay += "\n";
			}
			else
			{	
				textDisplay += curC;
			}

			m_LabelMessage.text = textDisplay;
		}		
		
		// Wherever the loop stopped, including a skip, the label ends with the full text from
		// GetTypedText.
		m_LabelMessage.text = ZpUIHelper.GetTypedText(data.text);
		m_IsCompleteTyping = true;
		
		yield break;
	}
	
	
	private IEnumerator CoroutineSystemMsgTypingSkipCheck() //	for Skip
	{
		while(!m_IsCompleteTyping)
		{		
			// Input.anyKey is true while any key or mouse button is held.
			if(Input.anyKey == true)
			{
				m_IsCompleteTyping = true;
				break;
			}	
			
			yield return null;
		}
	}
	
	
	private void StopVoice()
	{

	}
}
