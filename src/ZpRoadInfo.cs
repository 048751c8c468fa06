/*
 * Holds one road's ordered ZpRoadPlane segments and registers the road in its ZpTrackSystem.
 * MakeTrackData links each plane to its neighbours, builds each plane's data, sums the valid
 * segment lengths and marks the road initialized; ClearTrackData undoes that. TraceTarget hands a
 * ZpMovingTarget to the plane that matches its packed position.
 */
using UnityEngine;

public class ZpRoadInfo : MonoBehaviour
{
	public int		m_RoadID = -1;

	public bool 		m_Initialized		= false;
	public bool			m_MainRoad			= false;
	public bool			m_ClosedRoad		= true;

	public ZpTrackSystem m_TrackSystem;

	public ZpRoadPlane[]	m_RoadPlanes;
	public int		m_NumOfSegs			= 0;
	public int      m_EndSegs			= 0;	
	public float		m_TotalLength		= 0.0f;
	
	public bool		m_IsShowStep		= false;



	public void Initialize(){
		// The total length is recomputed on every call, before the registration guard.
		SetRoadDistance();
		if (m_Initialized)
			return;

		// A main road goes to the front when other roads exist, and every road's ID is renumbered
		// to its list index; otherwise this road is appended with the next ID.
		if (m_TrackSystem.m_Roads.Count > 0 && m_MainRoad) {
			m_TrackSystem.m_Roads.Insert(0, this);
			for (int i = 0; i < m_TrackSystem.m_Roads.Count; i++) {
				m_TrackSystem.m_Roads[i].m_RoadID = i;
			}
		}
		else {
			m_RoadID = m_TrackSystem.m_Roads.Count;
			m_TrackSystem.m_Roads.Add(this);
		}
	}
	
	private void SetRoadDistance(){
		m_TotalLength = 0.0f;
		for (int j = 0; j < m_RoadPlanes.Length; j++) {
			ZpRoadPlane plane = m_RoadPlanes[j];
			if (AddRoadDistance (plane)) {
				// The last valid plane decides the count: valid planes numbered 0 to 4 give 5.
				m_EndSegs = plane.m_SegNum + 1;
			}
		}


	}
	private bool AddRoadDistance(ZpRoadPlane _roadPlane){
		if (_roadPlane != null && _roadPlane.m_ValidRoad == true) {
			m_TotalLength += _roadPlane.m_SegLength;				
			return true;
		}
		return false;
	}

	public bool MakeTrackData()
	{
		if (m_Initialized)
			return false;

		m_TotalLength		= 0.0f;
		for(int i=0; i<m_RoadPlanes.Length; ++i)
		{
			ZpRoadPlane plane = m_RoadPlanes[i];
			if (plane.m_Parent == null ) {
				plane.m_Parent = this;
			}
			if (plane.m_PrevRoad == null) {
				// Closed roads wrap by modulo: with 5 planes, plane 0 links back to plane 4 and
				// plane 4 links forward to plane 0. Open roads leave the ends unlinked, and a main
				// open road also clears any links already set there.
				if( m_ClosedRoad || i > 0 ) {
					plane.m_PrevRoad = m_RoadPlanes[ (i+m_RoadPlanes.Length-1) % m_RoadPlanes.Length ];
				}
			}
			else if( m_MainRoad && !m_ClosedRoad && i == 0){
				plane.m_PrevRoad = null;
			}
			if (plane.m_NextRoad == null) {
				if( m_ClosedRoad || i < m_RoadPlanes.Length-1 ) {
					plane.m_NextRoad = m_RoadPlanes[ (i+1) % m_RoadPlanes.Length ];
				}
			}
			else if( m_MainRoad && !m_ClosedRoad && i == m_RoadPlanes.Length-1){
				plane.m_NextRoad = null;
			}

			plane.MakeTrackData();

			if (AddRoadDistance (plane)) {
				m_EndSegs = plane.m_SegNum + 1;
			}
		}

		// m_NumOfSegs is set here only for open roads.
		if( !m_ClosedRoad )
			m_NumOfSegs = m_RoadPlanes.Length;

		m_Initialized	= true;	
		ZpLog.Normal(ZpLog.E_Category.None, (object)("[MakeTrackData/m_Initialized]:"+m_Initialized));

		return true;
	}
	
	public void MakeTrackPostData()
	{
		for(int i=0; i<m_RoadPlanes.Length; ++i)
		{
			m_RoadPlanes[i].MakeTrackPostData();
		}		
	}
	
	public void ClearTrackData()
	{
		foreach(ZpRoadPlane plane in m_RoadPlanes)
		{
			if(plane != null)
				plane.ClearTrackData();
		}
		
		// Clearing the flag lets MakeTrackData run again.
		m_Initialized	= false;
		ZpLog.Normal(ZpLog.E_Category.None, (object)("[ClearTrackData/m_Initialized]:"+""));
	}

	
	public bool TraceTarget(ZpMovingTarget mt)
	{
		// A target on another road starts at the first plane; otherwise the segment number is
		// treated as 1-based.
		if (mt.GetRoadNumber() != m_RoadID) {
			return m_RoadPlanes [0].TraceTarget (mt, true);	
		}
		else {
			return m_RoadPlanes [mt.GetSegNumber() - 1].TraceTarget (mt, true);	
		}
	}
}
