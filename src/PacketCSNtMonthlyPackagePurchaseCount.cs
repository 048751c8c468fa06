/*
 * Converts an array of AldaRo.KMMonthlyPackageInfo entries to and from a binary stream as a 32-bit
 * element count followed by each element's own encoding. The constructors that take input build a
 * new array with a new element per source entry, while Clone shares the array with its copy.
 * StreamDecoding must read back exactly what StreamEncoding wrote, in the same order.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class PacketCSNtMonthlyPackagePurchaseCount
{
    /// <summary>
    /// Stays null after the parameterless constructor, so StreamEncoding throws on the Length read
    /// until this field is set or StreamDecoding fills it.
    /// </summary>
    public AldaRo.KMMonthlyPackageInfo[] MonthlyPackageInfoArray;

    public PacketCSNtMonthlyPackagePurchaseCount()
    {
    }
    
    /// <summary>
    /// A null argument throws NullReferenceException at the Length read, and an empty array gives
    /// an empty, non-null field.
    /// </summary>
    public PacketCSNtMonthlyPackagePurchaseCount(AldaRo.KMMonthlyPackageInfo[] p_MonthlyPackageInfoArray)
    {
        MonthlyPackageInfoArray = new AldaRo.KMMonthlyPackageInfo[p_MonthlyPackageInfoArray.Length];
        for (int i = 0; i < p_MonthlyPackageInfoArray.Length; i++)
        {
            MonthlyPackageInfoArray[i] = new AldaRo.KMMonthlyPackageInfo(p_MonthlyPackageInfoArray[i]);
        }
    }
    
    public PacketCSNtMonthlyPackagePurchaseCount( PacketCSNtMonthlyPackagePurchaseCount p_PacketCSNtMonthlyPackagePurchaseCount )
    {
        MonthlyPackageInfoArray = new AldaRo.KMMonthlyPackageInfo[p_PacketCSNtMonthlyPackagePurchaseCount.MonthlyPackageInfoArray.Length];
        for (int i = 0; i < p_PacketCSNtMonthlyPackagePurchaseCount.MonthlyPackageInfoArray.Length; i++)
        {
            MonthlyPackageInfoArray[i] = new AldaRo.KMMonthlyPackageInfo(p_PacketCSNtMonthlyPackagePurchaseCount.MonthlyPackageInfoArray[i]);
        }
    }
    
    public object Clone()
    {
        // MemberwiseClone copies only the array reference, so the clone and this object share one
        // array and its elements; the copy constructor gives a separate array.
        return this.MemberwiseClone();
    }
    
    public void StreamEncoding(BinaryWriter output)
    {
        output.Write((Int32)MonthlyPackageInfoArray.Length);
        for (int i = 0; i < MonthlyPackageInfoArray.Length; i++)
        {
             // A null slot is replaced in place by a default element, so the count already written
             // matches the number of encoded elements; the array keeps that element afterwards.
             if (MonthlyPackageInfoArray[i] == null)
            {
                MonthlyPackageInfoArray[i] = new AldaRo.KMMonthlyPackageInfo();
            }
        
            MonthlyPackageInfoArray[i].StreamEncoding(output);
        }
    }
    
    public void StreamDecoding(BinaryReader src)
    {
 	    Int32 ArraySize;
        
        ArraySize = src.ReadInt32();
        // A negative count is rejected before any element is read, and a count of zero yields an
        // empty array.
        if (ArraySize < 0)
        {
            throw new InvalidDataException("Invalid MonthlyPackageInfoArray size: " + ArraySize);
        }

        List<AldaRo.KMMonthlyPackageInfo> infoList = new List<AldaRo.KMMonthlyPackageInfo>();

        for (int i = 0; i < ArraySize; i++)
        {
            AldaRo.KMMonthlyPackageInfo info = new AldaRo.KMMonthlyPackageInfo();
            info.StreamDecoding(src);
            infoList.Add(info);
        }

        // The field is replaced only after every element has decoded, so if a read throws partway
        // the previous array is left as it was.
        MonthlyPackageInfoArray = infoList.ToArray();
    }
}
