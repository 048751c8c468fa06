/*
 * Represents a pass plane built from four vertices and linked to previous and next planes to form
 * the track graph. PassPlanePassProcess takes a point, tracks which side of the plane it is on and
 * latches crossing flags; Init clears those flags. SetAccmulatedLength spreads distance along the
 * next links. The Set*PPStates methods toggle neighbours and preset their side.
 */
using UnityEngine;
using System.Collections.Generic;

// Track-System pass-Plane class
[ExecuteInEditMode]
public class ZpPassPlane : MonoBehaviour
{
	public List<ZpPassPlane> m_PrevPPs 	= new List<ZpPassPlane>();
	public List<ZpPassPlane> m_NextPPs 	= new List<ZpPassPlane>();
	
	/// <summary>
	/// At least four vertices are needed; 0, 1 and 2 define the plane, and the gizmo outline runs
	/// 0, 1, 3, 2.
	/// </summary>
	public Vector3[]	m_PPVerts;
	
	public Vector3		m_CenterPoint;
	public Vector3		m_CenterPointGround;
	public Vector3	m_SafeFrontPoint;
	public Vector3	m_AverageUp;
	public Vector3	m_Right;

	public Plane		m_Plane;
	public bool			m_Front				= false;
	public bool			m_FrontToBack		= false;
	public bool			m_BackToFront		= false;
	
	public float			m_SegLength		= 0.0f;
	/// <summary>
	/// -1 marks the length as not yet set, and SetAccmulatedLength fills it only once.
	/// </summary>
	public float			m_AccLength		= -1;
	
	public float	 	m_WayPointInterval		= 50.0f;
	public int			m_PPID = -1;

	public Transform m_ResetPoint = null;
	public float m_Range = 0.0f;
	public bool m_IsIgnoreDirection = false;

	/// <summary>
	/// With ExecuteInEditMode this also runs in the editor, so the plane and centre are rebuilt
	/// there too.
	/// </summary>
	void Awake()
	{
		InitMemberValues();
		Init();
		InitPlane();
	}
	
	void Start()
	{

	}
	
	public void Init()
	{
		m_BackToFront = false;
		m_FrontToBack = false;
	}
	
	public void InitMemberValues()
	{
	}
	
	public void InitPlane()
	{
		if(m_PPVerts.Length < 4)
			return;

		m_Plane
			= new Plane(m_PPVerts[0], m_PPVerts[1], m_PPVerts[2]);
		m_CenterPoint = (m_PPVerts[0] + m_PPVerts[1] + m_PPVerts[2] + m_PPVerts[3]) * 0.25f;
		// Sits 0.1 units on the positive side of the plane, which PassPlanePassProcess counts as
		// front.
		m_SafeFrontPoint = m_CenterPoint + m_Plane.normal * (0.1f);
	}
	
	public Vector3 GetPlaneUpVector()
	{
		return (m_PPVerts[2] - m_PPVerts[0]).normalized;
		
	}
	
	public float PassPlanePassProcess(Vector3 point)
	{
		// Always true, so the else branch below runs whenever the previous side was front.
		const bool WRONG_DIRECTION		= true;
		
		float distance = m_Plane.GetDistanceToPoint(point);
		
		bool front;
		if(distance > 0) 
			front = true;
		else
			front = false;
		
		// Compares the previous side with the new one: coming from the back sets m_BackToFront to
		// whether the point is now in front, and coming from the front sets m_FrontToBack to
		// whether it is now behind. Each flag keeps its value until the next call from its own
		// side or until Init runs; a distance of exactly 0 counts as behind.
		bool m_SecondFront = m_Front;
		if(!m_SecondFront)
			m_BackToFront = m_Front ^ front;
		else if(m_SecondFront == WRONG_DIRECTION)
			m_FrontToBack = m_Front ^ front;
		
		m_Front = front;
		
		return distance;
	}
	
	public bool IsFrontPoint(Vector3 InPoint)
	{
		float distance = m_Plane.GetDistanceToPoint(InPoint);
		if(distance > 0)
			return true;
		else
			return false;
	}
	
	public float GetDistance(Vector3 point)
	{
		return m_Plane.GetDistanceToPoint(point);
	}

	public bool InRange(Vector3 pos)
	{
		float distance = Vector3.Distance(pos, m_CenterPoint);
		// The comparison is strict, so the default m_Range of 0 never matches.
		if(distance < m_Range)
			return true;
		return false;
	}
	
	#region Special targets' functions
	public ZpPassPlane GetClosestPrevPP(Vector3 pos)
	{
		// Planes farther than this start value are never chosen; an empty list returns null, and
		// ties keep the first plane.
		float closest = 100000000.0f;

		ZpPassPlane returnPP = null;

		float distance;

		foreach (ZpPassPlane pp in m_PrevPPs)
		{
			distance = Vector3.Distance(pos, pp.m_CenterPoint);

			if (distance < closest)
			{
				closest = distance;
				returnPP = pp;
			}
		}

		return returnPP;
	}
	
	public void SetPrevPPStates(bool activeOn, bool frontOn)
	{
		foreach(ZpPassPlane pp in m_PrevPPs)
		{
			ZpUtility.SetActiveSelf(pp.gameObject, activeOn);
			// Presetting m_Front decides which crossing flag the next PassPlanePassProcess call on
			// that plane can set.
			pp.m_Front = frontOn;
		}
	}
	
	public void SetNextPPStates(bool activeOn, bool frontOn)
	{
		foreach(ZpPassPlane pp in m_NextPPs)
		{
			ZpUtility.SetActiveSelf(pp.gameObject, activeOn);
			pp.m_Front = frontOn;
		}
	}
	
	public void SetAccmulatedLength(float accLen)
	{
		// The guard stops recursion on closed loops and keeps the first value reached: a plane at
		// 0 with m_SegLength 50 gives each next plane 50.
		if(m_AccLength >= 0)
			return;
		
		m_AccLength = accLen;
		
		float forwardAccLen = m_AccLength + m_SegLength;
		
		foreach(ZpPassPlane next in m_NextPPs)
		{
			next.SetAccmulatedLength(forwardAccLen);			
		}
	}
	#endregion
	
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		if (m_NextPPs.Count > 0 && m_NextPPs[0]) Gizmos.DrawLine(m_CenterPointGround, m_NextPPs[0].m_CenterPointGround );
		
		Gizmos.color = Color.red;
		if(m_PPVerts != null && m_PPVerts.Length > 3)
		{  
			Gizmos.DrawWireSphere(m_PPVerts[0], 0.5f);

			Gizmos.DrawSphere(m_PPVerts[1], 0.5f);

			Gizmos.DrawWireCube(m_PPVerts[2], new Vector3(0.5f, 0.5f, 0.5f));

			Gizmos.DrawCube(m_PPVerts[3], new Vector3(0.5f, 0.5f, 0.5f));
			
			Gizmos.DrawLine(m_PPVerts[0], m_PPVerts[1]);

			Gizmos.DrawLine(m_PPVerts[1], m_PPVerts[3]);

			Gizmos.DrawLine(m_PPVerts[3], m_PPVerts[2]);

			Gizmos.DrawLine(m_PPVerts[2], m_PPVerts[0]);
			

		}
	}
}
