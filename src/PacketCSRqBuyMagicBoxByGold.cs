using System.IO;


/// <summary>
/// 마법상자 뽑기-골드
/// </summary>
public class PacketCSRqBuyMagicBoxByGold
{
    /// <summary>
    /// This field is one byte on the wire, the same layout as PacketCSRqBuyMagicBox. Any non-zero
    /// byte decodes as true.
    /// </summary>
    public bool IsOneMoreOpen;	// 한번만 뽑는지 여부


	public PacketCSRqBuyMagicBoxByGold()
	{
	}

    public PacketCSRqBuyMagicBoxByGold(bool p_IsOneMoreOpen)
	{
		IsOneMoreOpen = p_IsOneMoreOpen;
	}

	public PacketCSRqBuyMagicBoxByGold(PacketCSRqBuyMagicBoxByGold p_PacketCSRqBuyMagicBoxByGold)
	{
		IsOneMoreOpen = p_PacketCSRqBuyMagicBoxByGold.IsOneMoreOpen;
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
