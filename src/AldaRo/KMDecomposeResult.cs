/*
 * Describes a decomposition result as an item ID, a variation and an array of KMProductItem
 * entries. It serializes them as two int32 values, an int32 count, then each entry's own encoding
 * in turn. Building from an array or from another result deep-copies each entry through the
 * KMProductItem copy constructor, while Clone shares the array and its entries.
 */
using System.IO;

namespace AldaRo
{
	public class KMDecomposeResult  
	{// 조합서결과
		public int ItemID;
		public int Variation;
		public KMProductItem[] ElementItemDescription;

        public KMDecomposeResult()
        {
        }

        public KMDecomposeResult(int p_ItemID, int p_Variation, KMProductItem[] p_ElementItemDescription)
		{
			this.ItemID = p_ItemID;
			this.Variation = p_Variation;
			ElementItemDescription = new KMProductItem[p_ElementItemDescription.Length];
			for (int i = 0; i < p_ElementItemDescription.Length; i++)
			{
				ElementItemDescription[i] = new KMProductItem( p_ElementItemDescription[i] );
			}
		}

        public KMDecomposeResult(KMDecomposeResult p_KMDecomposeResult)
        {
            this.ItemID = p_KMDecomposeResult.ItemID;
            this.Variation = p_KMDecomposeResult.Variation;
            ElementItemDescription = new KMProductItem[p_KMDecomposeResult.ElementItemDescription.Length];
            for (int i = 0; i < p_KMDecomposeResult.ElementItemDescription.Length; i++)
            {
                ElementItemDescription[i] = new KMProductItem(p_KMDecomposeResult.ElementItemDescription[i]);
            }
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (int)ItemID );
			output.Write( (int)Variation );
			output.Write( ( int)ElementItemDescription.Length );
			for(int l_i = 0; l_i < ElementItemDescription.Length; l_i++)
			{
                // A null slot is replaced by a default KMProductItem in the array itself, so the
                // count already written still matches the number of entries that follow.
                if( ElementItemDescription[l_i] == null ) ElementItemDescription[l_i] = new KMProductItem();
				ElementItemDescription[l_i].StreamEncoding( output );
			}
		}

        private static int ReadLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new EndOfStreamException();
            return length;
        }

        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	ItemID = src.ReadInt32();
        	Variation = src.ReadInt32();
        	// The count is checked only against the remaining bytes, while each KMProductItem
        	// takes 17 bytes (8+4+4+1). If a count passes the check but exceeds the data, a later
        	// element read throws EndOfStreamException.
        	int l_sizeElementItemDescription = ReadLength(src);
        	ElementItemDescription = new KMProductItem[l_sizeElementItemDescription];
        	for (int l_i = 0; l_i < ElementItemDescription.Length; l_i++)
        	{
        		ElementItemDescription[l_i] = new KMProductItem();
        		ElementItemDescription[l_i].StreamDecoding( src );
        	}
        }
    }
}
