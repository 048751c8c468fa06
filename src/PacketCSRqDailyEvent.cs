/*
 * Defines a message with no fields: both constructors have nothing to copy, and the stream methods
 * write and read zero bytes.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRqDailyEvent {
	

	//==========================================================
	public PacketCSRqDailyEvent() {}


	//==========================================================
	public PacketCSRqDailyEvent( PacketCSRqDailyEvent p_PacketCSRqDailyEvent ) {
		
	}

	//==========================================================
	public Object Clone() {
		// MemberwiseClone returns a new object of the same runtime type; with no fields, nothing
		// is shared.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		
	}
}
