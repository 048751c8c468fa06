/*
 * Defines packet option bit flags and plain data records for a player's account state and look.
 * Each record can copy itself and can write its fields to, or read them from, a binary stream.
 * StreamEncoding writes the fields in a fixed order with a BinaryWriter, and StreamDecoding reads
 * them back in the same order with a BinaryReader, so the two methods must change together.
 * Strings are sent as an Int32 byte count followed by UTF-8 bytes. On reading, ReadByteCount
 * checks that count before any buffer is allocated. KMUserInfo also holds a KMFixedChargeData
 * block, which is encoded and decoded through that type's own stream methods between the counters
 * and PremiumPoint.
 */
using System;
using System.IO;

namespace AldaRo
{
    /// <summary>
    /// Each option is a single bit, so options combine with bitwise OR and are tested with the Is
    /// methods below; the ushort constants widen to uint when masked against the option argument.
    /// </summary>
    public class PacketConstant
    {
        public static readonly ushort PACKET_OPTION_NONE = 0x00;
        public static readonly ushort PACKET_OPTION_DATA_CRC = 0x01; 
        public static readonly ushort PACKET_OPTION_COMPRESS = 0x02;
        public static readonly ushort PACKET_OPTION_ENCRYPTION = 0x04;
        public static readonly ushort PACKET_OPTION_CRC_DEFAULT = 0x08;
        public static readonly ushort PACKET_OPTION_CRC_MD5 = 0x10;

        /// <summary>
        /// This value means data CRC and encryption together: 0x01 | 0x04 gives 0x05, so IsDataCRC
        /// and IsEncrypt both return true for it while IsCompress returns false.
        /// </summary>
        public static readonly ushort PACKET_CRYPT_OPTION = (ushort)(PACKET_OPTION_DATA_CRC | PACKET_OPTION_ENCRYPTION);

        public static readonly Int32 PACKET_COMPRESS_LIMIT = 4096;

        /// <summary>
        /// Masks one bit and ignores the others; for example, an option of 0x03 has the CRC bit
        /// set, so this returns true, and IsCompress also returns true for it.
        /// </summary>
        public static bool IsDataCRC(uint option)
        {
            return ((option & PACKET_OPTION_DATA_CRC) != 0);
        }

        public static bool IsEncrypt(uint option)
        {
            return ((option & PACKET_OPTION_ENCRYPTION) != 0);
        }

        public static bool IsCompress(uint option)
        {
            return ((option & PACKET_OPTION_COMPRESS) != 0);
        }
    }

    /// <summary>
    /// An instance built with the parameterless constructor keeps every field at its default,
    /// including a null user_id and a null FixedChargeData, which StreamEncoding later replaces.
    /// </summary>
    public class KMUserInfo
    {
        public int selectedCharacter;
        public int exp;
        public byte level;
        public int silver;
        public int gold;
        public short energy;
        public int magicPoint;
        public byte rioLevel;
        public byte vanillaLevel;
        public byte totoLevel;
        public long energyTick;
        public int playCount;
        public bool IsFirstBuy;
        public bool IsFirstLogin;
        public string user_id;
        public Int64 totalScore;
        public int winCount;
        public int totalGold;
        public int totalInviteCount;
        public int TodayInviteCount;
        public KMFixedChargeData FixedChargeData;
        public int PremiumPoint;

        public KMUserInfo()
        {
        }

