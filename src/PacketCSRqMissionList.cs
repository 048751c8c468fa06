/// <summary>
/// A field-less message; StreamEncoding and StreamDecoding touch no bytes, so the type alone is the
/// content.
/// </summary>
public class PacketCSRqMissionList {

	public PacketCSRqMissionList() {
	}
	public PacketCSRqMissionList( PacketCSRqMissionList p_PacketCSRqMissionList ) {
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
	}
}
