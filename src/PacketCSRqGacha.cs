using System.IO;


/// <summary>
/// 가챠 요청
/// </summary>
public class PacketCSRqGacha
{
    /// <summary>
    /// GachaType is written as a 4-byte Int32, so the request body is always exactly 4 bytes.
    /// </summary>
    public int GachaType;	// 가챠 타입


	public PacketCSRqGacha()
	{
	}

    public PacketCSRqGacha(int p_GachaType)
	{
		GachaType  = p_GachaType;
	}

	public PacketCSRqGacha(PacketCSRqGacha p_PacketCSRqGacha)
	{
		GachaType = p_PacketCSRqGacha.GachaType;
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
		output.Write(GachaType);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		GachaType = src.ReadInt32();
	}

}
