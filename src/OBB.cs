/*
 * Holds an oriented box (centre, rotation, full size and eight corner offsets from the centre) and
 * tests two such boxes for overlap. The corner offsets come from EvaluateBoundsOBB, which scales
 * the box's right, up and forward axes by half the size. OBBIntersection first rejects boxes whose
 * bounding spheres, each with a radius of half the diagonal, are apart. It then requires overlap
 * on all three world axes through OBBIntersectionAxis. OBBIntersection2 instead runs a separating
 * axis test on fifteen axes built from both rotations and the half sizes.
 */
using UnityEngine;
using System;

[Serializable]
public class OBB
{
	public Vector3 pos;
	public Quaternion rot;
	public Vector3 size;
	/// <summary>
	/// Full diagonal length of the box; the sphere pre-check uses half of it as a radius, so a unit
	/// cube gives about 1.732.
	/// </summary>
	public float len;
	/// <summary>
	/// Corner offsets relative to pos, not world positions; OBBIntersectionAxis adds pos back when
	/// it compares them.
	/// </summary>
	public Vector3[] bounds = new Vector3[8];

	public OBB(Transform ts, Vector3 sizeValue)
	{
		pos = ts.position;
		rot = ts.rotation;
		size = sizeValue;
		bounds = EvaluateBoundsOBB(ts, sizeValue);
		len = sizeValue.magnitude;
	}

	public OBB(Vector3 positionValue, Quaternion rotationValue, Vector3 sizeValue, Vector3[] boundsValue)
	{
		pos = positionValue;
		rot = rotationValue;
		size = sizeValue;
		// The array is stored as passed, so its corners must follow the layout EvaluateBoundsOBB
		// produces, or the face table below picks the wrong corners.
		bounds = boundsValue;
		len = sizeValue.magnitude;
	}

	public static Vector3[] EvaluateBoundsOBB(Vector3 right, Vector3 up, Vector3 forward, Vector3 sizeValue)
	{
		Vector3[] corners = new Vector3[8];
		right *= 0.5f * sizeValue.x;
		up *= 0.5f * sizeValue.y;
		forward *= 0.5f * sizeValue.z;

		// Indices 0 to 3 are the +up corners and 4 to 7 the -up ones; 2, 3, 6 and 7 lie on +right,
		// and 0, 3, 4 and 7 lie on +forward, which is the layout the face table relies on.
		corners[0] = -right + up + forward;
		corners[1] = -right + up - forward;
		corners[2] = right + up - forward;
		corners[3] = right + up + forward;
		corners[4] = -right - up + forward;
		corners[5] = -right - up - forward;
		corners[6] = right - up - forward;
		corners[7] = right - up + forward;
		return corners;
	}

	public static Vector3[] EvaluateBoundsOBB(Transform ts, Vector3 sizeValue)
	{
		return EvaluateBoundsOBB(ts.right, ts.up, ts.forward, sizeValue);
	}

	public static bool OBBIntersectionAxis(OBB obb1, OBB obb2, obb_axis name_axis)
	{
		if(obb1 == null || obb2 == null)
			return false;

		// corner indices of each face, in the order of the face enum
		uint[,] faceCorners = new uint[,]
		{
			{2u, 3u, 6u, 7u},
			{0u, 1u, 4u, 5u},
			{0u, 1u, 2u, 3u},
			{4u, 5u, 6u, 7u},
			{0u, 3u, 4u, 7u},
			{1u, 2u, 5u, 6u}
		};

		// The obb_axis values 0, 1 and 2 index the x, y and z components of Vector3 and of the
		// corner offsets.
		int axis = (int)name_axis;

		// obb1 is always the box lying lower on the axis
		if(obb1.pos[axis] > obb2.pos[axis])
		{
			OBB swap = obb1;
			obb1 = obb2;
			obb2 = swap;
		}

		uint corner = 0u;
		uint lowerFace = 0u;
		uint upperFace = 0u;

		// The lower box is measured on its positive face and the upper box on its negative face,
		// the two faces that would meet along this axis.
		if(axis == 0)
		{
			lowerFace = (uint)face.PosX;
			upperFace = (uint)face.NegX;
		}
		if(axis == 1)
		{
			lowerFace = (uint)face.PosY;
			upperFace = (uint)face.NegY;
		}
		if(axis == 2)
		{
			lowerFace = (uint)face.PosZ;
			upperFace = (uint)face.NegZ;
		}

		// Takes the largest offset along the axis among the lower box's four face corners and the
		// smallest among the upper box's, starting from corner 0 of each face.
		float lowerMax = obb1.bounds[faceCorners[lowerFace, corner]][axis];
		float upperMin = obb2.bounds[faceCorners[upperFace, corner]][axis];

		for(corner = 1u; corner < 4u; corner++)
		{
			float lowerValue = obb1.bounds[faceCorners[lowerFace, corner]][axis];
			float upperValue = obb2.bounds[faceCorners[upperFace, corner]][axis];

			if(lowerValue > lowerMax)
				lowerMax = lowerValue;
			if(upperValue < upperMin)
				upperMin = upperValue;
		}

		// Overlap means the lower box's furthest reach passes the upper box's nearest reach: a
		// lower centre of 0 with max offset 1 and an upper centre of 1.5 with min offset -1 gives
		// 1 > 0.5, so the result is true.
		return obb1.pos[axis] + lowerMax > obb2.pos[axis] + upperMin;
	}

