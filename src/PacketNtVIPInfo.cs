/*
 * Carries VIPGrade (1 byte), VIPPoint (4-byte float) and vipUpgrade (4-byte int), written and read
 * in that order for a fixed 9-byte body.
 */
using System;
using System.IO;
using AldaRo;
public class PacketNtVIPInfo {
	/// <summary>
	/// Unsigned byte, so grades range from 0 to 255.
	/// </summary>
	public Byte VIPGrade;
	public float VIPPoint;
	public Int32 vipUpgrade;

	//==========================================================
	public PacketNtVIPInfo() {}

	public PacketNtVIPInfo( Byte p_VIPGrade, float p_VIPPoint, Int32 p_vipUpgrade ) 
	{
		this.VIPGrade = p_VIPGrade;
		this.VIPPoint = p_VIPPoint;
		this.vipUpgrade = p_vipUpgrade;
	}

	//==========================================================
	public PacketNtVIPInfo( PacketNtVIPInfo p_PacketNtVIPInfo ) {
		VIPGrade = p_PacketNtVIPInfo.VIPGrade;
		VIPPoint = p_PacketNtVIPInfo.VIPPoint;
		vipUpgrade = p_PacketNtVIPInfo.vipUpgrade;
	}

	//==========================================================
	public Object Clone() {
		// All fields are value types, so the clone is independent.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( VIPGrade );
		// Written as a 4-byte IEEE single; ReadSingle restores the same bits, so the value
		// round-trips exactly.
		output.Write( VIPPoint );
		output.Write( vipUpgrade );
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		VIPGrade = src.ReadByte();
		VIPPoint = src.ReadSingle();
		vipUpgrade = src.ReadInt32();
	}
}
