using UnityEngine;

public class ZpButtonEnabler : MonoBehaviour
{
	public	bool		m_ButtonEnabled = true;

	void Awake()
	{
	}

	// Use this for initialization
	void Start ()
	{
		// Set again in OnEnable so that reactivation restores this value. This needs a UIButton on
		// the same object.
		GetComponent<UIButton>().isEnabled = m_ButtonEnabled;
	}

	void OnEnable()
	{
		GetComponent<UIButton>().isEnabled = m_ButtonEnabled;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
