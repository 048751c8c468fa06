/*
 * Friend response list response: Int32 retCode, Int32 profile count, each KMSocialProfile in turn,
 * then one IsRefresh byte. StreamDecoding mirrors that order exactly and creates a default profile
 * per slot before letting it read its own fields.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 484

public class PacketCSRsFriendResponseList
{
	public int retCode;                    // 결과코드. (0:성공, 1:DB실패, 2:존재하지 않는 플레이어, 3:이미 사용중인 닉네임, 9:이미 추가된 친구, 10:삭제된 친구)

	public AldaRo.KMSocialProfile[] socialInfoList;  // 소셜 유저 정보 리스트

	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRsFriendResponseList()
	{
	}

	/// <summary>
	/// Copies the list entry by entry through new KMSocialProfile instances, so later edits to the
	/// caller's array do not reach this packet.
	/// </summary>
	public PacketCSRsFriendResponseList( int p_retCode, AldaRo.KMSocialProfile[] p_socialInfoList, bool p_IsRefresh)
	{
		retCode = p_retCode;
		socialInfoList = new AldaRo.KMSocialProfile[p_socialInfoList.Length];
		for(int i = 0; i < p_socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_socialInfoList[i]);	
		}
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRsFriendResponseList( PacketCSRsFriendResponseList p_PacketCSRsFriendResponseList)
	{
		retCode = p_PacketCSRsFriendResponseList.retCode;
		socialInfoList = new AldaRo.KMSocialProfile[p_PacketCSRsFriendResponseList.socialInfoList.Length];
		for(int i = 0; i < p_PacketCSRsFriendResponseList.socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_PacketCSRsFriendResponseList.socialInfoList[i]);	
		}
		IsRefresh = p_PacketCSRsFriendResponseList.IsRefresh;
	}

	/// <summary>
	/// Shallow copy: the array reference is copied, not the profiles, unlike the copying
	/// constructor.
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

		output.Write(socialInfoList.Length);
		for(int i = 0; i < socialInfoList.Length; ++i)
		{
			// Replacing a null entry writes a default profile into the array, so after encoding
			// the array holds no nulls.
			if(socialInfoList[i] == null) { socialInfoList[i] = new AldaRo.KMSocialProfile(); }
			socialInfoList[i].StreamEncoding(output);
		}
		output.Write(IsRefresh);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt32();
		
		// The count is bounded by the bytes remaining on a seekable stream; with a count of 2, two
		// profiles are decoded before IsRefresh.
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
