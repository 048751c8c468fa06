using UnityEngine;
using System.Collections;

/// <summary>
/// Chat balloon that scales up from zero, stays for active_balloon_time_ seconds, then scales out.
/// </summary>
public class ZpChatting_TextBalloon : MonoBehaviour
{
	const float WidthOffset = 30f;
	const float HeightOffset = 25f;

	public GameObject obj_background_;
	public UILabel txt_label_;	
	bool is_balloon_active_;
	public float active_balloon_time_;

	void Awake()
	{
		is_balloon_active_ = false;		// 말풍선이 출력되지 않는 상태		
		gameObject.transform.localScale = Vector3.zero;
	}
	
	/// <summary>
	/// Coroutines stop when the object is disabled. Restarting here makes a balloon that was
	/// showing still hide later.
	/// </summary>
	void OnEnable()
	{
		if( is_balloon_active_ )
		{
			StartCoroutine( "CoroutineShowText" );
		}
	}
	
	public void ShowText( string text )
	{
		string tempText = string.Empty;
		txt_label_.text = text;

		tempText = txt_label_.processedText;		
		
		// Keeps at most two wrapped lines. When a second break exists, the text is cut two
		// characters before it and "..." is added. A break at position 0 is not counted.
		int findEnterIndex = tempText.IndexOf( "\n" );
		if( findEnterIndex > 0 )
		{
			findEnterIndex = Mathf.Max( 0, tempText.IndexOf( "\n", findEnterIndex + 1 ) );
			if( findEnterIndex > 0 )
			{
				tempText = text.Substring( 0, findEnterIndex - 2 ) + "...";			
				txt_label_.text = tempText;
			}
		}

		Vector2 label_size		= GetLabelSize( txt_label_ );		// 라벨 사이즈로 글씨에 따른 풍선 크기 자동 계산
		obj_background_.transform.localScale = new Vector3( label_size.x, label_size.y, 1 );
		
		gameObject.transform.localScale = Vector3.zero;			// 스케일을 초기화 시켜서 말풍선을 다시 보여준다.
		// A coroutine started by name can only be stopped by name, so both calls use the string.
		StopCoroutine( "CoroutineShowText" );					// 기존 코루틴은 중지
		StartCoroutine( "CoroutineShowText" );					// 새로운 채팅 발생으로 인한 코루틴 재생 
	}
	
	IEnumerator CoroutineShowText()
	{
		is_balloon_active_ = true;								//풍선이 출력된 상태
		
		TweenAlpha.Begin( gameObject, 0.1f, 1f );
		TweenScale tweenScale = TweenScale.Begin( gameObject, 0.1f, Vector3.one );		// 말풍선 출력
		tweenScale.method = UITweener.Method.EaseIn;
		
		yield return new WaitForSeconds( active_balloon_time_ );	// 말풍선 출력후 설정된 시간 대기
		
		HideTextBalloon();											// 말풍선 재거
	}
	
	public void HideTextBalloon()
	{
		// Does nothing when already hidden, so the hide tween isn't started twice.
		if( !is_balloon_active_ )
		{
			return;
		}
		
		TweenAlpha.Begin( gameObject, 0.1f, 0f );
		TweenScale tweenScale = TweenScale.Begin( gameObject, 0.1f, Vector2.zero );		// 말풍선 퇴장
		tweenScale.method = UITweener.Method.EaseOut;
		
		is_balloon_active_ = false;								// 풍선이 출력되지 않은 상태
	}
	
	// NGUI 계산
	public static Vector2 GetLabelSize( UILabel label ) 
	{
		Vector2 size = label.relativeSize;

		if( size.y == 1f ) 
		{
			int width = label.lineWidth;
			label.lineWidth = 0;
			size = label.relativeSize;
			label.lineWidth = width;
		}
		float width_origin	= size.x * label.transform.localScale.x + WidthOffset;
		float height_origin	= size.y * label.transform.localScale.y + HeightOffset;
		
		Vector2 new_size	= new Vector2( width_origin, height_origin ); 

		return ( new_size );
	}
}
