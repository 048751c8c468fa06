/// <summary>
/// Returns a 16-bit result code followed by a list of KMRecommendPlayerInfo records, framed as a
/// 32-bit count and then each record's own encoding. Decoding reads the code and checks the count
/// with ReadLength. It then builds a new record for each slot and has it read from the same stream.
/// </summary>
public class PacketCSRsRecommendFriendList {
	public short retCode; // 성공?
	public AldaRo.KMRecommendPlayerInfo[] RecommendFriendArray;

	public PacketCSRsRecommendFriendList() {
	}
	public PacketCSRsRecommendFriendList( short p_retCode, AldaRo.KMRecommendPlayerInfo[] p_RecommendFriendArray ) {
		retCode = p_retCode;
		RecommendFriendArray = new AldaRo.KMRecommendPlayerInfo[ p_RecommendFriendArray.Length ];
		for ( int i = 0; i < p_RecommendFriendArray.Length; ++i ) {
			// Each record is deep-copied, so the packet doesn't share entries with the caller's
			// array.
			RecommendFriendArray[ i ] = new AldaRo.KMRecommendPlayerInfo( p_RecommendFriendArray[ i ] );
		}
	}
	public PacketCSRsRecommendFriendList( PacketCSRsRecommendFriendList p_PacketCSRsRecommendFriendList ) {
		retCode = p_PacketCSRsRecommendFriendList.retCode;
		RecommendFriendArray = new AldaRo.KMRecommendPlayerInfo[ p_PacketCSRsRecommendFriendList.RecommendFriendArray.Length ];
		for ( int i = 0; i < p_PacketCSRsRecommendFriendList.RecommendFriendArray.Length; ++i ) {
			RecommendFriendArray[ i ] = new AldaRo.KMRecommendPlayerInfo( p_PacketCSRsRecommendFriendList.RecommendFriendArray[ i ] );
		}
	}

	/// <summary>
	/// Unlike the copy constructors, this shares RecommendFriendArray with the clone.
	/// </summary>
	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode ); // 성공?
		output.Write( RecommendFriendArray.Length ); // KMRecommendPlayerInfo[]
		for ( int i = 0; i < RecommendFriendArray.Length; ++i ) {
			// Filling a null slot with a default record keeps the written count and the record
			// bytes in step.
			if ( RecommendFriendArray[ i ] == null ) {
				RecommendFriendArray[ i ] = new AldaRo.KMRecommendPlayerInfo();
			}
			RecommendFriendArray[ i ].StreamEncoding( output ); // KMRecommendPlayerInfo
		}
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt16(); // 성공?
		int RecommendFriendArray_Length = ReadLength( src, 1 ); // KMRecommendPlayerInfo[]
		RecommendFriendArray = new AldaRo.KMRecommendPlayerInfo[ RecommendFriendArray_Length ];
		for ( int i = 0; i < RecommendFriendArray.Length; ++i ) {
			RecommendFriendArray[ i ] = new AldaRo.KMRecommendPlayerInfo();
			RecommendFriendArray[ i ].StreamDecoding( src ); // KMRecommendPlayerInfo
		}
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		// elementSize is 1 here, so a count of 50 with only 30 bytes left on a seekable stream is
		// refused.
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
