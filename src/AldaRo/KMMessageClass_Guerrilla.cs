/*
 * Two fixed-size records of int fields that copy themselves and serialize as raw little-endian
 * Int32 values in declaration order. KMGuerrillaEventInfo carries six ints and KMGuerrillaData
 * carries four, and the two share only their first three field names. Their encoded forms differ
 * in length, 24 and 16 bytes, so one can't be decoded as the other. Each StreamDecoding has to
 * mirror its own StreamEncoding exactly, because the stream has no field tags or length prefix.
 */
using System;
using System.IO;
using UnityEngine;

namespace AldaRo
{
    //========================================================================================
    // KMGuerrillaEventInfo
    //========================================================================================
    public class KMGuerrillaEventInfo
    {
        public int Type;
        public int Action;
        public int DetailNum;
        public int Condition;
        public int RewardItemID;
        public int RewardItemQuantity;

        public KMGuerrillaEventInfo()
        {
        }

        /// <summary>
        /// This dereferences the argument with no null check. Since every field is an int, the copy
        /// is fully independent.
        /// </summary>
        public KMGuerrillaEventInfo(KMGuerrillaEventInfo p_KMGuerrillaEventInfo)
        {
            this.Type = p_KMGuerrillaEventInfo.Type;
            this.Action = p_KMGuerrillaEventInfo.Action;
            this.DetailNum = p_KMGuerrillaEventInfo.DetailNum;
            this.Condition = p_KMGuerrillaEventInfo.Condition;
            this.RewardItemID = p_KMGuerrillaEventInfo.RewardItemID;
            this.RewardItemQuantity = p_KMGuerrillaEventInfo.RewardItemQuantity;
        }

        public KMGuerrillaEventInfo(int p_Type, int p_Action, int p_DetailNum, int p_Condition, int p_RewardItemID, int p_RewardItemQuantity)
        {
            this.Type = p_Type;
            this.Action = p_Action;
            this.DetailNum = p_DetailNum;
            this.Condition = p_Condition;
            this.RewardItemID = p_RewardItemID;
            this.RewardItemQuantity = p_RewardItemQuantity;
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            // The memberwise copy holds only ints, so changing the clone never affects the
            // original. The caller must cast the returned object.
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // Writes 24 bytes: Type, Action, DetailNum, Condition, RewardItemID,
            // RewardItemQuantity, each 4 bytes. Adding a field here without adding it to
            // StreamDecoding in the same position shifts every later read.
            output.Write(this.Type);
            output.Write(this.Action);
            output.Write(this.DetailNum);
            output.Write(this.Condition);
            output.Write(this.RewardItemID);
            output.Write(this.RewardItemQuantity);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            // Reads the six Int32 values back in write order. A stream shorter than 24 bytes
            // raises EndOfStreamException, and the fields read before that point are already
            // overwritten.
            this.Type = src.ReadInt32();
            this.Action = src.ReadInt32();
            this.DetailNum = src.ReadInt32();
            this.Condition = src.ReadInt32();
            this.RewardItemID = src.ReadInt32();
            this.RewardItemQuantity = src.ReadInt32();
        }
    }

    //========================================================================================
    // KMGuerrillaData
    //========================================================================================
    public class KMGuerrillaData
    {
        public int Type;
        public int Action;
        public int DetailNum;
        public int Value;

        public KMGuerrillaData()
        {
        }

        /// <summary>
        /// The argument is dereferenced directly, so a null argument throws.
        /// </summary>
        public KMGuerrillaData(KMGuerrillaData p_KMGuerrillaData)
        {
            this.Type = p_KMGuerrillaData.Type;
            this.Action = p_KMGuerrillaData.Action;
            this.DetailNum = p_KMGuerrillaData.DetailNum;
            this.Value = p_KMGuerrillaData.Value;
        }

        public KMGuerrillaData(int p_Type, int p_Action, int p_DetailNum, int p_Value)
        {
            this.Type = p_Type;
            this.Action = p_Action;
            this.DetailNum = p_DetailNum;
            this.Value = p_Value;
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            // Only value-type fields, so the clone is independent.
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // Writes 16 bytes: four Int32 values in declaration order, with Value last.
            output.Write(this.Type);
            output.Write(this.Action);
            output.Write(this.DetailNum);
            output.Write(this.Value);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            // Must stay in step with StreamEncoding. A short stream throws EndOfStreamException
            // partway through.
            this.Type = src.ReadInt32();
            this.Action = src.ReadInt32();
            this.DetailNum = src.ReadInt32();
            this.Value = src.ReadInt32();
        }
    }
}
