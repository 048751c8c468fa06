/*
 * Serializes a stage selection response: retCode (2 bytes), trackID and CutSceneID (4 bytes each),
 * then a 32-bit count of race conditions followed by each condition's own encoding. StreamDecoding
 * reads the same sequence back, so the three scalars always occupy the first 10 bytes of the body.
 * The copy constructors copy each condition, while Clone keeps the same array.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsCareerSelectStage {
	public Int16 retCode;
	public Int32 trackID;
	public Int32 CutSceneID;
	public AldaRo.KMCareerRaceCondition[] raceCondition;

	//==========================================================
	public PacketCSRsCareerSelectStage() {}

	public PacketCSRsCareerSelectStage( Int16 p_retCode, Int32 p_trackID, Int32 p_CutSceneID, AldaRo.KMCareerRaceCondition[] p_raceCondition ) 
	{
		this.retCode = p_retCode;
		this.trackID = p_trackID;
		this.CutSceneID = p_CutSceneID;
		// p_raceCondition must be non-null; elements are copied through the condition type's copy
		// constructor.
		this.raceCondition = new AldaRo.KMCareerRaceCondition[p_raceCondition.Length];
		for( int i = 0 ; i < p_raceCondition.Length ; ++i )
			this.raceCondition[i] = new AldaRo.KMCareerRaceCondition( p_raceCondition[i] );
	}

	//==========================================================
	public PacketCSRsCareerSelectStage( PacketCSRsCareerSelectStage p_PacketCSRsCareerSelectStage ) {
		retCode = p_PacketCSRsCareerSelectStage.retCode;
		trackID = p_PacketCSRsCareerSelectStage.trackID;
		CutSceneID = p_PacketCSRsCareerSelectStage.CutSceneID;
		raceCondition = new AldaRo.KMCareerRaceCondition[p_PacketCSRsCareerSelectStage.raceCondition.Length];
		for( int i = 0 ; i < p_PacketCSRsCareerSelectStage.raceCondition.Length ; ++i )
			raceCondition[i] = new AldaRo.KMCareerRaceCondition( p_PacketCSRsCareerSelectStage.raceCondition[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: raceCondition is shared with the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		output.Write( trackID );
		output.Write( CutSceneID );
		output.Write( raceCondition.Length );
		for( int i = 0 ; i < raceCondition.Length ; ++i ) {
			// A null element becomes a default instance in this packet's own array before writing,
			// so the count always matches the number of encoded elements.
			if( raceCondition[i] == null )
				raceCondition[i] = new AldaRo.KMCareerRaceCondition();
			
			raceCondition[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		trackID = src.ReadInt32();
		CutSceneID = src.ReadInt32();
		Int32 raceConditionSize = src.ReadInt32();
		// A negative count throws OverflowException; a zero count leaves an empty array.
		if( raceConditionSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMCareerRaceCondition> raceConditionList = new List<AldaRo.KMCareerRaceCondition>();
		for( int i = 0 ; i < raceConditionSize ; ++i ) {
			AldaRo.KMCareerRaceCondition item = new AldaRo.KMCareerRaceCondition();
			item.StreamDecoding( src );
			raceConditionList.Add( item );
		}
		raceCondition = raceConditionList.ToArray();
	}
}
