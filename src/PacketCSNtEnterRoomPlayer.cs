/*
 * Wraps a single KMPlayerInfo and hands its whole byte format to that type's own StreamEncoding
 * and StreamDecoding.
 */
using System.IO;
using AldaRo;

public class PacketCSNtEnterRoomPlayer
{	
	public KMPlayerInfo playerInfo;

	public PacketCSNtEnterRoomPlayer() {}
	public PacketCSNtEnterRoomPlayer(KMPlayerInfo p_playerInfo)
	{
		playerInfo = new KMPlayerInfo(p_playerInfo);
	}

	public PacketCSNtEnterRoomPlayer(PacketCSNtEnterRoomPlayer p_PacketCSNtEnterRoomPlayer)
	{
		playerInfo = new KMPlayerInfo(p_PacketCSNtEnterRoomPlayer.playerInfo);
	}

	public object Clone()
	{
		// MemberwiseClone shares the same playerInfo reference with the original, while the copy
		// constructor passes it to KMPlayerInfo's copy constructor.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		// A missing player is encoded as a default KMPlayerInfo, and that default stays stored in
		// the field afterwards.
		if ( playerInfo == null )
			playerInfo = new KMPlayerInfo();
		playerInfo.StreamEncoding(output);
	}
	public void StreamDecoding(BinaryReader src)
	{
		playerInfo = new KMPlayerInfo();
		playerInfo.StreamDecoding(src);
	}
}
