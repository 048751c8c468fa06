/// <summary>
/// Holds one unsigned 16-bit nType value and moves it to and from a stream as exactly two
/// little-endian bytes, so values run from 0 to 65535.
/// </summary>
public class PacketCSNtDataChangeRequest {
	public ushort nType;

	public PacketCSNtDataChangeRequest() {
	}
	public PacketCSNtDataChangeRequest( ushort p_nType ) {
		nType = p_nType;
	}
	public PacketCSNtDataChangeRequest( PacketCSNtDataChangeRequest p_PacketCSNtDataChangeRequest ) {
		nType = p_PacketCSNtDataChangeRequest.nType;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( nType );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		nType = src.ReadUInt16();
	}
}
