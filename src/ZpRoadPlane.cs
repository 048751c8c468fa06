using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One segment of a road (ZpRoadInfo): a strip mesh whose vertices come in rows of
/// m_NumberOfSplit across the road. Each row is a step; m_StepVector holds the centre of each row
/// and m_StepDistance its distance along the road from the road's start. The segment finds and
/// follows moving targets (ZpMovingTarget) from step to step and from segment to segment, counts
/// their laps on the main road and answers positions ahead of and behind them.
/// Segment numbers (m_SegNum) start at 1 in their road; a target's position packs road, segment
/// and step as road &lt;&lt; 16 | segment &lt;&lt; 8 | step.
/// </summary>
public class ZpRoadPlane : MonoBehaviour
{
	public enum FloorState
	{
		NONE,
		BASIC,
		PLANT,
		WATER,
		SNOW,
		SAND,
	}

	public ZpRoadInfo	m_Parent;
	public ZpRoadPlane	m_PrevRoad;
	public ZpRoadPlane	m_NextRoad;

	public int		m_SegNum				= -1;
	public int		m_NumberOfSplit			= 2;
	public bool		m_ValidRoad				= true;
	public bool		m_EmptyRoad				= false;
	public bool		m_IsUseCollider			= true;
	public bool		m_IsUseOBBCheck			= false;
	public float	m_RoadRaycastDistance	= 0f;
	public float	m_SegLength				= 0f;
	/// <summary>
	/// Distance along the road at the segment's first step.
	/// </summary>
	public float	m_StartDistance			= 0f;

	public List<Vector3>		m_StepVector	= new List<Vector3>();
	public List<Vector3>		m_StepNormal	= new List<Vector3>();
	public List<float>			m_StepHalfWidth	= new List<float>();
	public List<float>			m_StepDistance	= new List<float>();
	public List<eRoadProperty>	m_PropertyList	= new List<eRoadProperty>();

	const int	m_ConstCheckSegmentCount	= 3;
	const float	m_ConstHeight				= 5f;
	const float	m_ConstDepth				= 1f;

	ZpRoadSidePlane m_SidePlane = null;

	#region Track data
	/// <summary>
	/// Builds the steps from the mesh: the centre, the up direction and the half width of every
	/// row, in world space, and the segment's length along them. A segment with fewer than two
	/// rows is no road.
	/// </summary>
	public void MakeTrackData()
	{
		ClearSteps();

		if(m_Parent != null)
			m_SegNum = System.Array.IndexOf(m_Parent.m_RoadPlanes, this) + 1;

		m_SidePlane = GetComponentInChildren<ZpRoadSidePlane>();

		MeshFilter AFilter = GetComponent<MeshFilter>();
		Mesh AMesh = (AFilter != null) ? AFilter.sharedMesh : null;
		if(AMesh != null && m_NumberOfSplit > 0)
		{
			for(int ARow = 0; ARow + m_NumberOfSplit <= AMesh.vertexCount; ARow += m_NumberOfSplit)
			{
				Vector3 ACenter = Vector3.zero;
				Vector3 ANormal = Vector3.zero;
				for(int i = 0; i < m_NumberOfSplit; ++i)
				{
					ACenter += AMesh.vertices[ARow + i];
					if(ARow + i < AMesh.normals.Length)
						ANormal += AMesh.normals[ARow + i];
				}
				ACenter /= m_NumberOfSplit;

				Vector3 ALeft	= transform.TransformPoint(AMesh.vertices[ARow]);
				Vector3 ARight	= transform.TransformPoint(AMesh.vertices[ARow + m_NumberOfSplit - 1]);
				m_StepVector.Add(transform.TransformPoint(ACenter));
				m_StepNormal.Add(ANormal == Vector3.zero ? transform.up : transform.TransformDirection(ANormal).normalized);
				m_StepHalfWidth.Add((ARight - ALeft).magnitude * 0.5f);
			}
		}

		m_SegLength = 0f;
		m_StepDistance.Add(0f);
		for(int i = 1; i < m_StepVector.Count; ++i)
		{
			m_SegLength += (m_StepVector[i] - m_StepVector[i - 1]).magnitude;
			m_StepDistance.Add(m_SegLength);
		}
		if(m_StepVector.Count < 2)
		{
			m_ValidRoad = false;
			m_StepDistance.Clear();
		}
	}

