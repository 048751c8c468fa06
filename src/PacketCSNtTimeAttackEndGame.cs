/*
 * Wraps an array of per-entry result records and encodes it as a 32-bit count followed by each
 * record's own encoding. Decoding reverses this into a newly built array. The copy constructors
 * deep-copy every record, whereas Clone's MemberwiseClone leaves the clone sharing the same array
 * and records.
 */
using System.Collections.Generic;
using System.IO;

public class PacketCSNtTimeAttackEndGame{
	public AldaRo.KMTimeAttackResult[] ResultArray;

	public PacketCSNtTimeAttackEndGame()
	{
	}

	/// <summary>
	/// p_ResultArray must be non-null, since its Length is read. Each record is copied through its
	/// copy constructor, so the packet does not alias the caller's records.
	/// </summary>
	public PacketCSNtTimeAttackEndGame(AldaRo.KMTimeAttackResult[] p_ResultArray)
	{
		ResultArray = new AldaRo.KMTimeAttackResult[p_ResultArray.Length];
		for(int iArrIdx=0; iArrIdx<p_ResultArray.Length; iArrIdx++){
			ResultArray[iArrIdx] = new AldaRo.KMTimeAttackResult(p_ResultArray[iArrIdx]);
		}
	}

	public PacketCSNtTimeAttackEndGame(PacketCSNtTimeAttackEndGame p_PacketCSNtTimeAttackEndGame)
	{
		ResultArray = new AldaRo.KMTimeAttackResult[p_PacketCSNtTimeAttackEndGame.ResultArray.Length];
		for(int iArrIdx=0; iArrIdx<p_PacketCSNtTimeAttackEndGame.ResultArray.Length; iArrIdx++){
			ResultArray[iArrIdx] = new AldaRo.KMTimeAttackResult(p_PacketCSNtTimeAttackEndGame.ResultArray[iArrIdx]);
		}
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}
	
    public void StreamEncoding(BinaryWriter output)
    {
		output.Write(ResultArray.Length);
		for(int iArrIdx=0; iArrIdx<ResultArray.Length; iArrIdx++){
			// A null entry is swapped for a default record in place, so the written count matches
			// the number of records that actually follow.
			if (ResultArray[iArrIdx] == null) { ResultArray[iArrIdx] = new AldaRo.KMTimeAttackResult(); }
			ResultArray[iArrIdx].StreamEncoding(output);
		}
    }

    public void StreamDecoding(BinaryReader src)
    {
		int lenResultArray = src.ReadInt32();
		// A negative count is rejected as end of stream before any record is read or any list is
		// built. A count of zero yields an empty array.
		if (lenResultArray < 0) { throw new EndOfStreamException(); }
		List<AldaRo.KMTimeAttackResult> listResultArray = new List<AldaRo.KMTimeAttackResult>();
		for(int iArrIdx=0; iArrIdx<lenResultArray; iArrIdx++){
			AldaRo.KMTimeAttackResult result = new AldaRo.KMTimeAttackResult();
			result.StreamDecoding(src);
			listResultArray.Add(result);
		}
		ResultArray = listResultArray.ToArray();
    }
}
