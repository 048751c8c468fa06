/*
 * Shows a lap gold bonus on the EVENT_UI_LAP_GOLD event: after a one second delay it plays the
 * bonus sound, bounces in a text sprite and then the gold image, and hides both two seconds later.
 * Start hides the sprites, stores their authored scales and registers the listener.
 */
using UnityEngine;
using System.Collections;

public class ZpGUILapGold : MonoBehaviour {

	public UISprite m_GoldText01;
	public UISprite m_GoldText02;
	public UISprite m_GoldIamge;

	Vector3 m_ScaleGoldText;
	Vector3 m_ScaleGoldImage;

	void Start ()
	{
		m_GoldText01.enabled = false;
		m_GoldText02.enabled = false;
		m_GoldIamge.enabled = false;

		m_ScaleGoldText = m_GoldText01.transform.localScale;
		m_ScaleGoldImage = m_GoldIamge.transform.localScale;

		ZpEventListener.AddListener( "EVENT_UI_LAP_GOLD", this );
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}

	/// <summary>
	/// Restarting lets a new event replace a sequence still running.
	/// </summary>
	void EVENT_UI_LAP_GOLD( int InLap )
	{
		StopCoroutine( "CoroutineDisplay" );
		StartCoroutine( "CoroutineDisplay", InLap );
	}

	IEnumerator CoroutineDisplay( int InLap )
	{
		// Lap 2 uses the first text sprite, any other lap the second; each tween grows from a
		// quarter of the stored scale to full in 0.25 seconds.
		UISprite AGoldText = (InLap == 2) ? m_GoldText01 : m_GoldText02;

		yield return new WaitForSeconds( 1.0f );

		if( ZpGameGlobals.m_ScriptSC )
		{
			ZpGameGlobals.m_ScriptSC.PlaySoundFxCheck( SOUND_FX.LAPGOLDBONUS );
		}

		AGoldText.enabled = true;
		TweenScale ATweenScale = TweenScale.Begin( AGoldText.gameObject, 0.25f, m_ScaleGoldText );
			ATweenScale.from = m_ScaleGoldText * 0.25f; ATweenScale.method = UITweener.Method.BounceIn;

		yield return new WaitForSeconds( 0.25f );

		m_GoldIamge.enabled = true;
		ATweenScale = TweenScale.Begin( m_GoldIamge.gameObject, 0.25f, m_ScaleGoldImage );
			ATweenScale.from = m_ScaleGoldImage * 0.25f; ATweenScale.method = UITweener.Method.BounceIn;

		yield return new WaitForSeconds( 2.0f );

		AGoldText.enabled = false;
		m_GoldIamge.enabled = false;
	}
}
