/// <summary>
/// Requests the purchase of the popup item at one index, encoded as a single byte. The decoder
/// reads that same byte back, so sender and receiver see exactly the same index value.
/// </summary>
public class PacketCSRqBuySmartPopupItem {
	public byte SmartPopupIndex; // 구매할 Smart popup 렌덤 인덱스 (0~5)

	public PacketCSRqBuySmartPopupItem() {
	}
	public PacketCSRqBuySmartPopupItem( byte p_SmartPopupIndex ) {
		SmartPopupIndex = p_SmartPopupIndex;
	}
	public PacketCSRqBuySmartPopupItem( PacketCSRqBuySmartPopupItem p_PacketCSRqBuySmartPopupItem ) {
		SmartPopupIndex = p_PacketCSRqBuySmartPopupItem.SmartPopupIndex;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( SmartPopupIndex );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		SmartPopupIndex = src.ReadByte(); // 구매할 Smart popup 렌덤 인덱스 (0~5)
	}
}
