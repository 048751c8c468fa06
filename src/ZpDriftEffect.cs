using UnityEngine;

/// <summary>
/// The spray behind a drifting rear wheel (the EFFECT_DRIFT prefab): each call puts it at the
/// wheel's contact point, turned to the road, and emits by the drift's strength. The second rear
/// wheel has its own copy.
/// </summary>
public class ZpDriftEffect : MonoBehaviour
{
	ParticleEmitter[] m_ArrayEmitter = null;

	public float	m_Strength		= 0f;
	public int		m_BoostLevel	= 0;

	void Awake()
	{
		m_ArrayEmitter = GetComponentsInChildren<ParticleEmitter>();
	}

	/// <summary>
	/// InStrength is 0 to 1; InBoostLevel is the drift's boost level; InSecond marks the second
	/// rear wheel's copy.
	/// </summary>
	public void AddDriftEffect(Vector3 InCameraPos, Vector3 InPosition, Vector3 InNormal, Vector3 InForward, float InStrength, int InBoostLevel, bool InSecond)
	{
		transform.position = InPosition;
		transform.rotation = Quaternion.LookRotation(InForward, InNormal);

		m_Strength		= InStrength;
		m_BoostLevel	= InBoostLevel;

		foreach(ParticleEmitter AEmitter in m_ArrayEmitter)
			AEmitter.Emit(Mathf.CeilToInt(AEmitter.maxEmission * InStrength * Time.deltaTime));
	}
}
