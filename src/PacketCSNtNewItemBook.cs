/// <summary>
/// A field-less message; its encoding is empty, so only its type identifies it on the wire.
/// </summary>
public class PacketCSNtNewItemBook {

	public PacketCSNtNewItemBook() {
	}
	public PacketCSNtNewItemBook( PacketCSNtNewItemBook p_PacketCSNtNewItemBook ) {
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
	}
}
