/*
 * Carries one 16-bit stageNumber. StreamEncoding writes it as two little-endian bytes and
 * StreamDecoding reads the same two bytes back, so both sides must agree on that width.
 */
using System;
using System.IO;
using AldaRo;
public class PacketCSRqCareerSelectStage {
	/// <summary>
	/// Signed 16-bit, so stage numbers range from -32768 to 32767.
	/// </summary>
	public Int16 stageNumber;

	//==========================================================
	public PacketCSRqCareerSelectStage() {}

	public PacketCSRqCareerSelectStage( Int16 p_stageNumber ) 
	{
		this.stageNumber = p_stageNumber;
	}

	//==========================================================
	public PacketCSRqCareerSelectStage( PacketCSRqCareerSelectStage p_PacketCSRqCareerSelectStage ) {
		stageNumber = p_PacketCSRqCareerSelectStage.stageNumber;
	}

	//==========================================================
	public Object Clone() {
		// The only field is a value type, so this shallow copy is independent of the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( stageNumber );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		stageNumber = src.ReadInt16();
	}
}
