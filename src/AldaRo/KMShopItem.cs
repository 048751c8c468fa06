/*
 * Writes and reads a sale item as an item ID, a length-prefixed UTF-8 tag and a one-byte discount
 * rate.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	/// <summary>
	/// An item on sale: item ID, the tag letters that the store shows on it, and the discount rate.
	/// </summary>
	public class KMShopItem
	{
		public int itemID;
		public string tag;
		public byte discountRate;

		public KMShopItem()
		{
		}

		/// <summary>
		/// Copies the three values; the tag string is shared, which does no harm because strings
		/// are immutable.
		/// </summary>
		public KMShopItem(KMShopItem p_KMShopItem)
		{
			this.itemID = p_KMShopItem.itemID;
			this.tag = p_KMShopItem.tag;
			this.discountRate = p_KMShopItem.discountRate;
		}

		/// <summary>
		/// A null tag becomes empty on this instance. Tag "abc" gives 4 + 4 + 3 + 1 = 12 bytes.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(itemID);
			if (tag == null) tag = string.Empty;
			byte[] Buftag = Encoding.UTF8.GetBytes(tag);
			output.Write(Buftag.Length);
			output.Write(Buftag);
			output.Write(discountRate);
		}

		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		/// <summary>
		/// discountRate is read as a raw byte, so any value up to 255 passes unchecked.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			itemID = src.ReadInt32();
			int BuftagLength = ReadLength(src);
			byte[] Buftag = new byte[BuftagLength];
			src.Read(Buftag, 0, BuftagLength);
			tag = Encoding.UTF8.GetString(Buftag);
			discountRate = src.ReadByte();
		}
	}
}
