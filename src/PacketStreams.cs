/// <summary>
/// Defines message bodies that are written to a BinaryWriter and read back from a BinaryReader.
/// Each class has a parameterless constructor for decoding, and most add a value constructor and a
/// copy constructor that deep-copy arrays and nested objects element by element. StreamEncoding
/// writes fields in declaration order, prefixing each array with its Int32 length. StreamDecoding
/// reads them back in exactly the same order, so the two methods of a class must always change
/// together. Clone returns a shallow MemberwiseClone, so the clone shares arrays and nested objects
/// with the original.
/// </summary>
public class PacketCSRsCareerFavorAcceptList
{
	/// <summary>
	/// Written first as a 2-byte little-endian Int16 and read back with ReadInt16.
	/// </summary>
	public short retCode;
	public AldaRo.KMCareerFriendProfileInfo[] FriendsProfileArray;
	/// <summary>
	/// Written last, as 8 bytes after all array elements, so it can only be read once every element
	/// has been decoded.
	/// </summary>
	public long CareerAutoOpenTick;

	public PacketCSRsCareerFavorAcceptList()
	{
	}

	/// <summary>
	/// Builds a new array and fills it through the element copy constructor, so later edits to the
	/// caller's array or its elements do not reach this packet. Reading
	/// p_FriendsProfileArray.Length means a null array throws NullReferenceException.
	/// </summary>
	public PacketCSRsCareerFavorAcceptList(short p_retCode,AldaRo.KMCareerFriendProfileInfo[] p_FriendsProfileArray,long p_CareerAutoOpenTick)
	{
		retCode = p_retCode;
		FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[p_FriendsProfileArray.Length];
		for(int i=0; i<p_FriendsProfileArray.Length; i++)
		{
			FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo(p_FriendsProfileArray[i]);
		}
		CareerAutoOpenTick = p_CareerAutoOpenTick;
	}

	/// <summary>
	/// Deep-copies like the value constructor. The source must have a non-null array: a source made
	/// by the parameterless constructor and never decoded throws when its Length is read.
	/// </summary>
	public PacketCSRsCareerFavorAcceptList(PacketCSRsCareerFavorAcceptList p_PacketCSRsCareerFavorAcceptList)
	{
		retCode = p_PacketCSRsCareerFavorAcceptList.retCode;
		FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[p_PacketCSRsCareerFavorAcceptList.FriendsProfileArray.Length];
		for(int i=0; i<p_PacketCSRsCareerFavorAcceptList.FriendsProfileArray.Length; i++)
		{
			FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo(p_PacketCSRsCareerFavorAcceptList.FriendsProfileArray[i]);
		}
		CareerAutoOpenTick = p_PacketCSRsCareerFavorAcceptList.CareerAutoOpenTick;
	}

	/// <summary>
	/// Shallow copy: the clone and the original share one FriendsProfileArray, so replacing or
	/// editing an element through one is seen through the other. Use the copy constructor for an
	/// independent copy. The result is typed object and must be cast.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Wire layout: Int16 retCode, Int32 element count, each element's own encoding, then Int64
	/// tick. With an empty array the body is 2 + 4 + 8 = 14 bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(FriendsProfileArray.Length);
		for(int i=0; i<FriendsProfileArray.Length; i++)
		{
			// A null element is replaced in place by a default instance, so encoding can change
			// this packet. It also keeps the number of encoded elements equal to the count written
			// above.
			if( FriendsProfileArray[i] == null )
				FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo();
			FriendsProfileArray[i].StreamEncoding( output );
		}
		output.Write(CareerAutoOpenTick);
	}

	/// <summary>
	/// Must read the same sequence StreamEncoding writes. Any field added, removed or reordered in
	/// one method has to be mirrored here, or every later field is misread.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		int _nFriendsProfileArray = src.ReadInt32();
		// Rejects a negative count and, on a seekable stream, a count larger than the bytes left.
		// For example, Length 100 and Position 10 leave 90, so a count of 95 throws before
		// anything is allocated. On a non-seekable stream only the negative check applies.
		if( _nFriendsProfileArray < 0 || ( src.BaseStream.CanSeek && _nFriendsProfileArray > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		// Replaces any earlier array instead of reusing it. A count of 0 gives an empty array and
		// the loop does not run.
		FriendsProfileArray = new AldaRo.KMCareerFriendProfileInfo[_nFriendsProfileArray];
		for(int i=0; i<FriendsProfileArray.Length; i++)
		{
			// Each element is created fresh and then decodes itself, so elements consume the
			// stream one after another in array order.
			FriendsProfileArray[i] = new AldaRo.KMCareerFriendProfileInfo();
			FriendsProfileArray[i].StreamDecoding( src );
		}
		CareerAutoOpenTick = src.ReadInt64();
	}
}

