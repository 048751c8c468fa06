/*
 * Carries an array of KMPlayerState, sent as a 4-byte count followed by each element's own
 * encoding. Decoding checks the count through ReadLength, then creates and decodes that many
 * elements in order.
 */
using System;
using System.IO;
using AldaRo;

public class PacketCSNtRoomUserState
{	
	public KMPlayerState[] playerInfos;

	public PacketCSNtRoomUserState() {}
	public PacketCSNtRoomUserState(KMPlayerState[] p_playerInfos)
	{
		playerInfos = new KMPlayerState[p_playerInfos.Length];
		for (int i = 0; i < p_playerInfos.Length; i++)
		{
			playerInfos[i] = new KMPlayerState(p_playerInfos[i]);
		}
	}

	public PacketCSNtRoomUserState(PacketCSNtRoomUserState p_PacketCSNtRoomUserState)
	{
		playerInfos = new KMPlayerState[p_PacketCSNtRoomUserState.playerInfos.Length];
		for (int i = 0; i < p_PacketCSNtRoomUserState.playerInfos.Length; i++)
		{
			playerInfos[i] = new KMPlayerState(p_PacketCSNtRoomUserState.playerInfos[i]);
		}
	}

	public object Clone()
	{
		// MemberwiseClone shares the playerInfos array with the original. The copy constructor
		// instead builds a new array of per-element copies.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(playerInfos.Length);
		for (int i = 0; i < playerInfos.Length; i++){
			// Null slots are replaced in place with default states, so the written count always
			// matches the entries that follow.
			if ( playerInfos[i] == null )
				playerInfos[i] = new KMPlayerState();
			playerInfos[i].StreamEncoding(output);
		}
	}
	public void StreamDecoding(BinaryReader src)
	{
		// The count may not exceed the bytes left on a seekable stream, and a count of -1 throws
		// EndOfStreamException.
		Int32 playerInfosLength = ReadLength(src, 1); 
		playerInfos = new KMPlayerState[playerInfosLength];
		for (int i = 0; i < playerInfos.Length; i++){
			playerInfos[i] = new KMPlayerState();
			playerInfos[i].StreamDecoding(src);
		}
	}

	private static Int32 ReadLength(BinaryReader src, long elementSize)
	{
		Int32 length = src.ReadInt32();
		Stream stream = src.BaseStream;
		if (length < 0 || (stream.CanSeek && length > (stream.Length - stream.Position) / elementSize))
			throw new EndOfStreamException();
		return length;
	}
}
