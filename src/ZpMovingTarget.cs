/*
 * Tracks one object's progress along the track: its position packed into m_CurPos, the segments it
 * has passed, its laps and road data. Helpers unpack the position, check the direction of travel
 * and fetch the vehicle's OBB.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Xml.Serialization;

public class ZpMovingTarget {

///Game Global//
	// Target
	public GameObject m_Target			= null;
	// Target Found
	public bool m_Found					= false;
	public bool m_Initialized			= false;

	// Check Segment Count
	public int m_CheckSegmentCount	= 0;
	// Check Point Count
	public int m_CheckStepCount		= 0;
	
///Game Local///
	public List<int> m_ListPassedSeg 			= new List<int>();
	public List<eRoadProperty> m_RoadPropertyList = new List<eRoadProperty>();
	
	public int m_Progress			= -1;
	public int m_CurPos				= -1;
	public float m_AccDistance;

	public int m_RealLapCount = 0;
	public int m_LapCount      = 0;
	
	public float m_Temp;
	public ZpMovingTarget()
	{

	}

	/// <summary>
	/// m_CurPos packs the road in bits 16 to 23, the segment in bits 8 to 15 and the step in bits 0
	/// to 7; 0x00020305 gives road 2, segment 3, step 5, and the initial -1 gives 255 for each.
	/// </summary>
	internal int GetRoadNumber()
	{
		return ((m_CurPos & 0x00FF0000) >> 16);
	}
	
	internal int GetSegNumber()
	{
		return (m_CurPos & 0x0000FF00) >> 8;
	}
	
	internal int GetStepNumber()
	{
		return m_CurPos & 0x000000FF;
	}
	
	public Vector3 m_ClosestPoint;
	public Vector3 m_RoadForwardVector;
	public Vector3 m_RoadForwardVectorNext;
	
	public bool IsRightDirection()
	{
		// Only a negative dot product reports the wrong direction; a stopped object, whose
		// normalized velocity is zero, counts as the right direction. A Rigidbody is needed on
		// m_Target.
		return (Vector3.Dot(m_Target.rigidbody.velocity.normalized, m_RoadForwardVector.normalized) < -1e-45f) ? false : true;
	}

	public int m_DeltaLap = 0;
	public int m_NotFoundCount = 0;
	public float m_NotFoundTime = 0;
	
	public int m_Layer = 0;
	
	/// <summary>
	/// Returns null when there is no target or the target has no vehicle script.
	/// </summary>
	public OBB GetOBB()
	{
		if(m_Target != null)
		{
			ZpVehicleBase vehicle = ZpGameGlobals.GetVehicleScript(m_Target);
			if(vehicle != null)
			{
				return vehicle.GetOBB();
			}
		}
		return null;
	}
}
