/*
 * Defines message payloads for cooperative play and item actions, each as a class of public fields
 * with a matching StreamEncoding and StreamDecoding pair over BinaryWriter and BinaryReader. A
 * sender fills the fields, directly or through the all-field constructor, and calls
 * StreamEncoding; a receiver creates an instance with the parameterless constructor and calls
 * StreamDecoding on a reader positioned at the payload's first byte. The wire format is the fields
 * in declaration order with no tags, names or padding, so both methods of a class must use the
 * same types in the same sequence. Variable-size fields go out as an Int32 count followed by the
 * elements, and nested AldaRo types are handled by their own StreamEncoding and StreamDecoding.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Payload with a position, a normal and three scalar fields; it encodes to a fixed 27 bytes:
/// m_From (1), m_Upgraded (1), six floats of 4 bytes each (24) and AddPercentValue (1).
/// </summary>
public class PacketSpawnIcefiled
{
    public  byte		m_From;
    public  bool        m_Upgraded;
    /// <summary>
    /// Vectors are held as separate float components because BinaryWriter and BinaryReader only
    /// handle primitive types; code that works with Unity vectors has to split them into X, Y and Z
    /// here and rebuild them after decoding.
    /// </summary>
    public  float		m_PositionX;
    public  float		m_PositionY;
    public  float		m_PositionZ;
    public  float		m_NormalX;
    public  float		m_NormalY;
    public  float		m_NormalZ;
    public  byte		AddPercentValue;

	/// <summary>
	/// Leaves every field at its default (0 or false); the receiving side uses this before
	/// StreamDecoding, which overwrites every field.
	/// </summary>
	public PacketSpawnIcefiled()
	{
	}

	/// <summary>
	/// Assigns each field from the argument in the same position, with no range checks, so an
	/// out-of-range percentage or an unnormalised normal is sent as given.
	/// </summary>
	public PacketSpawnIcefiled( byte p_m_From ,bool p_m_Upgraded ,float p_m_PositionX ,float p_m_PositionY ,float p_m_PositionZ ,float p_m_NormalX ,float p_m_NormalY ,float p_m_NormalZ ,byte p_AddPercentValue  )
	{
		m_From = p_m_From;
		m_Upgraded = p_m_Upgraded;
		m_PositionX = p_m_PositionX;
		m_PositionY = p_m_PositionY;
		m_PositionZ = p_m_PositionZ;
		m_NormalX = p_m_NormalX;
		m_NormalY = p_m_NormalY;
		m_NormalZ = p_m_NormalZ;
		AddPercentValue = p_AddPercentValue;
	}

	/// <summary>
	/// Field-by-field copy; the source must not be null. Since the class holds only value fields,
	/// the result matches what Clone gives.
	/// </summary>
	public	PacketSpawnIcefiled( PacketSpawnIcefiled p_PacketSpawnIcefiled )
	{
		m_From = p_PacketSpawnIcefiled.m_From;
		m_Upgraded = p_PacketSpawnIcefiled.m_Upgraded;
		m_PositionX = p_PacketSpawnIcefiled.m_PositionX;
		m_PositionY = p_PacketSpawnIcefiled.m_PositionY;
		m_PositionZ = p_PacketSpawnIcefiled.m_PositionZ;
		m_NormalX = p_PacketSpawnIcefiled.m_NormalX;
		m_NormalY = p_PacketSpawnIcefiled.m_NormalY;
		m_NormalZ = p_PacketSpawnIcefiled.m_NormalZ;
		AddPercentValue = p_PacketSpawnIcefiled.AddPercentValue;
	}

    /// <summary>
    /// MemberwiseClone makes a shallow copy returned as object, so callers must cast it back; with
    /// only value fields here the copy is fully independent.
    /// </summary>
    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// BinaryWriter writes each float as a 4-byte IEEE single and each bool as one byte,
	/// little-endian, giving 27 bytes in the order StreamDecoding reads them back.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_From);    
		output.Write(m_Upgraded);    
		output.Write(m_PositionX);    
		output.Write(m_PositionY);    
		output.Write(m_PositionZ);    
		output.Write(m_NormalX);    
		output.Write(m_NormalY);    
		output.Write(m_NormalZ);    
		output.Write(AddPercentValue);
	}  
	         

	/// <summary>
	/// Mirrors StreamEncoding field for field. If the stream ends early BinaryReader throws
	/// EndOfStreamException, and fields read before that point keep their new values.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		m_From                   = src.ReadByte();    
		// ReadBoolean consumes one byte and treats any nonzero value as true.
		m_Upgraded               = src.ReadBoolean();    
		m_PositionX              = src.ReadSingle();    
		m_PositionY              = src.ReadSingle();    
		m_PositionZ              = src.ReadSingle();    
		m_NormalX                = src.ReadSingle();    
		m_NormalY                = src.ReadSingle();    
		m_NormalZ                = src.ReadSingle();    
		AddPercentValue          = src.ReadByte();
	}
}

/// <summary>
/// Payload carrying an entry pose and an exit pose, each a position plus four rotation components
/// (X, Y, Z, W), and an exit distance; it encodes to a fixed 64 bytes.
/// </summary>
public class PacketUseWarp
{
    public  bool		m_Upgraded;
    public  byte		m_ItemType;
    public  byte		m_From;
    public  float		m_PositionInX;
    public  float		m_PositionInY;
    public  float		m_PositionInZ;
    public  float		m_RotationInX;
    public  float		m_RotationInY;
    public  float		m_RotationInZ;
    public  float		m_RotationInW;
    public  float		m_PositionExitX;
    public  float		m_PositionExitY;
    public  float		m_PositionExitZ;
    public  float		m_RotationExitX;
    public  float		m_RotationExitY;
    public  float		m_RotationExitZ;
    public  float		m_RotationExitW;
    public  float		m_DistanceExit;
    public  byte		AddPercentValue;

	public PacketUseWarp()
	{
	}

	/// <summary>
	/// Nineteen parameters, fifteen of them floats in a row, so swapped arguments compile without
	/// error; keep the call order identical to the field order.
	/// </summary>
	public PacketUseWarp( bool p_m_Upgraded ,byte p_m_ItemType ,byte p_m_From ,float p_m_PositionInX ,float p_m_PositionInY ,float p_m_PositionInZ ,float p_m_RotationInX ,float p_m_RotationInY ,float p_m_RotationInZ ,float p_m_RotationInW ,float p_m_PositionExitX ,float p_m_PositionExitY ,float p_m_PositionExitZ ,float p_m_RotationExitX ,float p_m_RotationExitY ,float p_m_RotationExitZ ,float p_m_RotationExitW ,float p_m_DistanceExit ,byte p_AddPercentValue  )
	{
		m_Upgraded = p_m_Upgraded;
		m_ItemType = p_m_ItemType;
		m_From = p_m_From;
		m_PositionInX = p_m_PositionInX;
		m_PositionInY = p_m_PositionInY;
		m_PositionInZ = p_m_PositionInZ;
		m_RotationInX = p_m_RotationInX;
		m_RotationInY = p_m_RotationInY;
		m_RotationInZ = p_m_RotationInZ;
		m_RotationInW = p_m_RotationInW;
		m_PositionExitX = p_m_PositionExitX;
		m_PositionExitY = p_m_PositionExitY;
		m_PositionExitZ = p_m_PositionExitZ;
		m_RotationExitX = p_m_RotationExitX;
		m_RotationExitY = p_m_RotationExitY;
		m_RotationExitZ = p_m_RotationExitZ;
		m_RotationExitW = p_m_RotationExitW;
		m_DistanceExit = p_m_DistanceExit;
		AddPercentValue = p_AddPercentValue;
	}

	/// <summary>
	/// Copies every field from the source, which must not be null; equivalent to Clone for this
	/// value-only class.
	/// </summary>
	public	PacketUseWarp( PacketUseWarp p_PacketUseWarp )
	{
		m_Upgraded = p_PacketUseWarp.m_Upgraded;
		m_ItemType = p_PacketUseWarp.m_ItemType;
		m_From = p_PacketUseWarp.m_From;
		m_PositionInX = p_PacketUseWarp.m_PositionInX;
		m_PositionInY = p_PacketUseWarp.m_PositionInY;
		m_PositionInZ = p_PacketUseWarp.m_PositionInZ;
		m_RotationInX = p_PacketUseWarp.m_RotationInX;
		m_RotationInY = p_PacketUseWarp.m_RotationInY;
		m_RotationInZ = p_PacketUseWarp.m_RotationInZ;
		m_RotationInW = p_PacketUseWarp.m_RotationInW;
		m_PositionExitX = p_PacketUseWarp.m_PositionExitX;
		m_PositionExitY = p_PacketUseWarp.m_PositionExitY;
		m_PositionExitZ = p_PacketUseWarp.m_PositionExitZ;
		m_RotationExitX = p_PacketUseWarp.m_RotationExitX;
		m_RotationExitY = p_PacketUseWarp.m_RotationExitY;
		m_RotationExitZ = p_PacketUseWarp.m_RotationExitZ;
		m_RotationExitW = p_PacketUseWarp.m_RotationExitW;
		m_DistanceExit = p_PacketUseWarp.m_DistanceExit;
		AddPercentValue = p_PacketUseWarp.AddPercentValue;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Writes m_Upgraded, then m_ItemType, then m_From, unlike PacketSpawnIcefiled where m_From
	/// leads, so byte offsets never carry across classes. Size: three single-byte fields (3) plus
	/// fifteen floats (60) plus AddPercentValue (1) = 64 bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_Upgraded);    
		output.Write(m_ItemType);    
		output.Write(m_From);    
		output.Write(m_PositionInX);    
		output.Write(m_PositionInY);    
		output.Write(m_PositionInZ);    
		output.Write(m_RotationInX);    
		output.Write(m_RotationInY);    
		output.Write(m_RotationInZ);    
		output.Write(m_RotationInW);    
		output.Write(m_PositionExitX);    
		output.Write(m_PositionExitY);    
		output.Write(m_PositionExitZ);    
		output.Write(m_RotationExitX);    
		output.Write(m_RotationExitY);    
		output.Write(m_RotationExitZ);    
		output.Write(m_RotationExitW);    
		output.Write(m_DistanceExit);    
		output.Write(AddPercentValue);
	}  
	         

	/// <summary>
	/// Must stay in step with StreamEncoding: moving one read shifts every later field and garbles
	/// the floats without raising any error.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		m_Upgraded               = src.ReadBoolean();    
		m_ItemType               = src.ReadByte();    
		m_From                   = src.ReadByte();    
		m_PositionInX            = src.ReadSingle();    
		m_PositionInY            = src.ReadSingle();    
		m_PositionInZ            = src.ReadSingle();    
		m_RotationInX            = src.ReadSingle();    
		m_RotationInY            = src.ReadSingle();    
		m_RotationInZ            = src.ReadSingle();    
		m_RotationInW            = src.ReadSingle();    
		m_PositionExitX          = src.ReadSingle();    
		m_PositionExitY          = src.ReadSingle();    
		m_PositionExitZ          = src.ReadSingle();    
		m_RotationExitX          = src.ReadSingle();    
		m_RotationExitY          = src.ReadSingle();    
		m_RotationExitZ          = src.ReadSingle();    
		m_RotationExitW          = src.ReadSingle();    
		m_DistanceExit           = src.ReadSingle();    
		AddPercentValue          = src.ReadByte();
	}
}

/// <summary>
/// Payload with a position, four rotation components and a velocity after m_From; it encodes to a
/// fixed 41 bytes.
/// </summary>
public class PacketWarpMoveTo
{
    public  byte		m_From;
    public  float		m_PositionX;
    public  float		m_PositionY;
    public  float		m_PositionZ;
    public  float		m_RotationX;
    public  float		m_RotationY;
    public  float		m_RotationZ;
    public  float		m_RotationW;
    public  float		m_VelocityX;
    public  float		m_VelocityY;
    public  float		m_VelocityZ;

	public PacketWarpMoveTo()
	{
	}

	/// <summary>
	/// Assigns fields positionally with no checks; the rotation components are not normalised here.
	/// </summary>
	public PacketWarpMoveTo( byte p_m_From ,float p_m_PositionX ,float p_m_PositionY ,float p_m_PositionZ ,float p_m_RotationX ,float p_m_RotationY ,float p_m_RotationZ ,float p_m_RotationW ,float p_m_VelocityX ,float p_m_VelocityY ,float p_m_VelocityZ  )
	{
		m_From = p_m_From;
		m_PositionX = p_m_PositionX;
		m_PositionY = p_m_PositionY;
		m_PositionZ = p_m_PositionZ;
		m_RotationX = p_m_RotationX;
		m_RotationY = p_m_RotationY;
		m_RotationZ = p_m_RotationZ;
		m_RotationW = p_m_RotationW;
		m_VelocityX = p_m_VelocityX;
		m_VelocityY = p_m_VelocityY;
		m_VelocityZ = p_m_VelocityZ;
	}

	public	PacketWarpMoveTo( PacketWarpMoveTo p_PacketWarpMoveTo )
	{
		m_From = p_PacketWarpMoveTo.m_From;
		m_PositionX = p_PacketWarpMoveTo.m_PositionX;
		m_PositionY = p_PacketWarpMoveTo.m_PositionY;
		m_PositionZ = p_PacketWarpMoveTo.m_PositionZ;
		m_RotationX = p_PacketWarpMoveTo.m_RotationX;
		m_RotationY = p_PacketWarpMoveTo.m_RotationY;
		m_RotationZ = p_PacketWarpMoveTo.m_RotationZ;
		m_RotationW = p_PacketWarpMoveTo.m_RotationW;
		m_VelocityX = p_PacketWarpMoveTo.m_VelocityX;
		m_VelocityY = p_PacketWarpMoveTo.m_VelocityY;
		m_VelocityZ = p_PacketWarpMoveTo.m_VelocityZ;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// One byte for m_From followed by ten 4-byte floats: 1 + 40 = 41 bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_From);    
		output.Write(m_PositionX);    
		output.Write(m_PositionY);    
		output.Write(m_PositionZ);    
		output.Write(m_RotationX);    
		output.Write(m_RotationY);    
		output.Write(m_RotationZ);    
		output.Write(m_RotationW);    
		output.Write(m_VelocityX);    
		output.Write(m_VelocityY);    
		output.Write(m_VelocityZ);
	}  
	         

	/// <summary>
	/// Reads the same eleven values in the same order; no field is optional, so a shorter payload
	/// ends in EndOfStreamException.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		m_From                   = src.ReadByte();    
		m_PositionX              = src.ReadSingle();    
		m_PositionY              = src.ReadSingle();    
		m_PositionZ              = src.ReadSingle();    
		m_RotationX              = src.ReadSingle();    
		m_RotationY              = src.ReadSingle();    
		m_RotationZ              = src.ReadSingle();    
		m_RotationW              = src.ReadSingle();    
		m_VelocityX              = src.ReadSingle();    
		m_VelocityY              = src.ReadSingle();    
		m_VelocityZ              = src.ReadSingle();
	}
}

/// <summary>
/// Payload whose only content is m_From, so it encodes to exactly one byte.
/// </summary>
public class PacketUseDragon
{
    public  byte		m_From;

	public PacketUseDragon()
	{
	}

	public PacketUseDragon( byte p_m_From  )
	{
		m_From = p_m_From;
	}

	public	PacketUseDragon( PacketUseDragon p_PacketUseDragon )
	{
		m_From = p_PacketUseDragon.m_From;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Writes the single m_From byte.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_From);
	}  
	         

	public void StreamDecoding( BinaryReader src )
	{ 
		m_From                   = src.ReadByte();
	}
}

/// <summary>
/// Payload of five single-byte fields, encoded as exactly 5 bytes.
/// </summary>
public class PacketUseItem
{
    public  byte		m_ItemType;
    public  byte		m_From;
    public  byte		m_To;
    public  bool		m_Upgraded;
    public  byte		AddPercentValue;

	public PacketUseItem()
	{
	}

	public PacketUseItem( byte p_m_ItemType ,byte p_m_From ,byte p_m_To ,bool p_m_Upgraded ,byte p_AddPercentValue  )
	{
		m_ItemType = p_m_ItemType;
		m_From = p_m_From;
		m_To = p_m_To;
		m_Upgraded = p_m_Upgraded;
		AddPercentValue = p_AddPercentValue;
	}

	public	PacketUseItem( PacketUseItem p_PacketUseItem )
	{
		m_ItemType = p_PacketUseItem.m_ItemType;
		m_From = p_PacketUseItem.m_From;
		m_To = p_PacketUseItem.m_To;
		m_Upgraded = p_PacketUseItem.m_Upgraded;
		AddPercentValue = p_PacketUseItem.AddPercentValue;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Order is m_ItemType, m_From, m_To, m_Upgraded, AddPercentValue; m_From sits at offset 1
	/// here, not at offset 0 as in several other classes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_ItemType);    
		output.Write(m_From);    
		output.Write(m_To);    
		output.Write(m_Upgraded);    
		output.Write(AddPercentValue);
	}  
	         

	public void StreamDecoding( BinaryReader src )
	{ 
		m_ItemType               = src.ReadByte();    
		m_From                   = src.ReadByte();    
		m_To                     = src.ReadByte();    
		m_Upgraded               = src.ReadBoolean();    
		AddPercentValue          = src.ReadByte();
	}
}

/// <summary>
/// Request with no fields: its encoding and decoding read and write nothing, so its body is zero
/// bytes long.
/// </summary>
public class PacketCSRqWinningStreakGuardTicket
{

	public PacketCSRqWinningStreakGuardTicket()
	{
	}

	/// <summary>
	/// Nothing to copy; exists so every payload class offers the same constructor set.
	/// </summary>
	public	PacketCSRqWinningStreakGuardTicket( PacketCSRqWinningStreakGuardTicket p_PacketCSRqWinningStreakGuardTicket )
	{
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Writes zero bytes and leaves the writer's position unchanged.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
	}  
	         

	public void StreamDecoding( BinaryReader src )
	{ 
	}
}

/// <summary>
/// Response of an Int16 result code and a one-byte count, encoded as 3 bytes; a count above 255
/// cannot be carried in this field.
/// </summary>
public class PacketCSRsWinningStreakGuardTicket
{
    public  short		retCode;
    public  byte		winningStreakCount;

	public PacketCSRsWinningStreakGuardTicket()
	{
	}

	/// <summary>
	/// The byte parameter means a caller holding an int count must cast it, and the cast wraps
	/// values above 255.
	/// </summary>
	public PacketCSRsWinningStreakGuardTicket( short p_retCode ,byte p_winningStreakCount  )
	{
		retCode = p_retCode;
		winningStreakCount = p_winningStreakCount;
	}

	public	PacketCSRsWinningStreakGuardTicket( PacketCSRsWinningStreakGuardTicket p_PacketCSRsWinningStreakGuardTicket )
	{
		retCode = p_PacketCSRsWinningStreakGuardTicket.retCode;
		winningStreakCount = p_PacketCSRsWinningStreakGuardTicket.winningStreakCount;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Example: retCode -1 and winningStreakCount 5 become FF FF 05, the Int16 in two's complement
	/// and little-endian first.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(retCode);    
		output.Write(winningStreakCount);
	}  
	         

	/// <summary>
	/// Reads the Int16 before the byte, matching StreamEncoding.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		retCode                  = src.ReadInt16();    
		winningStreakCount       = src.ReadByte();
	}
}

/// <summary>
/// Request with no fields; its body is empty in both directions.
/// </summary>
public class PacketC2SReqPickUpPuzzleItem
{

	public PacketC2SReqPickUpPuzzleItem()
	{
	}

	public	PacketC2SReqPickUpPuzzleItem( PacketC2SReqPickUpPuzzleItem p_PacketC2SReqPickUpPuzzleItem )
	{
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Writes zero bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
	}  
	         

	public void StreamDecoding( BinaryReader src )
	{ 
	}
}

/// <summary>
/// Response with two Int32 values, 8 bytes in all; retCode here is 4 bytes, while other responses
/// in this document use a 2-byte Int16 retCode.
/// </summary>
public class PacketS2CResPickUpPuzzleItem
{
    public  int		retCode;
    public  int		PuzzlePieceID;

	public PacketS2CResPickUpPuzzleItem()
	{
	}

	public PacketS2CResPickUpPuzzleItem( int p_retCode ,int p_PuzzlePieceID  )
	{
		retCode = p_retCode;
		PuzzlePieceID = p_PuzzlePieceID;
	}

	public	PacketS2CResPickUpPuzzleItem( PacketS2CResPickUpPuzzleItem p_PacketS2CResPickUpPuzzleItem )
	{
		retCode = p_PacketS2CResPickUpPuzzleItem.retCode;
		PuzzlePieceID = p_PacketS2CResPickUpPuzzleItem.PuzzlePieceID;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Writes retCode then PuzzlePieceID, 4 bytes each.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(retCode);    
		output.Write(PuzzlePieceID);
	}  
	         

	/// <summary>
	/// Reads two Int32 values in the same order.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		retCode                  = src.ReadInt32();    
		PuzzlePieceID            = src.ReadInt32();
	}
}

/// <summary>
/// Payload of three fixed single-byte fields followed by a length-prefixed bool array: 3 + 4 + n
/// bytes for n flags.
/// </summary>
public class PacketUseBalloon
{
    public  byte		m_From;
    public  bool		m_Upgraded;
    public  byte		AddPercentValue;
    /// <summary>
    /// Must be non-null before encoding, copying or constructing from another instance; each
    /// element takes one byte on the wire.
    /// </summary>
    public  bool[]		PercentValue;

	public PacketUseBalloon()
	{
	}

	/// <summary>
	/// Allocates a new array and copies the elements, so later edits to the caller's array do not
	/// reach the packet; a null p_PercentValue throws.
	/// </summary>
	public PacketUseBalloon( byte p_m_From ,bool p_m_Upgraded ,byte p_AddPercentValue ,bool[] p_PercentValue  )
	{
		m_From = p_m_From;
		m_Upgraded = p_m_Upgraded;
		AddPercentValue = p_AddPercentValue;
		PercentValue = new bool[p_PercentValue.Length];
		for( int i = 0; i < p_PercentValue.Length; ++i )
		{
			PercentValue[i] = p_PercentValue[i];
		}
	}

	/// <summary>
	/// Allocates a fresh PercentValue array rather than sharing the source's, so the two instances
	/// can be changed separately.
	/// </summary>
	public	PacketUseBalloon( PacketUseBalloon p_PacketUseBalloon )
	{
		m_From = p_PacketUseBalloon.m_From;
		m_Upgraded = p_PacketUseBalloon.m_Upgraded;
		AddPercentValue = p_PacketUseBalloon.AddPercentValue;
		PercentValue = new bool[p_PacketUseBalloon.PercentValue.Length];
		for( int i = 0; i < p_PacketUseBalloon.PercentValue.Length; ++i )
		{
			PercentValue[i] = p_PacketUseBalloon.PercentValue[i];
		}
	}

    /// <summary>
    /// MemberwiseClone copies the array reference, so the clone and the original share PercentValue
    /// and an element changed through one shows in the other.
    /// </summary>
    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Example: m_From 2, m_Upgraded true, AddPercentValue 10, PercentValue {true, false, true}
	/// gives 02 01 0A 03 00 00 00 01 00 01, ten bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(m_From);    
		output.Write(m_Upgraded);    
		output.Write(AddPercentValue);
		// The count is always a 4-byte Int32, even for an empty array, so an empty PercentValue
		// still adds four zero bytes.
		output.Write(PercentValue.Length);
		for( int i = 0; i < PercentValue.Length; ++i )
		{
		output.Write(PercentValue[i]);
		}
	}  
	         

	/// <summary>
	/// Reads the three fixed fields first, then the count and that many bools.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		m_From                   = src.ReadByte();    
		m_Upgraded               = src.ReadBoolean();    
		AddPercentValue          = src.ReadByte();
		int _PercentValue_len                  = src.ReadInt32();
		// A negative count is rejected with InvalidDataException before any element is read; a
		// count of zero yields an empty array, not null.
		if( _PercentValue_len < 0 )
		{
			throw new InvalidDataException();
		}
		// Elements are gathered in a list and assigned only after the loop, so if the stream ends
		// mid-array PercentValue keeps its old value while the three fixed fields already hold new
		// ones.
		List<bool> _PercentValue = new List<bool>();
		for( int i = 0; i < _PercentValue_len; ++i )
		{
		_PercentValue.Add( src.ReadBoolean() );
		}
		PercentValue = _PercentValue.ToArray();
	}
}

/// <summary>
/// Request of one byte, a length-prefixed array of Int64 identifiers, and a trailing Int64; encodes
/// to 13 + 8n bytes for n identifiers.
/// </summary>
public class PacketCSRqEquipItem
{
    public  byte		selectedCharacter;
    public  long[]		itemUids;
    public  long		costumeItemUID;

	public PacketCSRqEquipItem()
	{
	}

	/// <summary>
	/// Copies the identifiers into a new array; a null p_itemUids throws before costumeItemUID is
	/// set.
	/// </summary>
	public PacketCSRqEquipItem( byte p_selectedCharacter ,long[] p_itemUids ,long p_costumeItemUID  )
	{
		selectedCharacter = p_selectedCharacter;
		itemUids = new long[p_itemUids.Length];
		for( int i = 0; i < p_itemUids.Length; ++i )
		{
			itemUids[i] = p_itemUids[i];
		}
		costumeItemUID = p_costumeItemUID;
	}

	/// <summary>
	/// Allocates a separate itemUids array, whereas Clone would share the source's array.
	/// </summary>
	public	PacketCSRqEquipItem( PacketCSRqEquipItem p_PacketCSRqEquipItem )
	{
		selectedCharacter = p_PacketCSRqEquipItem.selectedCharacter;
		itemUids = new long[p_PacketCSRqEquipItem.itemUids.Length];
		for( int i = 0; i < p_PacketCSRqEquipItem.itemUids.Length; ++i )
		{
			itemUids[i] = p_PacketCSRqEquipItem.itemUids[i];
		}
		costumeItemUID = p_PacketCSRqEquipItem.costumeItemUID;
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Example: selectedCharacter 1, itemUids {100, 200}, costumeItemUID 300 gives 1 + 4 + 16 + 8 =
	/// 29 bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(selectedCharacter);    
		output.Write(itemUids.Length);
		for( int i = 0; i < itemUids.Length; ++i )
		{
		output.Write(itemUids[i]);
		}
		// Written after the variable-length array, so its offset depends on the count: 5 + 8n
		// bytes from the start.
		output.Write(costumeItemUID);
	}  
	         

	/// <summary>
	/// The array has to be read in full before costumeItemUID, because its count fixes where the
	/// trailing Int64 starts.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		selectedCharacter        = src.ReadByte();
		int _itemUids_len        = src.ReadInt32();
		// A negative count throws InvalidDataException; zero gives an empty itemUids.
		if( _itemUids_len < 0 )
		{
			throw new InvalidDataException();
		}
		List<long> _itemUids = new List<long>();
		for( int i = 0; i < _itemUids_len; ++i )
		{
		_itemUids.Add( src.ReadInt64() );
		}
		itemUids = _itemUids.ToArray();
		costumeItemUID           = src.ReadInt64();
	}
}

/// <summary>
/// Response of an Int16 code, a byte, and a length-prefixed array of AldaRo.KMEquipInfo, each
/// element writing and reading its own bytes.
/// </summary>
public class PacketCSRsEquipItem
{
    public  short		retCode;
    public  byte		selectedCharacter;
    public  AldaRo.KMEquipInfo[]		targetItems;

	public PacketCSRsEquipItem()
	{
	}

	/// <summary>
	/// Fills each slot with a new KMEquipInfo built from the matching source element, so the
	/// packet's array is a different object from the caller's.
	/// </summary>
	public PacketCSRsEquipItem( short p_retCode ,byte p_selectedCharacter ,AldaRo.KMEquipInfo[] p_targetItems  )
	{
		retCode = p_retCode;
		selectedCharacter = p_selectedCharacter;
		targetItems = new AldaRo.KMEquipInfo[p_targetItems.Length];
		for( int i = 0; i < p_targetItems.Length; ++i )
		{
			targetItems[i] = new AldaRo.KMEquipInfo( p_targetItems[i] );
		}
	}

	/// <summary>
	/// Builds a new array and new elements from the source; Clone instead shares both the array and
	/// its elements.
	/// </summary>
	public	PacketCSRsEquipItem( PacketCSRsEquipItem p_PacketCSRsEquipItem )
	{
		retCode = p_PacketCSRsEquipItem.retCode;
		selectedCharacter = p_PacketCSRsEquipItem.selectedCharacter;
		targetItems = new AldaRo.KMEquipInfo[p_PacketCSRsEquipItem.targetItems.Length];
		for( int i = 0; i < p_PacketCSRsEquipItem.targetItems.Length; ++i )
		{
			targetItems[i] = new AldaRo.KMEquipInfo( p_PacketCSRsEquipItem.targetItems[i] );
		}
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// The count written always equals the number of elements encoded after it, which keeps the
	/// receiver's loop in step.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(retCode);    
		output.Write(selectedCharacter);    
		output.Write(targetItems.Length);
		for( int i = 0; i < targetItems.Length; ++i )
		{
		// Null slots are replaced in place with default instances before encoding, so
		// StreamEncoding changes targetItems and a null entry arrives as whatever a default
		// KMEquipInfo encodes to.
		if( targetItems[i] == null )
		{ 
		targetItems[i] = new AldaRo.KMEquipInfo();
		}
		targetItems[i].StreamEncoding( output );
		}
	}  
	         

	/// <summary>
	/// Each element starts from the parameterless constructor and is filled by its own
	/// StreamDecoding; how many bytes it consumes is set by KMEquipInfo, so a change there shifts
	/// everything after it.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		retCode                  = src.ReadInt16();    
		selectedCharacter        = src.ReadByte();
		int _targetItems_len     = src.ReadInt32();
		// A negative count throws InvalidDataException; zero gives an empty targetItems array.
		if( _targetItems_len < 0 )
		{
			throw new InvalidDataException();
		}
		List<AldaRo.KMEquipInfo> _targetItems = new List<AldaRo.KMEquipInfo>();
		for( int i = 0; i < _targetItems_len; ++i )
		{
		AldaRo.KMEquipInfo _item = new AldaRo.KMEquipInfo();
		_item.StreamDecoding( src );
		_targetItems.Add( _item );
		}
		targetItems = _targetItems.ToArray();
	}
}

/// <summary>
/// Notification carrying only a length-prefixed array of AldaRo.KMProductItem; its byte layout is
/// the same as PacketCSNtModifyRecipeItemStatus, so the bytes alone do not tell the two apart.
/// </summary>
public class PacketCSNtModifyElementItemStatus
{
    public  AldaRo.KMProductItem[]		kProducts;

	public PacketCSNtModifyElementItemStatus()
	{
	}

	/// <summary>
	/// Builds a new array with each element constructed from the matching source element; a null
	/// argument array throws.
	/// </summary>
	public PacketCSNtModifyElementItemStatus( AldaRo.KMProductItem[] p_kProducts  )
	{
		kProducts = new AldaRo.KMProductItem[p_kProducts.Length];
		for( int i = 0; i < p_kProducts.Length; ++i )
		{
			kProducts[i] = new AldaRo.KMProductItem( p_kProducts[i] );
		}
	}

	public	PacketCSNtModifyElementItemStatus( PacketCSNtModifyElementItemStatus p_PacketCSNtModifyElementItemStatus )
	{
		kProducts = new AldaRo.KMProductItem[p_PacketCSNtModifyElementItemStatus.kProducts.Length];
		for( int i = 0; i < p_PacketCSNtModifyElementItemStatus.kProducts.Length; ++i )
		{
			kProducts[i] = new AldaRo.KMProductItem( p_PacketCSNtModifyElementItemStatus.kProducts[i] );
		}
	}

    /// <summary>
    /// Shallow copy: the clone shares the kProducts array and its elements with the original.
    /// </summary>
    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// An empty kProducts encodes as four zero bytes; a null array throws when Length is read.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(kProducts.Length);
		for( int i = 0; i < kProducts.Length; ++i )
		{
		// Null slots are filled in place with default instances so that exactly kProducts.Length
		// elements follow the count.
		if( kProducts[i] == null )
		{ 
		kProducts[i] = new AldaRo.KMProductItem();
		}
		kProducts[i].StreamEncoding( output );
		}
	}  
	         

	/// <summary>
	/// Reads the count, rejects negatives, then decodes each element through a fresh KMProductItem.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		int _kProducts_len       = src.ReadInt32();
		if( _kProducts_len < 0 )
		{
			throw new InvalidDataException();
		}
		List<AldaRo.KMProductItem> _kProducts = new List<AldaRo.KMProductItem>();
		for( int i = 0; i < _kProducts_len; ++i )
		{
		AldaRo.KMProductItem _item = new AldaRo.KMProductItem();
		_item.StreamDecoding( src );
		_kProducts.Add( _item );
		}
		// Assigned only after every element decodes, so a failure mid-array leaves the previous
		// kProducts in place.
		kProducts = _kProducts.ToArray();
	}
}

/// <summary>
/// Same layout and handling as PacketCSNtModifyElementItemStatus: an Int32 count and then each
/// KMProductItem's own encoding.
/// </summary>
public class PacketCSNtModifyRecipeItemStatus
{
    public  AldaRo.KMProductItem[]		kProducts;

	public PacketCSNtModifyRecipeItemStatus()
	{
	}

	public PacketCSNtModifyRecipeItemStatus( AldaRo.KMProductItem[] p_kProducts  )
	{
		kProducts = new AldaRo.KMProductItem[p_kProducts.Length];
		for( int i = 0; i < p_kProducts.Length; ++i )
		{
			kProducts[i] = new AldaRo.KMProductItem( p_kProducts[i] );
		}
	}

	public	PacketCSNtModifyRecipeItemStatus( PacketCSNtModifyRecipeItemStatus p_PacketCSNtModifyRecipeItemStatus )
	{
		kProducts = new AldaRo.KMProductItem[p_PacketCSNtModifyRecipeItemStatus.kProducts.Length];
		for( int i = 0; i < p_PacketCSNtModifyRecipeItemStatus.kProducts.Length; ++i )
		{
			kProducts[i] = new AldaRo.KMProductItem( p_PacketCSNtModifyRecipeItemStatus.kProducts[i] );
		}
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Null slots are replaced with default instances before writing, which changes kProducts as a
	/// side effect.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(kProducts.Length);
		for( int i = 0; i < kProducts.Length; ++i )
		{
		if( kProducts[i] == null )
		{ 
		kProducts[i] = new AldaRo.KMProductItem();
		}
		kProducts[i].StreamEncoding( output );
		}
	}  
	         

	/// <summary>
	/// A negative count throws InvalidDataException; zero produces an empty array.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		int _kProducts_len       = src.ReadInt32();
		if( _kProducts_len < 0 )
		{
			throw new InvalidDataException();
		}
		List<AldaRo.KMProductItem> _kProducts = new List<AldaRo.KMProductItem>();
		for( int i = 0; i < _kProducts_len; ++i )
		{
		AldaRo.KMProductItem _item = new AldaRo.KMProductItem();
		_item.StreamDecoding( src );
		_kProducts.Add( _item );
		}
		kProducts = _kProducts.ToArray();
	}
}

/// <summary>
/// Request holding only a length-prefixed array of Int64 identifiers: 4 + 8n bytes, so three
/// identifiers take 28 bytes.
/// </summary>
public class PacketCSRqDecomposeItem
{
    public  long[]		nItemUID;

	public PacketCSRqDecomposeItem()
	{
	}

	/// <summary>
	/// Copies into a new array so the packet does not share the caller's array.
	/// </summary>
	public PacketCSRqDecomposeItem( long[] p_nItemUID  )
	{
		nItemUID = new long[p_nItemUID.Length];
		for( int i = 0; i < p_nItemUID.Length; ++i )
		{
			nItemUID[i] = p_nItemUID[i];
		}
	}

	public	PacketCSRqDecomposeItem( PacketCSRqDecomposeItem p_PacketCSRqDecomposeItem )
	{
		nItemUID = new long[p_PacketCSRqDecomposeItem.nItemUID.Length];
		for( int i = 0; i < p_PacketCSRqDecomposeItem.nItemUID.Length; ++i )
		{
			nItemUID[i] = p_PacketCSRqDecomposeItem.nItemUID[i];
		}
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// The count goes first as an Int32 so the receiver knows how many Int64 values follow.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(nItemUID.Length);
		for( int i = 0; i < nItemUID.Length; ++i )
		{
		output.Write(nItemUID[i]);
		}
	}  
	         

	/// <summary>
	/// A negative count throws InvalidDataException before anything else is read.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		int _nItemUID_len        = src.ReadInt32();
		if( _nItemUID_len < 0 )
		{
			throw new InvalidDataException();
		}
		List<long> _nItemUID = new List<long>();
		for( int i = 0; i < _nItemUID_len; ++i )
		{
		_nItemUID.Add( src.ReadInt64() );
		}
		nItemUID = _nItemUID.ToArray();
	}
}

/// <summary>
/// Response of an Int16 code, an Int64 identifier and one nested AldaRo.KMDecomposeResult; its size
/// is 10 bytes plus whatever the nested object writes.
/// </summary>
public class PacketCSRsDecomposedCarPartsItem
{
    public  short		retCode;
    public  long		nItemUID;
    public  AldaRo.KMDecomposeResult		kResultElementItem;

	public PacketCSRsDecomposedCarPartsItem()
	{
	}

	/// <summary>
	/// Stores a new KMDecomposeResult built from the argument rather than the argument itself.
	/// </summary>
	public PacketCSRsDecomposedCarPartsItem( short p_retCode ,long p_nItemUID ,AldaRo.KMDecomposeResult p_kResultElementItem  )
	{
		retCode = p_retCode;
		nItemUID = p_nItemUID;
		kResultElementItem = new AldaRo.KMDecomposeResult( p_kResultElementItem );
	}

	/// <summary>
	/// Builds its own nested object, while Clone would share kResultElementItem with the source.
	/// </summary>
	public	PacketCSRsDecomposedCarPartsItem( PacketCSRsDecomposedCarPartsItem p_PacketCSRsDecomposedCarPartsItem )
	{
		retCode = p_PacketCSRsDecomposedCarPartsItem.retCode;
		nItemUID = p_PacketCSRsDecomposedCarPartsItem.nItemUID;
		kResultElementItem = new AldaRo.KMDecomposeResult( p_PacketCSRsDecomposedCarPartsItem.kResultElementItem );
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(retCode);    
		output.Write(nItemUID);    
		// A null nested result is replaced with a default instance before writing, so the 10 fixed
		// bytes are always followed by a nested encoding and StreamEncoding may assign
		// kResultElementItem.
		if( kResultElementItem == null )
		{ 
		kResultElementItem = new AldaRo.KMDecomposeResult();
		}
		kResultElementItem.StreamEncoding( output );
	}  
	         

	/// <summary>
	/// Always allocates a fresh nested object rather than filling an existing one, so references
	/// taken to the old kResultElementItem no longer match the packet.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		retCode                  = src.ReadInt16();    
		nItemUID                 = src.ReadInt64();    
		kResultElementItem = new AldaRo.KMDecomposeResult();
		kResultElementItem.StreamDecoding( src );
	}
}

/// <summary>
/// Same layout as PacketCSRsDecomposedCarPartsItem: Int16 code, Int64 identifier, then the nested
/// KMDecomposeResult encoding.
/// </summary>
public class PacketCSRsDecomposedRecipeItem
{
    public  short		retCode;
    public  long		nItemUID;
    public  AldaRo.KMDecomposeResult		kResultElementItem;

	public PacketCSRsDecomposedRecipeItem()
	{
	}

	public PacketCSRsDecomposedRecipeItem( short p_retCode ,long p_nItemUID ,AldaRo.KMDecomposeResult p_kResultElementItem  )
	{
		retCode = p_retCode;
		nItemUID = p_nItemUID;
		kResultElementItem = new AldaRo.KMDecomposeResult( p_kResultElementItem );
	}

	public	PacketCSRsDecomposedRecipeItem( PacketCSRsDecomposedRecipeItem p_PacketCSRsDecomposedRecipeItem )
	{
		retCode = p_PacketCSRsDecomposedRecipeItem.retCode;
		nItemUID = p_PacketCSRsDecomposedRecipeItem.nItemUID;
		kResultElementItem = new AldaRo.KMDecomposeResult( p_PacketCSRsDecomposedRecipeItem.kResultElementItem );
	}

    public object  Clone()   
    {   
		return  this.MemberwiseClone(); 
	}   
	   
	/// <summary>
	/// Replaces a null kResultElementItem with a default instance before encoding, keeping the
	/// layout fixed for the receiver.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{   
		output.Write(retCode);    
		output.Write(nItemUID);    
		if( kResultElementItem == null )
		{ 
		kResultElementItem = new AldaRo.KMDecomposeResult();
		}
		kResultElementItem.StreamEncoding( output );
	}  
	         

	/// <summary>
	/// Reads the two fixed fields, then decodes into a newly created KMDecomposeResult that
	/// replaces any previous one.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{ 
		retCode                  = src.ReadInt16();    
		nItemUID                 = src.ReadInt64();    
		kResultElementItem = new AldaRo.KMDecomposeResult();
		kResultElementItem.StreamDecoding( src );
	}
}
