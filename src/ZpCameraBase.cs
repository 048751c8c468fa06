/*
 * Turns pointer drags into camera rotation angles and provides the vector and matrix math a
 * derived camera uses to aim itself. BeginRotation records the press point, MoveRotation converts
 * each movement since that point into rotation deltas and re-anchors, and EndRotation stops
 * further updates. RotationY keeps the Y angle in m_vCamAngle bounded by shifting it together with
 * m_vCurAngle and m_vPreAngle. UpdateAngle rotates m_vLocalAhead into m_vWorldAhead. The matrix
 * helpers use the row-vector layout read by Vec3TransformNormal, and LookAtLH also leaves its
 * computed axes in fields.
 */
using System;
using UnityEngine;

public class ZpCameraBase : MonoBehaviour
{
	private const float CAM_MAX_YAW = (float)Math.PI * 2f;

	private const float CAM_MAX_PTICH = 1.4922565f;

	private const float CAM_DEF_SENSE = 0.15f;

	public Camera m_Camera;

	public Vector3 m_vLookAt;

	protected Vector3 m_vEye;

	protected Vector3 m_vUp;

	public Vector3 m_vLocalUp;

	protected Vector3 m_vNView;

	protected Vector3 m_vHorz;

	public Vector3 m_vCamAngle;

	protected Vector3 m_vCurAngle;

	protected Vector3 m_vPreAngle;

	protected Vector3 m_vCamPos;

	protected Vector3 m_vCurPos;

	protected Vector3 m_vPrePos;

	protected Vector3 m_vLocalAhead;

	protected Vector3 m_vWorldAhead;

	/// <summary>
	/// Last pointer position; MoveRotation measures each delta from here and then moves it to the
	/// new position.
	/// </summary>
	protected Vector2 m_ptDown;

	protected bool m_isDown;

	public void BeginRotation(float x, float y)
	{
		m_isDown = true;
		m_ptDown = new Vector2(x, y);
	}

	public void MoveRotation(float x, float y)
	{
		if (m_isDown)
		{
			if (m_ptDown.x != x)
			{
				// Each horizontal unit is 0.15 degrees, so a 100-unit drag gives 15 degrees, about
				// 0.2618 radians.
				float radian = (x - m_ptDown.x) * CAM_DEF_SENSE * Mathf.Deg2Rad;
				RotationY(radian);
			}
			if (m_ptDown.y != y)
			{
				float radian2 = (y - m_ptDown.y) * CAM_DEF_SENSE * Mathf.Deg2Rad;
				RotationX(0f - radian2);
			}
			// Re-anchoring makes each call apply only the movement since the previous call, not
			// since the press.
			BeginRotation(x, y);
		}
	}

	public void EndRotation()
	{
		m_isDown = false;
	}

	protected float Vec3Length(Vector3 v)
	{
		return Mathf.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
	}

	protected Vector3 Vec3Normalize(Vector3 v)
	{
		Vector3 result = new Vector3();
		float length = Vec3Length(v);
		result = v / length;
		return result;
	}

	protected Vector3 Vec3Cross(Vector3 v1, Vector3 v2)
	{
		Vector3 result = default(Vector3);
		result.x = v1.y * v2.z - v1.z * v2.y;
		result.y = v1.z * v2.x - v1.x * v2.z;
		result.z = v1.x * v2.y - v1.y * v2.x;
		return result;
	}

	protected float Vec3Dot(Vector3 v1, Vector3 v2)
	{
		float result = v1.x * v2.x + v1.y * v2.y + v1.z * v2.z;
		return result;
	}

	/// <summary>
	/// Multiplies v as a row vector by the upper 3x3 of m and ignores the translation row, so only
	/// direction is transformed.
	/// </summary>
	protected Vector3 Vec3TransformNormal(Vector3 v, Matrix4x4 m)
	{
		Vector3 result = default(Vector3);
		result.x = v.x * m.m00 + v.y * m.m10 + v.z * m.m20;
		result.y = v.x * m.m01 + v.y * m.m11 + v.z * m.m21;
		result.z = v.x * m.m02 + v.y * m.m12 + v.z * m.m22;
		return result;
	}

	protected Matrix4x4 MatrixRotationX(float angle)
	{
		Matrix4x4 identity = Matrix4x4.identity;
		identity.m11 = Mathf.Cos(angle);
		identity.m12 = Mathf.Sin(angle);
		identity.m21 = 0f - Mathf.Sin(angle);
		identity.m22 = Mathf.Cos(angle);
		return identity;
	}

