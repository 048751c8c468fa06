/// <summary>
/// Carries only a list of KMMissionInfo records, framed as a 32-bit count followed by each record's
/// own encoding. Decoding checks the count, allocates the array, then has a new record read itself
/// for each slot, so the stream must hold the records back to back.
/// </summary>
public class PakcetCSNtUpdateMissionList {
	public AldaRo.KMMissionInfo[] MissionInfoArray;

	public PakcetCSNtUpdateMissionList() {
	}
	public PakcetCSNtUpdateMissionList( AldaRo.KMMissionInfo[] p_MissionInfoArray ) {
		// Each record is deep-copied, so changes to the caller's records don't show up in this
		// packet.
		MissionInfoArray = new AldaRo.KMMissionInfo[ p_MissionInfoArray.Length ];
		for ( int i = 0; i < p_MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo( p_MissionInfoArray[ i ] );
		}
	}
	public PakcetCSNtUpdateMissionList( PakcetCSNtUpdateMissionList p_PakcetCSNtUpdateMissionList ) {
		MissionInfoArray = new AldaRo.KMMissionInfo[ p_PakcetCSNtUpdateMissionList.MissionInfoArray.Length ];
		for ( int i = 0; i < p_PakcetCSNtUpdateMissionList.MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo( p_PakcetCSNtUpdateMissionList.MissionInfoArray[ i ] );
		}
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( MissionInfoArray.Length ); // KMMissionInfo[]
		for ( int i = 0; i < MissionInfoArray.Length; ++i ) {
			// Null slots are filled with defaults written back into the array, so the count still
			// matches the records sent.
			if ( MissionInfoArray[ i ] == null ) {
				MissionInfoArray[ i ] = new AldaRo.KMMissionInfo();
			}
			MissionInfoArray[ i ].StreamEncoding( output ); // KMMissionInfo
		}
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		int MissionInfoArray_Length = ReadLength( src, 1 ); // KMMissionInfo[]
		MissionInfoArray = new AldaRo.KMMissionInfo[ MissionInfoArray_Length ];
		for ( int i = 0; i < MissionInfoArray.Length; ++i ) {
			MissionInfoArray[ i ] = new AldaRo.KMMissionInfo();
			MissionInfoArray[ i ].StreamDecoding( src ); // KMMissionInfo
		}
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		// With 0 bytes left on a seekable stream, only a count of 0 passes.
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
