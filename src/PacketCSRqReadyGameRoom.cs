/*
 * Carries a state byte and a list of consumable item ids. The wire form is the state byte, a
 * 4-byte count, then each id as 4 bytes; three ids take 1 + 4 + 12 = 17 bytes.
 */
using System;
using System.IO;

public class PacketCSRqReadyGameRoom
{	
	public byte state;
	public Int32[] consumableItems;

	public PacketCSRqReadyGameRoom() {}
	public PacketCSRqReadyGameRoom(byte p_state, Int32[] p_consumableItems)
	{
		state = p_state;
		// The ids are copied element by element, so later changes to the caller's array do not
		// reach this packet.
		consumableItems = new int[p_consumableItems.Length];
		for (int i = 0; i < p_consumableItems.Length; i++)
		{
			consumableItems[i] = p_consumableItems[i];
		}
	}

	public PacketCSRqReadyGameRoom(PacketCSRqReadyGameRoom p_PacketCSRqReadyGameRoom)
	{
		state = p_PacketCSRqReadyGameRoom.state;
		consumableItems = new int[p_PacketCSRqReadyGameRoom.consumableItems.Length];
		for (int i = 0; i < p_PacketCSRqReadyGameRoom.consumableItems.Length; i++)
		{
			consumableItems[i] = p_PacketCSRqReadyGameRoom.consumableItems[i];
		}
	}

	public object Clone()
	{
		// MemberwiseClone shares consumableItems with the original, unlike the copy constructor.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(state);
		output.Write(consumableItems.Length);
		for (int i = 0; i < consumableItems.Length; i++){
			output.Write(consumableItems[i]);
		}
	}
	public void StreamDecoding(BinaryReader src)
	{
		state = src.ReadByte();
		// An element size of 4 bounds the count by the bytes left; with 10 bytes left, at most 2
		// ids are accepted.
		Int32 consumableItemsLength = ReadLength(src, sizeof(Int32)); 
		consumableItems = new int[consumableItemsLength];
		for (int i = 0; i < consumableItems.Length; i++){
			consumableItems[i] = src.ReadInt32();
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
