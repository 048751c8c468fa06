/*
 * Carries one slot id byte, which encoding writes and decoding reads back. Because the only field
 * is a value type, Clone and the copy constructor both give fully independent copies.
 */
using System.IO;

public class PacketCSNtLeaveRoomPlayerInGame{
	public byte slotID;

	public PacketCSNtLeaveRoomPlayerInGame()
	{
	}

	public PacketCSNtLeaveRoomPlayerInGame(byte p_slotID)
	{
		slotID = p_slotID;
	}

	public PacketCSNtLeaveRoomPlayerInGame(PacketCSNtLeaveRoomPlayerInGame p_PacketCSNtLeaveRoomPlayerInGame)
	{
		slotID = p_PacketCSNtLeaveRoomPlayerInGame.slotID;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(slotID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        slotID = src.ReadByte();
    }
}
