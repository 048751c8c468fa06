/*
 * Carries a gacha result: a status code, the gacha type, the drawn items, a total gauge point and
 * three per-level draw counts. Unlike most packets here, retCode is a 4-byte int, so the body
 * starts with 4 + 4 bytes. The items follow as a 4-byte count, then each item's self-defined
 * block, then four 4-byte ints. Encoder and decoder must keep this exact order, because a width or
 * order mismatch shifts everything after it.
 */
using System.IO;


/// <summary>
/// 가챠 응답
/// </summary>
public class PacketCSRsGacha
{
    public int retCode;
    public int GachaType;	// 가챠 타입
    public AldaRo.KMBuyItemInfo[] GachaItemArray;
    public int GuagePoint;	// 가챠뽑기 게이지 포인트 (총합)
    public int OneLevelGachaCount;	// 1단계 가챠 횟수
    public int TwoLevelGachaCount;	// 2단계 가챠 횟수
    public int TriLevelGachaCount;	// 3단계 가챠 횟수


	public PacketCSRsGacha()
	{
	}

    public PacketCSRsGacha(int p_retCode , int p_GachaType , AldaRo.KMBuyItemInfo[] p_GachaItemArray , int p_GuagePoint , int p_OneLevelGachaCount , int p_TwoLevelGachaCount , int p_TriLevelGachaCount)
	{
		retCode            = p_retCode;
		GachaType          = p_GachaType;
		// Each element is rebuilt through its copy constructor into a new array, so neither the
		// array nor its item objects are the caller's references.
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

	public PacketCSRsGacha(PacketCSRsGacha p_PacketCSRsGacha)
	{
		retCode = p_PacketCSRsGacha.retCode;
		GachaType = p_PacketCSRsGacha.GachaType;
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_PacketCSRsGacha.GachaItemArray.Length];
		for(int i=0; i<p_PacketCSRsGacha.GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsGacha.GachaItemArray[i]);
		}
		GuagePoint = p_PacketCSRsGacha.GuagePoint;
		OneLevelGachaCount = p_PacketCSRsGacha.OneLevelGachaCount;
		TwoLevelGachaCount = p_PacketCSRsGacha.TwoLevelGachaCount;
		TriLevelGachaCount = p_PacketCSRsGacha.TriLevelGachaCount;
	}


    /// <summary>
    /// Unlike the copy constructor, the shallow clone shares both the item array and the item
    /// objects with this packet.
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
		output.Write(GachaType);

		// The array itself must be non-null, since its Length is read here. The parameterless
		// constructor leaves it null.
		output.Write(GachaItemArray.Length);
		for(int i=0; i<GachaItemArray.Length; i++)
		{
			// A null slot is filled with a default item before writing so the stream holds exactly
			// the number of blocks the count announced. This changes the array in place.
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
		retCode = src.ReadInt32();
		GachaType = src.ReadInt32();

		// A negative count throws at allocation. Each slot gets a fresh item that reads its own
		// bytes, so the four trailing ints are read only after every item.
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
