/// <summary>
/// Carries a 2-byte return code followed by a 4-byte bonus amount, a fixed 6-byte payload.
/// StreamDecoding calls ReadInt16 then ReadInt32 to match the write order. Both fields are values,
/// so the copy constructor and Clone give the same result.
/// </summary>
public class PacketCSRsStarFriendShip
{
	public short	retCode;
	public int	friendShipBonus;
	
	public	PacketCSRsStarFriendShip()
	{
	}

	public	PacketCSRsStarFriendShip( short p_retCode, int p_friendShipBonus )
	{
		retCode = p_retCode;
		friendShipBonus = p_friendShipBonus;
	}

	public	PacketCSRsStarFriendShip( PacketCSRsStarFriendShip p_PacketCSRsStarFriendShip )
	{
		retCode = p_PacketCSRsStarFriendShip.retCode;
		friendShipBonus = p_PacketCSRsStarFriendShip.friendShipBonus;
	}
	
	public object	Clone()
	{
		return MemberwiseClone();
	}

	public void	StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write( retCode );
		output.Write( friendShipBonus );
	}
	
	public void	StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		friendShipBonus = src.ReadInt32();
	}
}
