/// <summary>
/// Returns a 32-bit result code and two lists: mission infos, then mission reward infos. Each list
/// is framed as a 32-bit count followed by the records encoding themselves. Decoding reads in that
/// same order, so the second count is only found after every mission info has consumed its bytes.
/// ReadLength checks both counts before either array is allocated.
/// </summary>
public class PacketCSRsMissionList {
	public int retCode;
	public AldaRo.KMMissionInfo[] MissionInfoArray;
	public AldaRo.KMMissionRewardInfo[] MissionRewardInfoArray;

	public PacketCSRsMissionList() {
	}
	public PacketCSRsMissionList( int p_retCode, AldaRo.KMMissionInfo[] p_MissionInfoArray, AldaRo.KMMissionRewardInfo[] p_MissionRewardInfoArray ) {
		retCode = p_retCode;
		// Both arrays are rebuilt with per-element copy constructors, so the packet owns its
		// records; a null array argument throws on .Length.
		MissionInfoArray = new AldaRo.KMMissionInfo[ p_MissionInfoArray.Length ];
		for ( int i = 0; i < p_MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo( p_MissionInfoArray[ i ] );
		}
		MissionRewardInfoArray = new AldaRo.KMMissionRewardInfo[ p_MissionRewardInfoArray.Length ];
		for ( int i = 0; i < p_MissionRewardInfoArray.Length; ++i ) {
			MissionRewardInfoArray[ i ] = new AldaRo.KMMissionRewardInfo( p_MissionRewardInfoArray[ i ] );
		}
	}
	public PacketCSRsMissionList( PacketCSRsMissionList p_PacketCSRsMissionList ) {
		retCode = p_PacketCSRsMissionList.retCode;
		MissionInfoArray = new AldaRo.KMMissionInfo[ p_PacketCSRsMissionList.MissionInfoArray.Length ];
		for ( int i = 0; i < p_PacketCSRsMissionList.MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo( p_PacketCSRsMissionList.MissionInfoArray[ i ] );
		}
		MissionRewardInfoArray = new AldaRo.KMMissionRewardInfo[ p_PacketCSRsMissionList.MissionRewardInfoArray.Length ];
		for ( int i = 0; i < p_PacketCSRsMissionList.MissionRewardInfoArray.Length; ++i ) {
			MissionRewardInfoArray[ i ] = new AldaRo.KMMissionRewardInfo( p_PacketCSRsMissionList.MissionRewardInfoArray[ i ] );
		}
	}

	/// <summary>
	/// Shallow: the clone shares both arrays, and the records in them, with this instance.
	/// </summary>
	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode );
		output.Write( MissionInfoArray.Length ); // KMMissionInfo[]
		for ( int i = 0; i < MissionInfoArray.Length; ++i ) {
			// A null slot gets a default record, written back into the array, so every counted
			// position produces bytes.
			if ( MissionInfoArray[ i ] == null ) {
				MissionInfoArray[ i ] = new AldaRo.KMMissionInfo();
			}
			MissionInfoArray[ i ].StreamEncoding( output ); // KMMissionInfo
		}
		// This count is written only after all mission infos, which is why decoding must finish
		// the first loop before it can read it.
		output.Write( MissionRewardInfoArray.Length ); // KMMissionRewardInfo[]
		for ( int i = 0; i < MissionRewardInfoArray.Length; ++i ) {
			if ( MissionRewardInfoArray[ i ] == null ) {
				MissionRewardInfoArray[ i ] = new AldaRo.KMMissionRewardInfo();
			}
			MissionRewardInfoArray[ i ].StreamEncoding( output ); // KMMissionRewardInfo
		}
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt32();
		int MissionInfoArray_Length = ReadLength( src, 1 ); // KMMissionInfo[]
		MissionInfoArray = new AldaRo.KMMissionInfo[ MissionInfoArray_Length ];
		for ( int i = 0; i < MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo();
			MissionInfoArray[ i ].StreamDecoding( src ); // KMMissionInfo
		}
		// This bound is checked against what remains after the first list; for example, 20 bytes
		// left allows a count of at most 20.
		int MissionRewardInfoArray_Length = ReadLength( src, 1 ); // KMMissionRewardInfo[]
		MissionRewardInfoArray = new AldaRo.KMMissionRewardInfo[ MissionRewardInfoArray_Length ];
		for ( int i = 0; i < MissionRewardInfoArray.Length; ++i ) {
			MissionRewardInfoArray[ i ] = new AldaRo.KMMissionRewardInfo();
			MissionRewardInfoArray[ i ].StreamDecoding( src ); // KMMissionRewardInfo
		}
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