	/// <summary>
	/// After every segment is built: the steps' distances from the road's start.
	/// </summary>
	public void MakeTrackPostData()
	{
		m_StartDistance = 0f;
		if(m_Parent == null)
			return;

		foreach(ZpRoadPlane APlane in m_Parent.m_RoadPlanes)
		{
			if(APlane == this)
				break;
			if(APlane != null && APlane.m_ValidRoad)
				m_StartDistance += APlane.m_SegLength;
		}
	}

	public void ClearTrackData()
	{
		ClearSteps();
		if(m_SidePlane != null)
			m_SidePlane.ClearTrackData();
	}

	void ClearSteps()
	{
		m_StepVector.Clear();
		m_StepNormal.Clear();
		m_StepHalfWidth.Clear();
		m_StepDistance.Clear();
		m_SegLength = 0f;
	}

	/// <summary>
	/// The up direction at step InStep of InNumSteps, turned from the segment's first normal to the
	/// next segment's.
	/// </summary>
	public Vector3 CalculateNormalByStep(Vector3 InNormalStart, Vector3 InNormalEnd, int InStep, int InNumSteps)
	{
		float ARatio = (InNumSteps > 0) ? Mathf.Clamp01((float)InStep / InNumSteps) : 0f;
		return Vector3.Slerp(InNormalStart, InNormalEnd, ARatio).normalized;
	}

	public void SetRoadProperty(ref List<eRoadProperty> OutPropertyList)
	{
		OutPropertyList.Clear();
		OutPropertyList.AddRange(m_PropertyList);
	}

	public float GetDistance(Vector3 InPosition, int InStep)
	{
		return (InPosition - m_StepVector[InStep]).magnitude;
	}
	#endregion

	#region Following targets
	/// <summary>
	/// Looks for the target on every step of the road from this segment on.
	/// </summary>
	public bool FindTarget(ZpMovingTarget InTarget, bool InUpdate)
	{
		ZpRoadPlane APlane = this;
		do
		{
			for(int AStep = 0; AStep < APlane.m_StepVector.Count - 1; ++AStep)
			{
				if(APlane.LocateOnStep(InTarget, AStep, InUpdate))
					return true;
			}
			APlane = APlane.m_NextRoad;
		}
		while(APlane != null && APlane != this);

		return false;
	}

