using System.IO;


/// <summary>
/// 가챠뽑기 게이지 포인트
/// </summary>
public class PacketCsRqGachaGuagePoint
{

	/// <summary>
	/// This request has no fields. Encoding writes nothing and decoding reads nothing, so the body
	/// is empty.
	/// </summary>
	public PacketCsRqGachaGuagePoint()
	{
	}

	public PacketCsRqGachaGuagePoint(PacketCsRqGachaGuagePoint p_PacketCsRqGachaGuagePoint)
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
