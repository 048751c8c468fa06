using System.IO;


/// <summary>
/// 가챠 요청-Coupon
/// </summary>
public class PacketCSRqGachaByCoupon
{
    /// <summary>
    /// CouponItemID is encoded as a 4-byte Int32, so the request body is always 4 bytes. The value
    /// is not checked here.
    /// </summary>
    public int CouponItemID;	// 쿠폰 ItemID


	public PacketCSRqGachaByCoupon()
	{
	}

    public PacketCSRqGachaByCoupon(int p_CouponItemID)
	{
		CouponItemID = p_CouponItemID;
	}

	public PacketCSRqGachaByCoupon(PacketCSRqGachaByCoupon p_PacketCSRqGachaByCoupon)
	{
		CouponItemID = p_PacketCSRqGachaByCoupon.CouponItemID;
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
		output.Write(CouponItemID);
	}

	/// <summary>
	/// 디코딩하는 함수
	/// </summary>
	/// <param name="src">입력스트림</param>
	public void StreamDecoding(BinaryReader src)
	{
		CouponItemID = src.ReadInt32();
	}

}
