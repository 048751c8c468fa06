/*
 * Carries the result of taking an item attachment out of a post: a status code and post id, then a
 * nested item that writes and reads its own bytes. The item's encoder and decoder decide the rest
 * of the layout, so both ends must agree on that item format.
 */
using System.IO;


/// <summary>
/// 우편 첨부물-아이템 받기 결과
/// </summary>
public class PacketCSNotiPostGetAttachmentItem
{
    public short retCode;		// 성공 : 0 , 그외 에러코드
    public long postUid;
    public AldaRo.KMUserItem item;


	public PacketCSNotiPostGetAttachmentItem()
	{
	}

    public PacketCSNotiPostGetAttachmentItem(short p_retCode , long p_postUid , AldaRo.KMUserItem p_item)
	{
		retCode        = p_retCode;
		postUid        = p_postUid;
		// Stores a new item object built from the argument instead of keeping the caller's
		// reference.
		item           = new AldaRo.KMUserItem(p_item);
	}

	public PacketCSNotiPostGetAttachmentItem(PacketCSNotiPostGetAttachmentItem p_PacketCSNotiPostGetAttachmentItem)
	{
		retCode = p_PacketCSNotiPostGetAttachmentItem.retCode;
		postUid = p_PacketCSNotiPostGetAttachmentItem.postUid;
		item = new AldaRo.KMUserItem(p_PacketCSNotiPostGetAttachmentItem.item);
	}


    /// <summary>
    /// MemberwiseClone is shallow: the clone shares this packet's item object, while the copy
    /// constructor builds a new one.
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

		// A null item is swapped for a default one before writing. The stream therefore always
		// holds an item block, and the field stays non-null afterwards.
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