        public KMUserInfo(
            int p_selectedCharacter,
            int p_exp,
            byte p_level,
            int p_silver,
            int p_gold,
            short p_energy,
            int p_magicPoint,
            byte p_rioLevel,
            byte p_vanillaLevel,
            byte p_totoLevel,
            long p_energyTick,
            int p_playCount,
            bool p_IsFirstBuy,
            bool p_IsFirstLogin,
            string p_user_id,
            long p_totalScore,
            int p_winCount,
            int p_totalGold,
            int p_totalInviteCount,
            int p_TodayInviteCount,
            KMFixedChargeData p_FixedChargeData,
            int p_PremiumPoint)
        {
            selectedCharacter = p_selectedCharacter;
            exp = p_exp;
            level = p_level;
            silver = p_silver;
            gold = p_gold;
            energy = p_energy;
            magicPoint = p_magicPoint;
            rioLevel = p_rioLevel;
            vanillaLevel = p_vanillaLevel;
            totoLevel = p_totoLevel;
            energyTick = p_energyTick;
            playCount = p_playCount;
            IsFirstBuy = p_IsFirstBuy;
            IsFirstLogin = p_IsFirstLogin;
            user_id = p_user_id;
            totalScore = p_totalScore;
            winCount = p_winCount;
            totalGold = p_totalGold;
            totalInviteCount = p_totalInviteCount;
            TodayInviteCount = p_TodayInviteCount;
            // Builds a new KMFixedChargeData from the argument instead of storing the reference,
            // so later edits to the caller's object do not reach this one.
            FixedChargeData = new KMFixedChargeData(p_FixedChargeData);
            PremiumPoint = p_PremiumPoint;
        }

        public KMUserInfo(KMUserInfo p_KMUserInfo)
        {
            selectedCharacter = p_KMUserInfo.selectedCharacter;
            exp = p_KMUserInfo.exp;
            level = p_KMUserInfo.level;
            silver = p_KMUserInfo.silver;
            gold = p_KMUserInfo.gold;
            energy = p_KMUserInfo.energy;
            magicPoint = p_KMUserInfo.magicPoint;
            rioLevel = p_KMUserInfo.rioLevel;
            vanillaLevel = p_KMUserInfo.vanillaLevel;
            totoLevel = p_KMUserInfo.totoLevel;
            energyTick = p_KMUserInfo.energyTick;
            playCount = p_KMUserInfo.playCount;
            IsFirstBuy = p_KMUserInfo.IsFirstBuy;
            IsFirstLogin = p_KMUserInfo.IsFirstLogin;
            user_id = p_KMUserInfo.user_id;
            totalScore = p_KMUserInfo.totalScore;
            winCount = p_KMUserInfo.winCount;
            totalGold = p_KMUserInfo.totalGold;
            totalInviteCount = p_KMUserInfo.totalInviteCount;
            TodayInviteCount = p_KMUserInfo.TodayInviteCount;
            // As in the full constructor, the charge data is rebuilt rather than shared, while
            // user_id is shared, which is harmless because strings are immutable.
            FixedChargeData = new KMFixedChargeData(p_KMUserInfo.FixedChargeData);
            PremiumPoint = p_KMUserInfo.PremiumPoint;
        }

        /// <summary>
        /// MemberwiseClone copies fields one level deep, so the clone shares this instance's
        /// FixedChargeData object, unlike the copy constructor. Callers must cast the object result
        /// back to KMUserInfo.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }   
        
        /// <summary>
        /// Writes little-endian fixed-size values in declaration order. The fourteen fields up to
        /// IsFirstLogin take 40 bytes (ints 4, bytes and bools 1, short 2, long 8). Then come the
        /// id, five counters taking 24 bytes, the charge data block and a final 4-byte
        /// PremiumPoint.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(selectedCharacter);
            output.Write(exp);
            output.Write(level);
            output.Write(silver);
            output.Write(gold);
            output.Write(energy);
            output.Write(magicPoint);
            output.Write(rioLevel);
            output.Write(vanillaLevel);
            output.Write(totoLevel);
            output.Write(energyTick);
            output.Write(playCount);
            output.Write(IsFirstBuy);
            output.Write(IsFirstLogin);

            // A null id is stored back into the field as empty, so encoding changes this object;
            // the decoder then reads an empty string, never null.
            if(user_id == null)
                user_id = string.Empty;

