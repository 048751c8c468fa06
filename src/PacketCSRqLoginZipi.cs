/*
 * Turns a sign-in request holding an account ID and its password into bytes and back. Each string
 * is written as an Int32 UTF-8 byte count and then its bytes, userID before password, and
 * StreamDecoding must read them in that same order. ReadLength vets every count before a buffer of
 * that size is created.
 */
using System.IO;
using System.Text;

public class PacketCSRqLoginZipi
{
	/// <summary>
	/// Platform sign-in request with an ID and a password: two strings, userID first, each an
	/// Int32 UTF-8 byte count and then the bytes.
	/// </summary>
	public string userID;                  // account ID

	public string password;                // account password
	
	public PacketCSRqLoginZipi()
	{
	}

	public PacketCSRqLoginZipi( string p_userID, string p_password)
	{
		userID = p_userID;
		password = p_password;
	}
	
	public PacketCSRqLoginZipi( PacketCSRqLoginZipi p_PacketCSRqLoginZipi)
	{
		userID = p_PacketCSRqLoginZipi.userID;
		password = p_PacketCSRqLoginZipi.password;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// A negative count, or on a seekable stream a count beyond the remaining bytes, raises
	/// InvalidDataException naming the bad value; e.g. a count of 40 with 12 bytes left throws.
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
		// Null fields are set to empty in place, so a later read of userID or password on this
		// object returns an empty string, not null.
		if(userID == null) { userID = string.Empty; }
		byte[] userID_string = Encoding.UTF8.GetBytes(userID);			
		output.Write(userID_string.Length);
		output.Write(userID_string);
		
		if(password == null) { password = string.Empty; }
		byte[] password_string = Encoding.UTF8.GetBytes(password);			
		output.Write(password_string.Length);
		output.Write(password_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// The count is read and checked before the allocation, so a rejected prefix never creates
		// a buffer.
		int userID_len = ReadLength(src);
		byte[] userID_stringBuf = new byte[ userID_len ];				
		src.Read(userID_stringBuf, 0, userID_len);
		userID = Encoding.UTF8.GetString(userID_stringBuf);
		
		int password_len = ReadLength(src);
		byte[] password_stringBuf = new byte[ password_len ];				
		src.Read(password_stringBuf, 0, password_len);
		password = Encoding.UTF8.GetString(password_stringBuf);
	}
}
