using System.IO;


/// <summary>
/// 확률형 아이템 뽑기 횟수 초기화
/// </summary>
public class PacketCSRsResetMagicBoxOpenCount
{

	/// <summary>
	/// This response has no fields. The body is empty and decoding consumes nothing from the
	/// stream.
	/// </summary>
	public PacketCSRsResetMagicBoxOpenCount()
	{
	}

	public PacketCSRsResetMagicBoxOpenCount(PacketCSRsResetMagicBoxOpenCount p_PacketCSRsResetMagicBoxOpenCount)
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
