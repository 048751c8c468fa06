using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the track objects currently on the road, so AI drivers can ask for the ones near them.
/// </summary>
public class ZpTrackObjectPool : MonoBehaviour
{
	List<ZpTrackObject> m_ListTrackObject = new List<ZpTrackObject>();

	public void AddTrackObject( ZpTrackObject InObject )
	{
		if( InObject && !m_ListTrackObject.Contains( InObject ) )
			m_ListTrackObject.Add( InObject );
	}

	public void RemoveTrackObject( ZpTrackObject InObject )
	{
		m_ListTrackObject.Remove( InObject );
	}

	/// <summary>
	/// Adds to outList every live object within InRadius of the vehicle. Destroyed objects are
	/// dropped from the pool on the way.
	/// </summary>
	public void GetTrackObjectInRadius( ZpVehicleBase InVehicle, float InRadius, ref List<ZpTrackObject> outList )
	{
		m_ListTrackObject.RemoveAll( obj => obj == null );

		Vector3 center = InVehicle.transform.position;
		foreach( ZpTrackObject obj in m_ListTrackObject )
		{
			if( ( obj.transform.position - center ).sqrMagnitude <= InRadius * InRadius )
				outList.Add( obj );
		}
	}
}