	public static bool OBBIntersection(OBB obb1, OBB obb2)
	{
		if(obb1 == null || obb2 == null)
			return false;

		// Cheap reject: if the centres are farther apart than the two half diagonals, the boxes
		// cannot touch; two unit cubes 2 apart give 2 > 1.732.
		if(Vector3.Distance(obb1.pos, obb2.pos) > 0.5f * obb1.len + 0.5f * obb2.len)
			return false;

		// Short-circuits on the first world axis without overlap.
		return OBBIntersectionAxis(obb1, obb2, obb_axis.x)
			&& OBBIntersectionAxis(obb1, obb2, obb_axis.y)
			&& OBBIntersectionAxis(obb1, obb2, obb_axis.z);
	}

	// separating axis test
	public static bool OBBIntersection2(OBB obb1, OBB obb2)
	{
		if(obb1 == null || obb2 == null)
			return false;

		// t is the centre offset transformed by rotA, and r combines rotA with the transpose of
		// B's rotation; the tests below read r[i, j] as how axis i of A lines up with axis j of B.
		Matrix3x3 rotA = Matrix3x3.QuaternionToMatrix3x3(obb1.rot.x, obb1.rot.y, obb1.rot.z, obb1.rot.w);
		Matrix3x3 rotBT = Matrix3x3.QuaternionToTransposeMatrix3x3(obb2.rot.x, obb2.rot.y, obb2.rot.z, obb2.rot.w);

		Vector3 t = rotA.TransformVector(obb2.pos - obb1.pos);
		Matrix3x3 r = rotA * rotBT;

		// Indexed half sizes so each extent can be picked by axis number in the loops.
		float[] sizeA = new float[] { 0.5f * obb1.size.x, 0.5f * obb1.size.y, 0.5f * obb1.size.z };
		float[] sizeB = new float[] { 0.5f * obb2.size.x, 0.5f * obb2.size.y, 0.5f * obb2.size.z };

		// For each candidate axis, ra and rb are the projected half widths of A and B. The boxes
		// are apart on that axis when the projected centre distance exceeds ra + rb, and the
		// method returns at the first such axis.
		float ra;
		float rb;

		// axes of A
		for(uint row = 0u; row < 3u; row++)
		{
			// With r as the identity, unit cubes and t = (1.2, 0, 0), row 0 gives ra 0.5 and rb
			// 0.5, so 1.2 > 1 reports no overlap.
			ra = sizeA[(int)row];
			rb = sizeB[0] * Mathf.Abs(r[row, 0u]) + sizeB[1] * Mathf.Abs(r[row, 1u]) + sizeB[2] * Mathf.Abs(r[row, 2u]);
			if(Mathf.Abs(t[(int)row]) > ra + rb)
				return false;
		}

		// axes of B
		for(uint col = 0u; col < 3u; col++)
		{
			ra = sizeA[0] * Mathf.Abs(r[0u, col]) + sizeA[1] * Mathf.Abs(r[1u, col]) + sizeA[2] * Mathf.Abs(r[2u, col]);
			rb = sizeB[(int)col];
			if(Mathf.Abs(t[0] * r[0u, col] + t[1] * r[1u, col] + t[2] * r[2u, col]) > ra + rb)
				return false;
		}

		// cross products of the axes
		ra = sizeA[1] * Mathf.Abs(r[2u, 0u]) + sizeA[2] * Mathf.Abs(r[1u, 0u]);
		rb = sizeB[1] * Mathf.Abs(r[0u, 2u]) + sizeB[2] * Mathf.Abs(r[0u, 1u]);
		if(Mathf.Abs(t[2] * r[1u, 0u] - t[1] * r[2u, 0u]) > ra + rb)
			return false;

		ra = sizeA[1] * Mathf.Abs(r[2u, 1u]) + sizeA[2] * Mathf.Abs(r[1u, 1u]);
		rb = sizeB[0] * Mathf.Abs(r[0u, 2u]) + sizeB[2] * Mathf.Abs(r[0u, 0u]);
		if(Mathf.Abs(t[2] * r[1u, 1u] - t[1] * r[2u, 1u]) > ra + rb)
			return false;

		ra = sizeA[1] * Mathf.Abs(r[2u, 2u]) + sizeA[2] * Mathf.Abs(r[1u, 2u]);
		rb = sizeB[0] * Mathf.Abs(r[0u, 1u]) + sizeB[1] * Mathf.Abs(r[0u, 0u]);
		if(Mathf.Abs(t[2] * r[1u, 2u] - t[1] * r[2u, 2u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[2u, 0u]) + sizeA[2] * Mathf.Abs(r[0u, 0u]);
		rb = sizeB[1] * Mathf.Abs(r[1u, 2u]) + sizeB[2] * Mathf.Abs(r[1u, 1u]);
		if(Mathf.Abs(t[0] * r[2u, 0u] - t[2] * r[0u, 0u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[2u, 1u]) + sizeA[2] * Mathf.Abs(r[0u, 1u]);
		rb = sizeB[0] * Mathf.Abs(r[1u, 2u]) + sizeB[2] * Mathf.Abs(r[1u, 0u]);
		if(Mathf.Abs(t[0] * r[2u, 1u] - t[2] * r[0u, 1u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[2u, 2u]) + sizeA[2] * Mathf.Abs(r[0u, 2u]);
		rb = sizeB[0] * Mathf.Abs(r[1u, 1u]) + sizeB[1] * Mathf.Abs(r[1u, 0u]);
		if(Mathf.Abs(t[0] * r[2u, 2u] - t[2] * r[0u, 2u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[1u, 0u]) + sizeA[1] * Mathf.Abs(r[0u, 0u]);
		rb = sizeB[1] * Mathf.Abs(r[2u, 2u]) + sizeB[2] * Mathf.Abs(r[2u, 1u]);
		if(Mathf.Abs(t[1] * r[0u, 0u] - t[0] * r[1u, 0u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[1u, 1u]) + sizeA[1] * Mathf.Abs(r[0u, 1u]);
		rb = sizeB[0] * Mathf.Abs(r[2u, 2u]) + sizeB[2] * Mathf.Abs(r[2u, 0u]);
		if(Mathf.Abs(t[1] * r[0u, 1u] - t[0] * r[1u, 1u]) > ra + rb)
			return false;

		ra = sizeA[0] * Mathf.Abs(r[1u, 2u]) + sizeA[1] * Mathf.Abs(r[0u, 2u]);
		rb = sizeB[0] * Mathf.Abs(r[2u, 1u]) + sizeB[1] * Mathf.Abs(r[2u, 0u]);
		if(Mathf.Abs(t[1] * r[0u, 2u] - t[0] * r[1u, 2u]) > ra + rb)
			return false;

		// No separating axis was found among the fifteen, so the boxes overlap.
		return true;
	}

	/// <summary>
	/// Values match the rows of faceCorners in OBBIntersectionAxis, so reordering them changes
	/// which corners are read.
	/// </summary>
	private enum face
	{
		PosX = 0,
		NegX = 1,
		PosY = 2,
		NegY = 3,
		PosZ = 4,
		NegZ = 5,
	}

	private enum face_dir
	{
		right = 0,
		left = 1,
		top = 2,
		bottom = 3,
		forward = 4,
		back = 5,
	}

	/// <summary>
	/// The numeric value is used directly as a Vector3 component index.
	/// </summary>
	public enum obb_axis
	{
		x = 0,
		y = 1,
		z = 2,
	}
}
