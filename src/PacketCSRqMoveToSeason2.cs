/// <summary>
/// Carries one flag stored as a single byte. On decode any nonzero byte reads as true, so only a
/// zero byte makes IsAccept false.
/// </summary>
public class PacketCSRqMoveToSeason2 {
	public bool IsAccept;

	public PacketCSRqMoveToSeason2() {
	}
	public PacketCSRqMoveToSeason2( bool p_IsAccept ) {
		IsAccept = p_IsAccept;
	}
	public PacketCSRqMoveToSeason2( PacketCSRqMoveToSeason2 p_PacketCSRqMoveToSeason2 ) {
		IsAccept = p_PacketCSRqMoveToSeason2.IsAccept;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( IsAccept );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		IsAccept = src.ReadBoolean();
	}
}