/// <summary>
/// No fields: StreamEncoding writes zero bytes and StreamDecoding consumes none, so the body is
/// empty.
/// </summary>
public class PacketCSRqCareerNewFavorAskCheck
{

	public PacketCSRqCareerNewFavorAskCheck()
	{
	}

	public PacketCSRqCareerNewFavorAskCheck(PacketCSRqCareerNewFavorAskCheck p_PacketCSRqCareerNewFavorAskCheck)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}

public class PacketCSRsCareerNewFavorAskCheck
{
	public short retCode;
	/// <summary>
	/// BinaryWriter writes a bool as one byte, and ReadBoolean returns true for any nonzero byte.
	/// </summary>
	public bool IsNewFavorRequest;

	public PacketCSRsCareerNewFavorAskCheck()
	{
	}

	public PacketCSRsCareerNewFavorAskCheck(short p_retCode,bool p_IsNewFavorRequest)
	{
		retCode = p_retCode;
		IsNewFavorRequest = p_IsNewFavorRequest;
	}

	public PacketCSRsCareerNewFavorAskCheck(PacketCSRsCareerNewFavorAskCheck p_PacketCSRsCareerNewFavorAskCheck)
	{
		retCode = p_PacketCSRsCareerNewFavorAskCheck.retCode;
		IsNewFavorRequest = p_PacketCSRsCareerNewFavorAskCheck.IsNewFavorRequest;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Body is 3 bytes: 2 for retCode, then 1 for the flag.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(IsNewFavorRequest);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		// Order matches StreamEncoding: the short first, then the one-byte flag.
		retCode = src.ReadInt16();
		IsNewFavorRequest = src.ReadBoolean();
	}
}

public class PacketCSNtCareerReceiveFavor
{
	/// <summary>
	/// The only field, so the whole body is this 2-byte Int16.
	/// </summary>
	public short EpisodeNumber;

	public PacketCSNtCareerReceiveFavor()
	{
	}

	public PacketCSNtCareerReceiveFavor(short p_EpisodeNumber)
	{
		EpisodeNumber = p_EpisodeNumber;
	}

	public PacketCSNtCareerReceiveFavor(PacketCSNtCareerReceiveFavor p_PacketCSNtCareerReceiveFavor)
	{
		EpisodeNumber = p_PacketCSNtCareerReceiveFavor.EpisodeNumber;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(EpisodeNumber);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		EpisodeNumber = src.ReadInt16();
	}
}

/// <summary>
/// Empty body, like the other field-less request classes: encoding writes nothing and decoding
/// reads nothing.
/// </summary>
public class PacketCSRqCareerPlayRewardChoice
{

	public PacketCSRqCareerPlayRewardChoice()
	{
	}

	public PacketCSRqCareerPlayRewardChoice(PacketCSRqCareerPlayRewardChoice p_PacketCSRqCareerPlayRewardChoice)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}

public class PacketCSRsCareerPlayRewardChoice
{
	public short retCode;
	/// <summary>
	/// Sent as an Int32 count followed by each item's own encoding. No field comes after it, so the
	/// array ends the body.
	/// </summary>
	public AldaRo.KMProductItem[] RewardCandidateArray;

	public PacketCSRsCareerPlayRewardChoice()
	{
	}

	/// <summary>
	/// Deep copy through the KMProductItem copy constructor. A null array argument throws when its
	/// Length is read.
	/// </summary>
	public PacketCSRsCareerPlayRewardChoice(short p_retCode,AldaRo.KMProductItem[] p_RewardCandidateArray)
	{
		retCode = p_retCode;
		RewardCandidateArray = new AldaRo.KMProductItem[p_RewardCandidateArray.Length];
		for(int i=0; i<p_RewardCandidateArray.Length; i++)
		{
			RewardCandidateArray[i] = new AldaRo.KMProductItem(p_RewardCandidateArray[i]);
		}
	}

	/// <summary>
	/// The source packet must have a non-null RewardCandidateArray, or reading its Length throws.
	/// </summary>
	public PacketCSRsCareerPlayRewardChoice(PacketCSRsCareerPlayRewardChoice p_PacketCSRsCareerPlayRewardChoice)
	{
		retCode = p_PacketCSRsCareerPlayRewardChoice.retCode;
		RewardCandidateArray = new AldaRo.KMProductItem[p_PacketCSRsCareerPlayRewardChoice.RewardCandidateArray.Length];
		for(int i=0; i<p_PacketCSRsCareerPlayRewardChoice.RewardCandidateArray.Length; i++)
		{
			RewardCandidateArray[i] = new AldaRo.KMProductItem(p_PacketCSRsCareerPlayRewardChoice.RewardCandidateArray[i]);
		}
	}

