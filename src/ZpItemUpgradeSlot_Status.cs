/*
 * Holds one stat row's widgets and records the arrow's starting local position once, in Awake.
 */
using UnityEngine;

public class ZpItemUpgradeSlot_Status : MonoBehaviour {
	public UISprite m_Arrow;
	public UILabel m_StatusName;
	public UILabel m_CurrentAmount;
	public UILabel m_NextAmount;
	public GameObject m_Next;

	[HideInInspector]
	public Vector3 m_vArrowOriPos = Vector3.zero;

	void Awake() {
		m_vArrowOriPos = m_Arrow.transform.localPosition;
	}
}
