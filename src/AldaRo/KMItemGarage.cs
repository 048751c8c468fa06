/*
 * Defines two five-byte records, a track with its lap limit and an item-book entry with a new
 * flag. Each is copied by constructor or Clone and serialized field by field in a fixed order.
 */
namespace AldaRo
{

public class KMTrackInfo
{
	public int	TrackID;
	public byte	MaxLapCount;
	
	public KMTrackInfo( )
	{
	}
	
	public KMTrackInfo(
			 int	  p_TrackID,
			 byte	  p_MaxLapCount)
	{
		TrackID = p_TrackID;
		MaxLapCount = p_MaxLapCount;
	}
	
	public KMTrackInfo(KMTrackInfo p_KMTrackInfo)
	{
		TrackID = p_KMTrackInfo.TrackID;
		MaxLapCount = p_KMTrackInfo.MaxLapCount;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	/// <summary>
	/// Five bytes: a 4-byte TrackID, then MaxLapCount as one byte.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)TrackID);
		output.Write((byte)MaxLapCount);
	}
	
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		TrackID = (int)src.ReadInt32();
		MaxLapCount = (byte)src.ReadByte();
	}
	
};



public class KMItemBook
{
	public int	ItemID;
	public bool	IsNew;
	
	public KMItemBook( )
	{
	}
	
	public KMItemBook(
			 int	  p_ItemID,
			 bool	  p_IsNew)
	{
		ItemID = p_ItemID;
		IsNew = p_IsNew;
	}
	
	public KMItemBook(KMItemBook p_KMItemBook)
	{
		ItemID = p_KMItemBook.ItemID;
		IsNew = p_KMItemBook.IsNew;
	}
	
	public object Clone()
	{
		return MemberwiseClone();
	}
	
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write((int)ItemID);
		output.Write((bool)IsNew);
	}
	
	/// <summary>
	/// ReadBoolean treats any non-zero byte as true, while Write(bool) emits only 0 or 1.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		ItemID = (int)src.ReadInt32();
		IsNew = (bool)src.ReadBoolean();
	}
	
};

}
