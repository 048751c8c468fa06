/*
 * Carries the result of taking a paint attachment out of a post: a status code and post id, then a
 * nested item that serializes itself. The layout is the same as the item-attachment result, and
 * the item's own encoder and decoder define the trailing bytes.
 */
using System.IO;


/// <summary>
/// 우편 첨부물-페인트 받기 결과
/// </summary>
public class PacketCSNotiPostGetAttachmentPaint
{
    public short retCode;		// 성공 : 0 , 그외 에러코드
    public long postUid;
    public AldaRo.KMUserItem item;


	public PacketCSNotiPostGetAttachmentPaint()
	{
	}

    public PacketCSNotiPostGetAttachmentPaint(short p_retCode , long p_postUid , AldaRo.KMUserItem p_item)
	{
		retCode        = p_retCode;
		postUid        = p_postUid;
		// Keeps a new item object built from the argument, not the caller's reference.
		item           = new AldaRo.KMUserItem(p_item);
	}

	public PacketCSNotiPostGetAttachmentPaint(PacketCSNotiPostGetAttachmentPaint p_PacketCSNotiPostGetAttachmentPaint)
	{
		retCode = p_PacketCSNotiPostGetAttachmentPaint.retCode;
		postUid = p_PacketCSNotiPostGetAttachmentPaint.postUid;
		item = new AldaRo.KMUserItem(p_PacketCSNotiPostGetAttachmentPaint.item);
	}


    /// <summary>
    /// The shallow clone shares the same item object with this packet, unlike the copy constructor.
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

		// Writing a default item in place of null keeps the decoder in step, because it always
		// reads an item block. This also leaves the field set afterwards.
		if(item == null)
		{
	        item = new AldaRo.KMUserItem();
		}
		item.StreamEncoding(output);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		postUid = src.ReadInt64();

		item = new AldaRo.KMUserItem();
		item.StreamDecoding(src);
	}

}
