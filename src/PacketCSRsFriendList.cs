/*
 * Friend list response: a result code, an array of KMSocialProfile entries and the IsRefresh flag.
 * Encoding writes the Int32 code, the Int32 entry count, each profile through its own
 * StreamEncoding, then one bool byte; decoding reads the same order, building a fresh profile for
 * each slot.
 */
using System.IO;
using System.Security.Cryptography;

// Packet No : 482

public class PacketCSRsFriendList
{
	public int retCode;                    // 결과코드. (0:성공, 1:DB실패, 2:존재하지 않는 플레이어, 3:이미 사용중인 닉네임, 9:이미 추가된 친구, 10:삭제된 친구)

	public AldaRo.KMSocialProfile[] socialInfoList;  // 소셜 유저 정보 리스트

	public bool IsRefresh;                 // 즉시갱신 여부 (True:갱신, False:갱신불필요)
	
	public PacketCSRsFriendList()
	{
	}

	public PacketCSRsFriendList( int p_retCode, AldaRo.KMSocialProfile[] p_socialInfoList, bool p_IsRefresh)
	{
		retCode = p_retCode;
		// A new KMSocialProfile is built from each source entry, so the packet gets its own array;
		// a null source array throws.
		socialInfoList = new AldaRo.KMSocialProfile[p_socialInfoList.Length];
		for(int i = 0; i < p_socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_socialInfoList[i]);	
		}
		IsRefresh = p_IsRefresh;
	}
	
	public PacketCSRsFriendList( PacketCSRsFriendList p_PacketCSRsFriendList)
	{
		retCode = p_PacketCSRsFriendList.retCode;
		socialInfoList = new AldaRo.KMSocialProfile[p_PacketCSRsFriendList.socialInfoList.Length];
		for(int i = 0; i < p_PacketCSRsFriendList.socialInfoList.Length; ++i)
		{
			socialInfoList[i] = new AldaRo.KMSocialProfile(p_PacketCSRsFriendList.socialInfoList[i]);	
		}
		IsRefresh = p_PacketCSRsFriendList.IsRefresh;
	}

	public object Clone()
	{
		// MemberwiseClone is shallow: the clone shares the socialInfoList array with this packet,
		// unlike the copying constructor.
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
			// A null slot is filled with a default profile in the array itself, so it is sent as a
			// default profile rather than failing.
			if(socialInfoList[i] == null) { socialInfoList[i] = new AldaRo.KMSocialProfile(); }
			socialInfoList[i].StreamEncoding(output);
		}
		output.Write(IsRefresh);
	}

	public void StreamDecoding(BinaryReader src)
	{
		retCode = src.ReadInt32();
		
		// The entry count passes the same ReadLength check as string lengths, compared against the
		// bytes left; 0 gives an empty array.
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