            // The prefix is the UTF-8 byte count, not the character count, written as a plain
            // Int32 rather than in BinaryWriter's own string format: an id of "ab" becomes 02 00
            // 00 00 61 62.
            byte[] tempPlatformID = System.Text.Encoding.UTF8.GetBytes(user_id);
            output.Write(tempPlatformID.Length);
            output.Write(tempPlatformID);
            output.Write(totalScore);
            output.Write(winCount);
            output.Write(totalGold);
            output.Write(totalInviteCount);
            output.Write(TodayInviteCount);

            // A missing block is replaced by a default instance, so the stream always holds one
            // here for StreamDecoding to read.
            if(FixedChargeData == null)
            {
                FixedChargeData = new KMFixedChargeData();
            }
            FixedChargeData.StreamEncoding(output);
            output.Write(PremiumPoint);
        }
        
        /// <summary>
        /// Must read exactly the types and order that StreamEncoding writes; a field added, dropped
        /// or moved in only one of the two methods shifts every later read.
        /// </summary>
        public void StreamDecoding(BinaryReader src)
        {
            selectedCharacter = src.ReadInt32();
            exp = src.ReadInt32();
            level = src.ReadByte();
            silver = src.ReadInt32();
            gold = src.ReadInt32();
            energy = src.ReadInt16();
            magicPoint = src.ReadInt32();
            rioLevel = src.ReadByte();
            vanillaLevel = src.ReadByte();
            totoLevel = src.ReadByte();
            energyTick = src.ReadInt64();
            playCount = src.ReadInt32();
            IsFirstBuy = src.ReadBoolean();
            IsFirstLogin = src.ReadBoolean();
            // The count is validated before allocation, so a negative count, or one larger than
            // what is left in a seekable stream, throws InvalidDataException instead of
            // allocating.
            int n_length = ReadByteCount(src);

            byte[] tempPlatformID = new byte[n_length];
            src.Read(tempPlatformID, 0, n_length);
            user_id = System.Text.Encoding.UTF8.GetString(tempPlatformID);
            totalScore = src.ReadInt64();
            winCount = src.ReadInt32();
            totalGold = src.ReadInt32();
            totalInviteCount = src.ReadInt32();
            TodayInviteCount = src.ReadInt32();
            // A fresh block is always created here, so any charge data held before decoding is
            // replaced rather than updated.
            FixedChargeData = new KMFixedChargeData();
            FixedChargeData.StreamDecoding(src);
            PremiumPoint = src.ReadInt32();
        }

