/*
 * Carries a single slot number stored as one byte, so values run from 0 to 255. StreamEncoding
 * writes exactly that byte and StreamDecoding reads it back.
 */
using System.IO;

public class PacketCSNtChangeMasterInGame{
	public byte slotId;

	public PacketCSNtChangeMasterInGame()
	{
	}

	public PacketCSNtChangeMasterInGame(byte p_slotId)
	{
		slotId = p_slotId;
	}

	public PacketCSNtChangeMasterInGame(PacketCSNtChangeMasterInGame p_PacketCSNtChangeMasterInGame)
	{
		slotId = p_PacketCSNtChangeMasterInGame.slotId;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(slotId);
    }

    public void StreamDecoding(BinaryReader src)
    {
        slotId = src.ReadByte();
    }
}
