using UnityEngine;

/// <summary>
/// A trigger volume that hands its trigger events to delegates set by its owner (an item's effect
/// area, a warp gate's camera volume).
/// </summary>
public class ZpTargetVolume : MonoBehaviour
{
	public delegate void TriggerDelegate(Collider InCollider);

	public TriggerDelegate m_TriggerEnter	= null;
	public TriggerDelegate m_TriggerStay	= null;
	public TriggerDelegate m_TriggerExit	= null;

	void OnTriggerEnter(Collider InCollider)
	{
		if(m_TriggerEnter != null)
			m_TriggerEnter(InCollider);
	}

	void OnTriggerStay(Collider InCollider)
	{
		if(m_TriggerStay != null)
			m_TriggerStay(InCollider);
	}

	void OnTriggerExit(Collider InCollider)
	{
		if(m_TriggerExit != null)
			m_TriggerExit(InCollider);
	}
}
