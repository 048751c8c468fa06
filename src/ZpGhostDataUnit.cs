/// <summary>
/// One recorded frame of a time-attack ghost: the transform and the driving state of that
/// moment.
/// </summary>
public class ZpGhostDataUnit
{
	ZpVehicleSync.SyncData m_SyncData;
	ZpVehicleSync.StateData m_StateData;

	public ZpGhostDataUnit(ZpVehicleSync.SyncData InSyncData, ZpVehicleSync.StateData InStateData)
	{
		m_SyncData = InSyncData;
		m_StateData = InStateData;
	}

	public ZpVehicleSync.SyncData getSyncData()		{ return m_SyncData; }
	public ZpVehicleSync.StateData getStateData()	{ return m_StateData; }
}
