/*
 * Serializes a player's social record as one friend-state byte followed by five nested records,
 * each written and read by its own StreamEncoding and StreamDecoding. The nested layouts decide
 * the total size, and both methods must visit the five records in the same order.
 */
using System.IO;

namespace AldaRo
{
	/// <summary>
	/// A player as the friend and user-info replies carry it: the friend state byte, then the five
	/// social records, each written inline by its own StreamEncoding.
	/// </summary>
	public class KMSocialInfo
	{
		public byte FriendState;
		public KMSocialUserInfo SocialUserInfo;
		public KMSocialProfileInfo SocialProfileInfo;
		public KMSocialRankInfo SocialRankInfo;
		public KMSocialEquipInfo SocialEquipInfo;
		public KMSocialRaceInfo SocialRaceInfo;

		public KMSocialInfo()
		{
		}

		public KMSocialInfo(KMSocialInfo p_KMSocialInfo)
		{
			this.FriendState = p_KMSocialInfo.FriendState;
			this.SocialUserInfo = new KMSocialUserInfo(p_KMSocialInfo.SocialUserInfo);
			this.SocialProfileInfo = new KMSocialProfileInfo(p_KMSocialInfo.SocialProfileInfo);
			this.SocialRankInfo = new KMSocialRankInfo(p_KMSocialInfo.SocialRankInfo);
			this.SocialEquipInfo = new KMSocialEquipInfo(p_KMSocialInfo.SocialEquipInfo);
			this.SocialRaceInfo = new KMSocialRaceInfo(p_KMSocialInfo.SocialRaceInfo);
		}

		/// <summary>
		/// A null nested record is replaced on this instance by a default one before writing, so
		/// the stream always holds all five records and a reader never has to guess which are
		/// missing.
		/// </summary>
		public void StreamEncoding(BinaryWriter output)
		{
			output.Write(FriendState);
			if (SocialUserInfo == null) SocialUserInfo = new KMSocialUserInfo();
			SocialUserInfo.StreamEncoding(output);
			if (SocialProfileInfo == null) SocialProfileInfo = new KMSocialProfileInfo();
			SocialProfileInfo.StreamEncoding(output);
			if (SocialRankInfo == null) SocialRankInfo = new KMSocialRankInfo();
			SocialRankInfo.StreamEncoding(output);
			if (SocialEquipInfo == null) SocialEquipInfo = new KMSocialEquipInfo();
			SocialEquipInfo.StreamEncoding(output);
			if (SocialRaceInfo == null) SocialRaceInfo = new KMSocialRaceInfo();
			SocialRaceInfo.StreamEncoding(output);
		}

		/// <summary>
		/// Always builds five new nested objects and drops whatever the fields held before. If a
		/// nested decoder throws, the records before it are already replaced and the ones after it
		/// keep their old values.
		/// </summary>
		public void StreamDecoding(BinaryReader src)
		{
			FriendState = src.ReadByte();
			SocialUserInfo = new KMSocialUserInfo();
			SocialUserInfo.StreamDecoding(src);
			SocialProfileInfo = new KMSocialProfileInfo();
			SocialProfileInfo.StreamDecoding(src);
			SocialRankInfo = new KMSocialRankInfo();
			SocialRankInfo.StreamDecoding(src);
			SocialEquipInfo = new KMSocialEquipInfo();
			SocialEquipInfo.StreamDecoding(src);
			SocialRaceInfo = new KMSocialRaceInfo();
			SocialRaceInfo.StreamDecoding(src);
		}
	}
}
