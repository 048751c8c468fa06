/*
 * Builds and reads binary packet bodies, and appends timestamped lines to a local error log.
 * CSendStreamPacket collects writes in a MemoryStream and hands back the bytes through GetStream.
 * CRecvStreamPacket reads values back from a private copy, in the same order they were written.
 * Both sides store strings as an Int32 byte count followed by UTF-8 bytes, so the two classes pair
 * up. ClientErrorLogger is the static sink that TCPClientSocket reports its failures to.
 */
namespace NorlaNix
{
	using System;
	using System.IO;
	using System.Collections;
	
	
	/// <summary>
	/// send packet creator
	/// </summary>
	public sealed class CSendStreamPacket
	{
		// data
		MemoryStream	mMem				= null;
		BinaryWriter	mOutput				= null;
		
		/// <summary>
		/// 생성자
		/// </summary>
		public CSendStreamPacket()
		{
			mMem	= new MemoryStream();
			mOutput	= new BinaryWriter(mMem);
		}
		/// <summary>
		/// 보낼 데이터를 써준다.
		/// </summary>
		public void Write(bool val)		{ mOutput.Write(val); }
		public void Write(byte val)		{ mOutput.Write(val); }
		public void Write(short val)	{ mOutput.Write(val); }
		public void Write(int val)		{ mOutput.Write(val); }
		public void Write(long val)		{ mOutput.Write(val); }
		public void Write(float val)	{ mOutput.Write(val); }
		public void Write(ushort val)	{ mOutput.Write(val); }
		public void Write(uint val)		{ mOutput.Write(val); }
		public void Write(ulong val)	{ mOutput.Write(val); }

		/// <summary>
		/// 문자열은 Byte Array로 변환하여 데이터 스트림에 배열을 얻어온 사이즈로,
		/// 실제 byte array로 바꿔져 들어가게 된다..
		/// </summary>
		public void Write(string val)
		{
			// The prefix is the UTF-8 byte count as a 4-byte Int32, not the character count and
			// not BinaryWriter's own string prefix. For example, "hé" writes 3, then three bytes.
			byte[] data = System.Text.Encoding.UTF8.GetBytes(val);
			mOutput.Write(data.Length);
			mOutput.Write(data);
		}
		
		public byte[] GetStream()
		{
			// Flushes before copying so every written value is in the result. The stream stays
			// open, so more writes can follow, and a later call returns the longer array.
			mOutput.Flush();
			return mMem.ToArray();
		}
	};
	
	/// <summary>
	/// recv stream packet reader
	/// </summary>
	public sealed class CRecvStreamPacket
	{
		// data
		byte[]			mStreamBody			= null;
		Stream			mStreamBuffer		= null;
		BinaryReader	mSrc				= null;
		
		/// <summary>
		/// 생성자
		/// </summary>
		public CRecvStreamPacket(byte[] streamBody)
		{
			// Copies the input so later changes to the caller's array don't alter what is read.
			// The MemoryStream over the copy is read-only, and each Get call throws
			// EndOfStreamException when too few bytes remain.
			mStreamBody = new byte [streamBody.Length];
			streamBody.CopyTo(mStreamBody, 0);
			
			mStreamBuffer	= new MemoryStream(mStreamBody, 0, mStreamBody.Length, false);
			mSrc			= new BinaryReader(mStreamBuffer);
		}
		
		/// <summary>
		/// 데이터를 읽어온다.
		/// </summary>
		public bool		GetBool()   { return mSrc.ReadBoolean(); }
		public byte		GetByte()	{ return mSrc.ReadByte(); }
		public short	GetInt16()	{ return mSrc.ReadInt16(); }
		public int		GetInt32()	{ return mSrc.ReadInt32(); }
		public long		GetInt64()	{ return mSrc.ReadInt64(); }
		public ushort	GetUInt16()	{ return mSrc.ReadUInt16(); }
		public uint		GetUInt32()	{ return mSrc.ReadUInt32(); }
		public ulong	GetUInt64()	{ return mSrc.ReadUInt64(); }
		public float	GetFloat()  { return mSrc.ReadSingle(); }
		
		/// <summary>
		/// 문자열은 일단 사이즈만큼 받아와서
		/// 읽어들이고 이를 UTF8 형태로 변환 들이되고
		/// 이를 문자열로 변환하여 반환해준다.
		/// </summary>
		public string	GetString()
		{
			string dst	= string.Empty;
			int length	= mSrc.ReadInt32();
			// A negative prefix is treated as end of data. A zero prefix gives an empty string
			// without reading any bytes.
			if( length < 0 )
				throw new EndOfStreamException();
			
			if( length == 0 )
				dst = string.Empty;
			else
			{
				byte[] data = new byte [length];
				mSrc.Read(data, 0, length);
				dst = System.Text.Encoding.UTF8.GetString(data);
			}
			return dst;
		}
	};
	
	
	/// <summary>
	/// error log record
	/// </summary>
	public sealed class ClientErrorLogger
	{
		/// <summary>
		/// This is a relative path, so the file sits in the process's current directory.
		/// StreamWriter opens it in append mode and never truncates it.
		/// </summary>
		private static string mLogFile	= "socket_error.log";

		/// <summary>
		/// 로그를 라인단위로 파일에 출력.
		/// </summary>
		public static void PrintLog(ArrayList entry)
		{
			StreamWriter logger = null;

			try
			{
				logger = new StreamWriter(mLogFile, true);
				// The stamp is written once per call with unpadded fields, so 9:05:03 gives
				// "[9:5:3] ". For a list, only the first entry's line carries it.
				logger.Write("[" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "] ");

				IEnumerator e = entry.GetEnumerator();
				while( e.MoveNext() )
				{
					logger.WriteLine(e.Current);
				}
				logger.Flush();
				logger.Close();
			}
			catch(Exception)
			{
				// Exceptions are swallowed so a logging failure never escapes to the caller; the
				// writer is still closed if it was opened.
				if(logger != null)
					logger.Close();
			}
		}

		/// <summary>
		/// 한줄 로그를 파일에 출력.
		/// </summary>
		public static void PrintLog(string entry)
		{
			StreamWriter logger = null;

			try
			{
				logger = new StreamWriter(mLogFile, true);
				logger.Write("[" + DateTime.Now.Hour + ":" + DateTime.Now.Minute + ":" + DateTime.Now.Second + "] ");
				logger.WriteLine(entry);
				logger.Flush();
				logger.Close();
			}
			catch(Exception)
			{
				if(logger != null)
					logger.Close();
			}
		}
	}
}
