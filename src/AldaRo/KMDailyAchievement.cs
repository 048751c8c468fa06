/*
 * Holds two fixed-size progress records, an achievement and a daily mission. Each one copies
 * itself and writes or reads its fields as little-endian binary in declaration order. Neither
 * record has strings or length prefixes, so each has a constant byte count, and a reader must
 * decode them in the same sequence the writer used.
 */
namespace AldaRo
{

public class KMAchievement
{
	public int	GoalID;
	public int	GainedCount;
	public int	Condition;
	public byte	CurrentStep;
	public byte	LastStep;
	
	public KMAchievement( )
	{
	}
	
	public KMAchievement(
			 int	p_GoalID,
			 int	p_GainedCount,
			 int	p_Condition,
			 byte	p_CurrentStep,
			 byte	p_LastStep)
	{
		GoalID = p_GoalID;
		GainedCount = p_GainedCount;
		Condition = p_Condition;
		CurrentStep = p_CurrentStep;
		LastStep = p_LastStep;
	}
	
	public KMAchievement(KMAchievement p_KMAchievement)
	{
		GoalID = p_KMAchievement.GoalID;
		GainedCount = p_KMAchievement.GainedCount;
		Condition = p_KMAchievement.Condition;
		CurrentStep = p_KMAchievement.CurrentStep;
		LastStep = p_KMAchievement.LastStep;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Writes 14 bytes: three 4-byte ints, then CurrentStep and LastStep as one byte each.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)GoalID);
		output.Write((int)GainedCount);
		output.Write((int)Condition);
		output.Write((byte)CurrentStep);
		output.Write((byte)LastStep);
	}
	
	/// <summary>
	/// Reads back in encoding order. If the stream ends early, BinaryReader throws
	/// EndOfStreamException after the earlier fields have already been overwritten.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		GoalID = (int)src.ReadInt32();
		GainedCount = (int)src.ReadInt32();
		Condition = (int)src.ReadInt32();
		CurrentStep = (byte)src.ReadByte();
		LastStep = (byte)src.ReadByte();
	}
	
};



public class KMDailyMission
{
	public int	GoalID;
	public int	GainedCount;
	public int	Condition;
	public int	RewardID;
	public byte	MissionStep;
	
	public KMDailyMission( )
	{
	}
	
	public KMDailyMission(
			 int	p_GoalID,
			 int	p_GainedCount,
			 int	p_Condition,
			 int	p_RewardID,
			 byte	p_MissionStep)
	{
		GoalID = p_GoalID;
		GainedCount = p_GainedCount;
		Condition = p_Condition;
		RewardID = p_RewardID;
		MissionStep = p_MissionStep;
	}
	
	public KMDailyMission(KMDailyMission p_KMDailyMission)
	{
		GoalID = p_KMDailyMission.GoalID;
		GainedCount = p_KMDailyMission.GainedCount;
		Condition = p_KMDailyMission.Condition;
		RewardID = p_KMDailyMission.RewardID;
		MissionStep = p_KMDailyMission.MissionStep;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Writes 17 bytes: four ints followed by MissionStep as a single byte, so MissionStep is
	/// limited to 0–255.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)GoalID);
		output.Write((int)GainedCount);
		output.Write((int)Condition);
		output.Write((int)RewardID);
		output.Write((byte)MissionStep);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		GoalID = (int)src.ReadInt32();
		GainedCount = (int)src.ReadInt32();
		Condition = (int)src.ReadInt32();
		RewardID = (int)src.ReadInt32();
		MissionStep = (byte)src.ReadByte();
	}
	
};

}
