/*
 * Pairs a 64-bit item UID with a quantity and serializes them as twelve bytes, eight for the UID
 * and four for the quantity, in the same order both ways.
 */
using System;
using System.IO;

namespace AldaRo
{
	public class KMChangeComposeItemInfo  
	{// 조합재료정보
		public Int64 ItemUID;
		public int Quantity;

        public KMChangeComposeItemInfo()
        {
        }

        public KMChangeComposeItemInfo(Int64 p_ItemUID, int p_Quantity)
		{
			this.ItemUID = p_ItemUID;
			this.Quantity = p_Quantity;
		}

        public KMChangeComposeItemInfo(KMChangeComposeItemInfo p_KMChangeComposeItemInfo)
        {
            this.ItemUID = p_KMChangeComposeItemInfo.ItemUID;
            this.Quantity = p_KMChangeComposeItemInfo.Quantity;
        }

        /// <summary>
        /// Both fields are value types, so the member-wise clone is independent of the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (Int64)ItemUID );
			output.Write( (int)Quantity );
		}

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	ItemUID = src.ReadInt64();
        	Quantity = src.ReadInt32();
        }
    }
}
