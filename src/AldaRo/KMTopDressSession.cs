/*
 * Defines channel and server-move records. Each has a default constructor, a field-wise
 * constructor, a copy constructor, a shallow Clone, and a pair of encode and decode methods over
 * BinaryWriter and BinaryReader. Most records are fixed-size. The dynamic channel record and the
 * move-server response also carry one UTF-8 string with a 4-byte length prefix, which a private
 * ReadLength helper validates on read. Similar names have different widths across records, such as
 * a 32-bit uidChannel in most records but a 64-bit one in the move-server response, so values need
 * conversion when copied between them.
 */
namespace AldaRo
{

/// <summary>
/// Channel summary of 14 bytes on the wire: ushort server id, uint channel uid, short type, int id,
/// ushort player count.
/// </summary>
public class TD_SHARED_CHANNEL_INFO  {
	public ushort		   GameServerID;
	public uint		   uidChannel;
	public short		   ChannelType;
	public int		   ChannelID;
	public ushort		   PlayerCount;
	
	public TD_SHARED_CHANNEL_INFO( )
	{
	}
	
	public TD_SHARED_CHANNEL_INFO(
			 ushort		  p_GameServerID,
			 uint		  p_uidChannel,
			 short		  p_ChannelType,
			 int		  p_ChannelID,
			 ushort		  p_PlayerCount)
	{
		GameServerID = p_GameServerID;
		uidChannel = p_uidChannel;
		this.ChannelType = p_ChannelType;
		ChannelID = p_ChannelID;
		PlayerCount = p_PlayerCount;
	}
	
	public TD_SHARED_CHANNEL_INFO(TD_SHARED_CHANNEL_INFO p_TD_SHARED_CHANNEL_INFO)
	{
		GameServerID = p_TD_SHARED_CHANNEL_INFO.GameServerID;
		uidChannel = p_TD_SHARED_CHANNEL_INFO.uidChannel;
		this.ChannelType = p_TD_SHARED_CHANNEL_INFO.ChannelType;
		ChannelID = p_TD_SHARED_CHANNEL_INFO.ChannelID;
		PlayerCount = p_TD_SHARED_CHANNEL_INFO.PlayerCount;
	}
	
	/// <summary>
	/// Every field is a value type, so the memberwise copy shares no state with the original.
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// The field order and widths here are the contract for StreamDecoding below, and reordering
	/// either side shifts every later field.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((ushort)GameServerID);
		output.Write((uint)uidChannel);
		output.Write((short)this.ChannelType);
		output.Write((int)ChannelID);
		output.Write((ushort)PlayerCount);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Each read consumes exactly the width written above. A truncated stream throws
		// EndOfStreamException with the earlier fields already replaced.
		GameServerID = (ushort)src.ReadUInt16();
		uidChannel = (uint)src.ReadUInt32();
		this.ChannelType = (short)src.ReadInt16();
		ChannelID = (int)src.ReadInt32();
		PlayerCount = (ushort)src.ReadUInt16();
	}
	
};



/// <summary>
/// Besides the fixed ids, this record carries an owner uid and one variable-length string, so its
/// size is 26 bytes plus the string's UTF-8 length.
/// </summary>
public class TD_DYNAMIC_CHANNEL_INFO  {
	public ushort		   GameServerID;
	public uint		   uidChannelMaster;
	public uint		   uidChannel;
	public short		   ChannelType;
	public ulong		   uidOwnerPlayer;
	public string      strEnterKeyPW;
	public ushort		   PlayerCount;
	
	public TD_DYNAMIC_CHANNEL_INFO( )
	{
	}
	
	public TD_DYNAMIC_CHANNEL_INFO(
			 ushort		  p_GameServerID,
			 uint		  p_uidChannelMaster,
			 uint		  p_uidChannel,
			 short		  p_ChannelType,
			 ulong		  p_uidOwnerPlayer,
			 string       p_strEnterKeyPW,
			 ushort		  p_PlayerCount)
	{
		GameServerID = p_GameServerID;
		uidChannelMaster = p_uidChannelMaster;
		uidChannel = p_uidChannel;
		this.ChannelType = p_ChannelType;
		uidOwnerPlayer = p_uidOwnerPlayer;
		strEnterKeyPW = p_strEnterKeyPW;
		PlayerCount = p_PlayerCount;
	}
	
