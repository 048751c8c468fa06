/// <summary>
/// A field-less message; both stream methods are empty, so only its type identifies it on the wire.
/// </summary>
public class PacketCSNtSeason1User {

	public PacketCSNtSeason1User() {
	}
	public PacketCSNtSeason1User( PacketCSNtSeason1User p_PacketCSNtSeason1User ) {
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
	}
}
