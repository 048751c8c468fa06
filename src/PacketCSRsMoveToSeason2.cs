/// <summary>
/// Returns one signed 16-bit result code as two little-endian bytes. Encoder and decoder both use
/// short, so values from -32768 to 32767 round-trip.
/// </summary>
public class PacketCSRsMoveToSeason2 {
	public short retCode;

	public PacketCSRsMoveToSeason2() {
	}
	public PacketCSRsMoveToSeason2( short p_retCode ) {
		retCode = p_retCode;
	}
	public PacketCSRsMoveToSeason2( PacketCSRsMoveToSeason2 p_PacketCSRsMoveToSeason2 ) {
		retCode = p_PacketCSRsMoveToSeason2.retCode;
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
