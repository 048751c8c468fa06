/*
 * Serializes retCode and day as 16-bit values, UserType as one byte, then RewardIDArray as a
 * 32-bit count followed by that many 32-bit IDs. The body is 9 + 4n bytes for n IDs. Decoding
 * reads the fields in the same order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsDailyEvent {
	public Int16 retCode;
	public Int16 day;
	public Byte UserType;
	public Int32[] RewardIDArray;

	//==========================================================
	public PacketCSRsDailyEvent() {}

	public PacketCSRsDailyEvent( Int16 p_retCode, Int16 p_day, Byte p_UserType, Int32[] p_RewardIDArray ) 
	{
		this.retCode = p_retCode;
		this.day = p_day;
		this.UserType = p_UserType;
		// Int32 elements are values, so copying them one by one gives a separate array; the source
		// array must be non-null.
		this.RewardIDArray = new Int32[p_RewardIDArray.Length];
		for( int i = 0 ; i < p_RewardIDArray.Length ; ++i )
			this.RewardIDArray[i] = p_RewardIDArray[i];
	}

	//==========================================================
	public PacketCSRsDailyEvent( PacketCSRsDailyEvent p_PacketCSRsDailyEvent ) {
		retCode = p_PacketCSRsDailyEvent.retCode;
		day = p_PacketCSRsDailyEvent.day;
		UserType = p_PacketCSRsDailyEvent.UserType;
		RewardIDArray = new Int32[p_PacketCSRsDailyEvent.RewardIDArray.Length];
		for( int i = 0 ; i < p_PacketCSRsDailyEvent.RewardIDArray.Length ; ++i )
			RewardIDArray[i] = p_PacketCSRsDailyEvent.RewardIDArray[i];
	}

	//==========================================================
	public Object Clone() {
		// Shallow: RewardIDArray is shared, so changing an ID in the clone changes it in the
		// original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		output.Write( day );
		output.Write( UserType );
		output.Write( RewardIDArray.Length );
		for( int i = 0 ; i < RewardIDArray.Length ; ++i ) {
			// Int32 elements cannot be null, so unlike the object arrays, no replacement step is
			// needed before writing.
			output.Write( RewardIDArray[i] );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		day = src.ReadInt16();
		UserType = src.ReadByte();
		Int32 RewardIDArraySize = src.ReadInt32();
		// A negative count throws. Example: a count of 2 followed by 7 and 9 decodes to {7, 9}.
		if( RewardIDArraySize < 0 )
			throw new OverflowException();
		List<Int32> RewardIDList = new List<Int32>();
		for( int i = 0 ; i < RewardIDArraySize ; ++i ) {
			RewardIDList.Add( src.ReadInt32() );
		}
		RewardIDArray = RewardIDList.ToArray();
	}
}
