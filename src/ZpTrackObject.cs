using UnityEngine;

/// <summary>
/// An object lying on the track that AI drivers steer around. It registers with the way point
/// manager's track object pool when it starts; items that disappear take themselves out through
/// ZpTrackObjectPool.RemoveTrackObject.
/// </summary>
public class ZpTrackObject : MonoBehaviour
{
	/// <summary>
	/// Which side an AI passes the object on. None lets the AI choose.
	/// </summary>
	public enum PathDir
	{
		None,
		Left,
		Right,
	}

	public PathDir	m_Dir					= PathDir.None;
	public float	m_OffsetVehicleWidth	= 0f;
	public bool		m_IsItem				= false;

	Collider	m_Collider			= null;
	Vector3		m_PrevPosition;
	Vector3		m_Velocity			= Vector3.zero;

	void Start()
	{
		m_PrevPosition = transform.position;

		ZpTrackObjectPool pool = ( ZpGameGlobals.m_ScriptWPM != null )
			? ZpGameGlobals.m_ScriptWPM.m_TrackObjPool
			: FindObjectOfType( typeof( ZpTrackObjectPool ) ) as ZpTrackObjectPool;
		if( pool )
			pool.AddTrackObject( this );
	}

	void FixedUpdate()
	{
		// Velocity is measured from the position change, so objects moved without a rigidbody
		// report it too.
		if( Time.fixedDeltaTime > 0f )
			m_Velocity = ( transform.position - m_PrevPosition ) / Time.fixedDeltaTime;
		m_PrevPosition = transform.position;
	}

	public Collider GetCollider()
	{
		if( m_Collider == null )
			m_Collider = GetComponentInChildren<Collider>();
		return m_Collider;
	}

	public Vector3 GetVelocity()
	{
		return m_Velocity;
	}
}
