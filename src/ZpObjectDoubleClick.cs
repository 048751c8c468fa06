using UnityEngine;

/// <summary>
/// Counts taps on a model. Two taps within the double-click time broadcast the call function. The
/// owner reports taps through OnMouseClick; while a camera is set (the model view, where the owner
/// takes no input) this object finds the taps on its collider through that camera itself.
/// </summary>
public class ZpObjectDoubleClick : MonoBehaviour
{
	private Camera m_Camera;
	private float m_fDoubleClickTime = 0.3f;
	private string m_strCallFunction;
	private float m_fLastClickTime = -1f;

	public Camera m_SetCamera
	{
		set { m_Camera = value; }
	}

	public float m_fSetDoubleClickTime
	{
		set { m_fDoubleClickTime = value; }
	}

	public string m_strSetCallFunction
	{
		set { m_strCallFunction = value; }
	}

	void Update()
	{
		if (m_Camera == null || !Input.GetMouseButtonDown(0))
			return;

		RaycastHit hit;
		if (Physics.Raycast(m_Camera.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider == collider)
			OnMouseClick();
	}

	public void OnMouseClick()
	{
		float fNow = Time.realtimeSinceStartup;
		if (m_fLastClickTime >= 0f && fNow - m_fLastClickTime <= m_fDoubleClickTime)
		{
			m_fLastClickTime = -1f;
			if (!string.IsNullOrEmpty(m_strCallFunction))
				ZpEventListener.Broadcast(m_strCallFunction);
			return;
		}
		m_fLastClickTime = fNow;
	}
}
