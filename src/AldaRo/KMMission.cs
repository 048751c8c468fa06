/*
 * Holds two small mission records, current progress per mission and a reward tied to a schedule
 * slot. Each has copy helpers and matching binary encode and decode methods that must keep the
 * same field order.
 */
namespace AldaRo
{

public class KMMissionInfo
{
	public int	MissionID;
	public int	CurrentValue;
	
	public KMMissionInfo( )
	{
	}
	
	public KMMissionInfo(
			 int	p_MissionID,
			 int	p_CurrentValue)
	{
		MissionID = p_MissionID;
		CurrentValue = p_CurrentValue;
	}
	
	public KMMissionInfo(KMMissionInfo p_KMMissionInfo)
	{
		MissionID = p_KMMissionInfo.MissionID;
		CurrentValue = p_KMMissionInfo.CurrentValue;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Eight bytes: MissionID then CurrentValue, each a little-endian 4-byte int.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)MissionID);
		output.Write((int)CurrentValue);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		MissionID = (int)src.ReadInt32();
		CurrentValue = (int)src.ReadInt32();
	}
	
};



public class KMMissionRewardInfo
{
	public byte	ScheduleID;
	public int	RewardID;
	
	public KMMissionRewardInfo( )
	{
	}
	
	public KMMissionRewardInfo(
			 byte	p_ScheduleID,
			 int	p_RewardID)
	{
		ScheduleID = p_ScheduleID;
		RewardID = p_RewardID;
	}
	
	public KMMissionRewardInfo(KMMissionRewardInfo p_KMMissionRewardInfo)
	{
		ScheduleID = p_KMMissionRewardInfo.ScheduleID;
		RewardID = p_KMMissionRewardInfo.RewardID;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// The byte-wide ScheduleID comes first, so the layout is 1 + 4 = 5 bytes, and a reader
	/// expecting an int first would misalign every later field.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((byte)ScheduleID);
		output.Write((int)RewardID);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		ScheduleID = (byte)src.ReadByte();
		RewardID = (int)src.ReadInt32();
	}
	
};

}
