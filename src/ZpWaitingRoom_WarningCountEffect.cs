/*
 * Plays a countdown overlay that shows a digit sprite for each whole second left. Show(true)
 * resets the CCounter to the maximum and restarts OnEffectUpdate. That coroutine bounces the panel
 * in, advances the counter by frame time, and swaps and pulses the digit whenever the rounded-up
 * remaining value changes. Show(false) stops the coroutine and the counter and shrinks the panel.
 */
using UnityEngine;
using System.Collections;

public class ZpWaitingRoom_WarningCountEffect : MonoBehaviour 
{
	public UISprite SpriteCount;
	
	 private CCounter mCounter;
	 
	/// <summary>
	/// The sprite's scale captured in Awake, used as the rest size for each digit pulse.
	/// </summary>
	private Vector3 regLocalScale;
	private int m_MaxCount = 9;

	//----------------------------------------------------------------
	//! 스프라이트 이미지.
	//----------------------------------------------------------------
	private enum COUNT_SPRITE
	{
		/// <summary>
		/// Only 1 to 9 have names here; OnEffectUpdate picks the digit sprite by casting the count
		/// to this enum.
		/// </summary>
		count_retire01 = 1,
		count_retire02,
		count_retire03,
		count_retire04,
		count_retire05,
		count_retire06,
		count_retire07,
		count_retire08,
		count_retire09
	}
	//! 최대 카운트.
	public int MaxCount
	{
		set { m_MaxCount = value; }
	}
	
	void Awake()
	{
		NGUITools.SetActive( gameObject, false );
		Vector3 v = SpriteCount.transform.localScale;
		regLocalScale = new Vector3( v.x, v.y, v.z ) ;
		
		transform.localScale = Vector3.zero;
		
		mCounter = new CCounter();
		mCounter.SetAutoStop( true );
	}
	
	public void Show( bool isShow )
	{
		if( isShow )
		{
			mCounter.SetCounter( m_MaxCount );
			
			NGUITools.SetActive( gameObject, isShow );
			// Stopping first keeps a single countdown running when Show(true) is called again.
			StopCoroutine("OnEffectUpdate");
			StartCoroutine("OnEffectUpdate");
		}
		else
		{
			StopCoroutine("OnEffectUpdate");
			TweenScale.Begin( gameObject, 0.2f, Vector3.zero ).method = UITweener.Method.EaseIn;
			mCounter.Stop();
		}
	}
	
	
	public void OnApplicationPause( bool _bPause )
	{
		if( mCounter != null && mCounter.IsRun() )
		{
			mCounter.ApplicationPause( _bPause );
		}
	}
	
	IEnumerator OnEffectUpdate()
	{
		SpriteCount.transform.localScale = Vector3.zero;
		
		TweenScale.Begin( gameObject, 0.5f, Vector3.one ).method = UITweener.Method.BounceIn;
		
		yield return new WaitForSeconds( 0.6f );
		
		//! 초 깜박이는 것을 1초로는 처리 불가능. 
		int nCount = m_MaxCount + 1;
		mCounter.Start();
		
    	while (mCounter.IsRun())
    	{
			// nCount starts at the maximum plus one, so the first pass always differs and shows
			// the first digit. For example, with a maximum of 9 and 8.7 seconds left, CeilToInt
			// gives 9 and the sprite becomes count_retire09.
			int nCurrentCount = Mathf.CeilToInt( mCounter.GetCounter() );
			if( nCount != nCurrentCount )
			{
				nCount = nCurrentCount;
				ZpSoundControlManager.PlaySound(false, "MENU_BTN_PRESS_2");
				SpriteCount.spriteName = ZpUtility.ConvertToString((COUNT_SPRITE)(nCount));
				// Each new digit jumps to twice its rest scale and shrinks back over 0.5s.
				SpriteCount.transform.localScale = regLocalScale * 2f;
				TweenScale.Begin( SpriteCount.gameObject, 0.5f, regLocalScale );
			}
				
       		mCounter.Update( Time.deltaTime );
				
       		yield return null;
			
			// The loop ends once the rounded count reaches 0, and the sprite scale is reset.
			if( nCount < 1 )
			{
				SpriteCount.transform.localScale = regLocalScale;
				mCounter.Stop();
				break;
			}
    	}
		
		TweenScale.Begin( gameObject, 0.2f, Vector3.zero ).method = UITweener.Method.EaseIn;
		yield return new WaitForSeconds( 0.2f );
		
		// The panel is left active at zero scale after it shrinks.
		NGUITools.SetActive( gameObject, true );
	}
}
