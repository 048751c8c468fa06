/// <summary>
/// Carries a list of item IDs as a 32-bit count followed by that many 32-bit ints, so an empty list
/// costs four bytes. Decoding validates the count with ReadLength before allocating the array.
/// </summary>
public class PacketCSNtNewItemBookList {
	public int[] ItemIDArray;

	public PacketCSNtNewItemBookList() {
	}
	public PacketCSNtNewItemBookList( int[] p_ItemIDArray ) {
		ItemIDArray = new int[ p_ItemIDArray.Length ];
		for ( int i = 0; i < p_ItemIDArray.Length; ++i ) {
			ItemIDArray[ i ] = p_ItemIDArray[ i ];
		}
	}
	public PacketCSNtNewItemBookList( PacketCSNtNewItemBookList p_PacketCSNtNewItemBookList ) {
		ItemIDArray = new int[ p_PacketCSNtNewItemBookList.ItemIDArray.Length ];
		for ( int i = 0; i < p_PacketCSNtNewItemBookList.ItemIDArray.Length; ++i ) {
			ItemIDArray[ i ] = p_PacketCSNtNewItemBookList.ItemIDArray[ i ];
		}
	}

	public object Clone() {
		return MemberwiseClone();
	}

	/// <summary>
	/// ItemIDArray must be non-null here; an instance built with the parameterless constructor and
	/// never filled throws on .Length.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( ItemIDArray.Length ); // int[]
		for ( int i = 0; i < ItemIDArray.Length; ++i ) {
			output.Write( ItemIDArray[ i ] );
		}
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		int ItemIDArray_Length = ReadLength( src, sizeof( int ) ); // int[]
		ItemIDArray = new int[ ItemIDArray_Length ];
		for ( int i = 0; i < ItemIDArray.Length; ++i ) {
			ItemIDArray[ i ] = src.ReadInt32();
		}
	}

	private static int ReadLength( System.IO.BinaryReader src, int elementSize ) {
		int length = src.ReadInt32();
		System.IO.Stream stream = src.BaseStream;
		// On a non-seekable stream the remaining length is unknown, so only the negative check
		// applies.
		if ( length < 0 || ( stream.CanSeek && length > ( stream.Length - stream.Position ) / elementSize ) ) {
			throw new System.IO.InvalidDataException();
		}
		return length;
	}
}
