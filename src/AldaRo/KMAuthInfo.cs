/*
 * Holds one account record and moves it to and from a binary stream, with constructors that build
 * it from values or copy another record. StreamEncoding writes the fields in a fixed order and
 * StreamDecoding reads them back in that same order, so together the two methods define the wire
 * layout and must be changed in step. Each string travels as an int32 UTF-8 byte count followed by
 * those bytes. On the way in, ReadLength checks the count before any buffer is allocated. Numbers
 * go through BinaryWriter, so each is little-endian at its declared width.
 */
using UnityEngine;
using System.IO;
using System.Text;

namespace AldaRo
{
    /// <summary>
    /// 서버로 부터 계정정보 받아옴
    /// </summary>
	public class KMAuthInfo {
		/// <summary>
		/// The wire order matches this declaration order. A field added here is left out of the
		/// stream unless it is also added to both stream methods at the same position.
		/// </summary>
		public int userID;
		public string NickName;
        public string UserName;
		public string Avatar;
        public string Email;
        public string Phone;
        public string Games;
        public int Credit;
        public string Token;
        public short Platform;
        public int ChannelType;	

        public KMAuthInfo()
        {
        }

		public KMAuthInfo( int p_userID
                             , string p_NickName
                             , string p_UserName
                             , string p_Avatar
                             , string p_Email
                             , string p_Phone
                             , string p_Games
                             , int p_Credit
                             , string p_Token 
                             , short p_Platform
                             , int p_ChannelType )
		{
			this.userID = p_userID;
			this.NickName = p_NickName;
            this.UserName = p_UserName;
			this.Avatar = p_Avatar;
            this.Email = p_Email;
            this.Phone = p_Phone;
            this.Games = p_Games;
            this.Credit = p_Credit;
            this.Token = p_Token;
            this.Platform = p_Platform;
            this.ChannelType = p_ChannelType;
        }
        
        /// <summary>
        /// Copies every field one by one. The strings are shared with the source, which is harmless
        /// because strings are immutable. The source must not be null.
        /// </summary>
        public KMAuthInfo( KMAuthInfo p_KMAuthInfo )
        {
            this.userID = p_KMAuthInfo.userID;
            this.NickName = p_KMAuthInfo.NickName;
            this.UserName = p_KMAuthInfo.UserName;
            this.Avatar = p_KMAuthInfo.Avatar;
            this.Email = p_KMAuthInfo.Email;
            this.Phone = p_KMAuthInfo.Phone;
            this.Games = p_KMAuthInfo.Games;
            this.Credit = p_KMAuthInfo.Credit;
            this.Token = p_KMAuthInfo.Token;
            this.Platform = p_KMAuthInfo.Platform;
            this.ChannelType = p_KMAuthInfo.ChannelType;
        }

        /// <summary>
        /// MemberwiseClone returns a new object with the same field values, and the caller has to
        /// cast the result back to KMAuthInfo.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        /// <summary>
        /// Before writing, each null string is replaced on this object by an empty string. Encoding
        /// therefore changes the instance, and after a round trip a null comes back as an empty
        /// string.
        /// </summary>
        public void StreamEncoding( BinaryWriter output )
        {
            output.Write((int)userID);
            if (NickName == null) NickName = string.Empty;
            // The prefix is the UTF-8 byte count, not the character count. A two-syllable Hangul
            // nickname is 2 characters but 6 bytes, so 6 is written.
            byte[] byte_NickName = Encoding.UTF8.GetBytes(NickName);
            output.Write((int)byte_NickName.Length);
            output.Write(byte_NickName);
            if (UserName == null) UserName = string.Empty;
            byte[] byte_UserName = Encoding.UTF8.GetBytes(UserName);
            output.Write((int)byte_UserName.Length);
            output.Write(byte_UserName);
            if (Avatar == null) Avatar = string.Empty;
            byte[] byte_Avatar = Encoding.UTF8.GetBytes(Avatar);
            output.Write((int)byte_Avatar.Length);
            output.Write(byte_Avatar);
            if (Email == null) Email = string.Empty;
            byte[] byte_Email = Encoding.UTF8.GetBytes(Email);
            output.Write((int)byte_Email.Length);
            output.Write(byte_Email);
            if (Phone == null) Phone = string.Empty;
            byte[] byte_Phone = Encoding.UTF8.GetBytes(Phone);
            output.Write((int)byte_Phone.Length);
            output.Write(byte_Phone);
            if (Games == null) Games = string.Empty;
            byte[] byte_Games = Encoding.UTF8.GetBytes(Games);
            output.Write((int)byte_Games.Length);
            output.Write(byte_Games);
            output.Write((int)Credit);
            if (Token == null) Token = string.Empty;
            byte[] byte_Token = Encoding.UTF8.GetBytes(Token);
            output.Write((int)byte_Token.Length);
            output.Write(byte_Token);
            // The explicit casts pick the BinaryWriter overload and so fix the field width: two
            // bytes for Platform and four for ChannelType.
            output.Write((short)Platform);
            output.Write((int)ChannelType);
        }

