using System.Collections.Generic;
using AldaRo;

/// <summary>
/// The room the player is in: its mode, track, slots and the time attack records. ZpPlayerManager
/// holds one (null when there is no room), and a room tests true when it exists.
/// </summary>
public class ZpRoomData
{
	public ulong			m_RoomID			= 0;
	public int				m_SlotLocal			= 0;
	public int				m_SlotHost			= 0;
	public int				m_TrackID			= 0;
	public int				m_SelectedTrackID	= 0;
	public SolleNixMode		m_GameMode			= SolleNixMode.ITEM;
	public KMCreateMode		m_CreateMode		= KMCreateMode.NONE;
	public KMChannelType	m_ChannelType		= KMChannelType.NONE;
	public bool				m_StartEnabled		= false;
	public KMTrackInfo[]	m_TrackInfoArray	= ShownTracks();

	float		m_MyTimeAttackRecordTime		= 0f;
	float		m_MyTimeAttackBestRecordTime	= 0f;
	string[]	m_TimeAttackRankNames			= new string[0];
	float[]		m_TimeAttackRankTimes			= new float[0];

	public static implicit operator bool(ZpRoomData InData)
	{
		return InData != null;
	}

	public static ZpRoomData CreateDefaultRoomData()
	{
		return new ZpRoomData();
	}

	/// <summary>
	/// The track list of a room that no server fills (offline): the tracks that the track table
	/// shows, with their laps.
	/// </summary>
	static KMTrackInfo[] ShownTracks()
	{
		List<KMTrackInfo> tracks = new List<KMTrackInfo>();
		foreach (int nTrackID in ZpItemDB.Instance.GetShownTrackList())
		{
			tracks.Add(new KMTrackInfo(nTrackID, (byte)(int)ZpItemDB.Instance.GetItemDB(nTrackID, CS_TRACK.i_TrackLap.ToString())));
		}
		return tracks.ToArray();
	}

	public bool IsLocalHost()
	{
		return m_SlotLocal == m_SlotHost;
	}

	/// <summary>
	/// The lap count the room gives its track, or -1 when the room's track list has none.
	/// </summary>
	public int GetTrackMaxLapCount()
	{
		if(m_TrackInfoArray != null)
		{
			foreach(KMTrackInfo AInfo in m_TrackInfoArray)
			{
				if(AInfo != null && AInfo.TrackID == m_TrackID)
					return AInfo.MaxLapCount;
			}
		}
		return -1;
	}

	public void SetMyTimeAttackRecordTime(float InRecordTime, float InBestRecordTime)
	{
		m_MyTimeAttackRecordTime = InRecordTime;
		m_MyTimeAttackBestRecordTime = InBestRecordTime;
	}

	public void GetMyTimeAttackRecordTime(out float OutRecordTime, out float OutBestRecordTime)
	{
		OutRecordTime = m_MyTimeAttackRecordTime;
		OutBestRecordTime = m_MyTimeAttackBestRecordTime;
	}

	public void SetTimeAttackRecordRankList(string[] InNames, float[] InTimes)
	{
		m_TimeAttackRankNames = InNames;
		m_TimeAttackRankTimes = InTimes;
	}

	public void GetTimeAttackRecordRankList(out string[] OutNames, out float[] OutTimes)
	{
		OutNames = m_TimeAttackRankNames;
		OutTimes = m_TimeAttackRankTimes;
	}
}
