/// <summary>
/// Carries one item ID as a 32-bit little-endian int, four bytes on the wire, written and read the
/// same way.
/// </summary>
public class PacketCSRqOpenItemBook {
	public int ItemID; // 아이템 ID

	public PacketCSRqOpenItemBook() {
	}
	public PacketCSRqOpenItemBook( int p_ItemID ) {
		ItemID = p_ItemID;
	}
	public PacketCSRqOpenItemBook( PacketCSRqOpenItemBook p_PacketCSRqOpenItemBook ) {
		ItemID = p_PacketCSRqOpenItemBook.ItemID;
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( ItemID );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		ItemID = src.ReadInt32(); // 아이템 ID
	}
}