        /// <summary>
        /// Reads the int32 length prefix and throws EndOfStreamException when it is negative or, on
        /// a seekable stream, larger than the bytes left. With Length 100 and Position 96, a prefix
        /// of 5 fails and 4 passes. On a stream that cannot seek, only the negative check applies.
        /// </summary>
        private static int ReadLength(BinaryReader src)
        {
            int length = src.ReadInt32();
            Stream stream = src.BaseStream;
            if (length < 0 || (stream.CanSeek && length > stream.Length - stream.Position))
                throw new EndOfStreamException();
            return length;
        }

        /// <summary>
        /// Reads the fields in exactly the order and widths StreamEncoding writes them. Any
        /// mismatch shifts every later field.
        /// </summary>
        public void StreamDecoding(System.IO.BinaryReader src)
        {
            userID = src.ReadInt32();
            int int_byte_NickName = ReadLength(src);
            byte[] byte_NickName = new byte[int_byte_NickName];
            // A zero prefix gives an empty array, so an empty string comes back where a null was
            // encoded.
            src.Read(byte_NickName, 0, int_byte_NickName);
            NickName = Encoding.UTF8.GetString(byte_NickName);
            int int_byte_UserName = ReadLength(src);
            byte[] byte_UserName = new byte[int_byte_UserName];
            src.Read(byte_UserName, 0, int_byte_UserName);
            UserName = Encoding.UTF8.GetString(byte_UserName);
            int int_byte_Avatar = ReadLength(src);
            byte[] byte_Avatar = new byte[int_byte_Avatar];
            src.Read(byte_Avatar, 0, int_byte_Avatar);
            Avatar = Encoding.UTF8.GetString(byte_Avatar);
            int int_byte_Email = ReadLength(src);
            byte[] byte_Email = new byte[int_byte_Email];
            src.Read(byte_Email, 0, int_byte_Email);
            Email = Encoding.UTF8.GetString(byte_Email);
            int int_byte_Phone = ReadLength(src);
            byte[] byte_Phone = new byte[int_byte_Phone];
            src.Read(byte_Phone, 0, int_byte_Phone);
            Phone = Encoding.UTF8.GetString(byte_Phone);
            int int_byte_Games = ReadLength(src);
            byte[] byte_Games = new byte[int_byte_Games];
            src.Read(byte_Games, 0, int_byte_Games);
            Games = Encoding.UTF8.GetString(byte_Games);
            Credit = src.ReadInt32();
            int int_byte_Token = ReadLength(src);
            byte[] byte_Token = new byte[int_byte_Token];
            src.Read(byte_Token, 0, int_byte_Token);
            Token = Encoding.UTF8.GetString(byte_Token);
            Platform = src.ReadInt16();
            ChannelType = src.ReadInt32();
        }
    }
}
