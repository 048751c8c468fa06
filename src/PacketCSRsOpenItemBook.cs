/// <summary>
/// Returns a single short result code. It takes two bytes on the wire and is read back with
/// ReadInt16, matching the writer's width exactly.
/// </summary>
public class PacketCSRsOpenItemBook {
	public short retCode;

	public PacketCSRsOpenItemBook() {
	}
	public PacketCSRsOpenItemBook( short p_retCode ) {
		retCode = p_retCode;
	}
	public PacketCSRsOpenItemBook( PacketCSRsOpenItemBook p_PacketCSRsOpenItemBook ) {
		retCode = p_PacketCSRsOpenItemBook.retCode;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt16();
	}
}
