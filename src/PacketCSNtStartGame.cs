/*
 * Carries a track id, an array of KMVehicleStatus and a consumable item id. The layout is trackId
 * (4 bytes), the array count (4 bytes), each status in its own encoding, then ConsumableItemID (4
 * bytes). With no statuses the message is 12 bytes.
 */
using System;
using System.IO;
using AldaRo;

public class PacketCSNtStartGame
{	
	public Int32 trackId;
	public KMVehicleStatus[] VehicleStatusArray;
	public Int32 ConsumableItemID;

	public PacketCSNtStartGame() {}
	/// <summary>
	/// Each status is copied through KMVehicleStatus's copy constructor. A null array argument
	/// throws NullReferenceException at its Length.
	/// </summary>
	public PacketCSNtStartGame(Int32 p_trackId, KMVehicleStatus[] p_VehicleStatusArray, Int32 p_ConsumableItemID)
	{
		trackId = p_trackId;
		VehicleStatusArray = new KMVehicleStatus[p_VehicleStatusArray.Length];
		for (int i = 0; i < p_VehicleStatusArray.Length; i++)
		{
			VehicleStatusArray[i] = new KMVehicleStatus(p_VehicleStatusArray[i]);
		}
		ConsumableItemID = p_ConsumableItemID;
	}

	public PacketCSNtStartGame(PacketCSNtStartGame p_PacketCSNtStartGame)
	{
		trackId = p_PacketCSNtStartGame.trackId;
		VehicleStatusArray = new KMVehicleStatus[p_PacketCSNtStartGame.VehicleStatusArray.Length];
		for (int i = 0; i < p_PacketCSNtStartGame.VehicleStatusArray.Length; i++)
		{
			VehicleStatusArray[i] = new KMVehicleStatus(p_PacketCSNtStartGame.VehicleStatusArray[i]);
		}
		ConsumableItemID = p_PacketCSNtStartGame.ConsumableItemID;
	}

	public object Clone()
	{
		// MemberwiseClone shares VehicleStatusArray with the original, so changing an element
		// through the clone also changes it in the source.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(trackId);
		output.Write(VehicleStatusArray.Length);
		for (int i = 0; i < VehicleStatusArray.Length; i++){
			// A null status is replaced in place with a default KMVehicleStatus, so the count
			// written above always matches the entries written.
			if ( VehicleStatusArray[i] == null )
				VehicleStatusArray[i] = new KMVehicleStatus();
			VehicleStatusArray[i].StreamEncoding(output);
		}
		output.Write(ConsumableItemID);
	}
	public void StreamDecoding(BinaryReader src)
	{
		trackId = src.ReadInt32();
		// The count is checked before allocation: it may not be negative or, on a seekable stream,
		// larger than the bytes left.
		Int32 VehicleStatusArrayLength = ReadLength(src, 1); 
		VehicleStatusArray = new KMVehicleStatus[VehicleStatusArrayLength];
		for (int i = 0; i < VehicleStatusArray.Length; i++){
			VehicleStatusArray[i] = new KMVehicleStatus();
			VehicleStatusArray[i].StreamDecoding(src);
		}
		// Read last, after every status has been decoded, because it follows the array on the
		// wire.
		ConsumableItemID = src.ReadInt32();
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
