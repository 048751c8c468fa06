using UnityEngine;
/// <summary>
/// Class : PacketCSRsUpgradePartsSkillByStar
/// </summary>
public class PacketCSRsUpgradePartsSkillByStar
{
	/// <summary>		/// 応答結果		/// </summary>
	public int retCode;
	/// <summary>		/// アップグレードしたいスキルのSkillSlot識別番号		/// </summary>
	public long TargetItemUID;
	/// <summary>		/// スロットの情報		/// </summary>
	public AldaRo.KMSkillInfo SkillInfo;
	/// <summary>		/// 消費するアイテムのID		/// </summary>
	public int ElementItemID;
	/// <summary>		/// 消費するアイテムの数量		/// </summary>
	public int ElementQty;
	/// <summary>		/// PacketCSRsUpgradePartsSkillByStar		/// </summary>
	public PacketCSRsUpgradePartsSkillByStar()
	{
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillByStar
	/// </summary>
	public PacketCSRsUpgradePartsSkillByStar(int p_retCode,
		long p_TargetItemUID,
		AldaRo.KMSkillInfo p_SkillInfo,
		int p_ElementItemID,
		int p_ElementQty)
	{
		// SkillInfo is given a new KMSkillInfo built from the argument. The packet never holds the
		// caller's own reference.
		retCode = p_retCode;
		TargetItemUID = p_TargetItemUID;
		SkillInfo = new AldaRo.KMSkillInfo(
			p_SkillInfo);
		ElementItemID = p_ElementItemID;
		ElementQty = p_ElementQty;
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillByStar
	/// </summary>
	public PacketCSRsUpgradePartsSkillByStar(PacketCSRsUpgradePartsSkillByStar p_PacketCSRsUpgradePartsSkillByStar)
	{
		// The source packet must be non-null, since every field is read from it.
		retCode = p_PacketCSRsUpgradePartsSkillByStar.retCode;
		TargetItemUID = p_PacketCSRsUpgradePartsSkillByStar.TargetItemUID;
		// The copy gets its own SkillInfo object, unlike Clone, which shares it.
		SkillInfo = new AldaRo.KMSkillInfo(p_PacketCSRsUpgradePartsSkillByStar.SkillInfo);
		ElementItemID = p_PacketCSRsUpgradePartsSkillByStar.ElementItemID;
		ElementQty = p_PacketCSRsUpgradePartsSkillByStar.ElementQty;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// MemberwiseClone makes a shallow copy, so the clone shares this packet's SkillInfo
		// object. Use the copy constructor when the clone needs its own SkillInfo. The result is
		// typed object and must be cast back by the caller.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Wire layout is Int32 retCode (4 bytes), Int64 TargetItemUID (8 bytes), the SkillInfo
		// block, then Int32 ElementItemID and Int32 ElementQty. That is 16 bytes plus the
		// SkillInfo block. StreamDecoding reads in exactly this order, so any reorder or type
		// change must be made in both methods.
		output.Write(retCode);
		output.Write(TargetItemUID);
		// A null SkillInfo is replaced by a default instance and stored on the packet. Encoding
		// therefore changes the object, and the stream always carries a SkillInfo block for the
		// decoder to read.
		if (SkillInfo == null) {
			SkillInfo = new AldaRo.KMSkillInfo();
		}
		SkillInfo.StreamEncoding(output);
		output.Write(ElementItemID);
		output.Write(ElementQty);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// If the stream ends early, BinaryReader throws EndOfStreamException. Fields read before
		// that point keep their new values.
		retCode = src.ReadInt32();
		TargetItemUID = src.ReadInt64();
		// A fresh SkillInfo is made on every decode. An object that a shallow clone may share is
		// replaced rather than overwritten.
		SkillInfo = new AldaRo.KMSkillInfo();
		SkillInfo.StreamDecoding(src);
		ElementItemID = src.ReadInt32();
		ElementQty = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRqUpgradePartsSkillImmediately
/// </summary>
public class PacketCSRqUpgradePartsSkillImmediately
{
	/// <summary>		/// アップグレードしたいスキルのSkillSlot識別番号		/// </summary>
	public long ItemUID;
	/// <summary>		/// PacketCSRqUpgradePartsSkillImmediately		/// </summary>
	public PacketCSRqUpgradePartsSkillImmediately()
	{
	}
	/// <summary>
	/// PacketCSRqUpgradePartsSkillImmediately
	/// </summary>
	public PacketCSRqUpgradePartsSkillImmediately(long p_ItemUID)
	{
		ItemUID = p_ItemUID;
	}
	/// <summary>
	/// PacketCSRqUpgradePartsSkillImmediately
	/// </summary>
	public PacketCSRqUpgradePartsSkillImmediately(PacketCSRqUpgradePartsSkillImmediately p_PacketCSRqUpgradePartsSkillImmediately)
	{
		ItemUID = p_PacketCSRqUpgradePartsSkillImmediately.ItemUID;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// The body is a single Int64, 8 bytes.
		output.Write(ItemUID);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Must be read as Int64 to match the 8 bytes written.
		ItemUID = src.ReadInt64();
	}
}
/// <summary>
/// Class : PacketCSRsUpgradePartsSkillImmediately
/// </summary>
public class PacketCSRsUpgradePartsSkillImmediately
{
	/// <summary>		/// 応答結果		/// </summary>
	public int retCode;
	/// <summary>		/// アップグレードしたいスキルのSkillSlot識別番号		/// </summary>
	public long TargetItemUID;
	/// <summary>		/// スロットの情報		/// </summary>
	public AldaRo.KMSkillInfo SkillInfo;
	/// <summary>		/// PacketCSRsUpgradePartsSkillImmediately		/// </summary>
	public PacketCSRsUpgradePartsSkillImmediately()
	{
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillImmediately
	/// </summary>
	public PacketCSRsUpgradePartsSkillImmediately(int p_retCode,
		long p_TargetItemUID,
		AldaRo.KMSkillInfo p_SkillInfo)
	{
		retCode = p_retCode;
		TargetItemUID = p_TargetItemUID;
		SkillInfo = new AldaRo.KMSkillInfo(
			p_SkillInfo);
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillImmediately
	/// </summary>
	public PacketCSRsUpgradePartsSkillImmediately(PacketCSRsUpgradePartsSkillImmediately p_PacketCSRsUpgradePartsSkillImmediately)
	{
		retCode = p_PacketCSRsUpgradePartsSkillImmediately.retCode;
		TargetItemUID = p_PacketCSRsUpgradePartsSkillImmediately.TargetItemUID;
		SkillInfo = new AldaRo.KMSkillInfo(p_PacketCSRsUpgradePartsSkillImmediately.SkillInfo);
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// Shallow copy that shares SkillInfo with the original.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Same layout as the by-star response without the two trailing Int32 fields: 12 bytes plus
		// the SkillInfo block.
		output.Write(retCode);
		output.Write(TargetItemUID);
		// The null substitute is stored on the packet, so the decoder always finds a SkillInfo
		// block.
		if (SkillInfo == null) {
			SkillInfo = new AldaRo.KMSkillInfo();
		}
		SkillInfo.StreamEncoding(output);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Reads must stay in the write order: Int32, Int64, then the SkillInfo block.
		retCode = src.ReadInt32();
		TargetItemUID = src.ReadInt64();
		SkillInfo = new AldaRo.KMSkillInfo();
		SkillInfo.StreamDecoding(src);
	}
}
/// <summary>
/// Class : PacketCSRqUpgradePartsSkillConfirm
/// </summary>
public class PacketCSRqUpgradePartsSkillConfirm
{
	/// <summary>		/// アップグレードが確定するスキルのSkillSlot識別番号		/// </summary>
	public long itemUID;
	/// <summary>		/// PacketCSRqUpgradePartsSkillConfirm		/// </summary>
	public PacketCSRqUpgradePartsSkillConfirm()
	{
	}
	/// <summary>
	/// PacketCSRqUpgradePartsSkillConfirm
	/// </summary>
	public PacketCSRqUpgradePartsSkillConfirm(long p_itemUID)
	{
		itemUID = p_itemUID;
	}
	/// <summary>
	/// PacketCSRqUpgradePartsSkillConfirm
	/// </summary>
	public PacketCSRqUpgradePartsSkillConfirm(PacketCSRqUpgradePartsSkillConfirm p_PacketCSRqUpgradePartsSkillConfirm)
	{
		itemUID = p_PacketCSRqUpgradePartsSkillConfirm.itemUID;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// The body is a single Int64, 8 bytes. The field name starts lowercase here, unlike the
		// Immediately request.
		output.Write(itemUID);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		itemUID = src.ReadInt64();
	}
}
/// <summary>
/// Class : PacketCSRsUpgradePartsSkillConfirm
/// </summary>
public class PacketCSRsUpgradePartsSkillConfirm
{
	/// <summary>		/// 応答結果		/// </summary>
	public int retCode;
	/// <summary>		/// アップグレードが確定するスキルのSkillSlot識別番号		/// </summary>
	public long TargetItemUID;
	/// <summary>		/// 確定時のスロットの情報		/// </summary>
	public AldaRo.KMSkillInfo SkillInfo;
	/// <summary>		/// PacketCSRsUpgradePartsSkillConfirm		/// </summary>
	public PacketCSRsUpgradePartsSkillConfirm()
	{
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillConfirm
	/// </summary>
	public PacketCSRsUpgradePartsSkillConfirm(int p_retCode,
		long p_TargetItemUID,
		AldaRo.KMSkillInfo p_SkillInfo)
	{
		retCode = p_retCode;
		TargetItemUID = p_TargetItemUID;
		SkillInfo = new AldaRo.KMSkillInfo(
			p_SkillInfo);
	}
	/// <summary>
	/// PacketCSRsUpgradePartsSkillConfirm
	/// </summary>
	public PacketCSRsUpgradePartsSkillConfirm(PacketCSRsUpgradePartsSkillConfirm p_PacketCSRsUpgradePartsSkillConfirm)
	{
		retCode = p_PacketCSRsUpgradePartsSkillConfirm.retCode;
		TargetItemUID = p_PacketCSRsUpgradePartsSkillConfirm.TargetItemUID;
		SkillInfo = new AldaRo.KMSkillInfo(p_PacketCSRsUpgradePartsSkillConfirm.SkillInfo);
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// Shallow copy that shares SkillInfo with the original.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Same wire shape as PacketCSRsUpgradePartsSkillImmediately: Int32, Int64, then the
		// SkillInfo block.
		output.Write(retCode);
		output.Write(TargetItemUID);
		// The default instance is kept on the packet after encoding.
		if (SkillInfo == null) {
			SkillInfo = new AldaRo.KMSkillInfo();
		}
		SkillInfo.StreamEncoding(output);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt32();
		TargetItemUID = src.ReadInt64();
		SkillInfo = new AldaRo.KMSkillInfo();
		SkillInfo.StreamDecoding(src);
	}
}
/// <summary>
/// Class : PacketCSRqEnterPaintShop
/// </summary>
public class PacketCSRqEnterPaintShop
{
	/// <summary>		/// PacketCSRqEnterPaintShop		/// </summary>
	public PacketCSRqEnterPaintShop()
	{
	}
	/// <summary>
	/// PacketCSRqEnterPaintShop
	/// </summary>
	public PacketCSRqEnterPaintShop(PacketCSRqEnterPaintShop p_PacketCSRqEnterPaintShop)
	{
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// With no fields, the clone is just another empty instance.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}
/// <summary>
/// Class : PacketCSRsEnterPaintShop
/// </summary>
public class PacketCSRsEnterPaintShop
{
	/// <summary>		/// PacketCSRsEnterPaintShop		/// </summary>
	public PacketCSRsEnterPaintShop()
	{
	}
	/// <summary>
	/// PacketCSRsEnterPaintShop
	/// </summary>
	public PacketCSRsEnterPaintShop(PacketCSRsEnterPaintShop p_PacketCSRsEnterPaintShop)
	{
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// With no fields, the clone is just another empty instance.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}
/// <summary>
/// Class : PacketCSRqGachaPaint
/// </summary>
public class PacketCSRqGachaPaint
{
	/// <summary>		/// 復活ペイントの種類		/// </summary>
	public byte PaintType;
	/// <summary>		/// 支払いの種類		/// </summary>
	public byte SilverBillType;
	/// <summary>		/// クーポンID		/// </summary>
	public int CouponID;
	/// <summary>		/// PacketCSRqGachaPaint		/// </summary>
	public PacketCSRqGachaPaint()
	{
	}
	/// <summary>
	/// PacketCSRqGachaPaint
	/// </summary>
	public PacketCSRqGachaPaint(byte p_PaintType,
		byte p_SilverBillType,
		int p_CouponID)
	{
		PaintType = p_PaintType;
		SilverBillType = p_SilverBillType;
		CouponID = p_CouponID;
	}
	/// <summary>
	/// PacketCSRqGachaPaint
	/// </summary>
	public PacketCSRqGachaPaint(PacketCSRqGachaPaint p_PacketCSRqGachaPaint)
	{
		PaintType = p_PacketCSRqGachaPaint.PaintType;
		SilverBillType = p_PacketCSRqGachaPaint.SilverBillType;
		CouponID = p_PacketCSRqGachaPaint.CouponID;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Fixed 6-byte body: byte, byte, Int32, in that order.
		output.Write(PaintType);
		output.Write(SilverBillType);
		output.Write(CouponID);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Single bytes are read back with ReadByte to match the one-byte writes.
		PaintType = src.ReadByte();
		SilverBillType = src.ReadByte();
		CouponID = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRsGachaPaint
/// </summary>
public class PacketCSRsGachaPaint
{
	/// <summary>		/// 処理結果		/// </summary>
	public short retCode;
	/// <summary>		/// 入手したボディのアイテムのUID [-1]=抽選失敗		/// </summary>
	public long bodyItemUID;
	/// <summary>		/// 入手したペイントのアイテムID [-1]=抽選失敗		/// </summary>
	public int acqurePaintItemID;
	/// <summary>		/// PacketCSRsGachaPaint		/// </summary>
	public PacketCSRsGachaPaint()
	{
	}
	/// <summary>
	/// PacketCSRsGachaPaint
	/// </summary>
	public PacketCSRsGachaPaint(short p_retCode,
		long p_bodyItemUID,
		int p_acqurePaintItemID)
	{
		retCode = p_retCode;
		bodyItemUID = p_bodyItemUID;
		acqurePaintItemID = p_acqurePaintItemID;
	}
	/// <summary>
	/// PacketCSRsGachaPaint
	/// </summary>
	public PacketCSRsGachaPaint(PacketCSRsGachaPaint p_PacketCSRsGachaPaint)
	{
		retCode = p_PacketCSRsGachaPaint.retCode;
		bodyItemUID = p_PacketCSRsGachaPaint.bodyItemUID;
		acqurePaintItemID = p_PacketCSRsGachaPaint.acqurePaintItemID;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Fixed 14-byte body: Int16 retCode (2), Int64 bodyItemUID (8), Int32 acqurePaintItemID
		// (4).
		output.Write(retCode);
		output.Write(bodyItemUID);
		output.Write(acqurePaintItemID);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// retCode is Int16 in this packet, not Int32 as in the skill-upgrade responses. Reading it
		// with the wrong width shifts every later field by two bytes.
		retCode = src.ReadInt16();
		bodyItemUID = src.ReadInt64();
		acqurePaintItemID = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRqBuyPaint
/// </summary>
public class PacketCSRqBuyPaint
{
	/// <summary>		/// 連番		/// </summary>
	public int SerialNumber;
	/// <summary>		/// 購入するペイントのアイテムID		/// </summary>
	public int buyItemID;
	/// <summary>		/// 購入場所のコード		/// </summary>
	public int PurchasingPlace;
	/// <summary>		/// PacketCSRqBuyPaint		/// </summary>
	public PacketCSRqBuyPaint()
	{
	}
	/// <summary>
	/// PacketCSRqBuyPaint
	/// </summary>
	public PacketCSRqBuyPaint(int p_SerialNumber,
		int p_buyItemID,
		int p_PurchasingPlace)
	{
		SerialNumber = p_SerialNumber;
		buyItemID = p_buyItemID;
		PurchasingPlace = p_PurchasingPlace;
	}
	/// <summary>
	/// PacketCSRqBuyPaint
	/// </summary>
	public PacketCSRqBuyPaint(PacketCSRqBuyPaint p_PacketCSRqBuyPaint)
	{
		SerialNumber = p_PacketCSRqBuyPaint.SerialNumber;
		buyItemID = p_PacketCSRqBuyPaint.buyItemID;
		PurchasingPlace = p_PacketCSRqBuyPaint.PurchasingPlace;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Fixed 12-byte body of three Int32 values. The decoder must read them in the same order.
		output.Write(SerialNumber);
		output.Write(buyItemID);
		output.Write(PurchasingPlace);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		SerialNumber = src.ReadInt32();
		buyItemID = src.ReadInt32();
		PurchasingPlace = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRsBuyPaint
/// </summary>
public class PacketCSRsBuyPaint
{
	/// <summary>		/// 処理結果		/// </summary>
	public short retCode;
	/// <summary>		/// 連番		/// </summary>
	public int SerialNumber;
	/// <summary>		/// 購入したペイントのアイテムID		/// </summary>
	public int buyItemID;
	/// <summary>		/// 入手したボディのアイテムのUID		/// </summary>
	public long bodyItemUID;
	/// <summary>		/// 取得したペイントのアイテムID		/// </summary>
	public int acquirePaintItemID;
	/// <summary>		/// PacketCSRsBuyPaint		/// </summary>
	public PacketCSRsBuyPaint()
	{
	}
	/// <summary>
	/// PacketCSRsBuyPaint
	/// </summary>
	public PacketCSRsBuyPaint(short p_retCode,
		int p_SerialNumber,
		int p_buyItemID,
		long p_bodyItemUID,
		int p_acquirePaintItemID)
	{
		retCode = p_retCode;
		SerialNumber = p_SerialNumber;
		buyItemID = p_buyItemID;
		bodyItemUID = p_bodyItemUID;
		acquirePaintItemID = p_acquirePaintItemID;
	}
	/// <summary>
	/// PacketCSRsBuyPaint
	/// </summary>
	public PacketCSRsBuyPaint(PacketCSRsBuyPaint p_PacketCSRsBuyPaint)
	{
		retCode = p_PacketCSRsBuyPaint.retCode;
		SerialNumber = p_PacketCSRsBuyPaint.SerialNumber;
		buyItemID = p_PacketCSRsBuyPaint.buyItemID;
		bodyItemUID = p_PacketCSRsBuyPaint.bodyItemUID;
		acquirePaintItemID = p_PacketCSRsBuyPaint.acquirePaintItemID;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Fixed 22-byte body: Int16 retCode (2), Int32 SerialNumber (4), Int32 buyItemID (4),
		// Int64 bodyItemUID (8), Int32 acquirePaintItemID (4).
		output.Write(retCode);
		output.Write(SerialNumber);
		output.Write(buyItemID);
		output.Write(bodyItemUID);
		output.Write(acquirePaintItemID);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// retCode is read as Int16 to match the 2-byte write.
		retCode = src.ReadInt16();
		SerialNumber = src.ReadInt32();
		buyItemID = src.ReadInt32();
		bodyItemUID = src.ReadInt64();
		acquirePaintItemID = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRqGachaCarParts
/// </summary>
public class PacketCSRqGachaCarParts
{
	/// <summary>		/// 支払い手段の指定		/// </summary>
	public byte billType;
	/// <summary>		/// クーポンを使うならtrue使わないならfalse		/// </summary>
	public bool IsUseCoupon;
	/// <summary>		/// PacketCSRqGachaCarParts		/// </summary>
	public PacketCSRqGachaCarParts()
	{
	}
	/// <summary>
	/// PacketCSRqGachaCarParts
	/// </summary>
	public PacketCSRqGachaCarParts(byte p_billType,
		bool p_IsUseCoupon)
	{
		billType = p_billType;
		IsUseCoupon = p_IsUseCoupon;
	}
	/// <summary>
	/// PacketCSRqGachaCarParts
	/// </summary>
	public PacketCSRqGachaCarParts(PacketCSRqGachaCarParts p_PacketCSRqGachaCarParts)
	{
		billType = p_PacketCSRqGachaCarParts.billType;
		IsUseCoupon = p_PacketCSRqGachaCarParts.IsUseCoupon;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// BinaryWriter writes a bool as one byte, so the body is 2 bytes.
		output.Write(billType);
		output.Write(IsUseCoupon);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		billType = src.ReadByte();
		// ReadBoolean returns true for any nonzero byte, not only 1.
		IsUseCoupon = src.ReadBoolean();
	}
}
/// <summary>
/// Class : PacketCSRsGachaCarParts
/// </summary>
public class PacketCSRsGachaCarParts
{
	/// <summary>		/// 処理結果		/// </summary>
	public short retCode;
	/// <summary>		/// 支払い手段		/// </summary>
	public byte billType;
	/// <summary>		/// ガチャの結果		/// </summary>
	public AldaRo.KMBuyItemInfo[] items;
	/// <summary>		/// PacketCSRsGachaCarParts		/// </summary>
	public PacketCSRsGachaCarParts()
	{
	}
	/// <summary>
	/// PacketCSRsGachaCarParts
	/// </summary>
	public PacketCSRsGachaCarParts(short p_retCode,
		byte p_billType,
		AldaRo.KMBuyItemInfo[] p_items)
	{
		retCode = p_retCode;
		billType = p_billType;
		// p_items must be non-null, or reading Length throws. Each element is passed to the
		// KMBuyItemInfo constructor, so the array holds new instances, not the caller's.
		items = new AldaRo.KMBuyItemInfo[p_items.Length];
		for (int i = 0; i < p_items.Length; i++)
		{
			items[i] = new AldaRo.KMBuyItemInfo(
				p_items[i]);
		}
	}
	/// <summary>
	/// PacketCSRsGachaCarParts
	/// </summary>
	public PacketCSRsGachaCarParts(PacketCSRsGachaCarParts p_PacketCSRsGachaCarParts)
	{
		retCode = p_PacketCSRsGachaCarParts.retCode;
		billType = p_PacketCSRsGachaCarParts.billType;
		// The source packet and its items array must both be non-null.
		items = new AldaRo.KMBuyItemInfo[p_PacketCSRsGachaCarParts.items.Length];
		for (int i = 0; i < p_PacketCSRsGachaCarParts.items.Length; i++)
		{
			items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsGachaCarParts.items[i]);
		}
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		// Shallow clone: the clone and this packet share one items array. Encoding either one
		// replaces null elements in that shared array.
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(billType);
		// The element count goes out as an Int32 prefix, followed by each element's block. For
		// example, 3 items give a 7-byte header (2 + 1 + 4) and then three blocks. items must be
		// non-null here, or reading Length throws NullReferenceException.
		output.Write(items.Length);
		for (int ith = 0; ith < items.Length; ith++) {
			// Null elements are filled in place with default instances. The number of blocks
			// written then always equals the count prefix the decoder relies on.
			if (items[ith] == null) {
				items[ith] = new AldaRo.KMBuyItemInfo();
			}
			items[ith].StreamEncoding(output);
		}
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		billType = src.ReadByte();
		// The count comes straight from the stream. A negative value makes the array allocation
		// throw OverflowException. A large value allocates the full array before any element is
		// read.
		int items_count = src.ReadInt32();
		items = new AldaRo.KMBuyItemInfo[items_count];
		for (int ith = 0; ith < items.Length; ith++) {
			// Each slot gets a new default instance before decoding into it. After a full decode,
			// no element is null.
			items[ith] = new AldaRo.KMBuyItemInfo();
			items[ith].StreamDecoding(src);
		}
	}
}
/// <summary>
/// Class : PacketCSRqGachaCharacter
/// </summary>
public class PacketCSRqGachaCharacter
{
	/// <summary>		/// 支払い方法の指定    0:ガチャ券	 1:ジュエル		/// </summary>
	public byte BillType;
	/// <summary>		/// クーポン使用のオンオフ		/// </summary>
	public bool IsUseCoupon;
	/// <summary>		/// PacketCSRqGachaCharacter		/// </summary>
	public PacketCSRqGachaCharacter()
	{
	}
	/// <summary>
	/// PacketCSRqGachaCharacter
	/// </summary>
	public PacketCSRqGachaCharacter(byte p_BillType,
		bool p_IsUseCoupon)
	{
		BillType = p_BillType;
		IsUseCoupon = p_IsUseCoupon;
	}
	/// <summary>
	/// PacketCSRqGachaCharacter
	/// </summary>
	public PacketCSRqGachaCharacter(PacketCSRqGachaCharacter p_PacketCSRqGachaCharacter)
	{
		BillType = p_PacketCSRqGachaCharacter.BillType;
		IsUseCoupon = p_PacketCSRqGachaCharacter.IsUseCoupon;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Two-byte body: BillType, then IsUseCoupon as one byte.
		output.Write(BillType);
		output.Write(IsUseCoupon);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		BillType = src.ReadByte();
		// Any nonzero byte decodes as true.
		IsUseCoupon = src.ReadBoolean();
	}
}
/// <summary>
/// Class : PacketCSRsGachaCharacter
/// </summary>
public class PacketCSRsGachaCharacter
{
	/// <summary>		/// 応答結果		/// </summary>
	public short retCode;
	/// <summary>		/// 支払い手段		/// </summary>
	public byte BillType;
	/// <summary>		/// ガチャの結果		/// </summary>
	public AldaRo.KMBuyItemInfo[] Items;
	/// <summary>		/// PacketCSRsGachaCharacter		/// </summary>
	public PacketCSRsGachaCharacter()
	{
	}
	/// <summary>
	/// PacketCSRsGachaCharacter
	/// </summary>
	public PacketCSRsGachaCharacter(short p_retCode,
		byte p_BillType,
		AldaRo.KMBuyItemInfo[] p_Items)
	{
		retCode = p_retCode;
		BillType = p_BillType;
		// p_Items must be non-null. Each element goes through the KMBuyItemInfo constructor.
		Items = new AldaRo.KMBuyItemInfo[p_Items.Length];
		for (int i = 0; i < p_Items.Length; i++)
		{
			Items[i] = new AldaRo.KMBuyItemInfo(
				p_Items[i]);
		}
	}
	/// <summary>
	/// PacketCSRsGachaCharacter
	/// </summary>
	public PacketCSRsGachaCharacter(PacketCSRsGachaCharacter p_PacketCSRsGachaCharacter)
	{
		retCode = p_PacketCSRsGachaCharacter.retCode;
		BillType = p_PacketCSRsGachaCharacter.BillType;
		Items = new AldaRo.KMBuyItemInfo[p_PacketCSRsGachaCharacter.Items.Length];
		for (int i = 0; i < p_PacketCSRsGachaCharacter.Items.Length; i++)
		{
			Items[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsGachaCharacter.Items[i]);
		}
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(BillType);
		// Same layout and null-element handling as PacketCSRsGachaCarParts. Items must be non-null
		// before encoding.
		output.Write(Items.Length);
		for (int ith = 0; ith < Items.Length; ith++) {
			if (Items[ith] == null) {
				Items[ith] = new AldaRo.KMBuyItemInfo();
			}
			Items[ith].StreamEncoding(output);
		}
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		BillType = src.ReadByte();
		// A negative count throws OverflowException at allocation, the same as in the car-parts
		// response.
		int Items_count = src.ReadInt32();
		Items = new AldaRo.KMBuyItemInfo[Items_count];
		for (int ith = 0; ith < Items.Length; ith++) {
			Items[ith] = new AldaRo.KMBuyItemInfo();
			Items[ith].StreamDecoding(src);
		}
	}
}
/// <summary>
/// Class : PacketCSRqTotalGacha
/// </summary>
public class PacketCSRqTotalGacha
{
	/// <summary>		/// 支払い手段		/// </summary>
	public byte BillType;
	/// <summary>		/// クーポン使用のオンオフ		/// </summary>
	public bool IsUseCoupon;
	/// <summary>		/// PacketCSRqTotalGacha		/// </summary>
	public PacketCSRqTotalGacha()
	{
	}
	/// <summary>
	/// PacketCSRqTotalGacha
	/// </summary>
	public PacketCSRqTotalGacha(byte p_BillType,
		bool p_IsUseCoupon)
	{
		BillType = p_BillType;
		IsUseCoupon = p_IsUseCoupon;
	}
	/// <summary>
	/// PacketCSRqTotalGacha
	/// </summary>
	public PacketCSRqTotalGacha(PacketCSRqTotalGacha p_PacketCSRqTotalGacha)
	{
		BillType = p_PacketCSRqTotalGacha.BillType;
		IsUseCoupon = p_PacketCSRqTotalGacha.IsUseCoupon;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// Two-byte body with the same layout as the character request.
		output.Write(BillType);
		output.Write(IsUseCoupon);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		BillType = src.ReadByte();
		IsUseCoupon = src.ReadBoolean();
	}
}
/// <summary>
/// Class : PacketCSRsTotalGacha
/// </summary>
public class PacketCSRsTotalGacha
{
	/// <summary>		/// 応答結果		/// </summary>
	public short retCode;
	/// <summary>		/// 支払い手段		/// </summary>
	public byte BillType;
	/// <summary>		/// ガチャの結果		/// </summary>
	public AldaRo.KMBuyItemInfo[] GachaItemArray;
	/// <summary>		/// ガチャゲージのメーターの数値		/// </summary>
	public int GuagePoint;
	/// <summary>		/// レベル１確定をくらった回数		/// </summary>
	public int OneLevelGachaCount;
	/// <summary>		/// レベル２確定をくらった回数		/// </summary>
	public int TwoLevelGachaCount;
	/// <summary>		/// レベル３確定をくらった回数		/// </summary>
	public int TriLevelGachaCount;
	/// <summary>		/// PacketCSRsTotalGacha		/// </summary>
	public PacketCSRsTotalGacha()
	{
	}
	/// <summary>
	/// PacketCSRsTotalGacha
	/// </summary>
	public PacketCSRsTotalGacha(short p_retCode,
		byte p_BillType,
		AldaRo.KMBuyItemInfo[] p_GachaItemArray,
		int p_GuagePoint,
		int p_OneLevelGachaCount,
		int p_TwoLevelGachaCount,
		int p_TriLevelGachaCount)
	{
		retCode = p_retCode;
		BillType = p_BillType;
		// p_GachaItemArray must be non-null, or reading Length throws.
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_GachaItemArray.Length];
		for (int i = 0; i < p_GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(
				p_GachaItemArray[i]);
		}
		GuagePoint = p_GuagePoint;
		OneLevelGachaCount = p_OneLevelGachaCount;
		TwoLevelGachaCount = p_TwoLevelGachaCount;
		TriLevelGachaCount = p_TriLevelGachaCount;
	}
	/// <summary>
	/// PacketCSRsTotalGacha
	/// </summary>
	public PacketCSRsTotalGacha(PacketCSRsTotalGacha p_PacketCSRsTotalGacha)
	{
		retCode = p_PacketCSRsTotalGacha.retCode;
		BillType = p_PacketCSRsTotalGacha.BillType;
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_PacketCSRsTotalGacha.GachaItemArray.Length];
		for (int i = 0; i < p_PacketCSRsTotalGacha.GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsTotalGacha.GachaItemArray[i]);
		}
		GuagePoint = p_PacketCSRsTotalGacha.GuagePoint;
		OneLevelGachaCount = p_PacketCSRsTotalGacha.OneLevelGachaCount;
		TwoLevelGachaCount = p_PacketCSRsTotalGacha.TwoLevelGachaCount;
		TriLevelGachaCount = p_PacketCSRsTotalGacha.TriLevelGachaCount;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(BillType);
		// The four Int32 counters follow the array. The decoder reaches them only after consuming
		// every element block, so element encoding and decoding must agree exactly in size. Header
		// is 7 bytes (2 + 1 + 4), trailer is 16 bytes.
		output.Write(GachaItemArray.Length);
		for (int ith = 0; ith < GachaItemArray.Length; ith++) {
			if (GachaItemArray[ith] == null) {
				GachaItemArray[ith] = new AldaRo.KMBuyItemInfo();
			}
			GachaItemArray[ith].StreamEncoding(output);
		}
		output.Write(GuagePoint);
		output.Write(OneLevelGachaCount);
		output.Write(TwoLevelGachaCount);
		output.Write(TriLevelGachaCount);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		BillType = src.ReadByte();
		int GachaItemArray_count = src.ReadInt32();
		GachaItemArray = new AldaRo.KMBuyItemInfo[GachaItemArray_count];
		for (int ith = 0; ith < GachaItemArray.Length; ith++) {
			GachaItemArray[ith] = new AldaRo.KMBuyItemInfo();
			GachaItemArray[ith].StreamDecoding(src);
		}
		// These four reads must stay after the element loop to match the order StreamEncoding
		// writes them.
		GuagePoint = src.ReadInt32();
		OneLevelGachaCount = src.ReadInt32();
		TwoLevelGachaCount = src.ReadInt32();
		TriLevelGachaCount = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRqTotalGachaTenPull
/// </summary>
public class PacketCSRqTotalGachaTenPull
{
	/// <summary>		/// 支払い手段		/// </summary>
	public byte BillType;
	/// <summary>		/// PacketCSRqTotalGachaTenPull		/// </summary>
	public PacketCSRqTotalGachaTenPull()
	{
	}
	/// <summary>
	/// PacketCSRqTotalGachaTenPull
	/// </summary>
	public PacketCSRqTotalGachaTenPull(byte p_BillType)
	{
		BillType = p_BillType;
	}
	/// <summary>
	/// PacketCSRqTotalGachaTenPull
	/// </summary>
	public PacketCSRqTotalGachaTenPull(PacketCSRqTotalGachaTenPull p_PacketCSRqTotalGachaTenPull)
	{
		BillType = p_PacketCSRqTotalGachaTenPull.BillType;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// The body is a single byte.
		output.Write(BillType);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		BillType = src.ReadByte();
	}
}
/// <summary>
/// Class : PacketCSRsTotalGachaTenPull
/// </summary>
public class PacketCSRsTotalGachaTenPull
{
	/// <summary>		/// 応答結果		/// </summary>
	public short retCode;
	/// <summary>		/// 支払い手段		/// </summary>
	public byte BillType;
	/// <summary>		/// ガチャの結果		/// </summary>
	public AldaRo.KMBuyItemInfo[] GachaItemArray;
	/// <summary>		/// ガチャゲージのメーターの数値		/// </summary>
	public int GuagePoint;
	/// <summary>		/// レベル１確定をくらった回数		/// </summary>
	public int OneLevelGachaCount;
	/// <summary>		/// レベル２確定をくらった回数		/// </summary>
	public int TwoLevelGachaCount;
	/// <summary>		/// レベル３確定をくらった回数		/// </summary>
	public int TriLevelGachaCount;
	/// <summary>		/// PacketCSRsTotalGachaTenPull		/// </summary>
	public PacketCSRsTotalGachaTenPull()
	{
	}
	/// <summary>
	/// PacketCSRsTotalGachaTenPull
	/// </summary>
	public PacketCSRsTotalGachaTenPull(short p_retCode,
		byte p_BillType,
		AldaRo.KMBuyItemInfo[] p_GachaItemArray,
		int p_GuagePoint,
		int p_OneLevelGachaCount,
		int p_TwoLevelGachaCount,
		int p_TriLevelGachaCount)
	{
		retCode = p_retCode;
		BillType = p_BillType;
		// p_GachaItemArray must be non-null, or reading Length throws.
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_GachaItemArray.Length];
		for (int i = 0; i < p_GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(
				p_GachaItemArray[i]);
		}
		GuagePoint = p_GuagePoint;
		OneLevelGachaCount = p_OneLevelGachaCount;
		TwoLevelGachaCount = p_TwoLevelGachaCount;
		TriLevelGachaCount = p_TriLevelGachaCount;
	}
	/// <summary>
	/// PacketCSRsTotalGachaTenPull
	/// </summary>
	public PacketCSRsTotalGachaTenPull(PacketCSRsTotalGachaTenPull p_PacketCSRsTotalGachaTenPull)
	{
		retCode = p_PacketCSRsTotalGachaTenPull.retCode;
		BillType = p_PacketCSRsTotalGachaTenPull.BillType;
		GachaItemArray = new AldaRo.KMBuyItemInfo[p_PacketCSRsTotalGachaTenPull.GachaItemArray.Length];
		for (int i = 0; i < p_PacketCSRsTotalGachaTenPull.GachaItemArray.Length; i++)
		{
			GachaItemArray[i] = new AldaRo.KMBuyItemInfo(p_PacketCSRsTotalGachaTenPull.GachaItemArray[i]);
		}
		GuagePoint = p_PacketCSRsTotalGachaTenPull.GuagePoint;
		OneLevelGachaCount = p_PacketCSRsTotalGachaTenPull.OneLevelGachaCount;
		TwoLevelGachaCount = p_PacketCSRsTotalGachaTenPull.TwoLevelGachaCount;
		TriLevelGachaCount = p_PacketCSRsTotalGachaTenPull.TriLevelGachaCount;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(BillType);
		// Same layout as PacketCSRsTotalGacha. The count prefix is the actual array length, not a
		// fixed number of pulls.
		output.Write(GachaItemArray.Length);
		for (int ith = 0; ith < GachaItemArray.Length; ith++) {
			if (GachaItemArray[ith] == null) {
				GachaItemArray[ith] = new AldaRo.KMBuyItemInfo();
			}
			GachaItemArray[ith].StreamEncoding(output);
		}
		output.Write(GuagePoint);
		output.Write(OneLevelGachaCount);
		output.Write(TwoLevelGachaCount);
		output.Write(TriLevelGachaCount);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Reads mirror StreamEncoding field by field, with the Int16 retCode first.
		retCode = src.ReadInt16();
		BillType = src.ReadByte();
		int GachaItemArray_count = src.ReadInt32();
		GachaItemArray = new AldaRo.KMBuyItemInfo[GachaItemArray_count];
		for (int ith = 0; ith < GachaItemArray.Length; ith++) {
			GachaItemArray[ith] = new AldaRo.KMBuyItemInfo();
			GachaItemArray[ith].StreamDecoding(src);
		}
		GuagePoint = src.ReadInt32();
		OneLevelGachaCount = src.ReadInt32();
		TwoLevelGachaCount = src.ReadInt32();
		TriLevelGachaCount = src.ReadInt32();
	}
}
/// <summary>
/// Class : PacketCSRqGachaGuageBonus
/// </summary>
public class PacketCSRqGachaGuageBonus
{
	/// <summary>
	/// 1:ガチャ券　2:ジュエル
	/// </summary>
	public byte BillType;
	/// <summary>		/// PacketCSRqGachaGuageBonus		/// </summary>
	public PacketCSRqGachaGuageBonus()
	{
	}
	/// <summary>
	/// PacketCSRqGachaGuageBonus
	/// </summary>
	public PacketCSRqGachaGuageBonus(byte p_BillType)
	{
		BillType = p_BillType;
	}
	/// <summary>
	/// PacketCSRqGachaGuageBonus
	/// </summary>
	public PacketCSRqGachaGuageBonus(PacketCSRqGachaGuageBonus p_PacketCSRqGachaGuageBonus)
	{
		BillType = p_PacketCSRqGachaGuageBonus.BillType;
	}
	/// <summary>
	/// Clone
	/// </summary>
	public object Clone()
	{
		return MemberwiseClone();
	}
	/// <summary>
	/// StreamEncoding
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		// The body is a single byte.
		output.Write(BillType);
	}
	/// <summary>
	/// StreamDecoding
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Read as one byte to match the write.
		BillType = src.ReadByte();
	}
}
