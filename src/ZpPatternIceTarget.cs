/*
 * Places a marker on a surface and destroys it after a set time: Spawn offsets it 0.25 units along
 * the normal and points its up axis along the normal, and Start schedules the removal.
 */
using UnityEngine;

public class ZpPatternIceTarget : ZpPatternItemBase
{
	public enum State
	{
		ACTIVATE = 0,
		DISAPEAR = 1,
	};
	State m_eState;
	float m_LifeTime;

	private const float m_NormalOffset = 0.25f;

	//------------------------------------------------------------------------
	public static void Spawn( GameObject InPrefab, ZpVehicleBase InFromVehicle, Vector3 InPosition, Vector3 InNormal, float InLifeTime )
	{
		ZpLog.Normal (ZpLog.E_Category.None, "-------IceTarget----InLifeTime-----------:" + InLifeTime);
		GameObject AInstancedObject = (GameObject)Instantiate ( InPrefab, InPosition + InNormal * m_NormalOffset, Quaternion.identity );
		ZpPatternIceTarget AScript = AInstancedObject.GetComponent<ZpPatternIceTarget> ();
		AInstancedObject.transform.up = InNormal;
		if ( AScript )
		{
			AScript.m_ItemType = BMItemType.ICEBALL;
			AScript.m_LifeTime = InLifeTime;
		}
	}

	protected override void Start()
	{
		// Start runs after Spawn has stored m_LifeTime, so the delay is the value Spawn was given.
		Invoke ( "Disapear", m_LifeTime );
	}

	void Disapear()
	{
		Destroy ( gameObject );
	}
}
