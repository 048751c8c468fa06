/*
 * Drives one navigation entry: a network-state light whose red state blinks, a rank label that
 * pulses when the rank changes, and a scale pulse toggled by an event. Start registers both
 * events, records the base scale used by the rank pulse, and shows the green light.
 */
using UnityEngine;
using System.Collections;

public class ZpNavigationItem_Self : MonoBehaviour {

	//#region Variables
	public	UISprite		Colorbox				;
	public	UILabel			Rank					;
	public	UITexture		Picture					;
	public	UISprite		NetStateGreen			;
	public	UISprite		NetStateYellow			;
	public	UISprite		NetStateRed				;
	public	UISprite		Frame					;
	public	UILabel			Defence					;
	
	private	Vector3			ScaleRank				;
	private	int				RankPREV	= -1		;
	private bool OnScale = false					;
	//#endregion

	//#region MonoBehaviour Functions
	void Start ()
	{
		ZpEventListener.AddListener( "EVENT_UI_NETSTATE_LIGHT"			, this );
		ZpEventListener.AddListener( "EVENT_GUI_ANIMATION_NAVIGATION"	, this );
		
		ScaleRank = this.gameObject.transform.localScale;
		
		EVENT_UI_NETSTATE_LIGHT(0);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener( this );
	}
	
	void EVENT_GUI_ANIMATION_NAVIGATION( bool InActive )
	{
		if( InActive )
			AnimationScaleStart( this.gameObject );
		else
			AnimationScaleEnd( this.gameObject );
	}

	public void EVENT_UI_NETSTATE_LIGHT( int InState )
	{
		StopCoroutine( "CoroutineBlinkNetState" );
		
		// State 0 shows green, 1 shows yellow and 2 shows red; any other value shows none. The
		// StopCoroutine call before this ends any blink left over from an earlier state.
		NetStateGreen	.enabled = ( InState == 0 );
		NetStateYellow	.enabled = ( InState == 1 );
		NetStateRed		.enabled = ( InState == 2 );
		
		// Blinking starts only while the parent object is active.
		if( ! transform.parent.gameObject.activeSelf )
			return;
		
		if( InState == 2 )
			StartCoroutine( "CoroutineBlinkNetState" );
	}

	IEnumerator CoroutineBlinkNetState()
	{
		while( true )
		{
			if( NetStateRed.enabled )
			{
				NetStateRed.enabled    = false;
				NetStateYellow.enabled = true;
			}
			else
			{
				NetStateRed.enabled    = true;
				NetStateYellow.enabled = false;
			}

			// Alternates starting from red: yellow shows for 0.5 s, then red for 2 s, repeating
			// until the coroutine is stopped.
			float AWaitTime = NetStateRed.enabled ? 2.0f : 0.5f;
			
			yield return new WaitForSeconds( AWaitTime );
		}
	}
	
	//#endregion
	
	//#region Control Functions
	public void SetColorFrame( Color color )
	{
		Frame.color = color;
	}
	
	public void SetColor( Color color )
	{
		Colorbox.color = color;
	}
	
	public void SetRank( int rank )
	{
		// A negative rank shows "?" and resets RankPREV, so the next rank is shown again.
		if( rank < 0 )
		{
			Rank.text = "?";
			RankPREV = -1;
			return;
		}
			
		if( RankPREV != rank )
		{
			Rank.text = rank.ToString();
			
			// Grows to 1.2 times the scale recorded in Start over 0.25 s; OnFinished then snaps it
			// back to that scale.
			TweenScale AScale = TweenScale.Begin( this.gameObject, 0.25f, ScaleRank * 1.2f );
			AScale.style = UITweener.Style.Once;
			AScale.method = UITweener.Method.Linear;
			AScale.onFinished = this.OnFinished;
			OnScale = true;
		}

		RankPREV = rank;
	}
	
	public void OnFinished( UITweener tween )
	{
		this.gameObject.transform.localScale = ScaleRank;
		OnScale = false;
	}
	
	void AnimationScaleStart( GameObject InTarget )
	{
		// Pulses back and forth between 0.9 and 1.25 uniform scale, independent of the base scale
		// recorded in Start.
		TweenScale AScale = TweenScale.Begin( InTarget, 0.25f, Vector3.one * 1.25f );
		AScale.from		= Vector3.one * 0.9f;
		AScale.method	= UITweener.Method.EaseIn;
		AScale.style	= UITweener.Style.PingPong;
	}

	void AnimationScaleEnd( GameObject InTarget )
	{
		TweenScale AScale = TweenScale.Begin( InTarget, 0.25f, Vector3.one );
		AScale.method	= UITweener.Method.EaseIn;
		AScale.style	= UITweener.Style.Once;
	}

	//#endregion
}
