/*
 * Describes one property with its mastery experience, level and lock flag. It is written and read
 * as a fixed 8-byte record: a 4-byte id, 2-byte experience, 1-byte level and 1-byte flag.
 */
namespace AldaRo
{

public class KMPropertyInfo
{
	public int		PropertyID;
	/// <summary>
	/// Stored and sent as a 16-bit signed value, so experience on the wire is limited to
	/// −32768..32767.
	/// </summary>
	public short	MasteryExp;
	public byte	 	MasteryLevel;
	public bool		IsLock;
	
	public KMPropertyInfo( )
	{
	}
	
	public KMPropertyInfo(
			 int	  p_PropertyID,
			 short	  p_MasteryExp,
			 byte 	  p_MasteryLevel,
			 bool	  p_IsLock)
	{
		PropertyID = p_PropertyID;
		MasteryExp = p_MasteryExp;
		MasteryLevel = p_MasteryLevel;
		IsLock = p_IsLock;
	}
	
	public KMPropertyInfo(KMPropertyInfo p_KMPropertyInfo)
	{
		PropertyID = p_KMPropertyInfo.PropertyID;
		MasteryExp = p_KMPropertyInfo.MasteryExp;
		MasteryLevel = p_KMPropertyInfo.MasteryLevel;
		IsLock = p_KMPropertyInfo.IsLock;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)PropertyID);
		output.Write((short)MasteryExp);
		output.Write((byte)MasteryLevel);
		output.Write((bool)IsLock);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		PropertyID = (int)src.ReadInt32();
		MasteryExp = (short)src.ReadInt16();
		MasteryLevel = (byte)src.ReadByte();
		IsLock = (bool)src.ReadBoolean();
	}
	
};

}
