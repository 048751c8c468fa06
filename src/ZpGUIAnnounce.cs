/*
 * Shows broadcast announcements as a ticker that scrolls right to left. A broadcast enqueues its
 * message twice and, when the panel is hidden or hiding, slides the panel in. After the slide, a
 * coroutine polls the queue each second and starts one scroll coroutine at a time, gated by the
 * shared m_IsDisplay flag. When the queue is empty and nothing is scrolling, the panel slides out
 * and its root is deactivated. Start computes the scroll endpoints and registers for the event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUIAnnounce : MonoBehaviour
{
	//#region Constant
	const	int				m_ConstRepeatNumber = 2	;
	//#endregion

	//#region Struct
	struct Message
	{
		public	bool			m_IsEmergency	;
		public	string			m_Message		;
			
		public	Message( bool IsEmergency , string InMessage )
		{
			m_IsEmergency	= IsEmergency	;
			m_Message		= InMessage		;
		}
	}
	//#endregion

	//#region Variables
	public	GameObject		m_Root				;
	public	Camera			m_Camera			;

	public	UILabel			m_Messge			;
	public	UISprite		m_spriteBG			;
	
	public Color m_Noraml  = new Color( 0 , 1 , 0.6627f );
	public Color m_Emergency = new Color( 0 , 1 , 0 );

	private	Vector3			m_HidePosition		= new Vector3( 0 , 55 , 0 ) ;
	private	Vector3			m_ShowPosition		= new Vector3( 0 , 1 , 0 ) ;

	private	List<Message>	m_ListMessage		= new List<Message>()	;
	
	/// <summary>
	/// True from the start of the show tween until the hide tween begins; a broadcast that arrives
	/// while it is false starts a new show tween.
	/// </summary>
	private	bool			m_IsActive			= false	;
	private	bool			m_IsDisplay			= false	;

	private float m_ScreenWidth = 0;
	private float m_ScreenHeight = 0;

	/// <summary>
	/// Points in the label parent's local space at the right and left screen edges, computed in
	/// Start; each scroll runs from the first toward the second.
	/// </summary>
	private Vector3 m_MoveStartPosition;
	private Vector3 m_MoveEndPosition;
	//#endregion

	//#region Interfaces
	public void	EVENT_ANNOUNCE_BROADCAST ( string InMessage , bool IsEmergency )
	{
		// The show tween runs only when hidden or hiding; later broadcasts just enqueue. Polling begins
		// after the slide-in finishes.
		if( ! ZpUtility.GetActive( m_Root ) || ! m_IsActive )
		{
			m_IsActive = true;
			m_Root.SetActive( true );

			TweenPosition ATween = TweenPosition.Begin( this.gameObject , 0.75f , m_ShowPosition );
			ATween.from = m_HidePosition;
			ATween.onFinished = OnFinished_SHOW;
		}

		m_ScreenWidth = Screen.width;

		for( int i = 0 ; i < m_ConstRepeatNumber ; i ++ )
			m_ListMessage.Add( new Message( IsEmergency , InMessage ) );
	}
	
	void OnFinished_SHOW ( UITweener tween )
	{
		StartCoroutine( "CoroutineControl" );
	}

	void OnFinished_HIDE ( UITweener tween )
	{
		m_Root.SetActive( false );
	}
	//#endregion

	//#region Coroutine Functions
	IEnumerator CoroutineDisplay ( Message InMessage )
	{
		string APrefix = InMessage.m_IsEmergency ? ZpGlobalText.Instance.GetString("GmCmdAnnounceEmergency") : ZpGlobalText.Instance.GetString("GmCmdAnnounceNormal");
		
		Vector3 ALocalPosition = m_Messge.transform.localPosition;
		
		// Set before the first yield, so it is already true when StartCoroutine returns to
		// CoroutineControl.
		m_IsDisplay = true;
		
		m_Messge.color			= InMessage.m_IsEmergency ? m_Emergency : m_Noraml;
		m_Messge.text			= APrefix + InMessage.m_Message;
		m_Messge.MarkAsChanged();

		float ATextLength = m_Messge.transform.localScale.x * m_Messge.relativeSize.x;

		float ACurretX = m_MoveStartPosition.x;

		m_Messge.transform.localPosition = m_MoveStartPosition;

		
		while( true )
		{
			// Moves left by deltaTime × Screen.width × 0.15 per frame; a width of 1280 and a 0.02
			// s frame give 3.84.
			ACurretX -= Time.deltaTime * Screen.width * 0.15f;

			m_Messge.transform.localPosition = new Vector3( ACurretX, ALocalPosition.y, ALocalPosition.z );
			
			// Ends once the label has passed the left end by the text width: with an end of -640
			// and a width of 300, it stops when x drops below -940.
			if( ACurretX < m_MoveEndPosition.x - ATextLength )
			{
				break;
			}
			
			yield return new WaitForEndOfFrame();
		}
		
		m_IsDisplay = false;
	}
	
	IEnumerator CoroutineControl ()
	{
		
		yield return new WaitForEndOfFrame();
		
		while( true )
		{
			// Polled once per second, so the next message starts up to a second after the previous
			// one finishes.
			if( m_ListMessage.Count > 0 )
			{
				if( ! m_IsDisplay )
				{
					Message AMessage = m_ListMessage[ 0 ];
					m_ListMessage.RemoveAt( 0 );
					StartCoroutine( "CoroutineDisplay" , AMessage );
				}
			}
			else
			{
				if( ! m_IsDisplay )
				{
					// Cleared before hiding, so a broadcast during the slide-out restarts the show
					// tween.
					m_IsActive = false;
					TweenPosition ATween = TweenPosition.Begin( this.gameObject , 0.75f , m_HidePosition );
					ATween.onFinished = OnFinished_HIDE;
					break;
				}
			}
			
			yield return new WaitForSeconds( 1.0f );
		}
	}
	//#endregion

	//#region MonoBehaviour
	void Start ()
	{
		ZpEventListener.AddListener( "EVENT_ANNOUNCE_BROADCAST" ,  this );
		
		m_Root.SetActive( false );

		Vector3 AMax = m_Messge.transform.position;

		// The label's screen point has its x set to Screen.width and then to 0, and each point is
		// mapped back to world space and into the label parent's local space.
		Vector3 AWorldPositionMax = m_Camera.WorldToScreenPoint( AMax );
		AWorldPositionMax.x = Screen.width;

		m_MoveStartPosition = m_Messge.transform.parent.InverseTransformPoint( m_Camera.ScreenToWorldPoint( AWorldPositionMax ) );
		m_Messge.transform.localPosition = m_MoveStartPosition;

		AWorldPositionMax.x = 0;

		m_MoveEndPosition = m_Messge.transform.parent.InverseTransformPoint( m_Camera.ScreenToWorldPoint( AWorldPositionMax ) );
	}

	void OnDestroy ()
	{
		ZpEventListener.RemoveListener( this );
	}
	//#endregion
}
