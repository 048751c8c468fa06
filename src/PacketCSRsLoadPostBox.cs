/*
 * Carries the contents of an opened post box: a 2-byte status code and a list of posts. Each post
 * encodes and decodes itself after a 4-byte count. With zero posts the packet is just 2 + 4 = 6
 * bytes, and the posts array is empty rather than null after decoding.
 */
using System.IO;


/// <summary>
/// 우편함 열기
/// </summary>
public class PacketCSRsLoadPostBox
{
    public short retCode;		// 성공 : 0 , 그외 에러코드
    public AldaRo.KMPost[] posts;


	public PacketCSRsLoadPostBox()
	{
	}

    public PacketCSRsLoadPostBox(short p_retCode , AldaRo.KMPost[] p_posts)
	{
		retCode          = p_retCode;
		// Each post is rebuilt into a new array, so neither the array nor its posts are the
		// caller's references.
		posts            = new AldaRo.KMPost[p_posts.Length];
		for(int i=0; i<p_posts.Length; i++)
		{
			posts[i] = new AldaRo.KMPost(p_posts[i]);
		}
	}

	public PacketCSRsLoadPostBox(PacketCSRsLoadPostBox p_PacketCSRsLoadPostBox)
	{
		retCode = p_PacketCSRsLoadPostBox.retCode;
		posts = new AldaRo.KMPost[p_PacketCSRsLoadPostBox.posts.Length];
		for(int i=0; i<p_PacketCSRsLoadPostBox.posts.Length; i++)
		{
			posts[i] = new AldaRo.KMPost(p_PacketCSRsLoadPostBox.posts[i]);
		}
	}


    /// <summary>
    /// The clone is shallow and shares the posts array and post objects with this packet.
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

		output.Write(posts.Length);
		for(int i=0; i<posts.Length; i++)
		{
			// A null post is replaced in place by a default one, so the block count always matches
			// the written length.
			if(posts[i] == null)
			{
		        posts[i] = new AldaRo.KMPost();
			}
			posts[i].StreamEncoding(output);
		}
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt16();

		// A negative count throws at allocation. An oversized count runs the reader past the end
		// of the data.
		int posts_COUNT = src.ReadInt32();
		posts = new AldaRo.KMPost[posts_COUNT];
		for(int i=0; i<posts.Length; i++)
		{
			posts[i] = new AldaRo.KMPost();
			posts[i].StreamDecoding(src);
		}
	}

}
