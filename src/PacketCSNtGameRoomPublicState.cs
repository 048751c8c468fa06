/*
 * Wraps one int mode value, written as 4 bytes. Both the copy constructor and Clone copy it by
 * value.
 */
using System.IO;

public class PacketCSNtGameRoomPublicState
{
public int nMode;


#region conststructor
public PacketCSNtGameRoomPublicState() {}

public PacketCSNtGameRoomPublicState( int p_nMode)
{
nMode = p_nMode;
}
#endregion

#region CopyConstructor
public PacketCSNtGameRoomPublicState(PacketCSNtGameRoomPublicState p_PacketCSNtGameRoomPublicState)
{
nMode = p_PacketCSNtGameRoomPublicState.nMode;
}
#endregion

public object Clone()
{
PacketCSNtGameRoomPublicState PacketCSNtGameRoomPublicState = (PacketCSNtGameRoomPublicState)this.MemberwiseClone();
return PacketCSNtGameRoomPublicState;
}

public void StreamEncoding(BinaryWriter output)
{
output.Write(nMode);
}

public void StreamDecoding(BinaryReader src)
{
// Reads exactly 4 bytes, and BinaryReader throws EndOfStreamException if fewer remain.
nMode = src.ReadInt32();
}

}
