/// <summary>
/// Version check request: platformType (PlatformType as a byte), then the client's season,
/// required and recommended version numbers, 2 bytes each; 7 bytes in all.
/// </summary>
public class PacketCSRqClientVersionCheck
{
	public byte		platformType;
	public short	versionSeason;
	public short	versionRequired;
	public short	versionRecommended;
	
	public	PacketCSRqClientVersionCheck()
	{
	}

	public	PacketCSRqClientVersionCheck( byte p_platformType, short p_versionSeason, short p_versionRequired, short p_versionRecommended )
	{
		platformType = p_platformType;
		versionSeason = p_versionSeason;
		versionRequired = p_versionRequired;
		versionRecommended = p_versionRecommended;
	}

	public	PacketCSRqClientVersionCheck( PacketCSRqClientVersionCheck p_PacketCSRqClientVersionCheck )
	{
		platformType = p_PacketCSRqClientVersionCheck.platformType;
		versionSeason = p_PacketCSRqClientVersionCheck.versionSeason;
		versionRequired = p_PacketCSRqClientVersionCheck.versionRequired;
		versionRecommended = p_PacketCSRqClientVersionCheck.versionRecommended;
	}
	
	/// <summary>
	/// This is a shallow copy, and every field is a value type, so the copy shares nothing with the
	/// source.
	/// </summary>
	public object	Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Fields are written in declaration order at their own widths, byte then three Int16s.
	/// StreamDecoding must read them in exactly this order, or every later field shifts.
	/// </summary>
	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( platformType );
		output.Write( versionSeason );
		output.Write( versionRequired );
		output.Write( versionRecommended );
	}
	
	/// <summary>
	/// Mirrors StreamEncoding with ReadByte and then three ReadInt16 calls. If fewer than 7 bytes
	/// remain, the reader throws EndOfStreamException.
	/// </summary>
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		platformType = src.ReadByte();
		versionSeason = src.ReadInt16();
		versionRequired = src.ReadInt16();
		versionRecommended = src.ReadInt16();
	}
}
