/*
 * Describes a skill's id, level and upgrade completion value, and serializes them as a fixed
 * 13-byte record of 4, 1 and 8 bytes in that order.
 */
namespace AldaRo
{

public class KMSkillInfo
{
	public int		SkillID;
	public byte		SkillLevel;
	/// <summary>
	/// Stored and sent as a raw 64-bit integer, with no conversion to or from a date type.
	/// </summary>
	public long		UpgradeCompleteDate;
	
	public KMSkillInfo( )
	{
	}
	
	public KMSkillInfo(
			 int	  p_SkillID,
			 byte	  p_SkillLevel,
			 long	  p_UpgradeCompleteDate)
	{
		SkillID = p_SkillID;
		SkillLevel = p_SkillLevel;
		UpgradeCompleteDate = p_UpgradeCompleteDate;
	}
	
	public KMSkillInfo(KMSkillInfo p_KMSkillInfo)
	{
		SkillID = p_KMSkillInfo.SkillID;
		SkillLevel = p_KMSkillInfo.SkillLevel;
		UpgradeCompleteDate = p_KMSkillInfo.UpgradeCompleteDate;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)SkillID);
		output.Write((byte)SkillLevel);
		output.Write((long)UpgradeCompleteDate);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		SkillID = (int)src.ReadInt32();
		SkillLevel = (byte)src.ReadByte();
		UpgradeCompleteDate = (long)src.ReadInt64();
	}
	
};

}
