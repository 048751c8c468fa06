using UnityEngine;

/// <summary>
/// Fades every widget under this object together: setting alpha sets it on each of them.
/// </summary>
public class WidgetAlpha : MonoBehaviour
{
	private float m_fAlpha = 1f;

	public float alpha
	{
		get { return m_fAlpha; }
		set
		{
			m_fAlpha = Mathf.Clamp01(value);
			UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
			for (int i = 0; i < widgets.Length; ++i)
				widgets[i].alpha = m_fAlpha;
		}
	}
}
