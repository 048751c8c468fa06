/// <summary>
/// Proportional-integral-derivative controller: turns an error (how far the AI's heading is off
/// its target) into a steering output.
/// </summary>
public class ZpPIDController
{
	float m_P = 1f;
	float m_I = 0f;
	float m_D = 0f;

	float m_Integral	= 0f;
	float m_PrevError	= 0f;

	public void SetCoeff(float InP, float InI, float InD)
	{
		m_P = InP;
		m_I = InI;
		m_D = InD;
	}

	public float Update(float InError, float InDeltaTime)
	{
		m_Integral += InError * InDeltaTime;
		float ADerivative = (InDeltaTime > 0f) ? (InError - m_PrevError) / InDeltaTime : 0f;
		m_PrevError = InError;
		return m_P * InError + m_I * m_Integral + m_D * ADerivative;
	}
}
