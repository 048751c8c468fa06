/*
 * Carries a gacha gauge bonus: a 2-byte status code, a 1-byte bill type, the awarded items, the
 * total gauge point and three per-level draw counts. The header is 2 + 1 bytes, unlike the 4 + 4
 * header of the plain gacha result, so the two cannot be decoded with each other's reader. Items
 * go as a 4-byte count and self-encoded blocks, then four 4-byte ints. The encoder and decoder
 * must write and read fields in this same order and width.
 */
using System.IO;


/// <summary>
/// 가챠 게이지 보상
/// </summary>
public class PacketCSRsGachaGuageBonus
{
    public short retCode;
    public byte  BillType;
    public AldaRo.KMBuyItemInfo[] GachaItemArray;
    public int GuagePoint;	// 가챠뽑기 게이지 포인트 (총합)
    public int OneLevelGachaCount;	// 1단계 가챠 횟수
    public int TwoLevelGachaCount;	// 2단계 가챠 횟수
    public int TriLevelGachaCount;	// 3단계 가챠 횟수


	public PacketCSRsGachaGuageBonus()
	{
	}

    public PacketCSRsGachaGuageBonus(short p_retCode , byte p_BillType , AldaRo.KMBuyItemInfo[] p_GachaItemArray , int p_GuagePoint , int p_OneLevelGachaCount , int p_TwoLevelGachaCount , int p_TriLevelGachaCount)
	{
		retCode            = p_retCode;
		BillType           = p_BillType;
		// Copies each item through its copy constructor into a new array, so the packet holds none
		// of the caller's objects. A null array throws here.
		GachaItemArray     = new AldaRo.KMBuyItemInfo[p_GachaItemArray.Length];
		for(int i=0; i<p_GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_GachaItemArray[i]);
		}
		GuagePoint         = p_GuagePoint;
		OneLevelGachaCount = p_OneLevelGachaCount;
		TwoLevelGachaCount = p_TwoLevelGachaCount;
		TriLevelGachaCount = p_TriLevelGachaCount;
	}

	public PacketCSRsGachaGuageBonus(PacketCSRsGachaGuageBonus p_PacketCSRsGachaGuageBonus)
	{
		retCode = p_PacketCSRsGachaGuageBonus.retCode;
		BillType = p_PacketCSRsGachaGuageBonus.BillType;
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_PacketCSRsGachaGuageBonus.GachaItemArray.Length];
		for(int i=0; i<p_PacketCSRsGachaGuageBonus.GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsGachaGuageBonus.GachaItemArray[i]);
		}
		GuagePoint = p_PacketCSRsGachaGuageBonus.GuagePoint;
		OneLevelGachaCount = p_PacketCSRsGachaGuageBonus.OneLevelGachaCount;
		TwoLevelGachaCount = p_PacketCSRsGachaGuageBonus.TwoLevelGachaCount;
		TriLevelGachaCount = p_PacketCSRsGachaGuageBonus.TriLevelGachaCount;
	}


    /// <summary>
    /// MemberwiseClone leaves the clone sharing the item array and the items themselves.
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
		output.Write(retCode);
		output.Write(BillType);

		// The array must exist before encoding, and the parameterless constructor does not create
		// it.
		output.Write(GachaItemArray.Length);
		for(int i=0; i<GachaItemArray.Length; i++)
		{
			// Null slots are filled with default items in place so the number of blocks written
			// matches the count.
			if(GachaItemArray[i] == null)
			{
		        GachaItemArray[i] = new AldaRo.KMBuyItemInfo();
			}
			GachaItemArray[i].StreamEncoding(output);
		}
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
		retCode = src.ReadInt16();
		BillType = src.ReadByte();

		// The count drives allocation. A negative count throws, and every item block is read
		// before the four trailing counters.
		int GachaItemArray_COUNT = src.ReadInt32();
		GachaItemArray = new AldaRo.KMBuyItemInfo[GachaItemArray_COUNT];
		for(int i=0; i<GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo();
			GachaItemArray[i].StreamDecoding(src);
		}
		GuagePoint = src.ReadInt32();
		OneLevelGachaCount = src.ReadInt32();
		TwoLevelGachaCount = src.ReadInt32();
		TriLevelGachaCount = src.ReadInt32();
	}

}
