/*
 * Holds a profile image URL, an image index and a notice text. It serializes them as a
 * length-prefixed UTF-8 string, an int32 and another length-prefixed string, and reads them back
 * in the same order. ReadLength guards each string prefix before its buffer is allocated.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	public class KMSocialProfileInfo  
	{
		public string ProfileImgURL;
		public int ProfileImgIndex;
		public string Notice;

        public KMSocialProfileInfo()
        {
        }

        public KMSocialProfileInfo(string p_ProfileImgURL, int p_ProfileImgIndex, string p_Notice)
		{
			this.ProfileImgURL = p_ProfileImgURL;
			this.ProfileImgIndex = p_ProfileImgIndex;
			this.Notice = p_Notice;
		}

        public KMSocialProfileInfo(KMSocialProfileInfo p_KMSocialProfileInfo)
        {
            this.ProfileImgURL = p_KMSocialProfileInfo.ProfileImgURL;
            this.ProfileImgIndex = p_KMSocialProfileInfo.ProfileImgIndex;
            this.Notice = p_KMSocialProfileInfo.Notice;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        /// <summary>
        /// Null strings become empty on this instance before writing, so the stream never carries a
        /// missing string and decoding yields empty text instead.
        /// </summary>
        public void StreamEncoding( System.IO.BinaryWriter output )
		{
            if (ProfileImgURL == null) ProfileImgURL = string.Empty;
            byte[] byte_ProfileImgURL = Encoding.UTF8.GetBytes(ProfileImgURL);
            output.Write( (int)byte_ProfileImgURL.Length );
            output.Write( byte_ProfileImgURL );
			output.Write( (int)ProfileImgIndex );
            if (Notice == null) Notice = string.Empty;
            byte[] byte_Notice = Encoding.UTF8.GetBytes(Notice);
            output.Write( (int)byte_Notice.Length );
            output.Write( byte_Notice );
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
        /// Each string prefix is checked by ReadLength. A Notice prefix of 50 with only 20 bytes
        /// left on a seekable stream throws EndOfStreamException instead of allocating 50 bytes.
        /// </summary>
        public void StreamDecoding( System.IO.BinaryReader src )
        {
            int int_byte_ProfileImgURL = ReadLength(src);
            byte[] byte_ProfileImgURL = new byte[int_byte_ProfileImgURL];
            src.Read(byte_ProfileImgURL, 0, int_byte_ProfileImgURL);
            ProfileImgURL = Encoding.UTF8.GetString(byte_ProfileImgURL);
        	ProfileImgIndex = src.ReadInt32();
            int int_byte_Notice = ReadLength(src);
            byte[] byte_Notice = new byte[int_byte_Notice];
            src.Read(byte_Notice, 0, int_byte_Notice);
            Notice = Encoding.UTF8.GetString(byte_Notice);
        }
    }
}
