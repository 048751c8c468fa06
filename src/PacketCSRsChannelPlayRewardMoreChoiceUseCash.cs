/*
 * Carries only a 16-bit retCode, written as two little-endian bytes and read back the same way, so
 * the body is always two bytes.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRsChannelPlayRewardMoreChoiceUseCash {
	/// <summary>
	/// Signed 16-bit, range -32768 to 32767.
	/// </summary>
	public Int16 retCode;

	//==========================================================
	public PacketCSRsChannelPlayRewardMoreChoiceUseCash() {}

	public PacketCSRsChannelPlayRewardMoreChoiceUseCash( Int16 p_retCode ) 
	{
		this.retCode = p_retCode;
	}

	//==========================================================
	public PacketCSRsChannelPlayRewardMoreChoiceUseCash( PacketCSRsChannelPlayRewardMoreChoiceUseCash p_PacketCSRsChannelPlayRewardMoreChoiceUseCash ) {
		retCode = p_PacketCSRsChannelPlayRewardMoreChoiceUseCash.retCode;
	}

	//==========================================================
	public Object Clone() {
		// With only a value-type field, the clone is independent.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
	}
}
