/// <summary>
/// Names one user by a 64-bit UserUID, written and read as eight little-endian bytes, so the full
/// signed long range survives the round trip.
/// </summary>
public class PacketCSRqUserLeagueInfo {
	public long UserUID;

	public PacketCSRqUserLeagueInfo() {
	}
	public PacketCSRqUserLeagueInfo( long p_UserUID ) {
		UserUID = p_UserUID;
	}
	public PacketCSRqUserLeagueInfo( PacketCSRqUserLeagueInfo p_PacketCSRqUserLeagueInfo ) {
		UserUID = p_PacketCSRqUserLeagueInfo.UserUID;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( UserUID );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		UserUID = src.ReadInt64();
	}
}
