using UnityEngine;

/// <summary>
/// Debug counters of a race: frames per second (while IsActiveFPS) and the vehicle sync packets
/// sent and received, per second and in total.
/// </summary>
public class TestScript : MonoBehaviour
{
	public static int Sync_Send_Count			= 0;
	public static int Sync_Receive_Count		= 0;
	public static int accumulate_Send_Count		= 0;
	public static int accumulate_Receive_Count	= 0;

	public bool		IsActiveFPS			= false;
	public float	m_FPS				= 0f;
	public int		m_SendPerSecond		= 0;
	public int		m_ReceivePerSecond	= 0;

	float	m_TimeCount		= 0f;
	int		m_FrameCount	= 0;

	void Update()
	{
		++m_FrameCount;
		m_TimeCount += Time.unscaledDeltaTime;
		if(m_TimeCount < 1f)
			return;

		// Once a second the per-second sync counts are taken and started again.
		if(IsActiveFPS)
			m_FPS = m_FrameCount / m_TimeCount;
		m_SendPerSecond		= Sync_Send_Count;
		m_ReceivePerSecond	= Sync_Receive_Count;
		Sync_Send_Count		= 0;
		Sync_Receive_Count	= 0;
		m_FrameCount		= 0;
		m_TimeCount			= 0f;
	}
}
