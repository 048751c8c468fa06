/*
 * Builds the Ralletix sign-in request from three strings and moves it through a BinaryWriter and a
 * BinaryReader. StreamEncoding and StreamDecoding walk the fields in one fixed order, and each
 * decoded length passes through ReadLength before a buffer of that size is made.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

// Packet No : 413

public class PacketCSRqLoginRalletix
{
	/// <summary>
	/// Ralletix sign-in request. PlayerID, PlatformID and Token are written in that order, each as an
	/// Int32 UTF-8 byte count followed by the bytes. Three empty strings still take 12 bytes.
	/// </summary>
	public string PlayerID;                // RALLETIX 인증 key

	public string PlatformID;              // RALLETIX 인증 key

	public string Token;                   // RALLETIX 인증 key
	
	public PacketCSRqLoginRalletix()
	{
	}

	public PacketCSRqLoginRalletix( string p_PlayerID, string p_PlatformID, string p_Token)
	{
		PlayerID = p_PlayerID;
		PlatformID = p_PlatformID;
		Token = p_Token;
	}
	
	public PacketCSRqLoginRalletix( PacketCSRqLoginRalletix p_PacketCSRqLoginRalletix)
	{
		PlayerID = p_PacketCSRqLoginRalletix.PlayerID;
		PlatformID = p_PacketCSRqLoginRalletix.PlatformID;
		Token = p_PacketCSRqLoginRalletix.Token;
	}

	/// <summary>
	/// MemberwiseClone copies the three string references; strings are immutable, so the copy
	/// behaves independently.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Guards each length prefix: a negative value, or on a seekable stream a value above Length
	/// minus Position, throws InvalidDataException instead of allocating. For example, with 5 bytes
	/// left, a prefix of 6 fails.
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
		// Null fields become string.Empty on the object itself before encoding, so after this call
		// none of the three fields is null.
		if(PlayerID == null) { PlayerID = string.Empty; }
		byte[] PlayerID_string = Encoding.UTF8.GetBytes(PlayerID);			
		output.Write(PlayerID_string.Length);
		output.Write(PlayerID_string);
		
		if(PlatformID == null) { PlatformID = string.Empty; }
		byte[] PlatformID_string = Encoding.UTF8.GetBytes(PlatformID);			
		output.Write(PlatformID_string.Length);
		output.Write(PlatformID_string);
		
		if(Token == null) { Token = string.Empty; }
		byte[] Token_string = Encoding.UTF8.GetBytes(Token);			
		output.Write(Token_string.Length);
		output.Write(Token_string);
	}

	public void StreamDecoding(BinaryReader src)
	{
		// A failure in ReadLength for PlatformID or Token leaves the fields decoded before it
		// already overwritten.
		int PlayerID_len = ReadLength(src);
		byte[] PlayerID_stringBuf = new byte[ PlayerID_len ];				
		src.Read(PlayerID_stringBuf, 0, PlayerID_len);
		PlayerID = Encoding.UTF8.GetString(PlayerID_stringBuf);
		
		int PlatformID_len = ReadLength(src);
		byte[] PlatformID_stringBuf = new byte[ PlatformID_len ];				
		src.Read(PlatformID_stringBuf, 0, PlatformID_len);
		PlatformID = Encoding.UTF8.GetString(PlatformID_stringBuf);
		
		int Token_len = ReadLength(src);
		byte[] Token_stringBuf = new byte[ Token_len ];				
		src.Read(Token_stringBuf, 0, Token_len);
		Token = Encoding.UTF8.GetString(Token_stringBuf);
	}
}
