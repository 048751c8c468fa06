/// <summary>
/// Carries a 16-bit server ID, an address string, a 32-bit port, an unsigned 64-bit channel ID and
/// a signed 64-bit ticket. The address is framed as a 32-bit UTF-8 byte count plus raw bytes, while
/// the other fields keep fixed widths. An n-byte address therefore makes the message 2 + 4 + n + 4
/// + 8 + 8 bytes long.
/// </summary>
public class PacketSCNtMoveGameServer {
	public ushort serverID;
	public string serverIP;
	public int serverPort;
	public ulong uidChannel;
	public long moveingTicket;

	public PacketSCNtMoveGameServer() {
	}
	public PacketSCNtMoveGameServer( ushort p_serverID, string p_serverIP, int p_serverPort, ulong p_uidChannel, long p_moveingTicket ) {
		serverID = p_serverID;
		serverIP = p_serverIP;
		serverPort = p_serverPort;
		uidChannel = p_uidChannel;
		moveingTicket = p_moveingTicket;
	}
	public PacketSCNtMoveGameServer( PacketSCNtMoveGameServer p_PacketSCNtMoveGameServer ) {
		serverID = p_PacketSCNtMoveGameServer.serverID;
		serverIP = p_PacketSCNtMoveGameServer.serverIP;
		serverPort = p_PacketSCNtMoveGameServer.serverPort;
		uidChannel = p_PacketSCNtMoveGameServer.uidChannel;
		moveingTicket = p_PacketSCNtMoveGameServer.moveingTicket;
	}

	/// <summary>
	/// Every field is a value or an immutable string, so this shallow copy is independent of the
	/// original.
	/// </summary>
	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( serverID );
		// A null address becomes empty and encodes as a zero count.
		if ( serverIP == null ) {
			serverIP = string.Empty;
		}
		byte[] serverIP_Array = System.Text.Encoding.UTF8.GetBytes( serverIP );
		output.Write( serverIP_Array.Length );
		output.Write( serverIP_Array );
		output.Write( serverPort );
		output.Write( uidChannel );
		output.Write( moveingTicket );
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		serverID = src.ReadUInt16();
		// Rejects negative counts, and on a seekable stream, counts larger than the bytes left.
		int serverIP_Length = ReadLength( src, 1 );
		byte[] serverIP_Array = new byte[ serverIP_Length ];
		src.Read( serverIP_Array, 0, serverIP_Length );
		serverIP = System.Text.Encoding.UTF8.GetString( serverIP_Array );
		serverPort = src.ReadInt32();
		uidChannel = src.ReadUInt64();
		moveingTicket = src.ReadInt64();
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
