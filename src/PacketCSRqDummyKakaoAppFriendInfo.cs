/*
 * Holds an array of friend digests and converts it to and from a length-prefixed binary form.
 * StreamEncoding writes a 32-bit element count followed by each element's own encoding, and
 * StreamDecoding reads the count and rebuilds that many elements in order. The copy constructors
 * copy each element individually, while Clone copies only the array reference.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRqDummyKakaoAppFriendInfo {
	public AldaRo.KMSocialFriendDigest[] appFriendInfo;

	//==========================================================
	public PacketCSRqDummyKakaoAppFriendInfo() {}

	public PacketCSRqDummyKakaoAppFriendInfo( AldaRo.KMSocialFriendDigest[] p_appFriendInfo ) 
	{
		// p_appFriendInfo must be non-null; each element goes through KMSocialFriendDigest's copy
		// constructor, so the packet does not share element objects with the caller's array.
		this.appFriendInfo = new AldaRo.KMSocialFriendDigest[p_appFriendInfo.Length];
		for( int i = 0 ; i < p_appFriendInfo.Length ; ++i )
			this.appFriendInfo[i] = new AldaRo.KMSocialFriendDigest( p_appFriendInfo[i] );
	}

	//==========================================================
	public PacketCSRqDummyKakaoAppFriendInfo( PacketCSRqDummyKakaoAppFriendInfo p_PacketCSRqDummyKakaoAppFriendInfo ) {
		appFriendInfo = new AldaRo.KMSocialFriendDigest[p_PacketCSRqDummyKakaoAppFriendInfo.appFriendInfo.Length];
		for( int i = 0 ; i < p_PacketCSRqDummyKakaoAppFriendInfo.appFriendInfo.Length ; ++i )
			appFriendInfo[i] = new AldaRo.KMSocialFriendDigest( p_PacketCSRqDummyKakaoAppFriendInfo.appFriendInfo[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: the clone shares the same appFriendInfo array, so replacing an element through
		// either object is visible in both; use the copy constructor for an independent copy.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( appFriendInfo.Length );
		for( int i = 0 ; i < appFriendInfo.Length ; ++i ) {
			// A null slot is filled with a default element before writing. Encoding therefore
			// changes this packet's array, and the decoder never meets a missing element.
			if( appFriendInfo[i] == null )
				appFriendInfo[i] = new AldaRo.KMSocialFriendDigest();
			
			appFriendInfo[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		Int32 appFriendInfoSize = src.ReadInt32();
		// A negative count throws before any element is read; a count of 0 yields an empty array
		// rather than null.
		if( appFriendInfoSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMSocialFriendDigest> appFriendInfoList = new List<AldaRo.KMSocialFriendDigest>();
		for( int i = 0 ; i < appFriendInfoSize ; ++i ) {
			AldaRo.KMSocialFriendDigest item = new AldaRo.KMSocialFriendDigest();
			item.StreamDecoding( src );
			appFriendInfoList.Add( item );
		}
		appFriendInfo = appFriendInfoList.ToArray();
	}
}
