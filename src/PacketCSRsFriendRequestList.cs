/*
 * Friend request list response with an Int32 result code, a counted array of KMSocialProfile and
 * an IsRefresh byte. Each profile encodes and decodes itself between the count and the flag, so
 * the flag can only be read after every profile has been consumed.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 486

public class PacketCSRsFriendRequestList
{
	public int retCode;                    // 결과코드. (0:성공, 1:DB실패, 2:존재하지 않는 플레이어, 3:이미 사용중인 닉네임, 9:이미 추가된 친구, 10:삭제된 친구)

	public AldaRo.KMSocialProfile[] socialInfoList;  // 소셜 유저 정보 리스트

	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRsFriendRequestList()
	{
	}

	/// <summary>
	/// Builds a new KMSocialProfile from each supplied entry instead of keeping the caller's array;
	/// passing a null array throws.
	/// </summary>
	public PacketCSRsFriendRequestList( int p_retCode, AldaRo.KMSocialProfile[] p_socialInfoList, bool p_IsRefresh)
	{
		retCode = p_retCode;
		socialInfoList = new AldaRo.KMSocialProfile[p_socialInfoList.Length];
		for(int i = 0; i < p_socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_socialInfoList[i]);	
		}
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRsFriendRequestList( PacketCSRsFriendRequestList p_PacketCSRsFriendRequestList)
	{
		retCode = p_PacketCSRsFriendRequestList.retCode;
		socialInfoList = new AldaRo.KMSocialProfile[p_PacketCSRsFriendRequestList.socialInfoList.Length];
		for(int i = 0; i < p_PacketCSRsFriendRequestList.socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_PacketCSRsFriendRequestList.socialInfoList[i]);	
		}
		IsRefresh = p_PacketCSRsFriendRequestList.IsRefresh;
	}

	/// <summary>
	/// The clone shares socialInfoList with this object, so changing an entry through one is seen
	/// through the other.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone();
	}

	private static int ReadLength(BinaryReader src)
	{
		int len = src.ReadInt32();
		Stream stream = src.BaseStream;
		if(len < 0 || (stream.CanSeek && len > stream.Length - stream.Position))
		{
			throw new InvalidDataException("Invalid length: " + len);
		}
		return len;
	}

	public void StreamEncoding(BinaryWriter output)
	{
		output.Write(retCode);

		// socialInfoList must be non-null here; its Length is written before the entries.
		output.Write(socialInfoList.Length);
		for(int i = 0; i < socialInfoList.Length; ++i)
		{
			// Null entries are replaced in the array with default profiles so every counted slot
			// produces bytes.
			if(socialInfoList[i] == null) { socialInfoList[i] = new AldaRo.KMSocialProfile(); }
			socialInfoList[i].StreamEncoding(output);
		}
		output.Write(IsRefresh);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt32();
		
		// A negative count, or on a seekable stream one larger than the bytes left, throws before
		// the array is allocated.
		int socialInfoList_len = ReadLength(src);
		socialInfoList = new AldaRo.KMSocialProfile[socialInfoList_len];
		for(int i = 0; i < socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile();
			socialInfoList[i].StreamDecoding(src);
		}
		IsRefresh = src.ReadBoolean();
	}
}
