/*
 * Guest sign-in request carrying one string, fenretoID, encoded as an Int32 UTF-8 byte count
 * followed by those bytes. StreamDecoding reads the count through ReadLength, which rejects bad
 * counts before any buffer is allocated, then decodes the bytes as UTF-8.
 */
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 490

public class PacketCSRqLoginKakaoGuest
{
	public string fenretoID;             // fenretoID
	
	public PacketCSRqLoginKakaoGuest()
	{
	}

	public PacketCSRqLoginKakaoGuest( string p_fenretoID)
	{
		fenretoID = p_fenretoID;
	}
	
	public PacketCSRqLoginKakaoGuest( PacketCSRqLoginKakaoGuest p_PacketCSRqLoginKakaoGuest)
	{
		fenretoID = p_PacketCSRqLoginKakaoGuest.fenretoID;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Rejects a negative count, and on a seekable stream any count larger than the bytes left; a
	/// non-seekable stream gets only the negative check.
	/// </summary>
	private static int ReadLength(BinaryReader src)
	{
		int len = src.ReadInt32();
		Stream stream = src.BaseStream;
		if(len < 0 || (stream.CanSeek && len > stream.Length - stream.Position))
		{
			throw new InvalidDataException("Invalid length: " + len);
		}
		return len;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		if(fenretoID == null) { fenretoID = string.Empty; }
		byte[] fenretoID_string = Encoding.UTF8.GetBytes(fenretoID);			
		output.Write(fenretoID_string.Length);
		output.Write(fenretoID_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		int fenretoID_len = ReadLength(src);
		byte[] fenretoID_stringBuf = new byte[ fenretoID_len ];				
		src.Read(fenretoID_stringBuf, 0, fenretoID_len);
		fenretoID = Encoding.UTF8.GetString(fenretoID_stringBuf);
	}
}
