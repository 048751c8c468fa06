/*
 * When an AI-controlled vehicle that has a ZpVehicleRemoteController collides with this object, it
 * is handed this object's waypoint set; other colliders are ignored.
 */
using UnityEngine;

public class ZpForceWPoint : MonoBehaviour
{
	public ZpWayPointManager.SET m_WPoint;
	
	public void OnCollisionEnter(Collision InCollisionInfo)
	{
		ZpVehicleRemoteController vvc = InCollisionInfo.gameObject.GetComponent<ZpVehicleRemoteController>();
		if( vvc == null )
			return ;
	
		if (vvc.IsPlayerTypeAI() == false)
			return;

		vvc.SetWPointSet(m_WPoint);
		
	}

	
}
