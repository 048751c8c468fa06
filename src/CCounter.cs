using System;

/// <summary>
/// A countdown in seconds. Update takes the frame's time off while it runs; with auto stop on it
/// stops at 0. Time spent with the application paused is taken off when it resumes.
/// </summary>
public class CCounter
{
	private float		m_Count;
	private float		m_Counter;
	private bool		m_IsRun;
	private bool		m_AutoStop;
	private DateTime	m_PauseTime;

	public void SetCounter(float count)
	{
		m_Count = count;
		m_Counter = count;
	}

	public void SetAutoStop(bool autoStop)
	{
		m_AutoStop = autoStop;
	}

	public void Start()
	{
		m_Counter = m_Count;
		m_IsRun = true;
	}

	public void Start(float count)
	{
		SetCounter(count);
		Start();
	}

	public void Stop()
	{
		m_IsRun = false;
	}

	public bool IsRun()
	{
		return m_IsRun;
	}

	public float GetCounter()
	{
		return m_Counter;
	}

	public void Update(float deltaTime)
	{
		if (!m_IsRun)
		{
			return;
		}
		m_Counter -= deltaTime;
		if (m_Counter <= 0f)
		{
			m_Counter = 0f;
			if (m_AutoStop)
			{
				m_IsRun = false;
			}
		}
	}

	public void ApplicationPause(bool pause)
	{
		if (pause)
		{
			m_PauseTime = DateTime.Now;
		}
		else
		{
			Update((float)(DateTime.Now - m_PauseTime).TotalSeconds);
		}
	}
}
