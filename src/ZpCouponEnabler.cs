/*
 * Shows or hides this object using ZpGlobals.PlayerM.isCouponEnable, read once in Awake and
 * reapplied whenever it starts or is enabled.
 */
using UnityEngine;

public class ZpCouponEnabler : MonoBehaviour
{
	public	bool		m_ButtonShown = true;

	void Awake()
	{
		m_ButtonShown = ZpGlobals.PlayerM.isCouponEnable;
	}

	// Use this for initialization
	void Start ()
	{
		NGUITools.SetActive( gameObject, m_ButtonShown );
	}

	void OnEnable()
	{
		NGUITools.SetActive( gameObject, m_ButtonShown );
	}
}
