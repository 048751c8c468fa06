using UnityEngine;

/// <summary>
/// The spinner shown while a server reply is awaited. Its collider blocks taps from the moment it
/// is made; the circle itself shows and turns only from StartCircleRotation. m_fHeightPos is the
/// circle's height and m_bHideBG hides the dimmed background. A broadcast of
/// "OnDestroyWaitingCircle" removes it.
/// </summary>
public class ZpWaitingCircle : MonoBehaviour
{
	public GameObject m_objCircle;
	public GameObject m_objBG;
	public float m_fRotationSpeed = 360f;		// degrees a second

	[HideInInspector] public float m_fHeightPos;
	[HideInInspector] public bool m_bHideBG;

	private bool m_bRotation;

	void Awake()
	{
		ZpEventListener.AddListener("OnDestroyWaitingCircle", this);

		if (m_objCircle != null)
			NGUITools.SetActive(m_objCircle, false);
	}

	void OnDestroy()
	{
		ZpEventListener.RemoveListener(this);
	}

	public void StartCircleRotation()
	{
		m_bRotation = true;
		if (m_objCircle != null)
			NGUITools.SetActive(m_objCircle, true);
	}

	void Update()
	{
		if (m_objBG != null && NGUITools.GetActive(m_objBG) == m_bHideBG)
			NGUITools.SetActive(m_objBG, !m_bHideBG);

		if (m_objCircle == null || !m_bRotation)
			return;

		Vector3 vPos = m_objCircle.transform.localPosition;
		vPos.y = m_fHeightPos;
		m_objCircle.transform.localPosition = vPos;
		m_objCircle.transform.Rotate(0f, 0f, -m_fRotationSpeed * Time.deltaTime);
	}

	void OnDestroyWaitingCircle()
	{
		Destroy_Self();
	}

	public void Destroy_Self()
	{
		Destroy(gameObject);
	}
}
