/*
 * Sets a touching vehicle's road state to this plane's state while they are in contact, and
 * returns it to BASIC when contact ends.
 */
using UnityEngine;

public class ZpOtherRoadPlane : MonoBehaviour
{
	//TrackSystem
	public ZpRoadPlane.FloorState m_PlaneState = ZpRoadPlane.FloorState.BASIC;

	public void OnCollisionEnter(Collision InCollisionInfo)
	{
		ZpVehicleBase vvc = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
		if( vvc == null )
			return;
		
		vvc.m_RoadState = m_PlaneState;
		return ;
	}
	
	public void OnCollisionStay(Collision InCollisionInfo)
	{
		// Reasserting on stay restores the state if another plane's exit reset it to BASIC while
		// this contact goes on.
		ZpVehicleBase vvc = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
		if( vvc == null )
			return;
		
		if(vvc.m_RoadState != m_PlaneState)
			vvc.m_RoadState = m_PlaneState;
		return ;
	}
	
	public void OnCollisionExit(Collision InCollisionInfo)
	{
		ZpVehicleBase vvc = InCollisionInfo.gameObject.GetComponent<ZpVehicleBase>();
		if( vvc == null )
			return ;
		
		vvc.m_RoadState = ZpRoadPlane.FloorState.BASIC;
		return ;	
	}
}
