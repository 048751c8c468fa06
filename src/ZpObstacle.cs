/*
 * Models an obstacle, either a track object or a vehicle, as a rectangle on the XZ plane of a
 * reference transform. The rectangle is built from the collider's world bounds grown by a width
 * margin. UpdateObstacleBoundary must run first: it fills the local and world corners, center and
 * distance that the queries read. It needs an instance from the five-argument constructor, which
 * supplies the collider and allocates the corner array. MergeBoundary grows one rectangle to cover
 * another built in the same frame, and the other methods test motion, side, containment and
 * segment crossing.
 */
using UnityEngine;

public class ZpObstacle 
{
	/// <summary>
	/// MergeBoundary keeps TOBJECT only when both merged obstacles are TOBJECT; any other mix
	/// becomes VEHICLE.
	/// </summary>
	public enum Type
	{
		None,
		TOBJECT,
		VEHICLE
	}
	
	public Type m_Type;
	public ZpTrackObject.PathDir m_Dir;
	/// <summary>
	/// World distance from the reference transform to the center, set only by
	/// UpdateObstacleBoundary.
	/// </summary>
	public float m_Distance;
	public Vector3 m_Velocity;
	public Collider m_Collider;
	/// <summary>
	/// Margin added to every extent. Values at or below 0.01 are replaced by 2.0 for TOBJECT and by
	/// 0.1 otherwise.
	/// </summary>
	public float m_OffsetVehicleWidth;
	/// <summary>
	/// World corners: near means the smaller local z and left the smaller local x of the reference
	/// frame.
	/// </summary>
	public Vector3 m_NearLeft;
	public Vector3 m_NearRight;
	public Vector3 m_FarLeft;
	public Vector3 m_FarRight;
	public Vector3 m_Center;
	public float m_LengthToConer;
	
	/// <summary>
	/// Corners in the reference transform's local frame. Their y stays 0, and containment and
	/// merging read only x and z.
	/// </summary>
	private Vector3 m_NearLeftLocal;
	private Vector3 m_NearRightLocal;
	private Vector3 m_FarLeftLocal;
	private Vector3 m_FarRightLocal;
	
	private Vector3[] m_ArrayCubePoint;
	
	const float m_ConstMoveObjectConditionSpeedPerSec = 0.25f;
	const float m_ConstMoveObjectConditionAngle = 30f;
	
	public ZpObstacle()
	{
		m_Type = Type.TOBJECT;
		m_Dir = ZpTrackObject.PathDir.None;
		m_Velocity = Vector3.zero;
		m_Collider = null;
		m_Distance = 0;
		m_OffsetVehicleWidth = 0;
	}
	
	public ZpObstacle(Collider InCollider, Vector3 InVelocity, Type InType, ZpTrackObject.PathDir InDir, float InOffsetVehicleWidth)
	{
		m_Velocity = InVelocity;
		m_Collider = InCollider;
		m_Distance = 0;
		m_Type = InType;
		m_Dir = InDir;
		
		m_ArrayCubePoint = new Vector3[8];

		m_OffsetVehicleWidth = InOffsetVehicleWidth;
	}
	
