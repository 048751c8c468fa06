/// <summary>
/// A field-less message whose type alone is its content; encoding writes zero bytes and decoding
/// reads none.
/// </summary>
public class PacketCSNtConsecutiveLoseEvent {

	public PacketCSNtConsecutiveLoseEvent() {
	}
	public PacketCSNtConsecutiveLoseEvent( PacketCSNtConsecutiveLoseEvent p_PacketCSNtConsecutiveLoseEvent ) {
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
	}
}
