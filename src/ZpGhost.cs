using System.Collections.Generic;

/// <summary>
/// Time-attack ghost: the frames ZpVehicleSync records while recording is on, closed with the
/// run's time, and the saved run that a ghost vehicle replays by time. Saving keeps the run in
/// memory for the rest of the session.
/// </summary>
public class ZpGhost
{
	static ZpGhost ms_Instance = null;

	List<ZpGhostDataUnit> m_ListRecording = new List<ZpGhostDataUnit>();
	List<ZpGhostDataUnit> m_ListGhost = null;
	bool m_IsRecording = false;
	float m_RecordTime = 0f;
	float m_GhostTime = 0f;

	public static ZpGhost getInstance()
	{
		if (ms_Instance == null)
			ms_Instance = new ZpGhost();
		return ms_Instance;
	}

	public bool isRecording()	{ return m_IsRecording; }
	public bool isLoaded()		{ return m_ListGhost != null && m_ListGhost.Count > 0; }

	public void pushData(ZpVehicleSync.SyncData InSyncData, ZpVehicleSync.StateData InStateData)
	{
		m_ListRecording.Add(new ZpGhostDataUnit(InSyncData, InStateData));
	}

	/// <summary>
	/// A new run: the frames recorded from here on replace any unsaved ones.
	/// </summary>
	public void startRecording()
	{
		m_ListRecording = new List<ZpGhostDataUnit>();
		m_IsRecording = true;
	}

	public void endRecording(float InRecordTime)
	{
		m_IsRecording = false;
		m_RecordTime = InRecordTime;
	}

	/// <summary>
	/// The recorded run becomes the ghost when it has frames and a time (a run left before the
	/// goal has none) that beats the saved one.
	/// </summary>
	public void save()
	{
		if (m_ListRecording.Count > 0 && m_RecordTime > 0f && (!isLoaded() || m_RecordTime < m_GhostTime))
		{
			m_ListGhost = m_ListRecording;
			m_GhostTime = m_RecordTime;
		}
		m_ListRecording = new List<ZpGhostDataUnit>();
	}

	/// <summary>
	/// The first saved frame at or after InTime; null past the end of the run.
	/// </summary>
	public ZpGhostDataUnit getGhostDataWithTime(float InTime)
	{
		foreach (ZpGhostDataUnit AUnit in m_ListGhost)
		{
			if (AUnit.getSyncData().m_Time >= InTime)
				return AUnit;
		}
		return null;
	}
}
