/// <summary>
/// Carries a league placement change for one game mode: the current and new class and tier, plus an
/// up-rank flag. StreamEncoding and StreamDecoding handle the six fields in the same order, giving
/// a fixed 6-byte record: five single bytes, then a one-byte bool.
/// </summary>
public class PacketCSNtChangeLeagueInfo {
	public byte GameMode;
	public byte CurrentClass;
	public byte CurrentTier;
	public byte ChangeClass;
	public byte ChangeTier;
	public bool IsUpRank;

	public PacketCSNtChangeLeagueInfo() {
	}
	public PacketCSNtChangeLeagueInfo( byte p_GameMode, byte p_CurrentClass, byte p_CurrentTier, byte p_ChangeClass, byte p_ChangeTier, bool p_IsUpRank ) {
		GameMode = p_GameMode;
		CurrentClass = p_CurrentClass;
		CurrentTier = p_CurrentTier;
		ChangeClass = p_ChangeClass;
		ChangeTier = p_ChangeTier;
		IsUpRank = p_IsUpRank;
	}
	public PacketCSNtChangeLeagueInfo( PacketCSNtChangeLeagueInfo p_PacketCSNtChangeLeagueInfo ) {
		GameMode = p_PacketCSNtChangeLeagueInfo.GameMode;
		CurrentClass = p_PacketCSNtChangeLeagueInfo.CurrentClass;
		CurrentTier = p_PacketCSNtChangeLeagueInfo.CurrentTier;
		ChangeClass = p_PacketCSNtChangeLeagueInfo.ChangeClass;
		ChangeTier = p_PacketCSNtChangeLeagueInfo.ChangeTier;
		IsUpRank = p_PacketCSNtChangeLeagueInfo.IsUpRank;
	}

	/// <summary>
	/// MemberwiseClone copies every field, and all of them are value types, so the clone is fully
	/// independent of the original.
	/// </summary>
	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( GameMode );
		output.Write( CurrentClass );
		output.Write( CurrentTier );
		output.Write( ChangeClass );
		output.Write( ChangeTier );
		// BinaryWriter stores the bool as one byte, and ReadBoolean on the decoding side treats
		// any nonzero byte as true.
		output.Write( IsUpRank );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		GameMode = src.ReadByte();
		CurrentClass = src.ReadByte();
		CurrentTier = src.ReadByte();
		ChangeClass = src.ReadByte();
		ChangeTier = src.ReadByte();
		IsUpRank = src.ReadBoolean();
	}
}
