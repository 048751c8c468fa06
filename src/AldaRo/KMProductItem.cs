/*
 * Describes one item entry by UID, item ID, quantity and type byte. It serializes them as 17
 * bytes, an int64, two int32 values and one byte, and reads them back in the same order.
 * KMDecomposeResult keeps arrays of these and copies the entries through the copy constructor.
 */
using System;
using System.IO;

namespace AldaRo
{
	public class KMProductItem  
	{// 조합서브목록
		public Int64 ItemUID;
		public int ItemID;
		public int Quantity;
        public byte ItemType;

        public KMProductItem()
        {
        }

        public KMProductItem(Int64 p_ItemUID, int p_ItemID, int p_Quantity, byte p_ItemType)
		{
			this.ItemUID = p_ItemUID;
			this.ItemID = p_ItemID;
			this.Quantity = p_Quantity;
			this.ItemType = p_ItemType;
		}

        public KMProductItem(KMProductItem p_KMProductItem)
        {
            this.ItemUID = p_KMProductItem.ItemUID;
            this.ItemID = p_KMProductItem.ItemID;
            this.Quantity = p_KMProductItem.Quantity;
            this.ItemType = p_KMProductItem.ItemType;
        }

        /// <summary>
        /// All four fields are value types, so the member-wise clone is independent of the
        /// original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (Int64)ItemUID );
			output.Write( (int)ItemID );
			output.Write( (int)Quantity );
			output.Write( (byte)ItemType );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	ItemUID = src.ReadInt64();
        	ItemID = src.ReadInt32();
        	Quantity = src.ReadInt32();
        	ItemType = src.ReadByte();
        }
    }
}
