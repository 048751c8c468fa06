/*
 * Defines a coupon item with its quantity and a vehicle's three stat values. Each is copied
 * through a constructor or Clone and serialized as a fixed-size record in declaration order.
 */
namespace AldaRo
{

public class KMCouponItem
{
	public int	ItemID;
	public int	Quantity;
	
	public KMCouponItem( )
	{
	}
	
	public KMCouponItem(
			 int	  p_ItemID,
			 int	  p_Quantity)
	{
		ItemID = p_ItemID;
		Quantity = p_Quantity;
	}
	
	public KMCouponItem(KMCouponItem p_KMCouponItem)
	{
		ItemID = p_KMCouponItem.ItemID;
		Quantity = p_KMCouponItem.Quantity;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Eight bytes: ItemID then Quantity, both little-endian 4-byte ints.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)ItemID);
		output.Write((int)Quantity);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		ItemID = (int)src.ReadInt32();
		Quantity = (int)src.ReadInt32();
	}
	
};



public class KMVehicleStatus
{
	public byte	MaxSpeed;
	public byte	Accel;
	public byte	Turbo;
	
	public KMVehicleStatus( )
	{
	}
	
	public KMVehicleStatus(
			 byte	  p_MaxSpeed,
			 byte	  p_Accel,
			 byte	  p_Turbo)
	{
		MaxSpeed = p_MaxSpeed;
		Accel = p_Accel;
		Turbo = p_Turbo;
	}
	
	public KMVehicleStatus(KMVehicleStatus p_KMVehicleStatus)
	{
		MaxSpeed = p_KMVehicleStatus.MaxSpeed;
		Accel = p_KMVehicleStatus.Accel;
		Turbo = p_KMVehicleStatus.Turbo;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Three bytes, one per stat, so each stat is limited to 0–255, and the order MaxSpeed, Accel,
	/// Turbo must match the decoder.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((byte)MaxSpeed);
		output.Write((byte)Accel);
		output.Write((byte)Turbo);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		MaxSpeed = (byte)src.ReadByte();
		Accel = (byte)src.ReadByte();
		Turbo = (byte)src.ReadByte();
	}
	
};

}
