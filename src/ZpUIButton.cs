using UnityEngine;

/// <summary>
/// The game's button. Taps reach it through its collider and go on to the screen through the
/// UIButtonMessage beside it, so disabling the button switches the collider off (and tints it).
/// TransFor* change only the look: the background sprite, and the label's colour.
/// </summary>
public class ZpUIButton : ZpUIButtonColors
{
	public string disabledSpriteName = "button_bg_off";		// background shown by TransForSprite(false, ...)
	public Color disabledLabelColor = Color.grey;

	private UILabel m_label;
	private Color m_defaultLabelColor;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			return col != null && col.enabled;
		}
		set
		{
			Collider col = collider;
			if (col != null)
				col.enabled = value;

			UpdateColor(value, false);
		}
	}

	public void TransForSprite(bool _bEnable, string _strEnableSpriteName)
	{
		UISprite sprite = GetComponentInChildren<UISprite>();
		if (sprite != null)
			sprite.spriteName = _bEnable ? _strEnableSpriteName : disabledSpriteName;
	}

	public void TransForLabel(bool _bEnable)
	{
		if (m_label == null)
		{
			m_label = GetComponentInChildren<UILabel>();
			if (m_label == null)
				return;
			m_defaultLabelColor = m_label.color;
		}
		m_label.color = _bEnable ? m_defaultLabelColor : disabledLabelColor;
	}

	public void TransForSpriteAndLabel(bool _bEnable, string _strEnableSpriteName)
	{
		TransForSprite(_bEnable, _strEnableSpriteName);
		TransForLabel(_bEnable);
	}
}
