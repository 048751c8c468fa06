/*
 * Carries the current gacha gauge state: a 2-byte status code, the total gauge point and three
 * per-level draw counts. All fields are fixed width, so every packet is 2 + 4 × 4 = 18 bytes, read
 * back in the same order it was written.
 */
using System.IO;


/// <summary>
/// 가챠뽑기 게이지 포인트
/// </summary>
public class PacketCsRsGachaGuagePoint
{
    public short retCode;
    public int GuagePoint;	// 가챠뽑기 게이지 포인트 (총합)
    public int OneLevelGachaCount;	// 1단계 가챠 횟수
    public int TwoLevelGachaCount;	// 2단계 가챠 횟수
    public int TriLevelGachaCount;	// 3단계 가챠 횟수


	public PacketCsRsGachaGuagePoint()
	{
	}

    /// <summary>
    /// All five values are plain copies, and no object is shared with the arguments.
    /// </summary>
    public PacketCsRsGachaGuagePoint(short p_retCode , int p_GuagePoint , int p_OneLevelGachaCount , int p_TwoLevelGachaCount , int p_TriLevelGachaCount)
	{
		retCode            = p_retCode;
		GuagePoint         = p_GuagePoint;
		OneLevelGachaCount = p_OneLevelGachaCount;
		TwoLevelGachaCount = p_TwoLevelGachaCount;
		TriLevelGachaCount = p_TriLevelGachaCount;
	}

	public PacketCsRsGachaGuagePoint(PacketCsRsGachaGuagePoint p_PacketCsRsGachaGuagePoint)
	{
		retCode = p_PacketCsRsGachaGuagePoint.retCode;
		GuagePoint = p_PacketCsRsGachaGuagePoint.GuagePoint;
		OneLevelGachaCount = p_PacketCsRsGachaGuagePoint.OneLevelGachaCount;
		TwoLevelGachaCount = p_PacketCsRsGachaGuagePoint.TwoLevelGachaCount;
		TriLevelGachaCount = p_PacketCsRsGachaGuagePoint.TriLevelGachaCount;
	}


    /// <summary>
    /// The class has only value fields, so the shallow clone is fully independent of this instance.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }


	/// <summary>
	/// 인코딩하는 함수
	/// </summary>
	/// <param name="output">출력스트림</param>
	public void StreamEncoding(BinaryWriter output)
	{
		// The field order here must match the reads in StreamDecoding. Swapping any two counters
		// would silently exchange their values on the other side.
		output.Write(retCode);
		output.Write(GuagePoint);
		output.Write(OneLevelGachaCount);
		output.Write(TwoLevelGachaCount);
		output.Write(TriLevelGachaCount);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		// The status is read as a 2-byte short. Reading it as an int would take the first two
		// bytes of GuagePoint and shift every later field.
		retCode = src.ReadInt16();
		GuagePoint = src.ReadInt32();
		OneLevelGachaCount = src.ReadInt32();
		TwoLevelGachaCount = src.ReadInt32();
		TriLevelGachaCount = src.ReadInt32();
	}

}
