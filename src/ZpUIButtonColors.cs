using UnityEngine;

/// <summary>
/// Tints the widgets of a button: each of tweenTargets (this object when none is set) keeps the
/// colour it was built with in defaultColor, and takes disabledColor while the button is disabled,
/// unless useDisabledColor is off.
/// </summary>
public class ZpUIButtonColors : MonoBehaviour
{
	public GameObject[] tweenTargets;
	public Color disabledColor = Color.grey;
	public bool useDisabledColor = true;

	[HideInInspector] public Color[] defaultColor;

	private UIWidget[] m_widgets;

	protected void Awake()
	{
		Init();
	}

	/// <summary>
	/// Remembers the colours before any call tints them.
	/// </summary>
	void Init()
	{
		if (m_widgets != null)
			return;

		if (tweenTargets == null || tweenTargets.Length == 0)
			tweenTargets = new GameObject[] { gameObject };

		m_widgets = new UIWidget[tweenTargets.Length];
		Color[] colors = new Color[tweenTargets.Length];
		for (int i = 0; i < tweenTargets.Length; ++i)
		{
			if (tweenTargets[i] == null)
				continue;

			m_widgets[i] = tweenTargets[i].GetComponent<UIWidget>();
			if (m_widgets[i] == null)
				m_widgets[i] = tweenTargets[i].GetComponentInChildren<UIWidget>();
			if (m_widgets[i] != null)
				colors[i] = m_widgets[i].color;
		}

		if (defaultColor == null || defaultColor.Length != colors.Length)
			defaultColor = colors;
	}

	public void UpdateColor(bool _bEnable, bool _bImmediate = false)
	{
		Init();
		for (int i = 0; i < m_widgets.Length; ++i)
		{
			if (m_widgets[i] != null)
				m_widgets[i].color = (_bEnable || !useDisabledColor) ? defaultColor[i] : disabledColor;
		}
	}
}
