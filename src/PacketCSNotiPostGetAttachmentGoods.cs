/*
 * Carries the result of taking a goods attachment out of a post: a status code, the post id, a
 * goods kind and a total amount. The four fields go to and from a binary stream in one fixed order
 * and width, 2 + 8 + 1 + 4 = 15 bytes. The decoder must read the same widths in the same order, or
 * every later field shifts.
 */
using System.IO;


/// <summary>
/// 우편 첨부물-골드) 받기 결과
/// </summary>
public class PacketCSNotiPostGetAttachmentGoods
{
    public short retCode;		// 성공 : 0 , 그외 에러코드
    public long postUid;
    public byte goodsType;
    public int totalAmount;


	public PacketCSNotiPostGetAttachmentGoods()
	{
	}

    public PacketCSNotiPostGetAttachmentGoods(short p_retCode , long p_postUid , byte p_goodsType , int p_totalAmount)
	{
		retCode        = p_retCode;
		postUid        = p_postUid;
		goodsType      = p_goodsType;
		totalAmount    = p_totalAmount;
	}

	public PacketCSNotiPostGetAttachmentGoods(PacketCSNotiPostGetAttachmentGoods p_PacketCSNotiPostGetAttachmentGoods)
	{
		retCode = p_PacketCSNotiPostGetAttachmentGoods.retCode;
		postUid = p_PacketCSNotiPostGetAttachmentGoods.postUid;
		goodsType = p_PacketCSNotiPostGetAttachmentGoods.goodsType;
		totalAmount = p_PacketCSNotiPostGetAttachmentGoods.totalAmount;
	}


    /// <summary>
    /// MemberwiseClone copies all four value fields, so the clone shares no state with this
    /// instance.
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
		output.Write(postUid);
		output.Write(goodsType);
		output.Write(totalAmount);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		postUid = src.ReadInt64();
		goodsType = src.ReadByte();
		totalAmount = src.ReadInt32();
	}

}
