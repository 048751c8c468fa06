using UnityEngine;

/// <summary>
/// The game's check box. A tap toggles it; boxes that share a radioButtonRoot form a group where
/// checking one unchecks the others and a checked one cannot be unchecked by a tap. A change is
/// told to onStateChange and, by name, to functionName on eventReceiver. isForceChecked sets the
/// state without telling anyone.
/// </summary>
public class ZpUICheckbox : MonoBehaviour
{
	public delegate void OnStateChange(ZpUICheckbox _checkBtn, bool _bCheck);

	public UISprite checkSprite;			// shown while checked
	public UILabel nameLabel;
	public bool startsChecked;
	public Transform radioButtonRoot;		// group: the check boxes under it
	public GameObject eventReceiver;
	public string functionName;

	public OnStateChange onStateChange;

	[SerializeField] private bool m_bChecked;
	[SerializeField] private bool m_bHighLight;	// a tutorial copy: it shows the state it was copied with and leaves the group alone
	private bool m_bStarted;

	public bool isChecked
	{
		get { return m_bChecked; }
		set { Set(value, true); }
	}

	public bool isForceChecked
	{
		set { Set(value, false); }
	}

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
		}
	}

	void Start()
	{
		m_bStarted = true;

		if (m_bHighLight)
		{
			m_bChecked = startsChecked;
			UpdateCheckSprite();
		}
		else if (startsChecked || m_bChecked)
		{
			m_bChecked = false;
			Set(true, true);
		}
		else
		{
			UpdateCheckSprite();
		}
	}

	void OnClick()
	{
		// Checked members of a group stay checked until another member is checked.
		if (enabled && (radioButtonRoot == null || !m_bChecked))
			isChecked = !m_bChecked;
	}

	/// <summary>
	/// Set before the tutorial copies this box for its highlight, and cleared after: the copy keeps
	/// _bChecked and does not touch the group or the listeners.
	/// </summary>
	public void SetHighLightUIInfo(bool _bSet, bool _bChecked)
	{
		m_bHighLight = _bSet;
		if (_bSet)
			startsChecked = _bChecked;
	}

	void Set(bool _bCheck, bool _bNotify)
	{
		// Before Start the value is only kept; Start applies it.
		if (!m_bStarted)
		{
			m_bChecked = _bCheck;
			startsChecked = _bCheck;
			return;
		}

		if (m_bChecked == _bCheck)
			return;

		if (_bCheck && _bNotify && radioButtonRoot != null && !m_bHighLight)
		{
			ZpUICheckbox[] group = radioButtonRoot.GetComponentsInChildren<ZpUICheckbox>(true);
			for (int i = 0; i < group.Length; ++i)
			{
				if (group[i] != this && group[i].radioButtonRoot == radioButtonRoot)
					group[i].Set(false, true);
			}
		}

		m_bChecked = _bCheck;
		UpdateCheckSprite();

		if (!_bNotify)
			return;

		if (onStateChange != null)
			onStateChange(this, m_bChecked);

		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, m_bChecked, SendMessageOptions.DontRequireReceiver);
	}

	void UpdateCheckSprite()
	{
		if (checkSprite != null)
			checkSprite.alpha = m_bChecked ? 1f : 0f;
	}
}
