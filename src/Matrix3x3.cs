using UnityEngine;

/// <summary>
/// 3x3 matrix for OBB's separating-axis test. The rows of a rotation made by
/// QuaternionToMatrix3x3 are the rotated x, y and z axes, so TransformVector takes a world offset
/// into that rotation's frame; QuaternionToTransposeMatrix3x3 has those axes as columns.
/// </summary>
public class Matrix3x3
{
	float[,] m = new float[3, 3];

	public float this[uint row, uint col]
	{
		get { return m[row, col]; }
	}

	public static Matrix3x3 QuaternionToMatrix3x3(float x, float y, float z, float w)
	{
		Matrix3x3 r = new Matrix3x3();
		r.m[0, 0] = 1f - 2f * (y * y + z * z);	r.m[0, 1] = 2f * (x * y + z * w);		r.m[0, 2] = 2f * (x * z - y * w);
		r.m[1, 0] = 2f * (x * y - z * w);		r.m[1, 1] = 1f - 2f * (x * x + z * z);	r.m[1, 2] = 2f * (y * z + x * w);
		r.m[2, 0] = 2f * (x * z + y * w);		r.m[2, 1] = 2f * (y * z - x * w);		r.m[2, 2] = 1f - 2f * (x * x + y * y);
		return r;
	}

	public static Matrix3x3 QuaternionToTransposeMatrix3x3(float x, float y, float z, float w)
	{
		Matrix3x3 a = QuaternionToMatrix3x3(x, y, z, w);
		Matrix3x3 r = new Matrix3x3();
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
				r.m[i, j] = a.m[j, i];
		return r;
	}

	public Vector3 TransformVector(Vector3 v)
	{
		return new Vector3(m[0, 0] * v.x + m[0, 1] * v.y + m[0, 2] * v.z,
			m[1, 0] * v.x + m[1, 1] * v.y + m[1, 2] * v.z,
			m[2, 0] * v.x + m[2, 1] * v.y + m[2, 2] * v.z);
	}

	public static Matrix3x3 operator *(Matrix3x3 a, Matrix3x3 b)
	{
		Matrix3x3 r = new Matrix3x3();
		for (int i = 0; i < 3; i++)
			for (int j = 0; j < 3; j++)
				r.m[i, j] = a.m[i, 0] * b.m[0, j] + a.m[i, 1] * b.m[1, j] + a.m[i, 2] * b.m[2, j];
		return r;
	}
}
