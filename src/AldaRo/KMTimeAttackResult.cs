/*
 * Stores a nickname with a race record time and serializes them as an int32 UTF-8 byte count, the
 * name bytes, then a four-byte float. KMTimeAttackRecord writes one of these ahead of its
 * equipment block.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

namespace AldaRo
{
    public class KMTimeAttackResult
    {
        public string NickName;
        public float RaceRecordTime;

        public KMTimeAttackResult()
        {
        }

        public KMTimeAttackResult(string p_NickName, float p_RaceRecordTime)
		{
			this.NickName = p_NickName;
			this.RaceRecordTime = p_RaceRecordTime;
		}

        public KMTimeAttackResult(KMTimeAttackResult p_KMTimeAttackResult)
        {
            this.NickName = p_KMTimeAttackResult.NickName;
            this.RaceRecordTime = p_KMTimeAttackResult.RaceRecordTime;
        }

        public object Clone()
        {
            return this.MemberwiseClone() as object;
        }

        public void StreamEncoding( System.IO.BinaryWriter output )
		{
            // A null nickname becomes empty on this instance before writing, so only a zero prefix
            // is sent for it.
            if (NickName == null) NickName = string.Empty;
            byte[] byte_NickName = Encoding.UTF8.GetBytes(NickName);
            output.Write( (int)byte_NickName.Length );
            output.Write( byte_NickName );
			output.Write( (Single)RaceRecordTime );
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
            // ReadLength rejects a negative prefix or, on a seekable stream, one longer than the
            // remaining bytes, throwing EndOfStreamException before the name buffer is allocated.
            int int_byte_NickName = ReadLength(src);
            byte[] byte_NickName = new byte[int_byte_NickName];
            src.Read(byte_NickName, 0, int_byte_NickName);
            NickName = Encoding.UTF8.GetString(byte_NickName);
        	RaceRecordTime = src.ReadSingle();
        }
    }
}
