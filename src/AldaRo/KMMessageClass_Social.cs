/*
 * Two records for social data that copy themselves and serialize to a binary stream. KMLeagueInfo
 * is a fixed 14-byte record. KMListLeagueInfo mixes fixed fields with two strings, each written as
 * an Int32 byte count followed by UTF-8 bytes. That nested record then hands the same writer or
 * reader on to KMSocialEquipInfo for its trailing part. Decoding checks each string length through
 * ReadLength before allocating a buffer. Encoding can change the object it writes, because it
 * swaps null members for empty values first.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace AldaRo
{
    //========================================================================================
    // KMLeagueInfo
    //========================================================================================
    public class KMLeagueInfo
    {
        public byte CurrentClass;
        public byte CurrentTier;
        public int WinCount;
        public int LoseCount;
        public int RatingPoint;

        public KMLeagueInfo()
        {
        }

        /// <summary>
        /// A plain field copy of value types, so the new object is independent. A null argument
        /// throws.
        /// </summary>
        public KMLeagueInfo(KMLeagueInfo p_KMLeagueInfo)
        {
            this.CurrentClass = p_KMLeagueInfo.CurrentClass;
            this.CurrentTier = p_KMLeagueInfo.CurrentTier;
            this.WinCount = p_KMLeagueInfo.WinCount;
            this.LoseCount = p_KMLeagueInfo.LoseCount;
            this.RatingPoint = p_KMLeagueInfo.RatingPoint;
        }

        public KMLeagueInfo(byte p_CurrentClass, byte p_CurrentTier, int p_WinCount, int p_LoseCount, int p_RatingPoint)
        {
            this.CurrentClass = p_CurrentClass;
            this.CurrentTier = p_CurrentTier;
            this.WinCount = p_WinCount;
            this.LoseCount = p_LoseCount;
            this.RatingPoint = p_RatingPoint;
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            // CurrentClass and CurrentTier take the byte overload of Write, one byte each. Layout:
            // 1 + 1 + 4 + 4 + 4 = 14 bytes.
            output.Write(this.CurrentClass);
            output.Write(this.CurrentTier);
            output.Write(this.WinCount);
            output.Write(this.LoseCount);
            output.Write(this.RatingPoint);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            // Uses ReadByte for the two byte fields to match their one-byte encoding. Reading them
            // as Int32 would misalign every following field.
            this.CurrentClass = src.ReadByte();
            this.CurrentTier = src.ReadByte();
            this.WinCount = src.ReadInt32();
            this.LoseCount = src.ReadInt32();
            this.RatingPoint = src.ReadInt32();
        }
    }

    //========================================================================================
    // KMListLeagueInfo
    //========================================================================================
    public class KMListLeagueInfo
    {
        public long UserUID;
        public string NickName;
        public string ProfileImageURL;
        public int ProfileIndex;
        public byte Level;
        public int RatingPoint;
        public KMSocialEquipInfo EquipInfo;

        public KMListLeagueInfo()
        {
        }

        /// <summary>
        /// The two strings are shared, which is harmless because strings are immutable. EquipInfo
        /// is rebuilt through the KMSocialEquipInfo copy constructor, so the two objects don't
        /// share that instance.
        /// </summary>
        public KMListLeagueInfo(KMListLeagueInfo p_KMListLeagueInfo)
        {
            this.UserUID = p_KMListLeagueInfo.UserUID;
            this.NickName = p_KMListLeagueInfo.NickName;
            this.ProfileImageURL = p_KMListLeagueInfo.ProfileImageURL;
            this.ProfileIndex = p_KMListLeagueInfo.ProfileIndex;
            this.Level = p_KMListLeagueInfo.Level;
            this.RatingPoint = p_KMListLeagueInfo.RatingPoint;
            this.EquipInfo = new KMSocialEquipInfo(p_KMListLeagueInfo.EquipInfo);
        }

        public KMListLeagueInfo(long p_UserUID, string p_NickName, string p_ProfileImageURL, int p_ProfileIndex,
            byte p_Level, int p_RatingPoint, KMSocialEquipInfo p_EquipInfo)
        {
            this.UserUID = p_UserUID;
            this.NickName = p_NickName;
            this.ProfileImageURL = p_ProfileImageURL;
            this.ProfileIndex = p_ProfileIndex;
            this.Level = p_Level;
            this.RatingPoint = p_RatingPoint;
            this.EquipInfo = new KMSocialEquipInfo(p_EquipInfo);
        }

        //----------------------------------------------------------------------------------------
        // Clone.
        //----------------------------------------------------------------------------------------
        public object Clone()
        {
            // Unlike the copy constructor, the memberwise clone shares the same EquipInfo instance
            // with the original, so a change made through one is seen by the other.
            return this.MemberwiseClone();
        }
        //----------------------------------------------------------------------------------------
        // StreamEncoding.
        //----------------------------------------------------------------------------------------
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(this.UserUID);
            // A null nickname is replaced on this object itself, so after encoding the field reads
            // as empty rather than null. A reader gets an empty string back either way.
            if (this.NickName == null) { this.NickName = string.Empty; }
            var NickName_CharArray = System.Text.Encoding.UTF8.GetBytes(this.NickName);
            // The prefix counts UTF-8 bytes, not characters. For example, "é" encodes as 2 bytes,
            // so the prefix is 2. This 4-byte prefix differs from BinaryWriter.Write(string)'s own
            // length encoding, so the reader must use ReadInt32 and not ReadString.
            output.Write(NickName_CharArray.Length);
            output.Write(NickName_CharArray);
            if (this.ProfileImageURL == null) { this.ProfileImageURL = string.Empty; }
            var ProfileImageURL_CharArray = System.Text.Encoding.UTF8.GetBytes(this.ProfileImageURL);
            output.Write(ProfileImageURL_CharArray.Length);
            output.Write(ProfileImageURL_CharArray);
            output.Write(this.ProfileIndex);
            output.Write(this.Level);
            output.Write(this.RatingPoint);
            // EquipInfo always writes its part, using a default instance when null, so the stream
            // always has the trailing part the decoder expects.
            if (this.EquipInfo == null) { this.EquipInfo = new KMSocialEquipInfo(); }
            this.EquipInfo.StreamEncoding(output);
        }

        //----------------------------------------------------------------------------------------
        // StreamDecoding.
        //----------------------------------------------------------------------------------------
        public void StreamDecoding(BinaryReader src)
        {
            this.UserUID = src.ReadInt64();
            // ReadLength validates the count before the byte array is allocated from it.
            var NickName_Length = ReadLength(src);
            var NickName_CharArray = new byte[NickName_Length];
            src.Read(NickName_CharArray, 0, NickName_Length);
            this.NickName = System.Text.Encoding.UTF8.GetString(NickName_CharArray);
            var ProfileImageURL_Length = ReadLength(src);
            var ProfileImageURL_CharArray = new byte[ProfileImageURL_Length];
            src.Read(ProfileImageURL_CharArray, 0, ProfileImageURL_Length);
            this.ProfileImageURL = System.Text.Encoding.UTF8.GetString(ProfileImageURL_CharArray);
            this.ProfileIndex = src.ReadInt32();
            this.Level = src.ReadByte();
            this.RatingPoint = src.ReadInt32();
            // A fresh EquipInfo is created on every decode instead of reusing an existing one.
            this.EquipInfo = new KMSocialEquipInfo();
            this.EquipInfo.StreamDecoding(src);
        }

        /// <summary>
        /// Returns the next Int32 as a byte count. It throws InvalidDataException if the count is
        /// negative, or if the stream is seekable and the count exceeds the bytes left. Example:
        /// with Length 100 and Position 40, 60 remain, so 60 passes and 61 throws. A non-seekable
        /// stream gets only the negative check.
        /// </summary>
        private static int ReadLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
                throw new InvalidDataException();
            return length;
        }
    }
}
