using System.IO;


/// <summary>
/// 우편 첨부물 받기
/// </summary>
public class PacketCSRqPostGetAttachment
{
    /// <summary>
    /// postUid is written as 8 bytes by Write(long) and read back with ReadInt64, so the body is
    /// always 8 bytes.
    /// </summary>
    public long postUid;


	public PacketCSRqPostGetAttachment()
	{
	}

    public PacketCSRqPostGetAttachment(long p_postUid)
	{
		postUid        = p_postUid;
	}

	public PacketCSRqPostGetAttachment(PacketCSRqPostGetAttachment p_PacketCSRqPostGetAttachment)
	{
		postUid = p_PacketCSRqPostGetAttachment.postUid;
	}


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
		output.Write(postUid);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		postUid = src.ReadInt64();
	}

}
