/*
 * Serializes a granted item as a 23-byte fixed block (8 + 4 + 1 + 1 + 1 + 8 bytes) followed by a
 * counted list of KMPropertyInfo records, each written by its own StreamEncoding. Decoding reads
 * the same sequence and builds a new array sized by the count.
 */
using System.IO;

namespace AldaRo
{
	/// <summary>
	/// An item that a purchase or a gacha gave, as the inventory adds it: the UID, item ID, level,
	/// flags and expiry, then an Int32 count and the costume properties.
	/// </summary>
	public class KMBuyItemInfo
	{
		public long itemUID;
		public int itemID;
		public byte upgradeLevel;
		public bool isEquip;
		public bool isPeriod;
		public long lExpirationDateTick;
		public KMPropertyInfo[] PropertyInfoArray;

		public KMBuyItemInfo()
		{
		}

		/// <summary>
		/// Deep-copies the property list by building a new KMPropertyInfo from each element, so
		/// changes to the copy's properties leave the source untouched. The source array must be
		/// set.
		/// </summary>
		public KMBuyItemInfo(KMBuyItemInfo p_KMBuyItemInfo)
		{
			this.itemUID = p_KMBuyItemInfo.itemUID;
			this.itemID = p_KMBuyItemInfo.itemID;
			this.upgradeLevel = p_KMBuyItemInfo.upgradeLevel;
			this.isEquip = p_KMBuyItemInfo.isEquip;
			this.isPeriod = p_KMBuyItemInfo.isPeriod;
			this.lExpirationDateTick = p_KMBuyItemInfo.lExpirationDateTick;
			this.PropertyInfoArray = new KMPropertyInfo[p_KMBuyItemInfo.PropertyInfoArray.Length];
			for (int i = 0; i < p_KMBuyItemInfo.PropertyInfoArray.Length; i++)
			{
				this.PropertyInfoArray[i] = new KMPropertyInfo(p_KMBuyItemInfo.PropertyInfoArray[i]);
			}
		}

		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(itemUID);
			output.Write(itemID);
			output.Write(upgradeLevel);
			output.Write(isEquip);
			output.Write(isPeriod);
			output.Write(lExpirationDateTick);
			// The count is the full array length, null slots included; those slots are filled with
			// default KMPropertyInfo instances before they are written, so the count and the
			// records written always match.
			output.Write(PropertyInfoArray.Length);
			for (int i = 0; i < PropertyInfoArray.Length; i++)
			{
				if (PropertyInfoArray[i] == null) PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamEncoding(output);
			}
		}

		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		public void StreamDecoding(BinaryReader src)
		{
			itemUID = src.ReadInt64();
			itemID = src.ReadInt32();
			upgradeLevel = src.ReadByte();
			isEquip = src.ReadBoolean();
			isPeriod = src.ReadBoolean();
			lExpirationDateTick = src.ReadInt64();
			// A count of 0 gives an empty array rather than null, so a decoded item can be encoded
			// again as is.
			int BufPropertyInfoArrayLength = ReadLength(src);
			PropertyInfoArray = new KMPropertyInfo[BufPropertyInfoArrayLength];
			for (int i = 0; i < PropertyInfoArray.Length; i++)
			{
				PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamDecoding(src);
			}
		}
	}
}
