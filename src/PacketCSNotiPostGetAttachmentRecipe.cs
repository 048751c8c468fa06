/*
 * Carries the result of taking a recipe attachment out of a post: a status code and post id, then
 * a nested product item that encodes and decodes itself. Fields are written and read in the same
 * order, and the product item's own format fixes the length of its trailing block.
 */
using System.IO;


/// <summary>
/// 우편 첨부물-레시피 받기 결과
/// </summary>
public class PacketCSNotiPostGetAttachmentRecipe
{
    public short retCode;		// 성공 : 0 , 그외 에러코드
    public long postUid;
    public AldaRo.KMProductItem recipeItem;


	public PacketCSNotiPostGetAttachmentRecipe()
	{
	}

    public PacketCSNotiPostGetAttachmentRecipe(short p_retCode , long p_postUid , AldaRo.KMProductItem p_recipeItem)
	{
		retCode        = p_retCode;
		postUid        = p_postUid;
		// Builds a fresh product item from the argument rather than storing the caller's
		// reference.
		recipeItem     = new AldaRo.KMProductItem(p_recipeItem);
	}

	public PacketCSNotiPostGetAttachmentRecipe(PacketCSNotiPostGetAttachmentRecipe p_PacketCSNotiPostGetAttachmentRecipe)
	{
		retCode = p_PacketCSNotiPostGetAttachmentRecipe.retCode;
		postUid = p_PacketCSNotiPostGetAttachmentRecipe.postUid;
		recipeItem = new AldaRo.KMProductItem(p_PacketCSNotiPostGetAttachmentRecipe.recipeItem);
	}


    /// <summary>
    /// MemberwiseClone is shallow, so the clone and this packet point at the same recipe item
    /// object.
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

		// A null recipe item is replaced by a default one before writing, because the decoder
		// always expects one item block after the post id.
		if(recipeItem == null)
		{
	        recipeItem = new AldaRo.KMProductItem();
		}
		recipeItem.StreamEncoding(output);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();
		postUid = src.ReadInt64();

		recipeItem = new AldaRo.KMProductItem();
		recipeItem.StreamDecoding(src);
	}

}
