/// <summary>
/// Carries a transaction id string, a 64-bit friend user id and a flag. They are laid out as a
/// length-prefixed UTF-8 string, 8 bytes for the id and 1 byte for the flag, and StreamDecoding
/// reads them in exactly that order.
/// </summary>
public class PacketCSRqStarFriendShip
{
	public string	transactionID;
	public long	friendUserUid;
	public bool	isFriendShip;
	
	public	PacketCSRqStarFriendShip()
	{
	}

	public	PacketCSRqStarFriendShip( string p_transactionID, long p_friendUserUid, bool p_isFriendShip )
	{
		transactionID = p_transactionID;
		friendUserUid = p_friendUserUid;
		isFriendShip = p_isFriendShip;
	}

	public	PacketCSRqStarFriendShip( PacketCSRqStarFriendShip p_PacketCSRqStarFriendShip )
	{
		transactionID = p_PacketCSRqStarFriendShip.transactionID;
		friendUserUid = p_PacketCSRqStarFriendShip.friendUserUid;
		isFriendShip = p_PacketCSRqStarFriendShip.isFriendShip;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		// A null transaction id is sent as prefix 0, and the field stays empty on the instance
		// afterwards.
		if ( transactionID == null )
			transactionID = string.Empty;
		byte[]	transactionIDBytes = System.Text.Encoding.UTF8.GetBytes(transactionID);
		output.Write( transactionIDBytes.Length );
		output.Write( transactionIDBytes );
		output.Write( friendUserUid );
		output.Write( isFriendShip );
	}
	
	private static int	ReadLength( System.IO.BinaryReader src )
	{
		int count = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( count < 0 || ( stream.CanSeek && count > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return count;
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		int count0 = ReadLength(src);
		byte[]	Data0 = new byte[count0];
		src.Read( Data0, 0, count0 );
		transactionID = System.Text.Encoding.UTF8.GetString(Data0);
		friendUserUid = src.ReadInt64();
		// ReadBoolean treats any nonzero byte as true, while Write(bool) always emits 0 or 1.
		isFriendShip = src.ReadBoolean();
	}
}
