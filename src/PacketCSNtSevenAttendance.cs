/// <summary>
/// Notice body is 3 bytes: nDay as a 2-byte short, then isFirstLogin as one byte. Decoding accepts
/// any short, not only 1 to 7.
/// </summary>
public class PacketCSNtSevenAttendance {
	public short nDay; // from notify from login, nDay is 1 ~ 7
	public bool isFirstLogin;

	public PacketCSNtSevenAttendance() {
	}
	public PacketCSNtSevenAttendance( short p_nDay, bool p_isFirstLogin ) {
		nDay = p_nDay;
		isFirstLogin = p_isFirstLogin;
	}
	public PacketCSNtSevenAttendance( PacketCSNtSevenAttendance p_PacketCSNtSevenAttendance ) {
		nDay = p_PacketCSNtSevenAttendance.nDay;
		isFirstLogin = p_PacketCSNtSevenAttendance.isFirstLogin;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( nDay ); // from notify from login, nDay is 1 ~ 7
		output.Write( isFirstLogin );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		nDay = src.ReadInt16(); // from notify from login, nDay is 1 ~ 7
		isFirstLogin = src.ReadBoolean();
	}
}