        /// <summary>
        /// Reads the Int32 prefix and rejects it if it is negative or, when the stream can seek,
        /// larger than the bytes remaining. With a length of 100 and a position of 60, a count of
        /// 50 exceeds the 40 bytes left and throws. On a stream that cannot seek, only the negative
        /// check applies.
        /// </summary>
        private static int ReadByteCount(BinaryReader src)
        {
            int n_length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (n_length < 0 || (stream.CanSeek && n_length > stream.Length - stream.Position))
                throw new InvalidDataException("invalid length " + n_length);
            return n_length;
        }
    }

    // character look data
    public class KMPlayerLook
    {
        public int avatar;
        public int costume;
        public int skin;

        public KMPlayerLook()
        {
        }

        public KMPlayerLook(int p_avatar, int p_costume, int p_skin)
        {
            avatar = p_avatar;
            costume = p_costume;
            skin = p_skin;
        }

        public KMPlayerLook(KMPlayerLook p_KMPlayerLook)
        {
            avatar = p_KMPlayerLook.avatar;
            costume = p_KMPlayerLook.costume;
            skin = p_KMPlayerLook.skin;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes three Int32 values, 12 bytes, in the order avatar, costume, skin; StreamDecoding
        /// reads them back in the same order.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(avatar);
            output.Write(costume);
            output.Write(skin);
        }

        public void StreamDecoding(BinaryReader src)
        {
            avatar = src.ReadInt32();
            costume = src.ReadInt32();
            skin = src.ReadInt32();
        }
    }

    // vehicle look data
    public class KMVehicleLook
    {
        public int vehicle;
        public int spoiler;
        public int tire;
        public int paint;
        public int skin;

        public KMVehicleLook()
        {
        }

        public KMVehicleLook(int p_vehicle, int p_spoiler, int p_tire, int p_paint, int p_skin)
        {
            vehicle = p_vehicle;
            spoiler = p_spoiler;
            tire = p_tire;
            paint = p_paint;
            skin = p_skin;
        }

        public KMVehicleLook(KMVehicleLook p_KMVehicleLook)
        {
            vehicle = p_KMVehicleLook.vehicle;
            spoiler = p_KMVehicleLook.spoiler;
            tire = p_KMVehicleLook.tire;
            paint = p_KMVehicleLook.paint;
            skin = p_KMVehicleLook.skin;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes five Int32 values, 20 bytes, matching the read order in StreamDecoding below.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            output.Write(vehicle);
            output.Write(spoiler);
            output.Write(tire);
            output.Write(paint);
            output.Write(skin);
        }

        public void StreamDecoding(BinaryReader src)
        {
            vehicle = src.ReadInt32();
            spoiler = src.ReadInt32();
            tire = src.ReadInt32();
            paint = src.ReadInt32();
            skin = src.ReadInt32();
        }
    }

    // user look data
    public class KMSocialLook
    {
        public string platformID;
        public string imgURL;

        public KMSocialLook()
        {
        }

        public KMSocialLook(string p_platformID, string p_imgURL)
        {
            platformID = p_platformID;
            imgURL = p_imgURL;
        }

        public KMSocialLook(KMSocialLook p_KMSocialLook)
        {
            platformID = p_KMSocialLook.platformID;
            imgURL = p_KMSocialLook.imgURL;
        }

        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Writes two length-prefixed UTF-8 strings in the same format KMUserInfo uses for its id.
        /// Null fields are first set to empty in this object, so after encoding neither field is
        /// null.
        /// </summary>
        public void StreamEncoding(BinaryWriter output)
        {
            if(platformID == null)
                platformID = string.Empty;

            byte[] tempPlatformID = System.Text.Encoding.UTF8.GetBytes(platformID);
            output.Write(tempPlatformID.Length);
            output.Write(tempPlatformID);
            

            if(imgURL == null)
                imgURL = string.Empty;

            byte[] tempImgURL = System.Text.Encoding.UTF8.GetBytes(imgURL);
            output.Write(tempImgURL.Length);
            output.Write(tempImgURL);
        }

        /// <summary>
        /// Reads platformID and then imgURL, each count checked by ReadByteCount; an empty string
        /// decodes as empty, so a value that was null before encoding comes back empty.
        /// </summary>
        public void StreamDecoding(BinaryReader src)
        {
            int n_length;

            n_length = ReadByteCount(src);
            byte[] tempPlatformID = new byte[n_length];
            src.Read(tempPlatformID, 0, n_length);
            platformID = System.Text.Encoding.UTF8.GetString(tempPlatformID);

            n_length = ReadByteCount(src);
            byte[] tempImgURL = new byte[n_length];
            src.Read(tempImgURL, 0, n_length);
            imgURL = System.Text.Encoding.UTF8.GetString(tempImgURL);
        }

        /// <summary>
        /// Applies the same length check as KMUserInfo.ReadByteCount: negative counts, and counts
        /// beyond the bytes left in a seekable stream, throw InvalidDataException.
        /// </summary>
        private static int ReadByteCount(BinaryReader src)
        {
            int n_length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (n_length < 0 || (stream.CanSeek && n_length > stream.Length - stream.Position))
                throw new InvalidDataException("invalid length " + n_length);
            return n_length;
        }
    }
}
