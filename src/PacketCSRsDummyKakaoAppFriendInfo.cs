/*
 * Holds an array of app friend entries and converts it to and from a 32-bit element count followed
 * by each entry's own encoding. Decoding reads the count, then decodes that many
 * default-constructed entries in order. The copy constructors copy entries individually, whereas
 * Clone shares the array.
 */
using System;
using System.IO;
using System.Collections.Generic;
using AldaRo;
public class PacketCSRsDummyKakaoAppFriendInfo {
	public AldaRo.KMAppFriendInfo[] appFriendInfo;

	//==========================================================
	public PacketCSRsDummyKakaoAppFriendInfo() {}

	public PacketCSRsDummyKakaoAppFriendInfo( AldaRo.KMAppFriendInfo[] p_appFriendInfo ) 
	{
		// Requires a non-null array; entries are copied via their copy constructor.
		this.appFriendInfo = new AldaRo.KMAppFriendInfo[p_appFriendInfo.Length];
		for( int i = 0 ; i < p_appFriendInfo.Length ; ++i )
			this.appFriendInfo[i] = new AldaRo.KMAppFriendInfo( p_appFriendInfo[i] );
	}

	//==========================================================
	public PacketCSRsDummyKakaoAppFriendInfo( PacketCSRsDummyKakaoAppFriendInfo p_PacketCSRsDummyKakaoAppFriendInfo ) {
		appFriendInfo = new AldaRo.KMAppFriendInfo[p_PacketCSRsDummyKakaoAppFriendInfo.appFriendInfo.Length];
		for( int i = 0 ; i < p_PacketCSRsDummyKakaoAppFriendInfo.appFriendInfo.Length ; ++i )
			appFriendInfo[i] = new AldaRo.KMAppFriendInfo( p_PacketCSRsDummyKakaoAppFriendInfo.appFriendInfo[i] );
	}

	//==========================================================
	public Object Clone() {
		// Shallow: appFriendInfo is shared with the original.
		return this.MemberwiseClone();
	}

	//==========================================================
	public void StreamEncoding( BinaryWriter output ) {
		output.Write( appFriendInfo.Length );
		for( int i = 0 ; i < appFriendInfo.Length ; ++i ) {
			// Null entries are replaced with default ones in this array, so encoding changes the
			// packet and every counted slot has data.
			if( appFriendInfo[i] == null )
				appFriendInfo[i] = new AldaRo.KMAppFriendInfo();
			
			appFriendInfo[i].StreamEncoding( output );
		}
	}

	//==========================================================
	public void StreamDecoding( BinaryReader src ) {
		Int32 appFriendInfoSize = src.ReadInt32();
		// A negative count throws OverflowException; zero gives an empty array.
		if( appFriendInfoSize < 0 )
			throw new OverflowException();
		List<AldaRo.KMAppFriendInfo> appFriendInfoList = new List<AldaRo.KMAppFriendInfo>();
		for( int i = 0 ; i < appFriendInfoSize ; ++i ) {
			AldaRo.KMAppFriendInfo item = new AldaRo.KMAppFriendInfo();
			item.StreamDecoding( src );
			appFriendInfoList.Add( item );
		}
		appFriendInfo = appFriendInfoList.ToArray();
	}
}
