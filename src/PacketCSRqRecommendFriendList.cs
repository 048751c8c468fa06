/// <summary>
/// A field-less message; both stream methods are empty, so encoding adds no bytes and decoding
/// consumes none.
/// </summary>
public class PacketCSRqRecommendFriendList {

	public PacketCSRqRecommendFriendList() {
	}
	public PacketCSRqRecommendFriendList( PacketCSRqRecommendFriendList p_PacketCSRqRecommendFriendList ) {
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
	}
}