	public TD_DYNAMIC_CHANNEL_INFO(TD_DYNAMIC_CHANNEL_INFO p_TD_DYNAMIC_CHANNEL_INFO)
	{
		GameServerID = p_TD_DYNAMIC_CHANNEL_INFO.GameServerID;
		uidChannelMaster = p_TD_DYNAMIC_CHANNEL_INFO.uidChannelMaster;
		uidChannel = p_TD_DYNAMIC_CHANNEL_INFO.uidChannel;
		this.ChannelType = p_TD_DYNAMIC_CHANNEL_INFO.ChannelType;
		uidOwnerPlayer = p_TD_DYNAMIC_CHANNEL_INFO.uidOwnerPlayer;
		strEnterKeyPW = p_TD_DYNAMIC_CHANNEL_INFO.strEnterKeyPW;
		PlayerCount = p_TD_DYNAMIC_CHANNEL_INFO.PlayerCount;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Writes ushort, two uints, short and ulong (20 bytes), then the string as a 4-byte count plus
	/// its bytes, then the ushort PlayerCount. An empty string gives 20 + 4 + 2 = 26 bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((ushort)GameServerID);
		output.Write((uint)uidChannelMaster);
		output.Write((uint)uidChannel);
		output.Write((short)this.ChannelType);
		output.Write((ulong)uidOwnerPlayer);
		// A null value is replaced in the field, so after encoding strEnterKeyPW is string.Empty
		// rather than null.
		if( strEnterKeyPW == null ) strEnterKeyPW = string.Empty;
		byte[] strEnterKeyPWByte = System.Text.Encoding.UTF8.GetBytes( strEnterKeyPW );
		// The prefix counts UTF-8 bytes, not characters, so multi-byte characters make it larger
		// than the string's Length.
		output.Write( (int)strEnterKeyPWByte.Length );
		output.Write( (byte[])strEnterKeyPWByte );
		output.Write((ushort)PlayerCount);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		GameServerID = (ushort)src.ReadUInt16();
		uidChannelMaster = (uint)src.ReadUInt32();
		uidChannel = (uint)src.ReadUInt32();
		this.ChannelType = (short)src.ReadInt16();
		uidOwnerPlayer = (ulong)src.ReadUInt64();
		// A negative prefix, or on a seekable stream one beyond the remaining bytes, throws
		// EndOfStreamException instead of sizing the buffer.
		int length1  = ReadLength( src );
		byte[] src_byte1 = new byte[length1];
		src.Read( src_byte1, 0, length1 );
		strEnterKeyPW = System.Text.Encoding.UTF8.GetString(src_byte1);
		// PlayerCount comes after the string, so the string's length decides where it is read
		// from.
		PlayerCount = (ushort)src.ReadUInt16();
	}
	
