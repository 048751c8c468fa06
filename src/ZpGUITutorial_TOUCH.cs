/*
 * Shows a pointing-finger touch prompt for one tutorial step and waits until Press_Touch reports a
 * touch, then broadcasts completion plus an optional queued message. EnableTouchAni places the
 * prompt from a per-step position table and restarts CoroutineWaitTouch, which scrubs the finger
 * animation by real time until the touched flag is set. Awake saves the image position and
 * collider size, so SetImgTextLeftPosition and SetColiiderSizeInAllScreenArea can change them for
 * one step, and the coroutine restores both after the touch.
 */
using UnityEngine;
using System.Collections;

public class ZpGUITutorial_TOUCH : MonoBehaviour {

	public Vector3[]		m_ArrayTouchPosition;		// TouchAni 위치
	
	public GameObject		m_TouchAniRoot;

	public GameObject		m_objImgText;				// 손가락 모양	이미지크기 변경시키기 위해
	public BoxCollider		m_collider;					// 터치 범위 조절하기 위해

	/// <summary>
	/// Event name queued by SetTouchMessage; it is broadcast after the next touch and then cleared.
	/// </summary>
	string					m_strTouchFunction = string.Empty;

	Vector3					m_vImgTextOriPos;			// ImgText의 원래 위치양

	Vector3					m_vColliderScale;			// Collider의 원래 사이즈

	/// <summary>
	/// Set by Press_Touch and cleared by EnableTouchAni when the prompt is shown; the coroutine
	/// checks it once per frame.
	/// </summary>
	bool					m_bTouched;

	void Awake()
	{	
		NGUITools.SetActive( m_TouchAniRoot, false );

		if( m_objImgText != null )
		{
			m_vImgTextOriPos = m_objImgText.transform.localPosition;
		}

		if( m_collider != null )
		{
			m_vColliderScale = m_collider.size;
		}
		
		original_pos = new Vector3(240.5f, -136f, -3f); // 원래 위치
		change_pos = new Vector3(176.5f, -136f, -3f);	// 원쪽으로 옮겨간 위치
	}


	public void SetImgTextLeftPosition()
	{
		if( m_objImgText != null )
		{
			Vector3 translatePos = m_vImgTextOriPos;

			// The offset is taken from the saved original position, so repeated calls do not add
			// up; e.g. original x 100 and scale x 30 give x 70.
			translatePos.x -= m_objImgText.transform.localScale.x;
			m_objImgText.transform.localPosition = translatePos;
		}
	}

    public GameObject obj_touch_label;
    private Vector3 original_pos;
    private Vector3 change_pos;

    // _bEnableCollider 파라미터 추가. 외곽 터치 영역 안터치되게.
    public void EnableTouchAni( int _nStep, bool _bActive, bool _bEnableCollider = true)
	{
        NGUITools.SetActive( m_TouchAniRoot, _bActive );

		// An out-of-range step still shows or hides the prompt but leaves it at its previous
		// position.
		if( m_ArrayTouchPosition.Length > _nStep )
		{
			m_TouchAniRoot.transform.localPosition = m_ArrayTouchPosition[ _nStep ];

            if(ZpTutorial_INTRO.Is_Intro_Tutorial)
            {
                // During the intro tutorial, step 4 moves the label to change_pos, which differs
                // from original_pos only in x; every other step puts it back.
                if (_nStep == 4)
                {
                    obj_touch_label.transform.localPosition = change_pos;
                }
                else
                {
                    obj_touch_label.transform.localPosition = original_pos;
                }
            }
		}


		if( _bActive )
		{
			m_bTouched = false;

			if( m_collider != null )
			{
				m_collider.enabled = _bEnableCollider;
			}

			// Stopping by name first keeps a single waiting loop alive when a step is shown again
			// before the touch.
			StopCoroutine( "CoroutineWaitTouch" );
			StartCoroutine( "CoroutineWaitTouch" );
		}
	}



	IEnumerator CoroutineWaitTouch()
	{
		Animation touchAnimation = null;

		if ( m_TouchAniRoot != null )
		{
			NGUITools.SetActive( m_TouchAniRoot , true );
			
			touchAnimation = m_TouchAniRoot.GetComponentInChildren< Animation >();

			ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial( SOUND_FX.TU_FINGER );

			float startTime = Time.realtimeSinceStartup;
						
			bool isWiatTouch = true;
			
			while ( isWiatTouch )
			{
				if ( m_bTouched == true )
				{
					ZpTutorialSystem.s_Sound.PlaySoundFxOnTutorial( SOUND_FX.TU_TOUCH );
					break;
				}
				else
				{
					if ( touchAnimation )
					{
						// Real time ignores Time.timeScale, so the finger keeps animating while
						// game time is paused or slowed.
						touchAnimation[ "Touch_Effect_Tutorial_R" ].time = Time.realtimeSinceStartup - startTime;
						touchAnimation.Sample();
					}
				}
				
				yield return null;
			}

			if ( touchAnimation )
			{
				touchAnimation.Rewind();
			}

			NGUITools.SetActive( m_TouchAniRoot , false );
		}
		
		ZpEventListener.Broadcast( E_TutorialEvent.TUTORIAL_TOUCH_DONE.ToString() );
		
		// It is cleared after sending, so a queued message fires for one touch only.
		if ( string.IsNullOrEmpty( m_strTouchFunction ) == false )
		{
			ZpEventListener.Broadcast( m_strTouchFunction );
			
			m_strTouchFunction = string.Empty;
		}

		if( m_objImgText != null )
		{
			m_objImgText.transform.localPosition = m_vImgTextOriPos;
		}
		
		// Puts back the size saved in Awake, undoing any full-screen enlargement before the next
		// step.
		if( m_collider != null )
		{
			m_collider.size = m_vColliderScale;
		}
	}


	public void SetTouchMessage( string _strFucntion )
	{
		
		m_strTouchFunction = _strFucntion;
	}



	public string GetTouchMessage()
	{
		
		return m_strTouchFunction;
	}



	public void Press_Touch()
	{
		m_bTouched = true;
	}


	
	public void SetColiiderSizeInAllScreenArea()
	{
		// Three times the screen in width and height, so a touch anywhere is caught; the depth
		// becomes zero.
		m_collider.size = new Vector3( ZpConst.SCREEN_WIDTH * 3, ZpConst.SCREEN_HEIGHT * 3 );
	}
}
