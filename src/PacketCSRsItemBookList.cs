/// <summary>
/// Returns a 16-bit result code and a list of KMItemBook records. After a 32-bit count, each record
/// encodes itself in turn. Decoding creates a fresh record for each slot and lets it read its own
/// bytes, so the list's byte size depends on KMItemBook's format.
/// </summary>
public class PacketCSRsItemBookList {
	public short retCode; // 성공
	public AldaRo.KMItemBook[] ItemBookArray;

	public PacketCSRsItemBookList() {
	}
	public PacketCSRsItemBookList( short p_retCode, AldaRo.KMItemBook[] p_ItemBookArray ) {
		retCode = p_retCode;
		ItemBookArray = new AldaRo.KMItemBook[ p_ItemBookArray.Length ];
		for ( int i = 0; i < p_ItemBookArray.Length; ++i ) {
			// Each element is copied through KMItemBook's copy constructor rather than shared with
			// the caller's array.
			ItemBookArray[ i ] = new AldaRo.KMItemBook( p_ItemBookArray[ i ] );
		}
	}
	public PacketCSRsItemBookList( PacketCSRsItemBookList p_PacketCSRsItemBookList ) {
		retCode = p_PacketCSRsItemBookList.retCode;
		ItemBookArray = new AldaRo.KMItemBook[ p_PacketCSRsItemBookList.ItemBookArray.Length ];
		for ( int i = 0; i < p_PacketCSRsItemBookList.ItemBookArray.Length; ++i ) {
			ItemBookArray[ i ] = new AldaRo.KMItemBook( p_PacketCSRsItemBookList.ItemBookArray[ i ] );
		}
	}

	public object Clone() {
		return MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output ) {
		output.Write( retCode );
		output.Write( ItemBookArray.Length ); // KMItemBook[]
		for ( int i = 0; i < ItemBookArray.Length; ++i ) {
			// A null slot is replaced in place with a default record, so the count already written
			// still matches the records that follow.
			if ( ItemBookArray[ i ] == null ) {
				ItemBookArray[ i ] = new AldaRo.KMItemBook();
			}
			ItemBookArray[ i ].StreamEncoding( output ); // KMItemBook
		}
	}
	public void StreamDecoding( System.IO.BinaryReader src ) {
		retCode = src.ReadInt16(); // 성공
		// Passes 1 as the element size, so on a seekable stream the count can be no larger than
		// the number of bytes left.
		int ItemBookArray_Length = ReadLength( src, 1 ); // KMItemBook[]
		ItemBookArray = new AldaRo.KMItemBook[ ItemBookArray_Length ];
		for ( int i = 0; i < ItemBookArray.Length; ++i ) {
			ItemBookArray[ i ] = new AldaRo.KMItemBook();
			ItemBookArray[ i ].StreamDecoding( src ); // KMItemBook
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
