using System.IO;


/// <summary>
/// 우편함 열기
/// </summary>
public class PacketCSRqLoadPostBox
{

	/// <summary>
	/// This request has no fields. Encoding writes nothing and decoding reads nothing, so the body
	/// is empty.
	/// </summary>
	public PacketCSRqLoadPostBox()
	{
	}

	public PacketCSRqLoadPostBox(PacketCSRqLoadPostBox p_PacketCSRqLoadPostBox)
	{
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
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
	}

}
