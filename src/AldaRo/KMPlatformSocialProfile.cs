/*
 * Pairs a platform ID string with a nested KMSocialProfile. It writes the ID as a length-prefixed
 * UTF-8 string, followed by the profile's own encoding. The value and copy constructors build a
 * new KMSocialProfile through its copy constructor, so they do not share the profile object with
 * the source, while Clone does.
 */
using System;
using System.IO;
using System.Text;

namespace AldaRo
{
	public class KMPlatformSocialProfile  
	{
        public string PlatformID;
        public KMSocialProfile SocialProfile;

        public KMPlatformSocialProfile()
        {
        }

        public KMPlatformSocialProfile(string p_PlatformID, KMSocialProfile p_SocialProfile)
		{
			this.PlatformID = p_PlatformID;
			this.SocialProfile = new KMSocialProfile( p_SocialProfile );
		}

        public KMPlatformSocialProfile(KMPlatformSocialProfile p_KMPlatformSocialProfile)
        {
            this.PlatformID = p_KMPlatformSocialProfile.PlatformID;
            this.SocialProfile = new KMSocialProfile(p_KMPlatformSocialProfile.SocialProfile);
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
            if (PlatformID == null) PlatformID = string.Empty;
            byte[] byte_PlatformID = Encoding.UTF8.GetBytes(PlatformID);
            output.Write( (int)byte_PlatformID.Length );
            output.Write( byte_PlatformID );
            // A null profile is replaced by a default one before writing, so StreamDecoding always
            // finds a full profile block after the ID.
            if (SocialProfile == null) SocialProfile = new KMSocialProfile();
            SocialProfile.StreamEncoding( output );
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
            int int_byte_PlatformID = ReadLength(src);
            byte[] byte_PlatformID = new byte[int_byte_PlatformID];
            src.Read(byte_PlatformID, 0, int_byte_PlatformID);
            PlatformID = Encoding.UTF8.GetString(byte_PlatformID);
        	// A fresh profile object is created before decoding, so the data read never overwrites
        	// a profile instance held elsewhere.
        	SocialProfile = new KMSocialProfile();
        	SocialProfile.StreamDecoding( src );
        }
    }
}
