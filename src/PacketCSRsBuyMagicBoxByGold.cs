/*
 * Carries the outcome of opening a magic box with gold: a status code, reward item ids, an open
 * price and a gold-open counter. The ids are sent as a 4-byte count and then 4-byte values,
 * followed by the two ints. Two rewards give 2 + 4 + 8 + 4 + 4 = 22 bytes.
 */
using System.IO;


/// <summary>
/// 마법상자 뽑기-골드
/// </summary>
public class PacketCSRsBuyMagicBoxByGold
{
    public short retCode;
    public int[] _rewardItemID;
    public int openPrice;
    public int countOpenByGold;


	public PacketCSRsBuyMagicBoxByGold()
	{
	}

    public PacketCSRsBuyMagicBoxByGold(short p_retCode , int[] p__rewardItemID , int p_openPrice , int p_countOpenByGold)
	{
		retCode           = p_retCode;
		// The ids are copied element by element into a new array, so this packet does not share
		// the caller's array.
		_rewardItemID     = new int[p__rewardItemID.Length];
		for(int i=0; i<p__rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p__rewardItemID[i];
		}
		openPrice         = p_openPrice;
		countOpenByGold   = p_countOpenByGold;
	}

	public PacketCSRsBuyMagicBoxByGold(PacketCSRsBuyMagicBoxByGold p_PacketCSRsBuyMagicBoxByGold)
	{
		retCode = p_PacketCSRsBuyMagicBoxByGold.retCode;
		_rewardItemID = new int[p_PacketCSRsBuyMagicBoxByGold._rewardItemID.Length];
		for(int i=0; i<p_PacketCSRsBuyMagicBoxByGold._rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p_PacketCSRsBuyMagicBoxByGold._rewardItemID[i];
		}
		openPrice = p_PacketCSRsBuyMagicBoxByGold.openPrice;
		countOpenByGold = p_PacketCSRsBuyMagicBoxByGold.countOpenByGold;
	}


    /// <summary>
    /// Shallow: the clone refers to the same reward id array as this packet.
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

		// Requires a non-null array, which the parameterless constructor does not provide. The
		// count precedes the ids so decoding knows how many to read.
		output.Write(_rewardItemID.Length);
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			output.Write(_rewardItemID[i]);
		}
		output.Write(openPrice);
		output.Write(countOpenByGold);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();

		// A negative count throws at allocation. A count larger than the data left throws once the
		// reader runs out, leaving the later fields unset.
		int _rewardItemID_COUNT = src.ReadInt32();
		_rewardItemID = new int[_rewardItemID_COUNT];
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			_rewardItemID[i] = src.ReadInt32();
		}
		openPrice = src.ReadInt32();
		countOpenByGold = src.ReadInt32();
	}

}