	/// <summary>
	/// True when speed exceeds 0.25 and the velocity points more than 30 degrees off the line from
	/// InPosition to the center. An obstacle moving straight away (0 degrees) counts as not moving;
	/// one crossing sideways (90 degrees) counts as moving.
	/// </summary>
	public bool IsMoving(Vector3 InPosition)
	{
		Vector3 ADirVector = m_Center - InPosition;
		
		if(m_Velocity.magnitude > m_ConstMoveObjectConditionSpeedPerSec
			&& Vector3.Angle(ADirVector.normalized, m_Velocity.normalized) > m_ConstMoveObjectConditionAngle)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Compares the velocity's projection on the center-to-near-left and center-to-near-right
	/// offsets. Zero velocity gives false.
	/// </summary>
	public bool IsMoveLeft()
	{
		return Vector3.Dot(m_NearLeft - m_Center, m_Velocity) > Vector3.Dot(m_NearRight - m_Center, m_Velocity);
	}
	
	/// <summary>
	/// InLocalPoint must be in the corners' local frame. Points on an edge count as inside, and y
	/// is not checked.
	/// </summary>
	public bool IsInPointBoundary(Vector3 InLocalPoint)
	{
		if(InLocalPoint.x < m_NearLeftLocal.x) {	return false;	}
		if(InLocalPoint.x < m_FarLeftLocal.x) { return false; }
		
		if(InLocalPoint.x > m_NearRightLocal.x) {	return false;	}
		if(InLocalPoint.x > m_FarRightLocal.x) { return false; }
		
		if(InLocalPoint.z < m_NearLeftLocal.z) { return false; }
		if(InLocalPoint.z > m_FarLeftLocal.z) { return false; }
		
		if(InLocalPoint.z < m_NearRightLocal.z) { return false; }
		if(InLocalPoint.z > m_FarRightLocal.z) { return false; }
		
		return true;
	}
	
	/// <summary>
	/// Tests whether the other obstacle's rectangle overlaps this boundary, so both must have been
	/// built in the same local frame.
	/// </summary>
	public bool IsBoundaryIntersect(ZpObstacle InObstacle)
	{
		if(IsInPointBoundary(InObstacle.m_NearLeftLocal))
		{
			return true;
		}

		if(IsInPointBoundary(InObstacle.m_FarLeftLocal))
		{
			return true;
		}
		if(IsInPointBoundary(InObstacle.m_NearRightLocal))
		{
			return true;
		}
		if(IsInPointBoundary(InObstacle.m_FarRightLocal))
		{
			return true;
		}
		
		// Corner tests miss crossings where no corner lies inside. For example, this rectangle
		// spans x 0..2 and z 0..10, and the other spans x -5..5 and z 4..6; this x and z range
		// overlap catches them.
		return InObstacle.m_NearLeftLocal.x <= m_NearRightLocal.x && InObstacle.m_NearRightLocal.x >= m_NearLeftLocal.x
			&& InObstacle.m_NearLeftLocal.z <= m_FarLeftLocal.z && InObstacle.m_FarLeftLocal.z >= m_NearLeftLocal.z;
	}
	
	/// <summary>
	/// Grows this rectangle to the union of both local rectangles, then recomputes the world
	/// corners, center and corner length. m_Distance and m_Velocity keep this obstacle's values.
	/// </summary>
	public void MergeBoundary(ZpObstacle InObstacle, Transform InTransform)
	{
		
		m_NearLeftLocal.x = m_NearLeftLocal.x < InObstacle.m_NearLeftLocal.x ? m_NearLeftLocal.x : InObstacle.m_NearLeftLocal.x;
		m_NearLeftLocal.z = m_NearLeftLocal.z < InObstacle.m_NearLeftLocal.z ? m_NearLeftLocal.z : InObstacle.m_NearLeftLocal.z;
		
		m_FarLeftLocal.x = m_FarLeftLocal.x < InObstacle.m_FarLeftLocal.x ? m_FarLeftLocal.x : InObstacle.m_FarLeftLocal.x;
		m_FarLeftLocal.z = m_FarLeftLocal.z > InObstacle.m_FarLeftLocal.z ? m_FarLeftLocal.z : InObstacle.m_FarLeftLocal.z;
		
		m_NearRightLocal.x = m_NearRightLocal.x > InObstacle.m_NearRightLocal.x ? m_NearRightLocal.x : InObstacle.m_NearRightLocal.x;
		m_NearRightLocal.z = m_NearRightLocal.z < InObstacle.m_NearRightLocal.z ? m_NearRightLocal.z : InObstacle.m_NearRightLocal.z;
		
		m_FarRightLocal.x = m_FarRightLocal.x > InObstacle.m_FarRightLocal.x ? m_FarRightLocal.x : InObstacle.m_FarRightLocal.x;
		m_FarRightLocal.z = m_FarRightLocal.z > InObstacle.m_FarRightLocal.z ? m_FarRightLocal.z : InObstacle.m_FarRightLocal.z;

		m_NearLeft = InTransform.TransformPoint(m_NearLeftLocal);
		m_NearRight = InTransform.TransformPoint(m_NearRightLocal);
		m_FarLeft = InTransform.TransformPoint(m_FarLeftLocal);
		m_FarRight = InTransform.TransformPoint(m_FarRightLocal);
		
		m_Center = (m_NearLeft + m_NearRight + m_FarLeft + m_FarRight) / 4.0f;
		m_LengthToConer = Vector3.Distance(m_NearLeft, m_Center);
		
		m_Type = ((m_Type == Type.TOBJECT) && (InObstacle.m_Type == Type.TOBJECT)) ? Type.TOBJECT : Type.VEHICLE;
	}
	

	/// <summary>
	/// Checks the segment against the near edge only. It rejects segments pointing away from that
	/// edge's midpoint. It requires the two near corners to lie on opposite sides of the line,
	/// shown by opposed cross products. It also requires the segment to be longer than the distance
	/// from InStart to the near-left corner.
	/// </summary>
	public bool TestIntersection(Vector3 InStart, Vector3 InEnd)
	{
		bool AIntersected = false;
		
		Vector3 ADirection = InEnd - InStart;
		
		
		//잘못된 방향으로 그어진 선분이면 리턴
		if(Vector3.Dot(ADirection, (m_NearLeft + m_NearRight)/2 - InStart) < 0)
		{
			return false;
		}

		Vector3 AToNearLeft = Vector3.Cross(ADirection, m_NearLeft - InStart);
		Vector3 AToNearRight = Vector3.Cross(ADirection, m_NearRight - InStart);
		
		AIntersected = ((Vector3.Dot(AToNearLeft, AToNearRight) < 0) && Vector3.SqrMagnitude(ADirection) > Vector3.SqrMagnitude(InStart - m_NearLeft));
		
		return AIntersected;
	}
	
	/// <summary>
	/// Ties go to the right corner, since the comparison is strict.
	/// </summary>
	public bool IsNearLeft(Vector3 InPoint)
	{
		return Vector3.SqrMagnitude(InPoint - m_NearLeft) < Vector3.SqrMagnitude(InPoint - m_NearRight);
	}
	
	public void UpdateObstacleBoundary(Transform InTransform)
	{
		Vector3 AExtents = m_Collider.bounds.extents;
		Vector3 AMidPoint = m_Collider.bounds.center;
		
		float AOffsetVehicleWidth = 0f;
		
		if(m_OffsetVehicleWidth <= 0.01f)
		{
			AOffsetVehicleWidth = m_Type == Type.TOBJECT ? 2.0f : 0.1f;
		}
		else
		{
			AOffsetVehicleWidth = m_OffsetVehicleWidth;
		}
		
		// Extents (1, 1, 2) on a TOBJECT with no set margin grow to (3, 3, 4).
		AExtents.x = AExtents.x + AOffsetVehicleWidth;
		AExtents.y = AExtents.y + AOffsetVehicleWidth;
		AExtents.z = AExtents.z + AOffsetVehicleWidth;
		
		// All eight corners are transformed, so the local rectangle still encloses the box when
		// the reference frame is rotated.
		m_ArrayCubePoint[0].x = AMidPoint.x + AExtents.x;
		m_ArrayCubePoint[0].y = AMidPoint.y + AExtents.y;
		m_ArrayCubePoint[0].z = AMidPoint.z + AExtents.z;
		
		m_ArrayCubePoint[1].x = AMidPoint.x + AExtents.x;
		m_ArrayCubePoint[1].y = AMidPoint.y + AExtents.y;
		m_ArrayCubePoint[1].z = AMidPoint.z - AExtents.z;
		
		m_ArrayCubePoint[2].x = AMidPoint.x + AExtents.x;
		m_ArrayCubePoint[2].y = AMidPoint.y - AExtents.y;
		m_ArrayCubePoint[2].z = AMidPoint.z + AExtents.z;
		
		m_ArrayCubePoint[3].x = AMidPoint.x + AExtents.x;
		m_ArrayCubePoint[3].y = AMidPoint.y - AExtents.y;
		m_ArrayCubePoint[3].z = AMidPoint.z - AExtents.z;
		
		m_ArrayCubePoint[4].x = AMidPoint.x - AExtents.x;
		m_ArrayCubePoint[4].y = AMidPoint.y + AExtents.y;
		m_ArrayCubePoint[4].z = AMidPoint.z + AExtents.z;
		
		m_ArrayCubePoint[5].x = AMidPoint.x - AExtents.x;
		m_ArrayCubePoint[5].y = AMidPoint.y + AExtents.y;
		m_ArrayCubePoint[5].z = AMidPoint.z - AExtents.z;
		
		m_ArrayCubePoint[6].x = AMidPoint.x - AExtents.x;
		m_ArrayCubePoint[6].y = AMidPoint.y - AExtents.y;
		m_ArrayCubePoint[6].z = AMidPoint.z + AExtents.z;
		
		m_ArrayCubePoint[7].x = AMidPoint.x - AExtents.x;
		m_ArrayCubePoint[7].y = AMidPoint.y - AExtents.y;
		m_ArrayCubePoint[7].z = AMidPoint.z - AExtents.z;
		
		float ACornerLocalMinX = float.PositiveInfinity;
		float ACornerLocalMaxX = float.NegativeInfinity;
		float ACornerLocalMinZ = float.PositiveInfinity;
		float ACornerLocalMaxZ = float.NegativeInfinity;
		
		for(int i=0; i<m_ArrayCubePoint.Length; ++i)
		{
			m_ArrayCubePoint[i] = InTransform.InverseTransformPoint(m_ArrayCubePoint[i]);
			
			if(m_ArrayCubePoint[i].z < ACornerLocalMinZ) {	ACornerLocalMinZ = m_ArrayCubePoint[i].z;	}
			if(m_ArrayCubePoint[i].z > ACornerLocalMaxZ) {	ACornerLocalMaxZ = m_ArrayCubePoint[i].z;	}
			if(m_ArrayCubePoint[i].x < ACornerLocalMinX) {	ACornerLocalMinX = m_ArrayCubePoint[i].x;	}
			if(m_ArrayCubePoint[i].x > ACornerLocalMaxX) {	ACornerLocalMaxX = m_ArrayCubePoint[i].x;	}
			
			// y is cleared only after the extremes are taken.
			m_ArrayCubePoint[i].y = 0f;
		}
		
		m_NearLeftLocal.x = ACornerLocalMinX;
		m_NearLeftLocal.z = ACornerLocalMinZ;
		
		m_NearRightLocal.x = ACornerLocalMaxX;
		m_NearRightLocal.z = ACornerLocalMinZ;
		
		m_FarLeftLocal.x = ACornerLocalMinX;
		m_FarLeftLocal.z = ACornerLocalMaxZ;
		
		m_FarRightLocal.x = ACornerLocalMaxX;
		m_FarRightLocal.z = ACornerLocalMaxZ;

		m_NearLeft = InTransform.TransformPoint(m_NearLeftLocal);
		m_NearRight = InTransform.TransformPoint(m_NearRightLocal);
		m_FarLeft = InTransform.TransformPoint(m_FarLeftLocal);
		m_FarRight = InTransform.TransformPoint(m_FarRightLocal);
		
		m_Center = (m_NearLeft + m_NearRight + m_FarLeft + m_FarRight) / 4.0f;
		m_LengthToConer = Vector3.Distance(m_NearLeft, m_Center);
		m_Distance = Vector3.Distance(InTransform.position, m_Center);
	}
	
}
