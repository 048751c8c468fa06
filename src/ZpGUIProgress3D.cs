using UnityEngine;

/// <summary>
/// One segment of the race HUD's 3D gauge: a mesh whose material shows a gradient cut off at the
/// fill, so Value 0 shows nothing and 1 the whole segment.
/// </summary>
public class ZpGUIProgress3D : MonoBehaviour
{
	private float m_fValue;

	public float Value
	{
		get { return m_fValue; }
		set
		{
			m_fValue = Mathf.Clamp01(value);
			if (renderer != null)
				renderer.material.SetFloat("_Cutoff", 1f - m_fValue);
		}
	}
}
