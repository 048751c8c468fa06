/*
 * Controls the Toto character: pops it in with a sound and runs a loop that shows the eye sprite
 * for m_TotoEyeCloseTime after every m_TotoEyeOpenTime seconds. It also shows two bubbles. The
 * step bubble's text sprite is looked up by "INTRO_" plus the step name, and the select-mode
 * bubble's label comes from the INTRO_SELECT_TOTO entry.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_INTRO_TOTO : ZpGUITutorial_ANIM
{
	//	OBJs
	public UISprite m_SpriteToto;
	public UISprite m_SpriteTotoEye;

	public GameObject m_SpeechBubble;
	public UISprite m_SpriteBallon;
	public UISprite m_SpriteText;
	
	public GameObject m_SpeechBubbleSelectMode;
	public UILabel m_LabelTotoText;
	public float m_TotoEyeOpenTime;
	public float m_TotoEyeCloseTime;
		
	/// <summary>
	/// True while the loop has the eye sprite shown; EnableToto(false) uses it to fade that sprite
	/// out.
	/// </summary>
	private bool m_ForceCloseEye = false;
	
	
	private void Awake()
	{
		m_SpeechBubble.SetActive(false);
		m_SpeechBubbleSelectMode.SetActive(false);
	}
	
	
	public void EnableToto(bool isActive)
	{
		if(isActive)
		{
			EnablePopupAnimation(m_SpriteToto.gameObject);
			
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_POPUPTITLE);
			
			StartCoroutine("CoroutineTotoSpriteAnimation");
		}
		else
		{
			DisableFadeOutAnimation(m_SpriteToto.gameObject);
			
			StopCoroutine("CoroutineTotoSpriteAnimation");
			
			if(m_ForceCloseEye)
			{
				DisableFadeOutAnimation(m_SpriteTotoEye.gameObject);
				m_ForceCloseEye = false;
			}
		}
	}
	
	
	public void EnableSpeechBubble(bool isActive, ZpTutorial_INTRO.E_Step step = ZpTutorial_INTRO.E_Step.NONE)
	{
		if(isActive)
		{
			// Stops any CoroutineFadeOutAnimation on this component before re-showing, so it
			// cannot keep acting on the bubble.
			StopCoroutine("CoroutineFadeOutAnimation");
				
			SetTotoSpriteText(step);	
	
			EnablePopupAnimation(m_SpeechBubble);
			EnableFadeInAnimation(m_SpeechBubble);
			
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_POPUP);
		}
		else
		{
			DisableFadeOutAnimation(m_SpeechBubble);
		}
	}
	
	
	public void EnableSpeechBubbleSelectMode(bool isActive)
	{
		if(isActive)
		{
			EnablePopupAnimation(m_SpeechBubbleSelectMode);
			m_LabelTotoText.text = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetText("INTRO_SELECT_TOTO");
			
			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial(SOUND_FX.TU_POPUP);
		}
		else
		{
			DisableFadeOutAnimation(m_SpeechBubbleSelectMode);
		}
	}
		
	
	private void SetTotoSpriteText(ZpTutorial_INTRO.E_Step step)
	{
		if(step != ZpTutorial_INTRO.E_Step.NONE)
		{
			// MakePixelPerfect resizes the widget to the newly assigned sprite; NONE leaves the
			// previous sprite in place.
			m_SpriteText.spriteName = ZpGlobals.s_ScriptCSVDataPool.IfTutorialTextInfo.GetTotoSpriteTextName("INTRO_" + step.ToString());
			m_SpriteText.MakePixelPerfect();
		}
	}
	
	
	/// <summary>
	/// The timer resets at each switch. For example, with an open time of 3 and a close time of
	/// 0.2, the eye sprite shows for 0.2 s out of every 3.2 s. The loop runs until
	/// EnableToto(false) stops it.
	/// </summary>
	private IEnumerator CoroutineTotoSpriteAnimation()
	{
		float duration = 0.0f;
		m_ForceCloseEye = false;
		
		while(true)
		{
			duration += Time.deltaTime;
			if(!m_ForceCloseEye)
			{
				if(duration >= m_TotoEyeOpenTime)
				{	
					duration = 0.0f;
					m_ForceCloseEye = true;
					NGUITools.SetActive(m_SpriteTotoEye.gameObject, true);
				}
			}
			else if(duration >= m_TotoEyeCloseTime)
			{
				duration = 0.0f;
				m_ForceCloseEye = false;
				NGUITools.SetActive(m_SpriteTotoEye.gameObject, false);
			}

			yield return null;
		}
	}
}
