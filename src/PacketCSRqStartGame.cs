/*
 * Carries only a list of consumable item ids, encoded as a 4-byte count followed by one 4-byte
 * integer per id. An empty list is just the count 0.
 */
using System;
using System.IO;

public class PacketCSRqStartGame
{	
	public Int32[] consumableItems;

	public PacketCSRqStartGame() {}
	public PacketCSRqStartGame(Int32[] p_consumableItems)
	{
		consumableItems = new int[p_consumableItems.Length];
		for (int i = 0; i < p_consumableItems.Length; i++)
		{
			consumableItems[i] = p_consumableItems[i];
		}
	}

	public PacketCSRqStartGame(PacketCSRqStartGame p_PacketCSRqStartGame)
	{
		consumableItems = new int[p_PacketCSRqStartGame.consumableItems.Length];
		for (int i = 0; i < p_PacketCSRqStartGame.consumableItems.Length; i++)
		{
			consumableItems[i] = p_PacketCSRqStartGame.consumableItems[i];
		}
	}

	public object Clone()
	{
		// Clone shares consumableItems with the original; the copy constructor produces an
		// independent array.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(consumableItems.Length);
		for (int i = 0; i < consumableItems.Length; i++){
			output.Write(consumableItems[i]);
		}
	}
	public void StreamDecoding(BinaryReader src)
	{
		// Passing sizeof(Int32) makes ReadLength reject a count needing more bytes than remain,
		// for example 3 ids when only 8 bytes are left.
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
