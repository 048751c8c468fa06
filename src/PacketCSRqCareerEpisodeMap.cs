/*
 * Defines a message with no fields: both constructors have nothing to copy, StreamEncoding writes
 * no bytes and StreamDecoding reads none, so its body is empty on the wire.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRqCareerEpisodeMap {
	

	//==========================================================
	public PacketCSRqCareerEpisodeMap() {}


	//==========================================================
	public PacketCSRqCareerEpisodeMap( PacketCSRqCareerEpisodeMap p_PacketCSRqCareerEpisodeMap ) {
		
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
