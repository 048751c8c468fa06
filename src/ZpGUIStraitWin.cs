/*
 * Shows a one-time win-streak splash when "EVENT_GUI_RESULT_STRAIT_WIN" arrives with a positive
 * count outside quick mode. The coroutine bounces in the background, reveals the text and one or
 * two digit sprites with a star, fades everything out, and then destroys its own object.
 */
using System.Collections;
using UnityEngine;

public class ZpGUIStraitWin : MonoBehaviour
{
	public UISprite		m_SpriteBG;
	public UISprite		m_SpriteText;
	public UISprite[]	m_ArraySpriteDigit;
	public UISprite[]	m_ArraySpriteStar;

	/// <summary>
	/// Index equals the digit shown, so this table needs exactly ten entries for digits 0 to 9.
	/// </summary>
	private string[] m_ArraySpriteDigitName =
	{
		"strait_win_0",
		"strait_win_1",
		"strait_win_2",
		"strait_win_3",
		"strait_win_4",
		"strait_win_5",
		"strait_win_6",
		"strait_win_7",
		"strait_win_8",
		"strait_win_9"
	};

	void Start()
	{
		ZpEventListener.AddListener("EVENT_GUI_RESULT_STRAIT_WIN", this);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	void EVENT_GUI_RESULT_STRAIT_WIN(int InStraitNumber)
	{
		// A count of zero or less, or quick mode, shows nothing and leaves the object in place.
		if(0 < InStraitNumber &&
		   false == ZpGameGlobals.m_ScriptGM.IsQuickMode())
		{
			StartCoroutine("CoroutineSplash", InStraitNumber);
		}
	}

	IEnumerator CoroutineSplash(int InStraitNumber)
	{
		m_SpriteBG.enabled = true;
		// The tween ends at the current scale and starts from half of it, giving a bounce from 50%
		// size.
		var tweenScale = TweenScale.Begin(m_SpriteBG.gameObject, 0.25f, m_SpriteBG.transform.localScale);
		tweenScale.from = m_SpriteBG.transform.localScale * 0.5f;
		tweenScale.method = UITweener.Method.BounceIn;

		yield return new WaitForSeconds(0.5f);
		m_SpriteText.enabled = true;

		// Clamping keeps both digits in 0 to 9, so the name lookups below stay in range.
		InStraitNumber = Mathf.Clamp(InStraitNumber, 0, 99);

		// Example: 23 gives first 2 and second 3; 7 gives first 0 and second 7.
		int first	= InStraitNumber / 10;
		int second	= InStraitNumber % 10;
		
		if(0 < first)
		{
			// Digit slot 0 holds the ones and slot 1 the tens. Star 1 pairs with the two-digit
			// layout and star 0 with the single-digit one.
			m_ArraySpriteDigit[0].enabled = true;
			m_ArraySpriteDigit[1].enabled = true;
			m_ArraySpriteStar[1].enabled = true;
		}
		else
		{
			m_ArraySpriteDigit[0].enabled = true;
			m_ArraySpriteStar[0].enabled = true;
		}

		m_ArraySpriteDigit[0].spriteName = m_ArraySpriteDigitName[second];
		m_ArraySpriteDigit[1].spriteName = m_ArraySpriteDigitName[first];

		var tweenAlpha = TweenAlpha.Begin(m_ArraySpriteDigit[0].gameObject, 0.5f, 1f);
		tweenAlpha.from = 0f;

		tweenAlpha = TweenAlpha.Begin(m_ArraySpriteDigit[1].gameObject, 0.5f, 1f);
		tweenAlpha.from = 0f;

		yield return new WaitForSeconds(0.5f);

		tweenAlpha = TweenAlpha.Begin(m_ArraySpriteStar[0].gameObject, 0.5f, 1f);
		tweenAlpha.from = 0f;

		tweenAlpha = TweenAlpha.Begin(m_ArraySpriteStar[1].gameObject, 0.5f, 1f);
		tweenAlpha.from = 0f;

		yield return new WaitForSeconds(2f);

		// Every child sprite fades, including the background and text, over 0.5 seconds; the 1
		// second wait lets the fade finish before destruction.
		var ArraySprite = gameObject.GetComponentsInChildren<UISprite>();

		foreach (var ASprite in ArraySprite)
		{
			TweenAlpha.Begin(ASprite.gameObject, 0.5f, 0f);
		}
		
		yield return new WaitForSeconds(1f);

		// Destroying the object also runs OnDestroy, which removes the listener, so the splash
		// plays only once.
		Destroy(gameObject);
	}
};