	/// <summary>
	/// Shares RewardCandidateArray with the original, because MemberwiseClone copies only the
	/// reference.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Layout: Int16 retCode, Int32 count, elements. With no candidates the body is 6 bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(RewardCandidateArray.Length);
		for(int i=0; i<RewardCandidateArray.Length; i++)
		{
			// Null entries are filled with default items in place before encoding, so the count
			// written matches the elements that follow.
			if( RewardCandidateArray[i] == null )
				RewardCandidateArray[i] = new AldaRo.KMProductItem();
			RewardCandidateArray[i].StreamEncoding( output );
		}
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		int _nRewardCandidateArray = src.ReadInt32();
		// Same bound as the other decoders: a negative count, or one above the remaining bytes of
		// a seekable stream, throws EndOfStreamException.
		if( _nRewardCandidateArray < 0 || ( src.BaseStream.CanSeek && _nRewardCandidateArray > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		RewardCandidateArray = new AldaRo.KMProductItem[_nRewardCandidateArray];
		for(int i=0; i<RewardCandidateArray.Length; i++)
		{
			RewardCandidateArray[i] = new AldaRo.KMProductItem();
			RewardCandidateArray[i].StreamDecoding( src );
		}
	}
}

public class PacketCSRqCareerPlayRewardMoreUseCash
{
	/// <summary>
	/// The only field, so the body is a single byte.
	/// </summary>
	public bool IsUseCoupon;

	public PacketCSRqCareerPlayRewardMoreUseCash()
	{
	}

	public PacketCSRqCareerPlayRewardMoreUseCash(bool p_IsUseCoupon)
	{
		IsUseCoupon = p_IsUseCoupon;
	}

	public PacketCSRqCareerPlayRewardMoreUseCash(PacketCSRqCareerPlayRewardMoreUseCash p_PacketCSRqCareerPlayRewardMoreUseCash)
	{
		IsUseCoupon = p_PacketCSRqCareerPlayRewardMoreUseCash.IsUseCoupon;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(IsUseCoupon);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		IsUseCoupon = src.ReadBoolean();
	}
}

public class PacketCSRsCareerPlayRewardMoreUseCash
{
	/// <summary>
	/// Body is just this 2-byte Int16.
	/// </summary>
	public short retCode;

	public PacketCSRsCareerPlayRewardMoreUseCash()
	{
	}

	public PacketCSRsCareerPlayRewardMoreUseCash(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsCareerPlayRewardMoreUseCash(PacketCSRsCareerPlayRewardMoreUseCash p_PacketCSRsCareerPlayRewardMoreUseCash)
	{
		retCode = p_PacketCSRsCareerPlayRewardMoreUseCash.retCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
	}
}

public class PacketCSRqCareerFavorOpenTime
{

	public PacketCSRqCareerFavorOpenTime()
	{
	}

	public PacketCSRqCareerFavorOpenTime(PacketCSRqCareerFavorOpenTime p_PacketCSRqCareerFavorOpenTime)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}

/// <summary>
/// Response carrying an episode number and a tick value, both taken as given with no checks.
/// </summary>
public class PacketCSRsCareerFavorOpenTime
{
	public short retCode;
	public short OpenEpisodeNumber;
	/// <summary>
	/// Int64, written after the two shorts.
	/// </summary>
	public long OpenTimeTick;

	public PacketCSRsCareerFavorOpenTime()
	{
	}

	public PacketCSRsCareerFavorOpenTime(short p_retCode,short p_OpenEpisodeNumber,long p_OpenTimeTick)
	{
		retCode = p_retCode;
		OpenEpisodeNumber = p_OpenEpisodeNumber;
		OpenTimeTick = p_OpenTimeTick;
	}

	public PacketCSRsCareerFavorOpenTime(PacketCSRsCareerFavorOpenTime p_PacketCSRsCareerFavorOpenTime)
	{
		retCode = p_PacketCSRsCareerFavorOpenTime.retCode;
		OpenEpisodeNumber = p_PacketCSRsCareerFavorOpenTime.OpenEpisodeNumber;
		OpenTimeTick = p_PacketCSRsCareerFavorOpenTime.OpenTimeTick;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Fixed 12-byte body: 2 (retCode) + 2 (OpenEpisodeNumber) + 8 (OpenTimeTick).
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(OpenEpisodeNumber);
		output.Write(OpenTimeTick);
	}

	/// <summary>
	/// Reads in the same order as StreamEncoding. Swapping the two shorts would give no error, only
	/// wrong values.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		OpenEpisodeNumber = src.ReadInt16();
		OpenTimeTick = src.ReadInt64();
	}
}

#region Daily_Stage

public class PacketCSNtDailyStageInfo
{
	public short retCode;
	/// <summary>
	/// Encoded as an Int32 count followed by each entry's own encoding.
	/// </summary>
	public AldaRo.KMDailyStageInfo[] DailyStage;

