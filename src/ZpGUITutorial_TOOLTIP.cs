using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ZpGUITutorial_TOOLTIP : ZpGUITutorial_ANIM
{
	public GameObject m_SpeechBubble;					// 말풍선 스프라이트
	public GameObject m_TouchLock;						// ToolTip 클릭 방지용 스프라이트
	public UILabel m_LabelText;							// 말풍선 라벨
	public UISprite m_SpriteToto;						// 토토 스프라이트
	public UISprite m_SpriteBallon;						// 말풍선 뒷배경 스프라이트
	public bool m_ForceTotoDesc;
	public float m_ShowTime;							// 타시명령어가 나올 때까지의 대기 시간(초)

	public void Initialize()
	{
		NGUITools.SetActive(m_SpeechBubble, false);
	}

	/// <summary>
	/// 말풍선 Popup Animation.
	/// </summary>
	public void EnablePopupAnimation(System.Action delegateCompleteFunc, string text, bool isTouchLock = false)
	{
		m_LabelText.text = text;
		ResizeSpriteWidth(m_SpriteBallon, m_LabelText);

		NGUITools.SetActive( m_TouchLock, isTouchLock );
		StartCoroutine("CoroutinePopupAnimation", delegateCompleteFunc);
	}

	/// <summary>
	/// 텍스트의 길이에 따른 말풍선 스케일 조절.
	/// </summary>
	private void ResizeSpriteWidth(UISprite sprite, UILabel label)
	{
        Vector2 newScale = sprite.transform.localScale;
        // Width is the label width plus twice the label's horizontal offset from the sprite, minus
        // 10. For example, 200 + 15*2 - 10 = 220. Only x changes.
        newScale.x = GetLabelWidthSize(label) + Math.Abs(label.transform.localPosition.x - sprite.transform.localPosition.x) * 2 - 10;
        m_SpriteBallon.transform.localScale = newScale;
	}

	/// <summary>
	/// 텍스트를 변환했을 때의 가로길이를 돌려준다. 
	/// </summary>
	private float GetLabelWidthSize(UILabel label)
	{
		// Relative size times the label's x scale gives the displayed width.
		Vector2 size = label.relativeSize;
		int fontSize = label.font.size;
		float labelWidth = size.x * label.transform.localScale.x;

		return labelWidth;
	}

	/// <summary>
	/// 말풍선 애니메이션 Coroutine.
	/// </summary>
	private IEnumerator CoroutinePopupAnimation(System.Action delegateCompleteFunc)
	{
		// 잠시 대기한다.
		yield return new WaitForSeconds(0.3f);

		// 토토지기 타이틀 애니메이션.
		if( m_ForceTotoDesc )
		{
			// The title pop and its sound happen only when m_ForceTotoDesc is set.
			EnablePopupAnimation(m_SpriteToto.gameObject);
		    ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial( SOUND_FX.TU_POPUPTITLE );
			yield return new WaitForSeconds(0.2f);
		}
		
		// 말풍선 튀어나오기 Effect.
		EnableScaleAnimation(m_SpeechBubble);

		// 대기시간.
		float fWaitTime = 0f;
		// The show time is counted in scaled delta time, so it does not advance while the time
		// scale is 0.
		while ( fWaitTime < m_ShowTime )
		{
			fWaitTime += Time.deltaTime;
			yield return null;
		}

		// 토토지기 말풍선 Disappear Animation.
		DisableFadeOutAnimation ( m_SpriteBallon.gameObject );
		DisableFadeOutAnimation ( m_LabelText.gameObject );

		if( m_ForceTotoDesc )
		{
			// 잠시 대기한다.
			yield return new WaitForSeconds(0.15f);
			DisableFadeOutAnimation ( m_SpriteToto.gameObject );
		}
		// The fade-out finishes before the bubble is deactivated. The callback runs last, after
		// the touch lock is removed.
		yield return new WaitForSeconds( m_ConstStepDispearTime );

		NGUITools.SetActive ( m_TouchLock, false );
		NGUITools.SetActive ( m_SpeechBubble, false );
		if ( delegateCompleteFunc != null )
		{
			delegateCompleteFunc();
		}
	}
}
