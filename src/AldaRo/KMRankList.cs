/*
 * Serializes one ranking row: user UID, rank and points as fixed integers, then the nickname, two
 * single-byte grades, the profile image URL and an image index. The two strings are
 * length-prefixed UTF-8, and their counts pass through ReadLength when read back.
 */
using System.IO;
using System.Text;

namespace AldaRo
{
	/// <summary>
	/// One row of a ranking list: the player, the rank and the points, and what the row shows of
	/// the player's profile.
	/// </summary>
	public class KMRankList
	{
		public long userUID;
		public int Ranking;
		public int Point;
		public string NickName;
		public byte UserLevel;
		public byte VIPGrade;
		public string ProfileImgURL;
		public int ProfileImgIndex;

		public KMRankList()
		{
		}

		public KMRankList(KMRankList p_KMRankList)
		{
			this.userUID = p_KMRankList.userUID;
			this.Ranking = p_KMRankList.Ranking;
			this.Point = p_KMRankList.Point;
			this.NickName = p_KMRankList.NickName;
			this.UserLevel = p_KMRankList.UserLevel;
			this.VIPGrade = p_KMRankList.VIPGrade;
			this.ProfileImgURL = p_KMRankList.ProfileImgURL;
			this.ProfileImgIndex = p_KMRankList.ProfileImgIndex;
		}

		/// <summary>
		/// A null NickName or ProfileImgURL is replaced by an empty string on this instance. A
		/// nickname "ab" with an empty URL gives 8 + 4 + 4 + (4 + 2) + 1 + 1 + (4 + 0) + 4 = 32
		/// bytes.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(userUID);
			output.Write(Ranking);
			output.Write(Point);
			if (NickName == null) NickName = string.Empty;
			byte[] BufNickName = Encoding.UTF8.GetBytes(NickName);
			output.Write(BufNickName.Length);
			output.Write(BufNickName);
			output.Write(UserLevel);
			output.Write(VIPGrade);
			if (ProfileImgURL == null) ProfileImgURL = string.Empty;
			byte[] BufProfileImgURL = Encoding.UTF8.GetBytes(ProfileImgURL);
			output.Write(BufProfileImgURL.Length);
			output.Write(BufProfileImgURL);
			output.Write(ProfileImgIndex);
		}

		/// <summary>
		/// Throws EndOfStreamException for a negative count or, on a seekable stream, for a count
		/// larger than Length minus Position.
		/// </summary>
		private static int ReadLength(BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}

		/// <summary>
		/// Reads in exactly the encoding order. A multi-byte UTF-8 nickname is counted in bytes, so
		/// a two-character name can carry a count above 2.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			userUID = src.ReadInt64();
			Ranking = src.ReadInt32();
			Point = src.ReadInt32();
			int BufNickNameLength = ReadLength(src);
			byte[] BufNickName = new byte[BufNickNameLength];
			src.Read(BufNickName, 0, BufNickNameLength);
			NickName = Encoding.UTF8.GetString(BufNickName);
			UserLevel = src.ReadByte();
			VIPGrade = src.ReadByte();
			int BufProfileImgURLLength = ReadLength(src);
			byte[] BufProfileImgURL = new byte[BufProfileImgURLLength];
			src.Read(BufProfileImgURL, 0, BufProfileImgURLLength);
			ProfileImgURL = Encoding.UTF8.GetString(BufProfileImgURL);
			ProfileImgIndex = src.ReadInt32();
		}
	}
}
