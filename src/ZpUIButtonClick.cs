using UnityEngine;

/// <summary>
/// A button that hands a value with its click: functionName on target gets m_EventParam, which the
/// screen fills in (a room row's host address).
/// </summary>
public class ZpUIButtonClick : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	[HideInInspector] public string m_EventParam;

	void OnClick()
	{
		if (enabled && target != null && !string.IsNullOrEmpty(functionName))
			target.SendMessage(functionName, m_EventParam, SendMessageOptions.DontRequireReceiver);
	}
}
