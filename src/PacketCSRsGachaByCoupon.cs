/*
 * Carries the result of a coupon gacha: a 4-byte status code and the drawn items. The items are a
 * 4-byte count followed by one self-encoded block per item. No gauge or level counters follow, so
 * the packet ends right after the last item.
 */
using System.IO;


/// <summary>
/// 가챠 응답-Coupon
/// </summary>
public class PacketCSRsGachaByCoupon
{
    public int retCode;
    public AldaRo.KMBuyItemInfo[] GachaItemArray;


	public PacketCSRsGachaByCoupon()
	{
	}

    public PacketCSRsGachaByCoupon(int p_retCode , AldaRo.KMBuyItemInfo[] p_GachaItemArray)
	{
		retCode        = p_retCode;
		// Builds a new array of new item objects from the argument. A null argument array throws
		// on its Length.
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_GachaItemArray.Length];
		for(int i=0; i<p_GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_GachaItemArray[i]);
		}
	}

	public PacketCSRsGachaByCoupon(PacketCSRsGachaByCoupon p_PacketCSRsGachaByCoupon)
	{
		retCode = p_PacketCSRsGachaByCoupon.retCode;
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_PacketCSRsGachaByCoupon.GachaItemArray.Length];
		for(int i=0; i<p_PacketCSRsGachaByCoupon.GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsGachaByCoupon.GachaItemArray[i]);
		}
	}


    /// <summary>
    /// The clone is shallow and shares the item array and its elements with this packet.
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

		// The count is written before the items, and the decoder relies on it to know when to stop
		// reading item blocks.
		output.Write(GachaItemArray.Length);
		for(int i=0; i<GachaItemArray.Length; i++)
		{
			// A null element is replaced in place by a default item, keeping the item count and
			// the written blocks equal.
			if(GachaItemArray[i] == null)
			{
		        GachaItemArray[i] = new AldaRo.KMBuyItemInfo();
			}
			GachaItemArray[i].StreamEncoding(output);
		}
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt32();

		// A negative count throws on allocation, and a count beyond the available data ends in an
		// end-of-stream exception part way through.
		int GachaItemArray_COUNT = src.ReadInt32();
		GachaItemArray = new AldaRo.KMBuyItemInfo[GachaItemArray_COUNT];
		for(int i=0; i<GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo();
			GachaItemArray[i].StreamDecoding(src);
		}
	}

}
