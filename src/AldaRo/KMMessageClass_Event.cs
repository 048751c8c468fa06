/*
 * Two small records that copy themselves and round-trip through a binary stream one field at a
 * time. Each has an empty constructor for decoding into, a copy constructor, a constructor taking
 * every field, a shallow Clone, and a StreamEncoding/StreamDecoding pair. The decoder must read
 * the same types in the same order the encoder wrote them, because nothing in the stream marks
 * where a field or record starts.
 */
using System.IO;
using UnityEngine;

namespace AldaRo
{
    //========================================================================================
    // KMMonthlyPackageInfo
    //========================================================================================
    public class KMMonthlyPackageInfo
    {
        public int SerialNumber;
        public int PurchaseCount;

        public KMMonthlyPackageInfo()
        {
        }

        /// <summary>
        /// The source is dereferenced with no check, so a null argument throws
        /// NullReferenceException.
        /// </summary>
        public KMMonthlyPackageInfo(KMMonthlyPackageInfo p_KMMonthlyPackageInfo)
        {
            this.SerialNumber = p_KMMonthlyPackageInfo.SerialNumber;
            this.PurchaseCount = p_KMMonthlyPackageInfo.PurchaseCount;
        }

        public KMMonthlyPackageInfo(int p_SerialNumber, int p_PurchaseCount)
        {
            this.SerialNumber = p_SerialNumber;
            this.PurchaseCount = p_PurchaseCount;
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            // Both fields are ints, so the memberwise copy is fully independent of the original.
            // The result is typed object, so callers must cast it back.
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // The record is 8 bytes: two little-endian Int32 values in declaration order.
            output.Write(this.SerialNumber);
            output.Write(this.PurchaseCount);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            // If the stream ends early, BinaryReader throws EndOfStreamException and leaves the
            // fields read so far already assigned.
            this.SerialNumber = src.ReadInt32();
            this.PurchaseCount = src.ReadInt32();
        }
    }

    //========================================================================================
    // KMFixedChargeData
    //========================================================================================
    public class KMFixedChargeData
    {
        public bool bUsed;
        public int ItemSerialNum;
        public long BeginDateTick;
        public long EndDateTick;
        public long ExpirationDateTick;

        public KMFixedChargeData()
        {
        }

        /// <summary>
        /// Every field is a value type, so this gives the same independent copy that Clone gives.
        /// </summary>
        public KMFixedChargeData(KMFixedChargeData p_KMFixedChargeData)
        {
            this.bUsed = p_KMFixedChargeData.bUsed;
            this.ItemSerialNum = p_KMFixedChargeData.ItemSerialNum;
            this.BeginDateTick = p_KMFixedChargeData.BeginDateTick;
            this.EndDateTick = p_KMFixedChargeData.EndDateTick;
            this.ExpirationDateTick = p_KMFixedChargeData.ExpirationDateTick;
        }

        public KMFixedChargeData(bool p_bUsed, int p_ItemSerialNum, long p_BeginDateTick, long p_EndDateTick, long p_ExpirationDateTick)
        {
            this.bUsed = p_bUsed;
            this.ItemSerialNum = p_ItemSerialNum;
            this.BeginDateTick = p_BeginDateTick;
            this.EndDateTick = p_EndDateTick;
            this.ExpirationDateTick = p_ExpirationDateTick;
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            // No field holds a reference, so the clone shares nothing with the original.
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // Layout is 29 bytes: a 1-byte bool, then a 4-byte int, then three 8-byte longs.
            // Reordering or retyping any field here breaks every reader of existing data.
            output.Write(this.bUsed);
            output.Write(this.ItemSerialNum);
            output.Write(this.BeginDateTick);
            output.Write(this.EndDateTick);
            output.Write(this.ExpirationDateTick);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            // ReadBoolean consumes exactly the one byte that Write(bool) produced, so the Int32
            // read that follows stays aligned.
            this.bUsed = src.ReadBoolean();
            this.ItemSerialNum = src.ReadInt32();
            this.BeginDateTick = src.ReadInt64();
            this.EndDateTick = src.ReadInt64();
            this.ExpirationDateTick = src.ReadInt64();
        }
    }
}
