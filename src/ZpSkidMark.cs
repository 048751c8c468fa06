using UnityEngine;

/// <summary>
/// Tyre marks left by drifting wheels, kept in a ring of m_MaxMarks points. Each point knows the
/// one before it on the same wheel, so consecutive points form one mark; -1 starts a new mark.
/// </summary>
public class ZpSkidMark : MonoBehaviour
{
	public struct MarkSection
	{
		public Vector3	m_Position;
		public Vector3	m_Normal;
		public float	m_Intensity;
		public int		m_LastIndex;
		public int		m_BoostLevel;
	}

	public int m_MaxMarks = 256;

	MarkSection[]	m_ArrayMark		= null;
	int				m_NextIndex		= 0;

	void Awake()
	{
		m_ArrayMark = new MarkSection[m_MaxMarks];
	}

	/// <summary>
	/// Adds a point at InPosition joined to InLastIndex (-1 for none) and returns its index, to be
	/// passed back with the wheel's next point.
	/// </summary>
	public int AddSkidMark(Vector3 InPosition, Vector3 InNormal, float InIntensity, int InLastIndex, int InBoostLevel)
	{
		int AIndex = m_NextIndex;
		m_NextIndex = (m_NextIndex + 1) % m_ArrayMark.Length;

		m_ArrayMark[AIndex].m_Position		= InPosition;
		m_ArrayMark[AIndex].m_Normal		= InNormal;
		m_ArrayMark[AIndex].m_Intensity		= Mathf.Clamp01(InIntensity);
		m_ArrayMark[AIndex].m_LastIndex		= InLastIndex;
		m_ArrayMark[AIndex].m_BoostLevel	= InBoostLevel;
		return AIndex;
	}
}
