/*
 * Carries the outcome of opening a magic box with silver. It has the same wire layout as the gold
 * variant: a 2-byte status, a 4-byte id count, the 4-byte ids, then the open price and a
 * silver-open counter. With one reward the packet is 2 + 4 + 4 + 4 + 4 = 18 bytes, and both sides
 * must keep that field order.
 */
using System.IO;


/// <summary>
/// 마법상자 뽑기-실버
/// </summary>
public class PacketCSRsBuyMagicBoxBySilver
{
    public short retCode;
    public int[] _rewardItemID;
    public int openPrice;
    public int countOpenBySilver;


	public PacketCSRsBuyMagicBoxBySilver()
	{
	}

    public PacketCSRsBuyMagicBoxBySilver(short p_retCode , int[] p__rewardItemID , int p_openPrice , int p_countOpenBySilver)
	{
		retCode           = p_retCode;
		// Allocates a new array and copies each id, so the caller's array stays separate from this
		// packet.
		_rewardItemID     = new int[p__rewardItemID.Length];
		for(int i=0; i<p__rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p__rewardItemID[i];
		}
		openPrice         = p_openPrice;
		countOpenBySilver = p_countOpenBySilver;
	}

	public PacketCSRsBuyMagicBoxBySilver(PacketCSRsBuyMagicBoxBySilver p_PacketCSRsBuyMagicBoxBySilver)
	{
		retCode = p_PacketCSRsBuyMagicBoxBySilver.retCode;
		_rewardItemID = new int[p_PacketCSRsBuyMagicBoxBySilver._rewardItemID.Length];
		for(int i=0; i<p_PacketCSRsBuyMagicBoxBySilver._rewardItemID.Length; i++)
		{
			_rewardItemID[i] = p_PacketCSRsBuyMagicBoxBySilver._rewardItemID[i];
		}
		openPrice = p_PacketCSRsBuyMagicBoxBySilver.openPrice;
		countOpenBySilver = p_PacketCSRsBuyMagicBoxBySilver.countOpenBySilver;
	}


    /// <summary>
    /// MemberwiseClone shares the reward id array between the clone and this packet.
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

		// The length prefix is written first, and the decoder uses it to size the array. A null
		// array throws at this line.
		output.Write(_rewardItemID.Length);
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			output.Write(_rewardItemID[i]);
		}
		output.Write(openPrice);
		output.Write(countOpenBySilver);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();

		// The count is trusted as read. A negative value throws on allocation, and too large a
		// value runs the reader past the end.
		int _rewardItemID_COUNT = src.ReadInt32();
		_rewardItemID = new int[_rewardItemID_COUNT];
		for(int i=0; i<_rewardItemID.Length; i++)
		{
			_rewardItemID[i] = src.ReadInt32();
		}
		openPrice = src.ReadInt32();
		countOpenBySilver = src.ReadInt32();
	}

}
