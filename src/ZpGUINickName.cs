/*
 * Keeps a pool of nickname labels floating over the other racers' vehicles. Awake copies the
 * inspector labels and their parent transforms into two lists that share one index. Start colours
 * the labels by team and hides them. Each frame, Update pairs the i-th vehicle in the game
 * master's vehicle dictionary with the i-th list entry, and either projects that vehicle into UI
 * space or hides the label. RemoveAI shortens both lists together, so an index always refers to
 * the same label and parent pair.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ZpGUINickName : MonoBehaviour
{
	public UIRoot m_UIRoot = null;
	public Camera m_Camera = null;
	public UILabel[] m_ArrayNick = null;
	
	/// <summary>
	/// Entry i here is a label, and entry i of m_transformList is its parent; the parent is what
	/// gets moved and switched on or off.
	/// </summary>
	private List<UILabel> m_nickList = new List<UILabel>();
	private List<Transform> m_transformList = new List<Transform>();
	private float	m_AspectRatio = 1.0f;
	private Vector3	m_OffsetWorld = Vector3.zero;
	public float m_DistanceDisplay = 100.0f;
	
	void Awake()
	{
		ZpEventListener.AddListener( "RemoveAI", this );
		for( int i = 0; i < m_ArrayNick.Length; i++ )
			m_nickList.Add( m_ArrayNick[i] );
		for( int i = 0; i < m_ArrayNick.Length; i++ )
		{
			m_transformList.Add( m_ArrayNick[i].transform.parent );
		}
			
		// Label anchor height above the vehicle, in the vehicle's local space; Update rotates it
		// with the vehicle before projecting.
		m_OffsetWorld = new Vector3( 0f, 1.7f, 0f );
	}
	
	IEnumerator Start()
	{
		if(m_UIRoot)			
			m_AspectRatio = ZpNGUIUtility.GetScreenToNGUIScreen_MULTI( m_UIRoot.manualHeight );		
		
				
		yield return new WaitForEndOfFrame();
		
		bool bcolor = false;
		if( ZpGameGlobals.m_ScriptGM && ZpGameGlobals.m_ScriptGM.IsTeamMode())
		{
			int ACount = 0;
			// In team mode, colouring waits until the vehicle dictionary exists and is non-empty,
			// polling once per frame; labels are coloured in dictionary order, which is the same
			// walk Update uses.
			while ( bcolor == false )
			{
				if ( ZpGameGlobals.m_ScriptGM.m_dicVehicles == null || ZpGameGlobals.m_ScriptGM.m_dicVehicles.Count == 0 ) 
					yield return new WaitForEndOfFrame();
				else 
					bcolor = true;
			}
		
			foreach ( ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values ) {	
				if ( AVehicle )					
					m_nickList[ACount].color = AVehicle.m_Team == BMTeamColor.BLUE ? new Color(0, 0, 1) : AVehicle.m_Team == BMTeamColor.RED ? new Color(1, 0, 0) : Color.white;
				ACount++;
			}
		}

		// Every label starts hidden; Update activates only those whose vehicle passes the distance
		// and facing checks.
		for(int i = 0; i < m_transformList.Count; i++)
		{
			NGUITools.SetActiveSelf(m_transformList[i].gameObject, false);
		}
		
	}
	
	
	
	private void OnDestroy() {
		ZpEventListener.RemoveListener( this );
	}
	
	
	/// <summary>
	/// A paint ID of 0 stands for the body's default paint, which is read from the item database
	/// before the colour is built.
	/// </summary>
	private Color UTIL_GetPaintColorByItemID( int bodyID, int paintID ) {
		if ( paintID == 0 )
			paintID = (int)ZpItemDB.Instance.GetItemDB( bodyID, DEFAULTVEHICLE.i_DefaultPaint.ToString() );		
		return ZpFactory.GetColor( paintID );
	}
	
	/// <summary>
	/// Hides every label, then removes the last entry from both lists at the same index, so the
	/// range Update walks shrinks by one.
	/// </summary>
	private void RemoveAI( int InPlayerSlot ) {
		
		foreach ( Transform ATransform in m_transformList ) {
			if ( ZpUtility.GetActive( ATransform.gameObject ) ) {
				ATransform.gameObject.SetActive( false );
			}
		}
		int ACount = m_transformList.Count - 1;
		m_transformList.RemoveAt( ACount );
		m_nickList.RemoveAt( ACount );
		
	}
	
	void Update()
	{
		if ( ZpGameGlobals.m_ScriptGM == null )
			return;
		
		// Once the race is ending, every label stays hidden.
		if ( ZpGameGlobals.m_ScriptGM.GetGameState() >= ZpGameMaster.GameState.ENDING) {
			foreach ( Transform ATransform in m_transformList ) {
				if ( ZpUtility.GetActive( ATransform.gameObject ) ) {
					ATransform.gameObject.SetActive( false );
				}
			}
			return;
		}
			
		if(ZpGameGlobals.m_ScriptGM.m_dicVehicles == null)
			return;
		// i advances once per vehicle, including the local vehicle and hidden ones, so vehicle i
		// stays paired with label i; the loop stops once vehicles outnumber labels.
		int i = 0;
		Vector3 vPosition;
		if( ZpGameGlobals.m_ScriptGM.m_dicVehicles != null)
		{
		foreach ( ZpVehicleBase AVehicle in ZpGameGlobals.m_ScriptGM.m_dicVehicles.Values ) {	
				if ( i >= m_transformList.Count )
					break;
				
				Transform ATransform = m_transformList[i];
				if ( AVehicle && AVehicle.IsVehicleLocal() == false ) {
					if (AVehicle.m_DistanceFromLocalVehicle > m_DistanceDisplay)
					{
						// Besides being deactivated, the label is moved one screen width to the
						// left.
						ATransform.localPosition = new Vector3( -Screen.width, 0f, ATransform.localPosition.z );
						
						if ( ZpUtility.GetActive( ATransform.gameObject ) ) {
							ATransform.gameObject.SetActive( false );
						}
						
						i++;
						continue;
					}
					Transform AMainCamera = ZpGameGlobals.m_ScriptCamera.transform;
				
					// A dot product of zero or less means the vehicle is beside or behind the
					// camera, where a screen projection would give a mirrored position.
					bool bInFrontCameraView = Vector3.Dot( AMainCamera.forward, AVehicle.m_Transform.position - AMainCamera.position ) > 0;
					if ( bInFrontCameraView == false ) {
						if ( ZpUtility.GetActive( ATransform.gameObject ) ) {
							ATransform.gameObject.SetActive( false );
						}
						i++;
						continue;	
					}
					Vector3 vOffsetWorld = AVehicle.m_Transform.TransformDirection( m_OffsetWorld );
					vPosition = ZpGameGlobals.m_ScriptCamera.WorldToScreenPoint( AVehicle.m_Transform.position + vOffsetWorld );
				
					// The race camera's screen point goes back to a world point through the UI
					// camera m_Camera, then into this object's local space, before it is written
					// as the parent's local position.
					vPosition = transform.InverseTransformPoint( m_Camera.ScreenToWorldPoint( vPosition ) );
					if ( ZpUtility.GetActive( ATransform.gameObject ) == false ) {
						ATransform.gameObject.SetActive( true );
					}
					
					ATransform.localPosition = new Vector3( vPosition.x, vPosition.y, ATransform.localPosition.z );
				
					if ( m_nickList[i].text != AVehicle.m_NickName )
						m_nickList[i].text = AVehicle.m_NickName;
					if ( ZpGameGlobals.m_ScriptGM.IsTeamMode() )
						m_nickList[i].color = AVehicle.m_Team == BMTeamColor.BLUE ? new Color(0, 0, 1) : AVehicle.m_Team == BMTeamColor.RED ? new Color(1, 0, 0) : Color.white;
				} else {
					if ( ZpUtility.GetActive( ATransform.gameObject ) ) {
						ATransform.gameObject.SetActive( false );
					}
				}
				
			
				i++;
			}
		}	
	}
}
