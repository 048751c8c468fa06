using System.IO;


/// <summary>
/// 확률형 아이템 뽑기 횟수 초기화
/// </summary>
public class PacketCSRqResetMagicBoxOpenCount
{

	/// <summary>
	/// This request carries no fields, so both encoding and decoding touch zero bytes of the
	/// stream.
	/// </summary>
	public PacketCSRqResetMagicBoxOpenCount()
	{
	}

	public PacketCSRqResetMagicBoxOpenCount(PacketCSRqResetMagicBoxOpenCount p_PacketCSRqResetMagicBoxOpenCount)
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