	/// <summary>
	/// Follows the target from its last step: the rest of its segment, then the next segments and
	/// the previous one.
	/// </summary>
	public bool TraceTarget(ZpMovingTarget InTarget, bool InUpdate)
	{
		bool AOnThis = InTarget.GetRoadNumber() == m_Parent.m_RoadID && InTarget.GetSegNumber() == m_SegNum;
		int AFirstStep = AOnThis ? Mathf.Max(0, InTarget.GetStepNumber() - 1) : 0;

		ZpRoadPlane APlane = this;
		for(int ASegment = 0; APlane != null && ASegment < m_ConstCheckSegmentCount; ++ASegment)
		{
			++InTarget.m_CheckSegmentCount;
			for(int AStep = (APlane == this) ? AFirstStep : 0; AStep < APlane.m_StepVector.Count - 1; ++AStep)
			{
				++InTarget.m_CheckStepCount;
				if(APlane.LocateOnStep(InTarget, AStep, InUpdate))
					return true;
			}
			APlane = APlane.m_NextRoad;
		}

		if(m_PrevRoad != null)
		{
			for(int AStep = m_PrevRoad.m_StepVector.Count - 2; AStep >= 0; --AStep)
			{
				if(m_PrevRoad.LocateOnStep(InTarget, AStep, InUpdate))
					return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The target was moved back along the road: find it again without counting a lap.
	/// </summary>
	public bool MoveBackward(ZpMovingTarget InTarget, bool InUpdate)
	{
		InTarget.m_CurPos = -1;
		return FindTarget(InTarget, InUpdate);
	}

	bool LocateOnStep(ZpMovingTarget InTarget, int InStep, bool InUpdate)
	{
		if(!m_ValidRoad || InStep < 0 || InStep >= m_StepVector.Count - 1)
			return false;

		Vector3 APosition = InTarget.m_Target.transform.position;
		List<eRoadProperty> AProperty = m_PropertyList;
		float ARatio;
		if(!IsOnStep(APosition, InStep, ref AProperty, out ARatio))
			return false;

		if(InUpdate)
			UpdateTarget(InTarget, InStep, ARatio, AProperty);
		InTarget.m_Found = true;
		return true;
	}

	/// <summary>
	/// Inside the step's box: between its row and the next one, within half the road's width of
	/// the centre line and between m_ConstDepth below and m_ConstHeight above the road. The side
	/// planes decide when the segment has them.
	/// </summary>
	bool IsOnStep(Vector3 InPosition, int InStep, ref List<eRoadProperty> OutProperty, out float OutRatio)
	{
		Vector3 AFrom = m_StepVector[InStep];
		Vector3 ADir = m_StepVector[InStep + 1] - AFrom;
		float ALength = ADir.magnitude;
		OutRatio = (ALength > 0f) ? Mathf.Clamp01(Vector3.Dot(InPosition - AFrom, ADir) / (ALength * ALength)) : 0f;

		if(m_SidePlane != null && m_SidePlane.m_Initialized)
			return m_SidePlane.CheckItOnTheStep(InStep, InPosition, ref OutProperty);

		float AAlong = Vector3.Dot(InPosition - AFrom, ADir / Mathf.Max(ALength, 1e-4f));
		if(AAlong < 0f || AAlong > ALength)
			return false;

		Vector3 ANormal = m_StepNormal[InStep];
		Vector3 AOffset = InPosition - (AFrom + ADir * OutRatio);
		float AHeight = Vector3.Dot(AOffset, ANormal);
		float ASide = (AOffset - ANormal * AHeight).magnitude;
		return AHeight >= -m_ConstDepth && AHeight <= m_ConstHeight && ASide <= Mathf.Lerp(m_StepHalfWidth[InStep], m_StepHalfWidth[InStep + 1], OutRatio);
	}

	/// <summary>
	/// Puts the target on the step. On the main road, moving from the last segments to the first
	/// ones crosses the line: the real lap goes up, and the counted lap too once the target has
	/// passed at least m_MinNumOfRoadPlanesForOneLap segments; crossing back takes the real lap
	/// down.
	/// </summary>
	void UpdateTarget(ZpMovingTarget InTarget, int InStep, float InRatio, List<eRoadProperty> InProperty)
	{
		ZpTrackSystem ATrack = m_Parent.m_TrackSystem;
		if(m_Parent.m_MainRoad && InTarget.m_CurPos != -1 && InTarget.GetRoadNumber() == m_Parent.m_RoadID && ATrack != null)
		{
			int APrevSeg = InTarget.GetSegNumber();
			if(APrevSeg - m_SegNum >= ATrack.m_LapCountChangeDiff)
			{
				++InTarget.m_RealLapCount;
				if(InTarget.m_ListPassedSeg.Count >= ATrack.m_MinNumOfRoadPlanesForOneLap)
					++InTarget.m_LapCount;
				InTarget.m_ListPassedSeg.Clear();
			}
			else if(m_SegNum - APrevSeg >= ATrack.m_LapCountChangeDiff)
			{
				--InTarget.m_RealLapCount;
			}
		}
		if(!InTarget.m_ListPassedSeg.Contains(m_SegNum))
			InTarget.m_ListPassedSeg.Add(m_SegNum);

		InTarget.m_CurPos = (m_Parent.m_RoadID << 16) | (m_SegNum << 8) | InStep;
		InTarget.m_Progress = InStep;

		Vector3 AFrom = m_StepVector[InStep];
		Vector3 ADir = m_StepVector[InStep + 1] - AFrom;
		InTarget.m_ClosestPoint			= AFrom + ADir * InRatio;
		InTarget.m_AccDistance			= m_StartDistance + m_StepDistance[InStep] + ADir.magnitude * InRatio;
		InTarget.m_RoadForwardVector	= ADir.normalized;
		InTarget.m_RoadForwardVectorNext = GetStepDirection(InStep + 1);
		InTarget.m_RoadPropertyList		= InProperty;
		InTarget.m_Layer				= gameObject.layer;
	}

	Vector3 GetStepDirection(int InStep)
	{
		if(InStep < m_StepVector.Count - 1)
			return (m_StepVector[InStep + 1] - m_StepVector[InStep]).normalized;
		if(m_NextRoad != null && m_NextRoad.m_StepVector.Count > 1)
			return (m_NextRoad.m_StepVector[1] - m_NextRoad.m_StepVector[0]).normalized;
		return (m_StepVector[m_StepVector.Count - 1] - m_StepVector[m_StepVector.Count - 2]).normalized;
	}
	#endregion

	#region Positions along the road
	/// <summary>
	/// The point of the centre line InMeter ahead of the target (behind it when negative),
	/// following the next or previous segments, with the road's up direction there.
	/// </summary>
	public Vector3 GetForwardPositionRaw(ZpMovingTarget InTarget, float InMeter, out Vector3 OutNormal)
	{
		Vector3 APosition, AForward;
		WalkAlongRoad(InTarget, InMeter, out APosition, out OutNormal, out AForward);
		return APosition;
	}

	/// <summary>
	/// As GetForwardPositionRaw, keeping the target's sideways offset from the centre line.
	/// </summary>
	public Vector3 GetForwardPosition(ZpMovingTarget InTarget, float InMeter, out Vector3 OutNormal)
	{
		Vector3 APosition, AForward;
		GetForwardPosition(InTarget, InMeter, out APosition, out OutNormal, out AForward);
		return APosition;
	}

	public bool GetForwardPosition(ZpMovingTarget InTarget, float InMeter, out Vector3 OutPosition, out Vector3 OutNormal, out Vector3 OutForward)
	{
		bool AOnRoad = WalkAlongRoad(InTarget, InMeter, out OutPosition, out OutNormal, out OutForward);

		Vector3 AOffset = InTarget.m_Target.transform.position - InTarget.m_ClosestPoint;
		AOffset -= OutNormal * Vector3.Dot(AOffset, OutNormal);
		OutPosition += AOffset;
		return AOnRoad;
	}

	public Vector3 GetBackwardPosition(ZpMovingTarget InTarget, float InMeter, out Vector3 OutNormal)
	{
		return GetForwardPositionRaw(InTarget, -InMeter, out OutNormal);
	}

	/// <summary>
	/// The centre of the target's step, raised off the road and facing along it.
	/// </summary>
	public Vector3 GetResetPoint(ZpMovingTarget InTarget, out Quaternion OutTargetRotation)
	{
		int AStep = Mathf.Clamp(InTarget.GetStepNumber(), 0, m_StepVector.Count - 1);
		Vector3 ANormal = m_StepNormal[AStep];
		OutTargetRotation = Quaternion.LookRotation(GetStepDirection(AStep), ANormal);
		return m_StepVector[AStep] + ANormal * 0.5f;
	}

	public Vector3 GetUpVector(ZpMovingTarget InTarget)
	{
		return m_StepNormal[Mathf.Clamp(InTarget.GetStepNumber(), 0, m_StepNormal.Count - 1)];
	}

	/// <summary>
	/// Walks the step polyline from the target's closest point; false when the road ends first
	/// (the position is then the road's end).
	/// </summary>
	bool WalkAlongRoad(ZpMovingTarget InTarget, float InMeter, out Vector3 OutPosition, out Vector3 OutNormal, out Vector3 OutForward)
	{
		ZpRoadPlane APlane = this;
		int AStep = Mathf.Clamp(InTarget.GetStepNumber(), 0, m_StepVector.Count - 2);
		Vector3 APosition = InTarget.m_ClosestPoint;
		float ARemain = InMeter;

		while(true)
		{
			Vector3 AFrom = APlane.m_StepVector[AStep];
			Vector3 ATo = APlane.m_StepVector[AStep + 1];
			Vector3 ADir = (ATo - AFrom).normalized;
			Vector3 AEnd = (ARemain >= 0f) ? ATo : AFrom;
			float AToEnd = (AEnd - APosition).magnitude;

			if(Mathf.Abs(ARemain) <= AToEnd)
			{
				OutPosition	= APosition + ADir * ARemain;
				OutNormal	= APlane.m_StepNormal[AStep];
				OutForward	= ADir;
				return true;
			}

			ARemain -= (ARemain >= 0f) ? AToEnd : -AToEnd;
			APosition = AEnd;

			if(ARemain >= 0f)
			{
				if(AStep + 1 < APlane.m_StepVector.Count - 1)
					++AStep;
				else if(APlane.m_NextRoad != null && APlane.m_NextRoad.m_StepVector.Count > 1)
				{
					APlane = APlane.m_NextRoad;
					AStep = 0;
					APosition = APlane.m_StepVector[0];
				}
				else
					break;
			}
			else
			{
				if(AStep > 0)
					--AStep;
				else if(APlane.m_PrevRoad != null && APlane.m_PrevRoad.m_StepVector.Count > 1)
				{
					APlane = APlane.m_PrevRoad;
					AStep = APlane.m_StepVector.Count - 2;
					APosition = APlane.m_StepVector[AStep + 1];
				}
				else
					break;
			}
		}

		OutPosition	= APosition;
		OutNormal	= APlane.m_StepNormal[AStep];
		OutForward	= (APlane.m_StepVector[AStep + 1] - APlane.m_StepVector[AStep]).normalized;
		return false;
	}
	#endregion
}
