/*
 * Serializes a response made of a 16-bit retCode and two arrays, stageInfo and DailyStageList,
 * each written as a 32-bit count followed by its elements' own encodings. StreamDecoding must read
 * in the same order: retCode, then the stageInfo count and elements, then the DailyStageList count
 * and elements. The second count sits right after the last stageInfo element. The copy
 * constructors duplicate each element, while Clone shares both arrays.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsCareerEpisodeMap {
	public Int16 retCode;
	public AldaRo.KMCareerStageInfo[] stageInfo;
	public AldaRo.KMDailyStageInfo[] DailyStageList;

	//==========================================================
	public PacketCSRsCareerEpisodeMap() {}

	/// <summary>
	/// Both arrays must be non-null; each element goes through its type's copy constructor, so the
	/// packet owns separate element objects.
	/// </summary>
	public PacketCSRsCareerEpisodeMap( Int16 p_retCode, AldaRo.KMCareerStageInfo[] p_stageInfo, AldaRo.KMDailyStageInfo[] p_DailyStageList ) 
	{
		this.retCode = p_retCode;
		this.stageInfo = new AldaRo.KMCareerStageInfo[p_stageInfo.Length];
		for( int i = 0 ; i < p_stageInfo.Length ; ++i )
			this.stageInfo[i] = new AldaRo.KMCareerStageInfo( p_stageInfo[i] );
		this.DailyStageList = new AldaRo.KMDailyStageInfo[p_DailyStageList.Length];
		for( int i = 0 ; i < p_DailyStageList.Length ; ++i )
			this.DailyStageList[i] = new AldaRo.KMDailyStageInfo( p_DailyStageList[i] );
	}

	//==========================================================
	public PacketCSRsCareerEpisodeMap( PacketCSRsCareerEpisodeMap p_PacketCSRsCareerEpisodeMap ) {
		retCode = p_PacketCSRsCareerEpisodeMap.retCode;
		stageInfo = new AldaRo.KMCareerStageInfo[p_PacketCSRsCareerEpisodeMap.stageInfo.Length];
		for( int i = 0 ; i < p_PacketCSRsCareerEpisodeMap.stageInfo.Length ; ++i )
			stageInfo[i] = new AldaRo.KMCareerStageInfo( p_PacketCSRsCareerEpisodeMap.stageInfo[i] );
		DailyStageList = new AldaRo.KMDailyStageInfo[p_PacketCSRsCareerEpisodeMap.DailyStageList.Length];
		for( int i = 0 ; i < p_PacketCSRsCareerEpisodeMap.DailyStageList.Length ; ++i )
			DailyStageList[i] = new AldaRo.KMDailyStageInfo( p_PacketCSRsCareerEpisodeMap.DailyStageList[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow copy: the clone and the original point at the same two arrays.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		output.Write( stageInfo.Length );
		for( int i = 0 ; i < stageInfo.Length ; ++i ) {
			// Null slots are replaced with default elements, which modifies this packet, so every
			// counted element has bytes on the wire.
			if( stageInfo[i] == null )
				stageInfo[i] = new AldaRo.KMCareerStageInfo();
			
			stageInfo[i].StreamEncoding( output );
		}
		// Written only after every stageInfo element, which is exactly where the decoder looks for
		// it.
		output.Write( DailyStageList.Length );
		for( int i = 0 ; i < DailyStageList.Length ; ++i ) {
			if( DailyStageList[i] == null )
				DailyStageList[i] = new AldaRo.KMDailyStageInfo();
			
			DailyStageList[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		Int32 stageInfoSize = src.ReadInt32();
		// A negative count throws before any element is read; 0 produces an empty array.
		if( stageInfoSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMCareerStageInfo> stageInfoList = new List<AldaRo.KMCareerStageInfo>();
		for( int i = 0 ; i < stageInfoSize ; ++i ) {
			AldaRo.KMCareerStageInfo item = new AldaRo.KMCareerStageInfo();
			item.StreamDecoding( src );
			stageInfoList.Add( item );
		}
		stageInfo = stageInfoList.ToArray();
		// Example: with 2 stage entries, this count is read right after the second entry's bytes,
		// so any change in how an element encodes shifts where this count is found.
		Int32 DailyStageListSize = src.ReadInt32();
		if( DailyStageListSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMDailyStageInfo> DailyStageItems = new List<AldaRo.KMDailyStageInfo>();
		for( int i = 0 ; i < DailyStageListSize ; ++i ) {
			AldaRo.KMDailyStageInfo item = new AldaRo.KMDailyStageInfo();
			item.StreamDecoding( src );
			DailyStageItems.Add( item );
		}
		// Like stageInfo, an empty list becomes an empty array, never null.
		DailyStageList = DailyStageItems.ToArray();
	}
}
