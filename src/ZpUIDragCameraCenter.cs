using UnityEngine;

/// <summary>
/// Sits beside a ZpDraggableCamera and springs the camera back when a drag ends (Recenter is its
/// drag-finished call). The camera may stand at most m_MaxEnableMoveDist from the middle of the
/// bounds (m_vMinRect..m_vMaxRect, in the bounds root's space); the camera works these out. The
/// spring pulls with springStrength, which the camera halves when the view hits the edge.
/// </summary>
public class ZpUIDragCameraCenter : MonoBehaviour
{
	public Vector3 m_CenterOffset;					// kept clear at the edges of the bounds
	public float m_fDefaultSpringStrength = 8f;

	[HideInInspector] public float springStrength;
	[HideInInspector] public SpringPosition m_SpringCamera;
	[HideInInspector] public bool m_bDrag;			// a drag is moving the camera
	[HideInInspector] public Vector3 m_MaxEnableMoveDist;
	[HideInInspector] public Vector3 m_vMinRect;
	[HideInInspector] public Vector3 m_vMaxRect;

	void Awake()
	{
		springStrength = m_fDefaultSpringStrength;

		m_SpringCamera = GetComponent<SpringPosition>();
		if (m_SpringCamera == null)
			m_SpringCamera = gameObject.AddComponent<SpringPosition>();
		m_SpringCamera.enabled = false;
	}

	public void ResetSpringStrength()
	{
		springStrength = m_fDefaultSpringStrength;
	}

	public void Recenter()
	{
		ZpDraggableCamera dragCamera = GetComponent<ZpDraggableCamera>();
		if (!enabled || m_bDrag || dragCamera == null || dragCamera.m_GetRootForBounds == null)
			return;

		Transform root = dragCamera.m_GetRootForBounds;
		Vector3 vCenter = (m_vMinRect + m_vMaxRect) * 0.5f;
		Vector3 vPos = root.InverseTransformPoint(transform.position);
		vPos.x = Mathf.Clamp(vPos.x, vCenter.x - m_MaxEnableMoveDist.x, vCenter.x + m_MaxEnableMoveDist.x);
		vPos.y = Mathf.Clamp(vPos.y, vCenter.y - m_MaxEnableMoveDist.y, vCenter.y + m_MaxEnableMoveDist.y);

		Vector3 vTarget = root.TransformPoint(vPos);
		if (transform.parent != null)
			vTarget = transform.parent.InverseTransformPoint(vTarget);

		m_SpringCamera = SpringPosition.Begin(gameObject, vTarget, springStrength);
	}
}
