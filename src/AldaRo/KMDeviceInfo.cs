/*
 * Writes and reads a device description as three length-prefixed UTF-8 strings interleaved with
 * three single-byte codes, in the order UUID, PlatformType, PlatformID, Version, BillingStore,
 * AppID. The two methods must keep that order in step, since the codes carry no tags and one
 * misplaced byte shifts every later field.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	/// <summary>
	/// The device a player logs in from, sent with the social info and on a move between game
	/// servers. Strings are an Int32 UTF-8 byte count and the bytes; the three codes are one byte each.
	/// </summary>
	public class KMDeviceInfo
	{
		public string UUID;
		public byte PlatformType;
		public byte PlatformID;
		public string Version;
		public byte BillingStore;
		public string AppID;

		public KMDeviceInfo()
		{
		}

		/// <summary>
		/// Stores the six values as given; null strings stay null until StreamEncoding replaces
		/// them.
		/// </summary>
		public KMDeviceInfo(string p_UUID, byte p_PlatformType, byte p_PlatformID, string p_Version, byte p_BillingStore, string p_AppID)
		{
			this.UUID = p_UUID;
			this.PlatformType = p_PlatformType;
			this.PlatformID = p_PlatformID;
			this.Version = p_Version;
			this.BillingStore = p_BillingStore;
			this.AppID = p_AppID;
		}

		public KMDeviceInfo(KMDeviceInfo p_KMDeviceInfo)
		{
			this.UUID = p_KMDeviceInfo.UUID;
			this.PlatformType = p_KMDeviceInfo.PlatformType;
			this.PlatformID = p_KMDeviceInfo.PlatformID;
			this.Version = p_KMDeviceInfo.Version;
			this.BillingStore = p_KMDeviceInfo.BillingStore;
			this.AppID = p_KMDeviceInfo.AppID;
		}

		/// <summary>
		/// Null strings are set to empty on this instance before writing. With all three strings
		/// empty the record is 4 + 1 + 1 + 4 + 1 + 4 = 15 bytes.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			if (UUID == null) UUID = string.Empty;
			byte[] BufUUID = Encoding.UTF8.GetBytes(UUID);
			output.Write(BufUUID.Length);
			output.Write(BufUUID);
			output.Write(PlatformType);
			output.Write(PlatformID);
			if (Version == null) Version = string.Empty;
			byte[] BufVersion = Encoding.UTF8.GetBytes(Version);
			output.Write(BufVersion.Length);
			output.Write(BufVersion);
			output.Write(BillingStore);
			if (AppID == null) AppID = string.Empty;
			byte[] BufAppID = Encoding.UTF8.GetBytes(AppID);
			output.Write(BufAppID.Length);
			output.Write(BufAppID);
		}

		/// <summary>
		/// Rejects a negative count, and on a seekable stream a count beyond the bytes remaining,
		/// before any buffer of that size is allocated.
		/// </summary>
		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		/// <summary>
		/// Each code is read with ReadByte, so any value from 0 to 255 is accepted without
		/// checking.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			int BufUUIDLength = ReadLength(src);
			byte[] BufUUID = new byte[BufUUIDLength];
			src.Read(BufUUID, 0, BufUUIDLength);
			UUID = Encoding.UTF8.GetString(BufUUID);
			PlatformType = src.ReadByte();
			PlatformID = src.ReadByte();
			int BufVersionLength = ReadLength(src);
			byte[] BufVersion = new byte[BufVersionLength];
			src.Read(BufVersion, 0, BufVersionLength);
			Version = Encoding.UTF8.GetString(BufVersion);
			BillingStore = src.ReadByte();
			int BufAppIDLength = ReadLength(src);
			byte[] BufAppID = new byte[BufAppIDLength];
			src.Read(BufAppID, 0, BufAppIDLength);
			AppID = Encoding.UTF8.GetString(BufAppID);
		}
	}
}
