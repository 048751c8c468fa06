/// <summary>
/// Returns one 32-bit result code as four little-endian bytes. The encoder and decoder agree on the
/// int width, so any int value round-trips.
/// </summary>
public class PacketCSRsBuySmartPopupItem {
	public int retCode; // 성공, 에러코드

	public PacketCSRsBuySmartPopupItem() {
	}
	public PacketCSRsBuySmartPopupItem( int p_retCode ) {
		retCode = p_retCode;
	}
	public PacketCSRsBuySmartPopupItem( PacketCSRsBuySmartPopupItem p_PacketCSRsBuySmartPopupItem ) {
		retCode = p_PacketCSRsBuySmartPopupItem.retCode;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt32(); // 성공, 에러코드
	}
}
