/*
 * Holds a user's social summary (identity and name, level and experience, VIP grade and points, a
 * friend-request flag, spending totals, login and logout ticks and an invite count) and moves it
 * to and from a binary stream. StreamEncoding and StreamDecoding share one field order of mixed
 * widths, so the two must change together. The only string, Name, travels as an int32 UTF-8 byte
 * count followed by the bytes, and ReadLength checks it on the way in.
 */
using System;
using System.IO;
using System.Text;

namespace AldaRo
{
	public class KMSocialUserInfo  
	{
        public Int64 UserUID;
		public string Name;
		public byte Level;
	    public int ExpPoint;
		public byte VipGrade;
		/// <summary>
		/// VIPPoint is a float, written as four bytes with Write(float) and read back with
		/// ReadSingle.
		/// </summary>
		public float VIPPoint;
		public bool FriendRequest;
		public int TotalGainSilver;
		public int TotalUseGold;
		public Int64 LoginTicks;
		public Int64 LogoutTicks;
		public byte InviteFriendCount;

        public KMSocialUserInfo()
        {
        }

        public KMSocialUserInfo(Int64 p_UserUID, string p_Name, byte p_Level, int p_ExpPoint, byte p_VipGrade, float p_VIPPoint, bool p_FriendRequest, int p_TotalGainSilver, int p_TotalUseGold, Int64 p_LoginTicks, Int64 p_LogoutTicks, byte p_InviteFriendCount)
		{
			this.UserUID = p_UserUID;
			this.Name = p_Name;
			this.Level = p_Level;
			this.ExpPoint = p_ExpPoint;
			this.VipGrade = p_VipGrade;
			this.VIPPoint = p_VIPPoint;
			this.FriendRequest = p_FriendRequest;
			this.TotalGainSilver = p_TotalGainSilver;
			this.TotalUseGold = p_TotalUseGold;
			this.LoginTicks = p_LoginTicks;
			this.LogoutTicks = p_LogoutTicks;
			this.InviteFriendCount = p_InviteFriendCount;
		}

        public KMSocialUserInfo(KMSocialUserInfo p_KMSocialUserInfo)
        {
            this.UserUID = p_KMSocialUserInfo.UserUID;
            this.Name = p_KMSocialUserInfo.Name;
            this.Level = p_KMSocialUserInfo.Level;
            this.ExpPoint = p_KMSocialUserInfo.ExpPoint;
            this.VipGrade = p_KMSocialUserInfo.VipGrade;
            this.VIPPoint = p_KMSocialUserInfo.VIPPoint;
            this.FriendRequest = p_KMSocialUserInfo.FriendRequest;
            this.TotalGainSilver = p_KMSocialUserInfo.TotalGainSilver;
            this.TotalUseGold = p_KMSocialUserInfo.TotalUseGold;
            this.LoginTicks = p_KMSocialUserInfo.LoginTicks;
            this.LogoutTicks = p_KMSocialUserInfo.LogoutTicks;
            this.InviteFriendCount = p_KMSocialUserInfo.InviteFriendCount;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        /// <summary>
        /// Field widths on the wire follow the casts. For a two-letter ASCII name, the record takes
        /// 8+4+2+1+4+1+4+1+4+4+8+8+1 = 50 bytes.
        /// </summary>
        public void StreamEncoding( System.IO.BinaryWriter output )
		{
			output.Write( (Int64)UserUID );
            // A null Name is replaced with an empty string on this instance, so encoding changes
            // the object and decoding yields an empty name.
            if (Name == null) Name = string.Empty;
            byte[] byte_Name = Encoding.UTF8.GetBytes(Name);
            output.Write( (int)byte_Name.Length );
            output.Write( byte_Name );
			output.Write( (byte)Level );
			output.Write( (int)ExpPoint );
			output.Write( (byte)VipGrade );
			output.Write( (float)VIPPoint );
			output.Write( (bool)FriendRequest );
			output.Write( (int)TotalGainSilver );
			output.Write( (int)TotalUseGold );
			output.Write( (Int64)LoginTicks );
			output.Write( (Int64)LogoutTicks );
			output.Write( (byte)InviteFriendCount );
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
        /// Reads each field back with the reader method that matches its written width, in the same
        /// order. A single width mismatch shifts all later fields.
        /// </summary>
        public void StreamDecoding( System.IO.BinaryReader src )
        {
        	UserUID = src.ReadInt64();
            int int_byte_Name = ReadLength(src);
            byte[] byte_Name = new byte[int_byte_Name];
            src.Read(byte_Name, 0, int_byte_Name);
            Name = Encoding.UTF8.GetString(byte_Name);
        	Level = src.ReadByte();
        	ExpPoint = src.ReadInt32();
        	VipGrade = src.ReadByte();
        	VIPPoint = src.ReadSingle();
        	FriendRequest = src.ReadBoolean();
        	TotalGainSilver = src.ReadInt32();
        	TotalUseGold = src.ReadInt32();
        	LoginTicks = src.ReadInt64();
        	LogoutTicks = src.ReadInt64();
        	InviteFriendCount = src.ReadByte();
        }
    }
}
