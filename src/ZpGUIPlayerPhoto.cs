/*
 * Shows a photo and nickname tag over each player's vehicle during the camera events. The start
 * event fills and reveals one slot for each player ID that has a vehicle. The camera event
 * supplies the camera used for placement and zooms in the featured slot. The end event fades the
 * featured slot and hides the rest. Update repositions slots only while active and once a camera
 * is known; disabling the camera destroys this object.
 */
using UnityEngine;

public class ZpGUIPlayerPhoto : MonoBehaviour
{
	public UITexture[] m_ArrayPhoto = null;
	public Transform[] m_ArrayTransform = null;
	
	bool m_Active = false;
	private Camera m_CameraCurrent = null;
	private float	m_AspectRatio = 1.0f;
	private Vector3 m_OffsetWorld = new Vector3( 0f, 1.5f, 0f );
	private Vector3 m_OffsetScreen = new Vector3( -640f, -400f, 0f );
		
	void Awake()
	{
		ZpEventListener.AddListener( "EVENT_STARTOF_CAMERA_TIME", this );
		ZpEventListener.AddListener( "EVENT_ENDOF_CAMERA_TIME", this );
		ZpEventListener.AddListener( "EVENT_PLAY_CAMERA_ENABLED", this );
		
		for( int i = 0; i < m_ArrayTransform.Length; i++ )
			NGUITools.SetActiveSelf(m_ArrayTransform[i].gameObject, false);
	}
	
	// Use this for initialization
	void Start () {		
		UIRoot ARootNGUI = GetComponent<UIRoot>();
		if ( ARootNGUI )
			m_AspectRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI( ARootNGUI.manualHeight );
		
		// The fixed corner offset is scaled from the reference resolution to the current one, and
		// by the NGUI ratio, to match the scaled screen positions Update adds it to.
		m_OffsetScreen.x *= Screen.width / ZpConst.SCREEN_WIDTH * m_AspectRatio;
		m_OffsetScreen.y *= Screen.height / ZpConst.SCREEN_HEIGHT * m_AspectRatio;
	}
	
	// Remove listener so it will not receive the event
	private void OnDestroy() {
		ZpEventListener.RemoveListener( this );
	}
	
	// Update is called once per frame
	void Update () {
	
		if ( m_Active == false || m_CameraCurrent == null )
			return;
			
		for( int i = 0; i < m_ArrayTransform.Length; i++ ) {
			// Slot i always belongs to player ID i; a slot with no vehicle keeps its last
			// position.
			ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(i);
			if ( AVehicle ) {
				Vector3 vOffsetWorld = AVehicle.m_Transform.TransformDirection( m_OffsetWorld );
				// Screen pixels are multiplied into NGUI units and shifted by the offset;
				// assigning the result to a Vector2 drops the depth.
				Vector2 vPosition = m_CameraCurrent.WorldToScreenPoint( AVehicle.m_Transform.position + vOffsetWorld ) * m_AspectRatio + m_OffsetScreen;
				m_ArrayTransform[i].localPosition = new Vector3( vPosition.x, vPosition.y, 0f );
			}
		}
	}
	
	void EVENT_STARTOF_CAMERA_TIME()
	{
		m_Active = true;
		if(ZpGameGlobals.m_ScriptGM == null)
			return;
		for( int i = 0; i < m_ArrayTransform.Length; i++ ) {		
			ZpVehicleBase AVehicle = ZpGameGlobals.m_ScriptGM.GetVehicleFromPlayerID(i);
			if ( AVehicle ) {
				NGUITools.SetActiveSelf(m_ArrayTransform[i].gameObject, true);
				
				string ANickName = AVehicle.m_NickName;
				// Names longer than eight characters are cut, so a ten-letter name keeps its first
				// eight.
				if (ANickName.Length > 8)
					ANickName = ANickName.Remove(8);

				UILabel ALabel = m_ArrayTransform[i].gameObject.GetComponentInChildren<UILabel>();
				ALabel.text = ANickName;
				AVehicle.SetPlayerPhoto( ref m_ArrayPhoto[i]);
            
				if (ZpGameGlobals.m_ScriptGM.IsTeamMode())
					ALabel.color = AVehicle.m_Team == BMTeamColor.BLUE ? new Color(0, 0, 1) : AVehicle.m_Team == BMTeamColor.RED ? new Color(1, 0, 0) : Color.white;
						
			}
		}
	}
	
	void EVENT_ENDOF_CAMERA_TIME( int InSlot )
	{
		// The featured slot's photo, label and sprites fade to transparent over 2 s; every other
		// slot is hidden outright.
		TweenAlpha.Begin( m_ArrayPhoto[InSlot].gameObject, 2.0f, 0.0F );

		UILabel ALabel = m_ArrayTransform[InSlot].gameObject.GetComponentInChildren<UILabel>();
		TweenAlpha.Begin( ALabel.gameObject, 2.0f, 0.0f );
		
		UISprite[] ArraySprite = m_ArrayTransform[InSlot].gameObject.GetComponentsInChildren<UISprite>();
		foreach ( UISprite ASprite in ArraySprite ) {
			TweenAlpha.Begin( ASprite.gameObject, 2.0f, 0.0f );
		}
		
		for( int i = 0; i < m_ArrayTransform.Length; i++ ) {
			if ( i != InSlot ) {
				NGUITools.SetActiveSelf( m_ArrayTransform[i].gameObject, false );
			}
		}		
	}
	
	void EVENT_PLAY_CAMERA_ENABLED( Camera InCaemra, int InSlot, bool InEnabled )
	{
		if ( InEnabled ) {
			m_CameraCurrent = InCaemra;
			
			if ( InSlot > -1 ) {
				// The featured slot shrinks from 2.5 times to normal size over 1 s while its photo
				// fades to 0.75 alpha; a slot of -1 only switches the camera.
				TweenScale ATween = TweenScale.Begin( m_ArrayTransform[InSlot].gameObject, 1.0f, Vector3.one );
				if ( ATween ) {
					ATween.delay = 0f; 
					ATween.from = Vector3.one * 2.5f; 
					ATween.method = UITweener.Method.EaseIn;
				}
				
				TweenAlpha.Begin( m_ArrayPhoto[InSlot].gameObject, 0.25f, 0.75f );
			}
		} else {
			m_Active = false;
			Destroy( gameObject );
		}
	}
}