	public PacketCSNtDailyStageInfo()
	{
	}

	/// <summary>
	/// Each entry is copied through the KMDailyStageInfo copy constructor, so the packet does not
	/// share entries with the caller.
	/// </summary>
	public PacketCSNtDailyStageInfo(short p_retCode,AldaRo.KMDailyStageInfo[] p_DailyStage)
	{
		retCode = p_retCode;
		DailyStage = new AldaRo.KMDailyStageInfo[p_DailyStage.Length];
		for(int i=0; i<p_DailyStage.Length; i++)
		{
			DailyStage[i] = new AldaRo.KMDailyStageInfo(p_DailyStage[i]);
		}
	}

	public PacketCSNtDailyStageInfo(PacketCSNtDailyStageInfo p_PacketCSNtDailyStageInfo)
	{
		retCode = p_PacketCSNtDailyStageInfo.retCode;
		DailyStage = new AldaRo.KMDailyStageInfo[p_PacketCSNtDailyStageInfo.DailyStage.Length];
		for(int i=0; i<p_PacketCSNtDailyStageInfo.DailyStage.Length; i++)
		{
			DailyStage[i] = new AldaRo.KMDailyStageInfo(p_PacketCSNtDailyStageInfo.DailyStage[i]);
		}
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Layout: Int16 retCode, Int32 count, entries. An empty DailyStage encodes to 6 bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
		output.Write(DailyStage.Length);
		for(int i=0; i<DailyStage.Length; i++)
		{
			// Replaces a null entry in place with a default instance, so encoding writes a default
			// entry instead of failing.
			if( DailyStage[i] == null )
				DailyStage[i] = new AldaRo.KMDailyStageInfo();
			DailyStage[i].StreamEncoding( output );
		}
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
		int _nDailyStage = src.ReadInt32();
		// A negative count always throws. The remaining-bytes limit applies only when the base
		// stream can seek.
		if( _nDailyStage < 0 || ( src.BaseStream.CanSeek && _nDailyStage > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		DailyStage = new AldaRo.KMDailyStageInfo[_nDailyStage];
		for(int i=0; i<DailyStage.Length; i++)
		{
			DailyStage[i] = new AldaRo.KMDailyStageInfo();
			DailyStage[i].StreamDecoding( src );
		}
	}
}

public class PacketCSRqBuyDailyStage
{
	/// <summary>
	/// Int16, the only field, so the body is 2 bytes.
	/// </summary>
	public short stageNumber;

	public PacketCSRqBuyDailyStage()
	{
	}

	public PacketCSRqBuyDailyStage(short p_stageNumber)
	{
		stageNumber = p_stageNumber;
	}

	public PacketCSRqBuyDailyStage(PacketCSRqBuyDailyStage p_PacketCSRqBuyDailyStage)
	{
		stageNumber = p_PacketCSRqBuyDailyStage.stageNumber;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(stageNumber);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		stageNumber = src.ReadInt16();
	}
}

public class PacketCSRsBuyDailyStage
{
	/// <summary>
	/// The only field; the body is 2 bytes.
	/// </summary>
	public short retCode;

	public PacketCSRsBuyDailyStage()
	{
	}

	public PacketCSRsBuyDailyStage(short p_retCode)
	{
		retCode = p_retCode;
	}

	public PacketCSRsBuyDailyStage(PacketCSRsBuyDailyStage p_PacketCSRsBuyDailyStage)
	{
		retCode = p_PacketCSRsBuyDailyStage.retCode;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(retCode);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		retCode = src.ReadInt16();
	}
}

#endregion

#region Rank
/// <summary>
/// Empty request: nothing is written or read.
/// </summary>
public class PacketCSRqSocialRankInfo
{

	public PacketCSRqSocialRankInfo()
	{
	}

	public PacketCSRqSocialRankInfo(PacketCSRqSocialRankInfo p_PacketCSRqSocialRankInfo)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}

public class PacketCSRsSocialRankInfo
{
	/// <summary>
	/// Int32, 4 bytes, unlike the 2-byte Int16 retCode in the career and daily-stage packets, so
	/// decoding it needs ReadInt32.
	/// </summary>
	public int resultCode;
	/// <summary>
	/// Int64, written right after resultCode and before the reward count.
	/// </summary>
	public long NextRenewalTime;
	public AldaRo.SocialRankReward[] listReward;

	public PacketCSRsSocialRankInfo()
	{
	}

	/// <summary>
	/// Copies each reward through the SocialRankReward copy constructor. A null array argument
	/// throws when its Length is read.
	/// </summary>
	public PacketCSRsSocialRankInfo(int p_resultCode,long p_NextRenewalTime,AldaRo.SocialRankReward[] p_listReward)
	{
		resultCode = p_resultCode;
		NextRenewalTime = p_NextRenewalTime;
		listReward = new AldaRo.SocialRankReward[p_listReward.Length];
		for(int i=0; i<p_listReward.Length; i++)
		{
			listReward[i] = new AldaRo.SocialRankReward(p_listReward[i]);
		}
	}

	public PacketCSRsSocialRankInfo(PacketCSRsSocialRankInfo p_PacketCSRsSocialRankInfo)
	{
		resultCode = p_PacketCSRsSocialRankInfo.resultCode;
		NextRenewalTime = p_PacketCSRsSocialRankInfo.NextRenewalTime;
		listReward = new AldaRo.SocialRankReward[p_PacketCSRsSocialRankInfo.listReward.Length];
		for(int i=0; i<p_PacketCSRsSocialRankInfo.listReward.Length; i++)
		{
			listReward[i] = new AldaRo.SocialRankReward(p_PacketCSRsSocialRankInfo.listReward[i]);
		}
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Layout: Int32 resultCode, Int64 NextRenewalTime, Int32 count, rewards. An empty list encodes
	/// to 4 + 8 + 4 = 16 bytes.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(resultCode);
		output.Write(NextRenewalTime);
		output.Write(listReward.Length);
		for(int i=0; i<listReward.Length; i++)
		{
			// A null reward is replaced in place with a default one before it is encoded.
			if( listReward[i] == null )
				listReward[i] = new AldaRo.SocialRankReward();
			listReward[i].StreamEncoding( output );
		}
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		resultCode = src.ReadInt32();
		NextRenewalTime = src.ReadInt64();
		int _nlistReward = src.ReadInt32();
		// Throws EndOfStreamException for a negative count, or on a seekable stream for a count
		// greater than the bytes left after the header fields.
		if( _nlistReward < 0 || ( src.BaseStream.CanSeek && _nlistReward > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		listReward = new AldaRo.SocialRankReward[_nlistReward];
		for(int i=0; i<listReward.Length; i++)
		{
			listReward[i] = new AldaRo.SocialRankReward();
			listReward[i].StreamDecoding( src );
		}
	}
}

public class PacketCSRqSocialItemRaceRank
{
	/// <summary>
	/// Int32, the only field, so the request body is 4 bytes.
	/// </summary>
	public int CursorRanking;

	public PacketCSRqSocialItemRaceRank()
	{
	}

	public PacketCSRqSocialItemRaceRank(int p_CursorRanking)
	{
		CursorRanking = p_CursorRanking;
	}

	public PacketCSRqSocialItemRaceRank(PacketCSRqSocialItemRaceRank p_PacketCSRqSocialItemRaceRank)
	{
		CursorRanking = p_PacketCSRqSocialItemRaceRank.CursorRanking;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(CursorRanking);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		CursorRanking = src.ReadInt32();
	}
}

public class PacketCSRsSocialItemRaceRank
{
	public int resultCode;
	/// <summary>
	/// A single nested object with no length prefix. It writes and reads itself between resultCode
	/// and the list count.
	/// </summary>
	public AldaRo.SocialRankUIInfo UIInfo;
	public AldaRo.SocialItemRank[] ItemRankList;

	public PacketCSRsSocialItemRaceRank()
	{
	}

	/// <summary>
	/// Copies UIInfo through its copy constructor and each rank entry through SocialItemRank's,
	/// giving a packet independent of its arguments.
	/// </summary>
	public PacketCSRsSocialItemRaceRank(int p_resultCode,AldaRo.SocialRankUIInfo p_UIInfo,AldaRo.SocialItemRank[] p_ItemRankList)
	{
		resultCode = p_resultCode;
		UIInfo = new AldaRo.SocialRankUIInfo(p_UIInfo);
		ItemRankList = new AldaRo.SocialItemRank[p_ItemRankList.Length];
		for(int i=0; i<p_ItemRankList.Length; i++)
		{
			ItemRankList[i] = new AldaRo.SocialItemRank(p_ItemRankList[i]);
		}
	}

	/// <summary>
	/// Copies the source's UIInfo and ItemRankList deeply. The source list must be non-null.
	/// </summary>
	public PacketCSRsSocialItemRaceRank(PacketCSRsSocialItemRaceRank p_PacketCSRsSocialItemRaceRank)
	{
		resultCode = p_PacketCSRsSocialItemRaceRank.resultCode;
		UIInfo = new AldaRo.SocialRankUIInfo(p_PacketCSRsSocialItemRaceRank.UIInfo);
		ItemRankList = new AldaRo.SocialItemRank[p_PacketCSRsSocialItemRaceRank.ItemRankList.Length];
		for(int i=0; i<p_PacketCSRsSocialItemRaceRank.ItemRankList.Length; i++)
		{
			ItemRankList[i] = new AldaRo.SocialItemRank(p_PacketCSRsSocialItemRaceRank.ItemRankList[i]);
		}
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Order: Int32 resultCode, UIInfo, Int32 count, entries.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(resultCode);
		// A null UIInfo is replaced by a default one. The decoder always reads exactly one UIInfo,
		// so something must always be written here.
		if( UIInfo == null )
			UIInfo = new AldaRo.SocialRankUIInfo();
		UIInfo.StreamEncoding( output );
		output.Write(ItemRankList.Length);
		for(int i=0; i<ItemRankList.Length; i++)
		{
			if( ItemRankList[i] == null )
				ItemRankList[i] = new AldaRo.SocialItemRank();
			ItemRankList[i].StreamEncoding( output );
		}
	}

	/// <summary>
	/// Mirrors StreamEncoding: resultCode, a fresh UIInfo decoded from the stream, then the counted
	/// list.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		resultCode = src.ReadInt32();
		UIInfo = new AldaRo.SocialRankUIInfo();
		UIInfo.StreamDecoding( src );
		int _nItemRankList = src.ReadInt32();
		// The count is checked only after UIInfo has been consumed, so the remaining-bytes
		// comparison uses the position just before the list.
		if( _nItemRankList < 0 || ( src.BaseStream.CanSeek && _nItemRankList > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		ItemRankList = new AldaRo.SocialItemRank[_nItemRankList];
		for(int i=0; i<ItemRankList.Length; i++)
		{
			ItemRankList[i] = new AldaRo.SocialItemRank();
			ItemRankList[i].StreamDecoding( src );
		}
	}
}

public class PacketCSRqSocialSpeedRaceRank
{
	public int CursorRanking;
	/// <summary>
	/// Written after CursorRanking, making an 8-byte body.
	/// </summary>
	public int TrackID;

	public PacketCSRqSocialSpeedRaceRank()
	{
	}

	public PacketCSRqSocialSpeedRaceRank(int p_CursorRanking,int p_TrackID)
	{
		CursorRanking = p_CursorRanking;
		TrackID = p_TrackID;
	}

	public PacketCSRqSocialSpeedRaceRank(PacketCSRqSocialSpeedRaceRank p_PacketCSRqSocialSpeedRaceRank)
	{
		CursorRanking = p_PacketCSRqSocialSpeedRaceRank.CursorRanking;
		TrackID = p_PacketCSRqSocialSpeedRaceRank.TrackID;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(CursorRanking);
		output.Write(TrackID);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		CursorRanking = src.ReadInt32();
		TrackID = src.ReadInt32();
	}
}

public class PacketCSRsSocialSpeedRaceRank
{
	public int resultCode;
	public int TrackID;
	public AldaRo.SocialRankUIInfo UIInfo;
	public AldaRo.SocialSpeedRank[] SpeedRankList;

	public PacketCSRsSocialSpeedRaceRank()
	{
	}

	/// <summary>
	/// Deep-copies UIInfo and every SocialSpeedRank entry. A null list argument throws when its
	/// Length is read.
	/// </summary>
	public PacketCSRsSocialSpeedRaceRank(int p_resultCode,int p_TrackID,AldaRo.SocialRankUIInfo p_UIInfo,AldaRo.SocialSpeedRank[] p_SpeedRankList)
	{
		resultCode = p_resultCode;
		TrackID = p_TrackID;
		UIInfo = new AldaRo.SocialRankUIInfo(p_UIInfo);
		SpeedRankList = new AldaRo.SocialSpeedRank[p_SpeedRankList.Length];
		for(int i=0; i<p_SpeedRankList.Length; i++)
		{
			SpeedRankList[i] = new AldaRo.SocialSpeedRank(p_SpeedRankList[i]);
		}
	}

	public PacketCSRsSocialSpeedRaceRank(PacketCSRsSocialSpeedRaceRank p_PacketCSRsSocialSpeedRaceRank)
	{
		resultCode = p_PacketCSRsSocialSpeedRaceRank.resultCode;
		TrackID = p_PacketCSRsSocialSpeedRaceRank.TrackID;
		UIInfo = new AldaRo.SocialRankUIInfo(p_PacketCSRsSocialSpeedRaceRank.UIInfo);
		SpeedRankList = new AldaRo.SocialSpeedRank[p_PacketCSRsSocialSpeedRaceRank.SpeedRankList.Length];
		for(int i=0; i<p_PacketCSRsSocialSpeedRaceRank.SpeedRankList.Length; i++)
		{
			SpeedRankList[i] = new AldaRo.SocialSpeedRank(p_PacketCSRsSocialSpeedRaceRank.SpeedRankList[i]);
		}
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// TrackID sits between resultCode and UIInfo. This is the only ordering difference from the
	/// item-race packet, so the two decoders are not interchangeable.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(resultCode);
		output.Write(TrackID);
		// Default UIInfo when null, so the decoder's single UIInfo read stays aligned.
		if( UIInfo == null )
			UIInfo = new AldaRo.SocialRankUIInfo();
		UIInfo.StreamEncoding( output );
		output.Write(SpeedRankList.Length);
		for(int i=0; i<SpeedRankList.Length; i++)
		{
			// A null entry is replaced in place before it is encoded.
			if( SpeedRankList[i] == null )
				SpeedRankList[i] = new AldaRo.SocialSpeedRank();
			SpeedRankList[i].StreamEncoding( output );
		}
	}

	/// <summary>
	/// Reads resultCode, TrackID, UIInfo, count and entries, in the same order they were written.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		resultCode = src.ReadInt32();
		TrackID = src.ReadInt32();
		UIInfo = new AldaRo.SocialRankUIInfo();
		UIInfo.StreamDecoding( src );
		int _nSpeedRankList = src.ReadInt32();
		// Negative counts always throw. Counts past the end of the data are rejected only when the
		// stream is seekable.
		if( _nSpeedRankList < 0 || ( src.BaseStream.CanSeek && _nSpeedRankList > src.BaseStream.Length - src.BaseStream.Position ) )
			throw new System.IO.EndOfStreamException();
		SpeedRankList = new AldaRo.SocialSpeedRank[_nSpeedRankList];
		for(int i=0; i<SpeedRankList.Length; i++)
		{
			SpeedRankList[i] = new AldaRo.SocialSpeedRank();
			SpeedRankList[i].StreamDecoding( src );
		}
	}
}

/// <summary>
/// Carries three nested rank objects in a fixed order, PastUserRank, UserRank and FriendRank, with
/// no counts or markers between them.
/// </summary>
public class PacketCSNtChangeFriendSocialItemRank
{
	public int resultCode;
	public AldaRo.SocialChangeItemRank PastUserRank;
	public AldaRo.SocialChangeItemRank UserRank;
	public AldaRo.SocialChangeItemRank FriendRank;

	public PacketCSNtChangeFriendSocialItemRank()
	{
	}

	/// <summary>
	/// Each of the three arguments is copied through its copy constructor, so the packet holds its
	/// own instances.
	/// </summary>
	public PacketCSNtChangeFriendSocialItemRank(int p_resultCode,AldaRo.SocialChangeItemRank p_PastUserRank,AldaRo.SocialChangeItemRank p_UserRank,AldaRo.SocialChangeItemRank p_FriendRank)
	{
		resultCode = p_resultCode;
		PastUserRank = new AldaRo.SocialChangeItemRank(p_PastUserRank);
		UserRank = new AldaRo.SocialChangeItemRank(p_UserRank);
		FriendRank = new AldaRo.SocialChangeItemRank(p_FriendRank);
	}

	public PacketCSNtChangeFriendSocialItemRank(PacketCSNtChangeFriendSocialItemRank p_PacketCSNtChangeFriendSocialItemRank)
	{
		resultCode = p_PacketCSNtChangeFriendSocialItemRank.resultCode;
		PastUserRank = new AldaRo.SocialChangeItemRank(p_PacketCSNtChangeFriendSocialItemRank.PastUserRank);
		UserRank = new AldaRo.SocialChangeItemRank(p_PacketCSNtChangeFriendSocialItemRank.UserRank);
		FriendRank = new AldaRo.SocialChangeItemRank(p_PacketCSNtChangeFriendSocialItemRank.FriendRank);
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Each null rank object is replaced in place by a default instance before encoding, so all
	/// three are always written.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(resultCode);
		if( PastUserRank == null )
			PastUserRank = new AldaRo.SocialChangeItemRank();
		PastUserRank.StreamEncoding( output );
		if( UserRank == null )
			UserRank = new AldaRo.SocialChangeItemRank();
		UserRank.StreamEncoding( output );
		if( FriendRank == null )
			FriendRank = new AldaRo.SocialChangeItemRank();
		FriendRank.StreamEncoding( output );
	}

	/// <summary>
	/// Decodes the three objects in encoding order. Each is created fresh and fills itself from the
	/// stream, and each must consume exactly what its encoder wrote.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		resultCode = src.ReadInt32();
		PastUserRank = new AldaRo.SocialChangeItemRank();
		PastUserRank.StreamDecoding( src );
		UserRank = new AldaRo.SocialChangeItemRank();
		UserRank.StreamDecoding( src );
		FriendRank = new AldaRo.SocialChangeItemRank();
		FriendRank.StreamDecoding( src );
	}
}

/// <summary>
/// Same shape as the item-rank change notice, but with SocialChangeSpeedRank objects in the same
/// three-slot order.
/// </summary>
public class PacketCSNtChangeFriendSocialSpeedRank
{
	public int resultCode;
	public AldaRo.SocialChangeSpeedRank PastUserRank;
	public AldaRo.SocialChangeSpeedRank UserRank;
	public AldaRo.SocialChangeSpeedRank FriendRank;

	public PacketCSNtChangeFriendSocialSpeedRank()
	{
	}

	public PacketCSNtChangeFriendSocialSpeedRank(int p_resultCode,AldaRo.SocialChangeSpeedRank p_PastUserRank,AldaRo.SocialChangeSpeedRank p_UserRank,AldaRo.SocialChangeSpeedRank p_FriendRank)
	{
		resultCode = p_resultCode;
		PastUserRank = new AldaRo.SocialChangeSpeedRank(p_PastUserRank);
		UserRank = new AldaRo.SocialChangeSpeedRank(p_UserRank);
		FriendRank = new AldaRo.SocialChangeSpeedRank(p_FriendRank);
	}

	public PacketCSNtChangeFriendSocialSpeedRank(PacketCSNtChangeFriendSocialSpeedRank p_PacketCSNtChangeFriendSocialSpeedRank)
	{
		resultCode = p_PacketCSNtChangeFriendSocialSpeedRank.resultCode;
		PastUserRank = new AldaRo.SocialChangeSpeedRank(p_PacketCSNtChangeFriendSocialSpeedRank.PastUserRank);
		UserRank = new AldaRo.SocialChangeSpeedRank(p_PacketCSNtChangeFriendSocialSpeedRank.UserRank);
		FriendRank = new AldaRo.SocialChangeSpeedRank(p_PacketCSNtChangeFriendSocialSpeedRank.FriendRank);
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	/// <summary>
	/// Int32 resultCode, then past, user and friend ranks. Null slots are filled with defaults
	/// first.
	/// </summary>
	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(resultCode);
		if( PastUserRank == null )
			PastUserRank = new AldaRo.SocialChangeSpeedRank();
		PastUserRank.StreamEncoding( output );
		if( UserRank == null )
			UserRank = new AldaRo.SocialChangeSpeedRank();
		UserRank.StreamEncoding( output );
		if( FriendRank == null )
			FriendRank = new AldaRo.SocialChangeSpeedRank();
		FriendRank.StreamEncoding( output );
	}

	/// <summary>
	/// Reads in the same order as StreamEncoding writes, creating new instances rather than reusing
	/// existing ones.
	/// </summary>
	public void StreamDecoding( System.IO.BinaryReader src )
	{
		resultCode = src.ReadInt32();
		PastUserRank = new AldaRo.SocialChangeSpeedRank();
		PastUserRank.StreamDecoding( src );
		UserRank = new AldaRo.SocialChangeSpeedRank();
		UserRank.StreamDecoding( src );
		FriendRank = new AldaRo.SocialChangeSpeedRank();
		FriendRank.StreamDecoding( src );
	}
}

#endregion

/// <summary>
/// Empty request: StreamEncoding writes nothing and StreamDecoding reads nothing.
/// </summary>
public class PacketCSRqCheckPaymentFixedCharge
{

	public PacketCSRqCheckPaymentFixedCharge()
	{
	}

	public PacketCSRqCheckPaymentFixedCharge(PacketCSRqCheckPaymentFixedCharge p_PacketCSRqCheckPaymentFixedCharge)
	{
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
	}
}

public class PacketSCRsCheckPaymentFixedCharge
{
	/// <summary>
	/// The only field, so the body is a single byte. Any nonzero byte decodes as true.
	/// </summary>
	public bool bBuyEnable;

	public PacketSCRsCheckPaymentFixedCharge()
	{
	}

	public PacketSCRsCheckPaymentFixedCharge(bool p_bBuyEnable)
	{
		bBuyEnable = p_bBuyEnable;
	}

	public PacketSCRsCheckPaymentFixedCharge(PacketSCRsCheckPaymentFixedCharge p_PacketSCRsCheckPaymentFixedCharge)
	{
		bBuyEnable = p_PacketSCRsCheckPaymentFixedCharge.bBuyEnable;
	}

	public object Clone()
	{
		return this.MemberwiseClone();
	}

	public void StreamEncoding( System.IO.BinaryWriter output )
	{
		output.Write(bBuyEnable);
	}

	public void StreamDecoding( System.IO.BinaryReader src )
	{
		bBuyEnable = src.ReadBoolean();
	}
}
