/*
 * Carries one Buy flag, encoded as a single byte: 1 for true, 0 for false. Decoding reads one byte
 * and treats any nonzero value as true.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRqRefreshTime {
	public Boolean Buy;

	//==========================================================
	public PacketCSRqRefreshTime() {}

	public PacketCSRqRefreshTime( Boolean p_Buy ) 
	{
		this.Buy = p_Buy;
	}

	//==========================================================
	public PacketCSRqRefreshTime( PacketCSRqRefreshTime p_PacketCSRqRefreshTime ) {
		Buy = p_PacketCSRqRefreshTime.Buy;
	}

	//==========================================================
	public Object Clone() {
		// The flag is a value type, so the clone is fully independent of the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( Buy );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		Buy = src.ReadBoolean();
	}
}
