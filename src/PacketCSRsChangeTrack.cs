/*
 * Carries a track id and an array of KMTimeAttackRecord. Encoding writes the id, the record count
 * and each record's own encoding. Decoding reads them back in that order, checking the count
 * through ReadLength before allocating.
 */
using System;
using System.IO;
using AldaRo;

public class PacketCSRsChangeTrack
{	
	public Int32 trackId;
	public KMTimeAttackRecord[] RecordArray;

	public PacketCSRsChangeTrack() {}
	public PacketCSRsChangeTrack(Int32 p_trackId, KMTimeAttackRecord[] p_RecordArray)
	{
		trackId = p_trackId;
		RecordArray = new KMTimeAttackRecord[p_RecordArray.Length];
		for (int i = 0; i < p_RecordArray.Length; i++)
		{
			// Each record goes through KMTimeAttackRecord's copy constructor into a new array, so
			// the caller's array is not kept.
			RecordArray[i] = new KMTimeAttackRecord(p_RecordArray[i]);
		}
	}

	public PacketCSRsChangeTrack(PacketCSRsChangeTrack p_PacketCSRsChangeTrack)
	{
		trackId = p_PacketCSRsChangeTrack.trackId;
		RecordArray = new KMTimeAttackRecord[p_PacketCSRsChangeTrack.RecordArray.Length];
		for (int i = 0; i < p_PacketCSRsChangeTrack.RecordArray.Length; i++)
		{
			RecordArray[i] = new KMTimeAttackRecord(p_PacketCSRsChangeTrack.RecordArray[i]);
		}
	}

	public object Clone()
	{
		// MemberwiseClone shares RecordArray with the original, unlike both constructors, which
		// allocate a new array.
		return this.MemberwiseClone();
	}

	
	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(trackId);
		output.Write(RecordArray.Length);
		for (int i = 0; i < RecordArray.Length; i++){
			// A null record is replaced in place with a default KMTimeAttackRecord, keeping the
			// written count equal to the number of encoded entries.
			if ( RecordArray[i] == null )
				RecordArray[i] = new KMTimeAttackRecord();
			RecordArray[i].StreamEncoding(output);
		}
	}
	public void StreamDecoding(BinaryReader src)
	{
		trackId = src.ReadInt32();
		// A negative count, or on a seekable stream one larger than the bytes left, throws
		// EndOfStreamException before any array is allocated.
		Int32 RecordArrayLength = ReadLength(src, 1); 
		RecordArray = new KMTimeAttackRecord[RecordArrayLength];
		for (int i = 0; i < RecordArray.Length; i++){
			RecordArray[i] = new KMTimeAttackRecord();
			RecordArray[i].StreamDecoding(src);
		}
	}

	private static Int32 ReadLength(BinaryReader src, long elementSize)
	{
		Int32 length = src.ReadInt32();
		Stream stream = src.BaseStream;
		if (length < 0 || (stream.CanSeek && length > (stream.Length - stream.Position) / elementSize))
			throw new EndOfStreamException();
		return length;
	}
}
