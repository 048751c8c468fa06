/*
 * When the local vehicle hits the rock, spawns the rock-hit pattern with the prefab, the local
 * vehicle and this trigger. It also turns this collider off for m_FlattenTime plus one second, so
 * repeat hits during that time do nothing.
 */
using UnityEngine;
using System.Collections;

public class ZpTriggerRock : ZpTrigger 
{	
	public GameObject m_PrefabRockHit = null;
	public float m_FlattenTime = 3.0f;
	public float m_FlatternSpringK = 2000.0f;
	public float m_FlatternSpringDamp = 10.0f;
	public float m_FlatternScale = 0.45f;

	void OnCollisionEnter (Collision InCollision)
	{
		if(InCollision.gameObject == ZpGameGlobals.GetVehicleLOCAL_OBJECT())
		{
			StartCoroutine("CoroutineColliderDiable");
			ZpPatternRockHit.Spawn(m_PrefabRockHit, ZpGameGlobals.GetVehicleLOCAL(), this);
		}
	}

	IEnumerator CoroutineColliderDiable ()
	{
		collider.enabled = false;
		yield return new WaitForSeconds (m_FlattenTime + 1.0f);
		collider.enabled = true;
	}

}
