using System.IO;


/// <summary>
/// 마법상자 뽑기-실버
/// </summary>
public class PacketCSRqBuyMagicBoxBySilver
{
    /// <summary>
    /// This field is one byte on the wire, the same layout as the gold and point variants. Any
    /// non-zero byte decodes as true.
    /// </summary>
    public bool IsOneMoreOpen;	// 한번만 뽑는지 여부


	public PacketCSRqBuyMagicBoxBySilver()
	{
	}

    public PacketCSRqBuyMagicBoxBySilver(bool p_IsOneMoreOpen)
	{
		IsOneMoreOpen = p_IsOneMoreOpen;
	}

	public PacketCSRqBuyMagicBoxBySilver(PacketCSRqBuyMagicBoxBySilver p_PacketCSRqBuyMagicBoxBySilver)
	{
		IsOneMoreOpen = p_PacketCSRqBuyMagicBoxBySilver.IsOneMoreOpen;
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
