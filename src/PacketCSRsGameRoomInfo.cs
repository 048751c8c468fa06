/*
 * Carries a full snapshot of one game room: room id, own and owner slot numbers, track, modes, two
 * gacha items, the players, a gacha count, the channel type and a track list. Fields are written
 * and read in declaration order, scalars at their natural sizes, and both arrays as a 4-byte count
 * followed by each element's own encoding. The fixed part before the first array takes
 * 8+1+1+4+1+1+4+4 = 24 bytes.
 */
using System;
using System.IO;
using AldaRo;

public class PacketCSRsGameRoomInfo
{	
	public UInt64 ulGameRoomUID;
	public byte byMySlotID;
	public byte byOwnerSlotID;
	public Int32 nTrackID;
	public byte byGameMode;
	public byte byCreateMode;
	public Int32 nFirstGachaItem;
	public Int32 nSecondGachaItem;
	public KMPlayerInfo[] arrPlayerInfo;
	public Int32 nCountGacha;
	public byte byChannelType;
	public KMTrackInfo[] kTrackInfoArray;

	public PacketCSRsGameRoomInfo() {}
	/// <summary>
	/// Both arrays are copied element by element through their types' copy constructors. A null
	/// array argument throws NullReferenceException.
	/// </summary>
	public PacketCSRsGameRoomInfo(UInt64 p_ulGameRoomUID, byte p_byMySlotID, byte p_byOwnerSlotID, Int32 p_nTrackID, byte p_byGameMode, byte p_byCreateMode, Int32 p_nFirstGachaItem, Int32 p_nSecondGachaItem, KMPlayerInfo[] p_arrPlayerInfo, Int32 p_nCountGacha, byte p_byChannelType, KMTrackInfo[] p_kTrackInfoArray)
	{
		ulGameRoomUID = p_ulGameRoomUID;
		byMySlotID = p_byMySlotID;
		byOwnerSlotID = p_byOwnerSlotID;
		nTrackID = p_nTrackID;
		byGameMode = p_byGameMode;
		byCreateMode = p_byCreateMode;
		nFirstGachaItem = p_nFirstGachaItem;
		nSecondGachaItem = p_nSecondGachaItem;
		arrPlayerInfo = new KMPlayerInfo[p_arrPlayerInfo.Length];
		for (int i = 0; i < p_arrPlayerInfo.Length; i++)
		{
			arrPlayerInfo[i] = new KMPlayerInfo(p_arrPlayerInfo[i]);
		}
		nCountGacha = p_nCountGacha;
		byChannelType = p_byChannelType;
		kTrackInfoArray = new KMTrackInfo[p_kTrackInfoArray.Length];
		for (int i = 0; i < p_kTrackInfoArray.Length; i++)
		{
			kTrackInfoArray[i] = new KMTrackInfo(p_kTrackInfoArray[i]);
		}
	}

	public PacketCSRsGameRoomInfo(PacketCSRsGameRoomInfo p_PacketCSRsGameRoomInfo)
	{
		ulGameRoomUID = p_PacketCSRsGameRoomInfo.ulGameRoomUID;
		byMySlotID = p_PacketCSRsGameRoomInfo.byMySlotID;
		byOwnerSlotID = p_PacketCSRsGameRoomInfo.byOwnerSlotID;
		nTrackID = p_PacketCSRsGameRoomInfo.nTrackID;
		byGameMode = p_PacketCSRsGameRoomInfo.byGameMode;
		byCreateMode = p_PacketCSRsGameRoomInfo.byCreateMode;
		nFirstGachaItem = p_PacketCSRsGameRoomInfo.nFirstGachaItem;
		nSecondGachaItem = p_PacketCSRsGameRoomInfo.nSecondGachaItem;
		arrPlayerInfo = new KMPlayerInfo[p_PacketCSRsGameRoomInfo.arrPlayerInfo.Length];
		for (int i = 0; i < p_PacketCSRsGameRoomInfo.arrPlayerInfo.Length; i++)
		{
			arrPlayerInfo[i] = new KMPlayerInfo(p_PacketCSRsGameRoomInfo.arrPlayerInfo[i]);
		}
		nCountGacha = p_PacketCSRsGameRoomInfo.nCountGacha;
		byChannelType = p_PacketCSRsGameRoomInfo.byChannelType;
		kTrackInfoArray = new KMTrackInfo[p_PacketCSRsGameRoomInfo.kTrackInfoArray.Length];
		for (int i = 0; i < p_PacketCSRsGameRoomInfo.kTrackInfoArray.Length; i++)
		{
			kTrackInfoArray[i] = new KMTrackInfo(p_PacketCSRsGameRoomInfo.kTrackInfoArray[i]);
		}
	}

