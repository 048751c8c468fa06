/*
 * Holds a user's social profile (identity, display name and image data, level and VIP grade, two
 * tick values, a platform ID and a message option) and moves it to and from a binary stream.
 * StreamEncoding and StreamDecoding share one field order. Each of the three strings is written as
 * an int32 UTF-8 byte count plus the bytes and read back through ReadLength.
 * KMPlatformSocialProfile nests one of these and copies it through the copy constructor.
 */
using System;
using System.IO;
using System.Text;

namespace AldaRo
{
	public class KMSocialProfile  
	{
        public Int64 UserUID;
		public string name;
		public string profileImgURL;
		public int profileImgIndex; 
		public byte level;
		public byte VIPGrade;
        /// <summary>
        /// logoutTicks and TimeToSendRefreshFatigueGoods are 64-bit values, written and read as
        /// eight bytes each. Nothing here converts them to a date.
        /// </summary>
        public Int64 logoutTicks;
		public Int64 TimeToSendRefreshFatigueGoods;
        public string PlatformID;
        public bool KakaoMsgOption;

        public KMSocialProfile()
        {
        }

        public KMSocialProfile(Int64 p_UserUID, string p_name, string p_profileImgURL, int p_profileImgIndex, byte p_level, byte p_VIPGrade, Int64 p_logoutTicks, Int64 p_TimeToSendRefreshFatigueGoods, string p_PlatformID, bool p_KakaoMsgOption)
		{
			this.UserUID = p_UserUID;
			this.name = p_name;
			this.profileImgURL = p_profileImgURL;
			this.profileImgIndex = p_profileImgIndex;
			this.level = p_level;
			this.VIPGrade = p_VIPGrade;
			this.logoutTicks = p_logoutTicks;
			this.TimeToSendRefreshFatigueGoods = p_TimeToSendRefreshFatigueGoods;
            this.PlatformID = p_PlatformID;
            this.KakaoMsgOption = p_KakaoMsgOption;
		}

        /// <summary>
        /// Copies field by field. The strings are shared with the source, which is harmless because
        /// strings are immutable.
        /// </summary>
        public KMSocialProfile(KMSocialProfile p_KMSocialProfile)
        {
            this.UserUID = p_KMSocialProfile.UserUID;
            this.name = p_KMSocialProfile.name;
            this.profileImgURL = p_KMSocialProfile.profileImgURL;
            this.profileImgIndex = p_KMSocialProfile.profileImgIndex;
            this.level = p_KMSocialProfile.level;
            this.VIPGrade = p_KMSocialProfile.VIPGrade;
            this.logoutTicks = p_KMSocialProfile.logoutTicks;
            this.TimeToSendRefreshFatigueGoods = p_KMSocialProfile.TimeToSendRefreshFatigueGoods;
            this.PlatformID = p_KMSocialProfile.PlatformID;
            this.KakaoMsgOption = p_KMSocialProfile.KakaoMsgOption;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        /// <summary>
        /// Null strings are set to empty on this instance before writing. Encoding therefore
        /// changes the object, and a decoded copy shows empty strings instead of nulls.
        /// </summary>
        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (Int64)UserUID );
            if (name == null) name = string.Empty;
            byte[] byte_name = Encoding.UTF8.GetBytes(name);
            output.Write( (int)byte_name.Length );
            output.Write( byte_name );
            if (profileImgURL == null) profileImgURL = string.Empty;
            // The URL's UTF-8 byte count goes out first so the reader knows how many bytes belong
            // to it. An empty URL writes only a zero prefix.
            byte[] byte_profileImg = Encoding.UTF8.GetBytes(profileImgURL);
            output.Write( (int)byte_profileImg.Length );
            output.Write( byte_profileImg );
            output.Write( (int)profileImgIndex ); 
			output.Write( (byte)level );
			output.Write( (byte)VIPGrade );
			output.Write( (Int64)logoutTicks );
			output.Write( (Int64)TimeToSendRefreshFatigueGoods );
            if (PlatformID == null) PlatformID = string.Empty;
            byte[] byte_PlatformID = Encoding.UTF8.GetBytes(PlatformID);
            output.Write( (int)byte_PlatformID.Length );
            output.Write( byte_PlatformID );
            // The bool overload writes one byte, 1 for true and 0 for false, as the last field of
            // the record.
            output.Write(KakaoMsgOption);
		}

        private static int ReadLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new EndOfStreamException();
            return length;
        }

        /// <summary>
        /// Reads in the same order as StreamEncoding. The three strings go through ReadLength, so a
        /// negative or oversized prefix throws EndOfStreamException before any buffer is allocated.
        /// </summary>
        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	UserUID = src.ReadInt64();
            int int_byte_name = ReadLength(src);
            byte[] byte_name = new byte[int_byte_name];
            src.Read(byte_name, 0, int_byte_name);
            name = Encoding.UTF8.GetString(byte_name);
            int int_byte_profileImg = ReadLength(src);
            byte[] byte_profileImg = new byte[int_byte_profileImg];
            src.Read(byte_profileImg, 0, int_byte_profileImg);
        	profileImgURL = Encoding.UTF8.GetString(byte_profileImg);
            profileImgIndex = src.ReadInt32();
        	level = src.ReadByte();
        	VIPGrade = src.ReadByte();
        	logoutTicks = src.ReadInt64();
        	TimeToSendRefreshFatigueGoods = src.ReadInt64();
            int int_byte_PlatformID = ReadLength(src);
            byte[] byte_PlatformID = new byte[int_byte_PlatformID];
            src.Read(byte_PlatformID, 0, int_byte_PlatformID);
            PlatformID = Encoding.UTF8.GetString(byte_PlatformID);
            KakaoMsgOption = src.ReadBoolean();
        }
    }
}