	protected Matrix4x4 MatrixRotationY(float angle)
	{
		Matrix4x4 identity = Matrix4x4.identity;
		identity.m00 = Mathf.Cos(angle);
		identity.m02 = 0f - Mathf.Sin(angle);
		identity.m20 = Mathf.Sin(angle);
		identity.m22 = Mathf.Cos(angle);
		return identity;
	}

	/// <summary>
	/// Requires vEye to differ from vLookAt and a view direction not parallel to vUp, since each
	/// cross product is divided by its length. Basis vectors go into the columns, with the
	/// horizontal axis negated, and row 3 holds the eye projected onto each axis; m_vNView, m_vHorz
	/// and m_vUp keep these axes afterwards.
	/// </summary>
	protected Matrix4x4 LookAtLH(Vector3 vEye, Vector3 vLookAt, Vector3 vUp)
	{
		m_vNView = vLookAt - vEye;
		m_vNView = Vec3Normalize(m_vNView);
		m_vHorz = Vec3Cross(m_vNView, vUp);
		m_vHorz = Vec3Normalize(m_vHorz);
		m_vUp = Vec3Cross(m_vHorz, m_vNView);
		m_vUp = Vec3Normalize(m_vUp);
		Matrix4x4 result = new Matrix4x4();
		result.m00 = 0f - m_vHorz.x;
		result.m01 = m_vUp.x;
		result.m02 = m_vNView.x;
		result.m03 = 0f;
		result.m10 = 0f - m_vHorz.y;
		result.m11 = m_vUp.y;
		result.m12 = m_vNView.y;
		result.m13 = 0f;
		result.m20 = 0f - m_vHorz.z;
		result.m21 = m_vUp.z;
		result.m22 = m_vNView.z;
		result.m23 = 0f;
		result.m30 = Vec3Dot(vEye, m_vHorz);
		result.m31 = 0f - Vec3Dot(vEye, m_vUp);
		result.m32 = 0f - Vec3Dot(vEye, m_vNView);
		result.m33 = 1f;
		return result;
	}

	protected Quaternion MatrixToQuaternion(Matrix4x4 m)
	{
		Quaternion result = new Quaternion();
		result.w = Mathf.Sqrt(Mathf.Max(0f, 1f + m[0, 0] + m[1, 1] + m[2, 2])) / 2f;
		result.x = Mathf.Sqrt(Mathf.Max(0f, 1f + m[0, 0] - m[1, 1] - m[2, 2])) / 2f;
		result.y = Mathf.Sqrt(Mathf.Max(0f, 1f - m[0, 0] + m[1, 1] - m[2, 2])) / 2f;
		result.z = Mathf.Sqrt(Mathf.Max(0f, 1f - m[0, 0] - m[1, 1] + m[2, 2])) / 2f;
		// The magnitudes above are non-negative, so each sign follows its off-diagonal difference;
		// Mathf.Sign returns 1 for zero, so a zero difference keeps the component positive, and w
		// is never negative.
		result.x *= Mathf.Sign(result.x * (m[2, 1] - m[1, 2]));
		result.y *= Mathf.Sign(result.y * (m[0, 2] - m[2, 0]));
		result.z *= Mathf.Sign(result.z * (m[1, 0] - m[0, 1]));
		return result;
	}

	protected void RotationY(float radian)
	{
		m_vCamAngle.y += radian;
		// Example: a Y angle of 6.3 exceeds 2π (about 6.2832) and becomes about 0.0168; the other
		// two angles shift by the same amount so differences between them are kept.
		if (m_vCamAngle.y > CAM_MAX_YAW)
		{
			m_vCamAngle.y -= CAM_MAX_YAW;
			m_vCurAngle.y -= CAM_MAX_YAW;
			m_vPreAngle.y -= CAM_MAX_YAW;
		}
		if (m_vCamAngle.y < -CAM_MAX_PTICH)
		{
			m_vCamAngle.y += CAM_MAX_YAW;
			m_vCurAngle.y += CAM_MAX_YAW;
			m_vPreAngle.y += CAM_MAX_YAW;
		}
	}

	protected void RotationX(float radian)
	{
	}

	protected void UpdateAngle(Vector2 vAngle)
	{
		Matrix4x4 rotationX = MatrixRotationX(vAngle.x);
		Matrix4x4 rotationY = MatrixRotationY(vAngle.y);
		Matrix4x4 rotation = rotationX * rotationY;
		m_vWorldAhead = Vec3TransformNormal(m_vLocalAhead, rotation);
		m_vWorldAhead.Normalize();
	}
}
