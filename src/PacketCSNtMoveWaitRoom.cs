/*
 * Carries a slot id and a reward flag, each written as one byte: the slot first, then the boolean
 * as 1 or 0. StreamDecoding reads them in the same order, so changing the order on one side alone
 * breaks the pairing.
 */
using System.IO;

public class PacketCSNtMoveWaitRoom{
	public byte slotId;
	public bool isRewardDone;

	public PacketCSNtMoveWaitRoom()
	{
	}

	public PacketCSNtMoveWaitRoom(byte p_slotId, bool p_isRewardDone)
	{
		slotId = p_slotId;
		isRewardDone = p_isRewardDone;
	}

	public PacketCSNtMoveWaitRoom(PacketCSNtMoveWaitRoom p_PacketCSNtMoveWaitRoom)
	{
		slotId = p_PacketCSNtMoveWaitRoom.slotId;
		isRewardDone = p_PacketCSNtMoveWaitRoom.isRewardDone;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(slotId);
		output.Write(isRewardDone);
    }

    public void StreamDecoding(BinaryReader src)
    {
        slotId = src.ReadByte();
        isRewardDone = src.ReadBoolean();
    }
}
