using System.IO;


/// <summary>
/// 마법상자 뽑기
/// </summary>
public class PacketCSRqBuyMagicBox
{
    /// <summary>
    /// BinaryWriter writes a bool as one byte. ReadBoolean treats any non-zero byte as true.
    /// </summary>
    public bool IsOneMoreOpen;	// 한번만 뽑는지 여부


	public PacketCSRqBuyMagicBox()
	{
	}

    public PacketCSRqBuyMagicBox(bool p_IsOneMoreOpen)
	{
		IsOneMoreOpen = p_IsOneMoreOpen;
	}

	public PacketCSRqBuyMagicBox(PacketCSRqBuyMagicBox p_PacketCSRqBuyMagicBox)
	{
		IsOneMoreOpen = p_PacketCSRqBuyMagicBox.IsOneMoreOpen;
	}


    /// <summary>
    /// A shallow copy is enough because the only field is a value type.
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
		output.Write(IsOneMoreOpen);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		IsOneMoreOpen = src.ReadBoolean();
	}

}
