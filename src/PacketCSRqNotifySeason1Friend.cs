/*
 * Carries one string, encoded as a 32-bit byte count followed by its UTF-8 bytes; for example,
 * "ab" becomes a count of 2 then two bytes. Decoding reads the count, checks it against the rest
 * of the stream, then reads and converts that many bytes.
 */
using System;
using System.IO;

public class PacketCSRqNotifySeason1Friend{
	public string PlatformID;

	public PacketCSRqNotifySeason1Friend()
	{
	}

	public PacketCSRqNotifySeason1Friend(string p_PlatformID)
	{
		PlatformID = p_PlatformID;
	}

	public PacketCSRqNotifySeason1Friend(PacketCSRqNotifySeason1Friend p_PacketCSRqNotifySeason1Friend)
	{
		PlatformID = p_PacketCSRqNotifySeason1Friend.PlatformID;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		// A null string is sent as empty, so the count is 0 and no bytes follow. The field itself
		// is also set to empty.
		if (PlatformID == null) { PlatformID = ""; }
		byte[] utfData_PlatformID = System.Text.Encoding.UTF8.GetBytes(PlatformID);
		output.Write(utfData_PlatformID.Length);
		output.Write(utfData_PlatformID);
    }

    public void StreamDecoding(BinaryReader src)
    {
        int dataLen_PlatformID = src.ReadInt32();
        CheckDataLength(src, dataLen_PlatformID);
        byte[] utfData_PlatformID = new byte[dataLen_PlatformID];
        src.Read(utfData_PlatformID, 0, dataLen_PlatformID);
        PlatformID = System.Text.Encoding.UTF8.GetString(utfData_PlatformID);
    }

    /// <summary>
    /// Rejects a negative length, and on seekable streams any length beyond the remaining bytes,
    /// before a buffer is allocated. Non-seekable streams get only the sign check.
    /// </summary>
    private static void CheckDataLength(BinaryReader src, int dataLen)
    {
        Stream stream = src.BaseStream;
        if (dataLen < 0 || (stream.CanSeek && dataLen > stream.Length - stream.Position))
        {
            throw new EndOfStreamException();
        }
    }
}