	/// <summary>
	/// On a stream with Length 30 and Position 26, a prefix of 5 throws and 4 is accepted. A stream
	/// that cannot seek is checked only for negatives.
	/// </summary>
	private static int ReadLength( System.IO.BinaryReader src )
	{
		int length = (int)src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if( length < 0 || ( stream.CanSeek && length > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return length;
	}
	
};



/// <summary>
/// A single-field message of 4 bytes holding a dynamic channel master uid.
/// </summary>
public class TD_DELETE_DYNAMIC_CHANNEL  {
	public uint		   uidDynamicChannelMaster;
	
	public TD_DELETE_DYNAMIC_CHANNEL( )
	{
	}
	
	public TD_DELETE_DYNAMIC_CHANNEL(
			 uint		  p_uidDynamicChannelMaster)
	{
		uidDynamicChannelMaster = p_uidDynamicChannelMaster;
	}
	
	public TD_DELETE_DYNAMIC_CHANNEL(TD_DELETE_DYNAMIC_CHANNEL p_TD_DELETE_DYNAMIC_CHANNEL)
	{
		uidDynamicChannelMaster = p_TD_DELETE_DYNAMIC_CHANNEL.uidDynamicChannelMaster;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((uint)uidDynamicChannelMaster);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		uidDynamicChannelMaster = (uint)src.ReadUInt32();
	}
	
};



/// <summary>
/// Eight bytes on the wire: ushort target server, int channel type, short channel id. ChannelID is
/// a 16-bit signed value here, compared with an int in the shared channel record and a ushort in
/// the move-channel record.
/// </summary>
public class TD_REQ_MOVE_SERVER_INFO  {
	public ushort		   nTargetServerID;
	public int		   nChannelType;
	public short		   ChannelID;
	
	public TD_REQ_MOVE_SERVER_INFO( )
	{
	}
	
	public TD_REQ_MOVE_SERVER_INFO(
			 ushort		  p_nTargetServerID,
			 int		  p_nChannelType,
			 short		  p_ChannelID)
	{
		nTargetServerID = p_nTargetServerID;
		nChannelType = p_nChannelType;
		ChannelID = p_ChannelID;
	}
	
	public TD_REQ_MOVE_SERVER_INFO(TD_REQ_MOVE_SERVER_INFO p_TD_REQ_MOVE_SERVER_INFO)
	{
		nTargetServerID = p_TD_REQ_MOVE_SERVER_INFO.nTargetServerID;
		nChannelType = p_TD_REQ_MOVE_SERVER_INFO.nChannelType;
		ChannelID = p_TD_REQ_MOVE_SERVER_INFO.ChannelID;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((ushort)nTargetServerID);
		output.Write((int)nChannelType);
		output.Write((short)ChannelID);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		nTargetServerID = (ushort)src.ReadUInt16();
		nChannelType = (int)src.ReadInt32();
		ChannelID = (short)src.ReadInt16();
	}
	
};



/// <summary>
/// Carries an address string and a port. Its size is 18 bytes plus the UTF-8 length of
/// strMoveServerIP, and uidChannel is 64-bit here.
/// </summary>
public class TD_RES_MOVE_SERVER_INFO  {
	public ushort		   nTargetServerID;
	public string      strMoveServerIP;
	public int		   nMoveServerPort;
	public ulong		   uidChannel;
	
	public TD_RES_MOVE_SERVER_INFO( )
	{
	}
	
	public TD_RES_MOVE_SERVER_INFO(
			 ushort		  p_nTargetServerID,
			 string       p_strMoveServerIP,
			 int		  p_nMoveServerPort,
			 ulong		  p_uidChannel)
	{
		nTargetServerID = p_nTargetServerID;
		strMoveServerIP = p_strMoveServerIP;
		nMoveServerPort = p_nMoveServerPort;
		uidChannel = p_uidChannel;
	}
	
	public TD_RES_MOVE_SERVER_INFO(TD_RES_MOVE_SERVER_INFO p_TD_RES_MOVE_SERVER_INFO)
	{
		nTargetServerID = p_TD_RES_MOVE_SERVER_INFO.nTargetServerID;
		strMoveServerIP = p_TD_RES_MOVE_SERVER_INFO.strMoveServerIP;
		nMoveServerPort = p_TD_RES_MOVE_SERVER_INFO.nMoveServerPort;
		uidChannel = p_TD_RES_MOVE_SERVER_INFO.uidChannel;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Order: ushort id, length-prefixed string, int port, ulong uid. The string sits between fixed
	/// fields, so decoding must follow this order.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((ushort)nTargetServerID);
		// Null becomes string.Empty in the field before encoding, so an unset address is sent as a
		// zero-length string.
		if( strMoveServerIP == null ) strMoveServerIP = string.Empty;
		byte[] strMoveServerIPByte = System.Text.Encoding.UTF8.GetBytes( strMoveServerIP );
		output.Write( (int)strMoveServerIPByte.Length );
		output.Write( (byte[])strMoveServerIPByte );
		output.Write((int)nMoveServerPort);
		output.Write((ulong)uidChannel);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		nTargetServerID = (ushort)src.ReadUInt16();
		// The prefix is validated before allocation, and an empty address decodes as string.Empty
		// rather than null.
		int length1  = ReadLength( src );
		byte[] src_byte1 = new byte[length1];
		src.Read( src_byte1, 0, length1 );
		strMoveServerIP = System.Text.Encoding.UTF8.GetString(src_byte1);
		nMoveServerPort = (int)src.ReadInt32();
		uidChannel = (ulong)src.ReadUInt64();
	}
	
	private static int ReadLength( System.IO.BinaryReader src )
	{
		int length = (int)src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if( length < 0 || ( stream.CanSeek && length > stream.Length - stream.Position ) )
			throw new System.IO.EndOfStreamException();
		return length;
	}
	
};



/// <summary>
/// Eleven bytes: int type, one-byte bool, ushort id, uint master uid.
/// </summary>
public class TD_MOVE_CHANNEL_INFO  {
	public int		   nChannelType;
	public bool		   bDynamicChannel;
	public ushort		   ChannelID;
	public uint		   uidDynamicChannelMaster;
	
	public TD_MOVE_CHANNEL_INFO( )
	{
	}
	
	public TD_MOVE_CHANNEL_INFO(
			 int		  p_nChannelType,
			 bool		  p_bDynamicChannel,
			 ushort		  p_ChannelID,
			 uint		  p_uidDynamicChannelMaster)
	{
		nChannelType = p_nChannelType;
		bDynamicChannel = p_bDynamicChannel;
		ChannelID = p_ChannelID;
		uidDynamicChannelMaster = p_uidDynamicChannelMaster;
	}
	
	public TD_MOVE_CHANNEL_INFO(TD_MOVE_CHANNEL_INFO p_TD_MOVE_CHANNEL_INFO)
	{
		nChannelType = p_TD_MOVE_CHANNEL_INFO.nChannelType;
		bDynamicChannel = p_TD_MOVE_CHANNEL_INFO.bDynamicChannel;
		ChannelID = p_TD_MOVE_CHANNEL_INFO.ChannelID;
		uidDynamicChannelMaster = p_TD_MOVE_CHANNEL_INFO.uidDynamicChannelMaster;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)nChannelType);
		output.Write((bool)bDynamicChannel);
		output.Write((ushort)ChannelID);
		output.Write((uint)uidDynamicChannelMaster);
	}
	
