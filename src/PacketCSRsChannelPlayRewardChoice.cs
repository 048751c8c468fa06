/*
 * Serializes a response holding a 16-bit retCode and an array of product items, sent as a 32-bit
 * count followed by each item's own encoding. Decoding reads retCode first, then the count, then
 * creates that many default items and lets each one decode itself in order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsChannelPlayRewardChoice {
	public Int16 retCode;
	public AldaRo.KMProductItem[] RewardCandidateArray;

	//==========================================================
	public PacketCSRsChannelPlayRewardChoice() {}

	public PacketCSRsChannelPlayRewardChoice( Int16 p_retCode, AldaRo.KMProductItem[] p_RewardCandidateArray ) 
	{
		this.retCode = p_retCode;
		// Both constructors give the packet its own item objects via the item copy constructor;
		// the source array must be non-null.
		this.RewardCandidateArray = new AldaRo.KMProductItem[p_RewardCandidateArray.Length];
		for( int i = 0 ; i < p_RewardCandidateArray.Length ; ++i )
			this.RewardCandidateArray[i] = new AldaRo.KMProductItem( p_RewardCandidateArray[i] );
	}

	//==========================================================
	public PacketCSRsChannelPlayRewardChoice( PacketCSRsChannelPlayRewardChoice p_PacketCSRsChannelPlayRewardChoice ) {
		retCode = p_PacketCSRsChannelPlayRewardChoice.retCode;
		RewardCandidateArray = new AldaRo.KMProductItem[p_PacketCSRsChannelPlayRewardChoice.RewardCandidateArray.Length];
		for( int i = 0 ; i < p_PacketCSRsChannelPlayRewardChoice.RewardCandidateArray.Length ; ++i )
			RewardCandidateArray[i] = new AldaRo.KMProductItem( p_PacketCSRsChannelPlayRewardChoice.RewardCandidateArray[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: RewardCandidateArray is shared with the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( retCode );
		// Example: three candidates write retCode, then the value 3 as four bytes, then the three
		// item encodings back to back.
		output.Write( RewardCandidateArray.Length );
		for( int i = 0 ; i < RewardCandidateArray.Length ; ++i ) {
			// A null candidate is replaced in place with a default item, so the written count and
			// elements agree.
			if( RewardCandidateArray[i] == null )
				RewardCandidateArray[i] = new AldaRo.KMProductItem();
			
			RewardCandidateArray[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		retCode = src.ReadInt16();
		Int32 RewardCandidateArraySize = src.ReadInt32();
		// Rejects negative counts; zero gives an empty array, never null.
		if( RewardCandidateArraySize < 0 )
			throw new OverflowException();
		List<AldaRo.KMProductItem> RewardCandidateList = new List<AldaRo.KMProductItem>();
		for( int i = 0 ; i < RewardCandidateArraySize ; ++i ) {
			AldaRo.KMProductItem item = new AldaRo.KMProductItem();
			item.StreamDecoding( src );
			RewardCandidateList.Add( item );
		}
		RewardCandidateArray = RewardCandidateList.ToArray();
	}
}