	public object Clone()
	{
		// MemberwiseClone shares arrPlayerInfo and kTrackInfoArray with the original; only the
		// copy constructor allocates new arrays.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(ulGameRoomUID);
		output.Write(byMySlotID);
		output.Write(byOwnerSlotID);
		output.Write(nTrackID);
		output.Write(byGameMode);
		output.Write(byCreateMode);
		output.Write(nFirstGachaItem);
		output.Write(nSecondGachaItem);
		// Writing the count before the entries lets StreamDecoding size the array before decoding
		// each element.
		output.Write(arrPlayerInfo.Length);
		for (int i = 0; i < arrPlayerInfo.Length; i++){
			// Null entries are replaced in place with defaults, so the count always matches the
			// entries written.
			if ( arrPlayerInfo[i] == null )
				arrPlayerInfo[i] = new KMPlayerInfo();
			arrPlayerInfo[i].StreamEncoding(output);
		}
		// These two fields sit between the arrays on the wire, so moving them here or in
		// StreamDecoding would break decoding of kTrackInfoArray.
		output.Write(nCountGacha);
		output.Write(byChannelType);
		output.Write(kTrackInfoArray.Length);
		for (int i = 0; i < kTrackInfoArray.Length; i++){
			// Same null handling as for the players: a default KMTrackInfo is encoded and kept in
			// the array.
			if ( kTrackInfoArray[i] == null )
				kTrackInfoArray[i] = new KMTrackInfo();
			kTrackInfoArray[i].StreamEncoding(output);
		}
	}
	public void StreamDecoding(BinaryReader src)
	{
		// ReadUInt64 matches the 8-byte UInt64 written first. Every read below must keep the exact
		// order and width used in StreamEncoding.
		ulGameRoomUID = src.ReadUInt64();
		byMySlotID = src.ReadByte();
		byOwnerSlotID = src.ReadByte();
		nTrackID = src.ReadInt32();
		byGameMode = src.ReadByte();
		byCreateMode = src.ReadByte();
		nFirstGachaItem = src.ReadInt32();
		nSecondGachaItem = src.ReadInt32();
		// On a seekable stream the player count may not exceed the bytes remaining at this point;
		// a negative count always throws.
		Int32 arrPlayerInfoLength = ReadLength(src, 1); 
		arrPlayerInfo = new KMPlayerInfo[arrPlayerInfoLength];
		for (int i = 0; i < arrPlayerInfo.Length; i++){
			arrPlayerInfo[i] = new KMPlayerInfo();
			arrPlayerInfo[i].StreamDecoding(src);
		}
		nCountGacha = src.ReadInt32();
		byChannelType = src.ReadByte();
		// Checked against the bytes left after all players were decoded, because ReadLength uses
		// the stream's current position.
		Int32 kTrackInfoArrayLength = ReadLength(src, 1); 
		kTrackInfoArray = new KMTrackInfo[kTrackInfoArrayLength];
		for (int i = 0; i < kTrackInfoArray.Length; i++){
			kTrackInfoArray[i] = new KMTrackInfo();
			kTrackInfoArray[i].StreamDecoding(src);
		}
	}

	private static Int32 ReadLength(BinaryReader src, long elementSize)
	{
		Int32 length = src.ReadInt32();
		Stream stream = src.BaseStream;
		// With elementSize 1, 30 bytes left and a claimed length of 31, 31 > 30 throws
		// EndOfStreamException. A stream that cannot seek gets only the negative-length check.
		if (length < 0 || (stream.CanSeek && length > (stream.Length - stream.Position) / elementSize))
			throw new EndOfStreamException();
		return length;
	}
}