	/// <summary>
	/// ReadBoolean accepts any non-zero byte as true, and the other reads use the widths written
	/// above.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		nChannelType = (int)src.ReadInt32();
		bDynamicChannel = (bool)src.ReadBoolean();
		ChannelID = (ushort)src.ReadUInt16();
		uidDynamicChannelMaster = (uint)src.ReadUInt32();
	}
	
};



/// <summary>
/// A six-byte update: uint channel uid followed by ushort PlayerCount, so a count above 65535
/// cannot be represented.
/// </summary>
public class TD_UPDATE_CHANNEL_INFO  {
	public uint		   uidChannel;
	public ushort		   PlayerCount;
	
	public TD_UPDATE_CHANNEL_INFO( )
	{
	}
	
	public TD_UPDATE_CHANNEL_INFO(
			 uint		  p_uidChannel,
			 ushort		  p_PlayerCount)
	{
		uidChannel = p_uidChannel;
		PlayerCount = p_PlayerCount;
	}
	
	public TD_UPDATE_CHANNEL_INFO(TD_UPDATE_CHANNEL_INFO p_TD_UPDATE_CHANNEL_INFO)
	{
		uidChannel = p_TD_UPDATE_CHANNEL_INFO.uidChannel;
		PlayerCount = p_TD_UPDATE_CHANNEL_INFO.PlayerCount;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((uint)uidChannel);
		output.Write((ushort)PlayerCount);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		uidChannel = (uint)src.ReadUInt32();
		PlayerCount = (ushort)src.ReadUInt16();
	}
	
};



/// <summary>
/// Twelve bytes: a 32-bit channel uid followed by a 64-bit player uid.
/// </summary>
public class TD_DYNAMIC_CHANNEL_ENTERED_PLAYER  {
	public uint		   uidChannel;
	public ulong		   uidPlayer;
	
	public TD_DYNAMIC_CHANNEL_ENTERED_PLAYER( )
	{
	}
	
	public TD_DYNAMIC_CHANNEL_ENTERED_PLAYER(
			 uint		  p_uidChannel,
			 ulong		  p_uidPlayer)
	{
		uidChannel = p_uidChannel;
		uidPlayer = p_uidPlayer;
	}
	
	public TD_DYNAMIC_CHANNEL_ENTERED_PLAYER(TD_DYNAMIC_CHANNEL_ENTERED_PLAYER p_TD_DYNAMIC_CHANNEL_ENTERED_PLAYER)
	{
		uidChannel = p_TD_DYNAMIC_CHANNEL_ENTERED_PLAYER.uidChannel;
		uidPlayer = p_TD_DYNAMIC_CHANNEL_ENTERED_PLAYER.uidPlayer;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((uint)uidChannel);
		output.Write((ulong)uidPlayer);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		uidChannel = (uint)src.ReadUInt32();
		uidPlayer = (ulong)src.ReadUInt64();
	}
	
};

}
