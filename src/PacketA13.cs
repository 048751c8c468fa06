/*
 * Defines the packet classes that carry client-server messages as public fields and convert them
 * to and from a binary stream. Every class has a StreamEncoding/StreamDecoding pair that writes
 * and reads its fields in declaration order through BinaryWriter and BinaryReader, which store
 * numbers little-endian. Strings are written as an Int32 byte count followed by UTF-8 bytes, and
 * arrays as an Int32 element count followed by each element, so a decoder must be given exactly
 * what one encoder wrote, in the same field order. Classes with data have a field constructor and
 * a copy constructor that allocate fresh arrays and copy nested AldaRo objects through those
 * objects' own copy constructors, while Clone copies only the top-level references. Encoding
 * replaces null strings, null nested objects and null array elements with empty values and stores
 * them back into the packet, so sending a packet changes it; classes with no fields encode to zero
 * bytes.
 */
using System;
using System.Text;
using System.IO;

/// \class PacketRsEchoString
/// \brief Echo서버에 쓰는 client에서 쓰는  RsEcoStringEcho클래스 
public class PacketRsEchoString
{
	/// <summary>
	/// Text carried by the packet. StreamEncoding stores string.Empty here when the field is null,
	/// so after a send it is no longer null.
	/// </summary>
	public string data;

	public PacketRsEchoString()
	{
	}

	public PacketRsEchoString(
	string p_data
	)
	{
		this.data = p_data;
	}

	public PacketRsEchoString( PacketRsEchoString p_PacketRsEchoString )
	{
		// Only the reference is copied, but strings are immutable, so the copy and the source
		// cannot change each other's text through it.
		this.data = p_PacketRsEchoString.data;
	}

	public object Clone()
	{
		// MemberwiseClone returns a shallow copy typed as object, so callers must cast it back to
		// PacketRsEchoString.
		return MemberwiseClone();
	}

/// \brief 전송할 정보를 메모리 스트림로 인코딩 한다.
	public void StreamEncoding( BinaryWriter output )
	{
		// Replacing null instead of writing a marker means the receiver decodes an empty string,
		// and this packet's field is changed as a side effect.
		if ( this.data == null ) this.data = string.Empty;
		byte[] dataBufferdata = Encoding.UTF8.GetBytes( this.data );
		// The prefix counts UTF-8 bytes, not characters. For example, "abc" writes 3 and then
		// three bytes, and a single Hangul syllable also writes 3 because it takes three bytes in
		// UTF-8.
		output.Write( dataBufferdata.Length );
		// The bytes are written with no terminator, so the length prefix is the only way the
		// reader knows where the string ends.
		output.Write( dataBufferdata );
	}

/// \brief 수신된 메모리 스트림을 디코딩하여 정보를 초기화한다.
	public void StreamDecoding( BinaryReader src )
	{
		int len = 0; byte[] tempBuffer;
		// The Int32 prefix must be read before the text so the buffer can be sized. A prefix of 0
		// gives an empty buffer, which decodes to the empty string.
		len = src.ReadInt32();
		tempBuffer = new byte[len];
		// Requests len bytes into the buffer from offset 0, then decodes the whole buffer back to
		// text with the same UTF-8 encoding the writer used.
		src.Read( tempBuffer, 0, len ); this.data = Encoding.UTF8.GetString( tempBuffer );
	}
}
/// \brief 서버에 가챠상태 남지 않게 초기화 요청
public class PacketCSRqReleaseGachaState
{
	public PacketCSRqReleaseGachaState()
	{
	}

	public PacketCSRqReleaseGachaState( PacketCSRqReleaseGachaState p_PacketCSRqReleaseGachaState )
	{
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Writes nothing, so the body of this packet is zero bytes long.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{
	}

	/// <summary>
	/// Reads nothing and leaves the stream position where it was, matching the empty encoding.
	/// </summary>
	public void StreamDecoding( BinaryReader src )
	{
	}
}
/// \brief 기간제 아이템이 만료되었다.
public class PacketCSNotiItemExpired
{
	/// <summary>
	/// Written first as a 2-byte Int16 and read back with ReadInt16.
	/// </summary>
	public Int16 retCode;
	public Int64 ExpireItemUID;
	// 기간이 만료된 아이템 UID(UID가 0이라면 Item의 Status변경으로 만료된 녀석들)
	public Int32 SelectedAvatar;
	// 현재 선택 된.
	public Int64[] EquipItemUids;
	//장착중이던 아이템들 UID

	public PacketCSNotiItemExpired()
	{
	}

	public PacketCSNotiItemExpired(
	Int16 p_retCode,
	Int64 p_ExpireItemUID,
	Int32 p_SelectedAvatar,
	Int64[] p_EquipItemUids
	)
	{
		this.retCode = p_retCode;
		this.ExpireItemUID = p_ExpireItemUID;
		this.SelectedAvatar = p_SelectedAvatar;
		// Allocates a new array and copies it element by element, so the packet does not share the
		// caller's array. p_EquipItemUids must not be null because its Length is read.
		this.EquipItemUids = new Int64[p_EquipItemUids.Length];
		for ( int i_EquipItemUids = 0; i_EquipItemUids < p_EquipItemUids.Length; i_EquipItemUids++ )
		{
			this.EquipItemUids[i_EquipItemUids] = p_EquipItemUids[i_EquipItemUids];
		}
	}

	/// <summary>
	/// Uses the same element-wise copy as the field constructor, so the new packet owns its own
	/// EquipItemUids array. The source's array must be non-null.
	/// </summary>
	public PacketCSNotiItemExpired( PacketCSNotiItemExpired p_PacketCSNotiItemExpired )
	{
		this.retCode = p_PacketCSNotiItemExpired.retCode;
		this.ExpireItemUID = p_PacketCSNotiItemExpired.ExpireItemUID;
		this.SelectedAvatar = p_PacketCSNotiItemExpired.SelectedAvatar;
		this.EquipItemUids = new Int64[p_PacketCSNotiItemExpired.EquipItemUids.Length];
		for ( int i_EquipItemUids = 0; i_EquipItemUids < p_PacketCSNotiItemExpired.EquipItemUids.Length; i_EquipItemUids++ )
		{
			this.EquipItemUids[i_EquipItemUids] = p_PacketCSNotiItemExpired.EquipItemUids[i_EquipItemUids];
		}
	}

	public object Clone()
	{
		// Unlike the copy constructor, MemberwiseClone copies only the array reference. The clone
		// and the original therefore share one EquipItemUids array, and a change made through
		// either is seen by both.
		return MemberwiseClone();
	}

	/// <summary>
	/// The body holds 2 + 8 + 4 bytes of scalars, a 4-byte count, and 8 bytes per UID. With two
	/// UIDs that is 2 + 8 + 4 + 4 + 16 = 34 bytes.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		output.Write( this.ExpireItemUID );
		output.Write( this.SelectedAvatar );
		// The count is written before the elements so StreamDecoding can size its array before it
		// reads them.
		output.Write( this.EquipItemUids.Length );
		for ( int i_EquipItemUids = 0; i_EquipItemUids < this.EquipItemUids.Length; i_EquipItemUids++ )
		{
			output.Write( this.EquipItemUids[i_EquipItemUids] );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		this.retCode = src.ReadInt16();
		this.ExpireItemUID = src.ReadInt64();
		this.SelectedAvatar = src.ReadInt32();
		// This count sets how many Int64 values follow. A count of 0 produces an empty, non-null
		// array.
		len32 = src.ReadInt32();
		this.EquipItemUids = new Int64[len32];
		for ( int i_EquipItemUids = 0; i_EquipItemUids < this.EquipItemUids.Length; i_EquipItemUids++ )
		{
			this.EquipItemUids[i_EquipItemUids] = src.ReadInt64();
		}
	}
}
/// \brief Lobby에 다른 유져의 장비가 변경되었을때 전송되는 통지 패키지
public class PacketCSNotiPlayerLookChange
{
	/// <summary>
	/// Encoded as a single byte, so slot values range from 0 to 255.
	/// </summary>
	public Byte slotId;
	// 서버에서 사용한다. Stream이 Null인 경우는 현재 슬롯에 있는 유저 정보를 Remove시키면 된다.
	public AldaRo.KMPlayerInfo PlayerInfo;

	public PacketCSNotiPlayerLookChange()
	{
	}

	public PacketCSNotiPlayerLookChange(
	Byte p_slotId,
	AldaRo.KMPlayerInfo p_PlayerInfo
	)
	{
		this.slotId = p_slotId;
		// Stores a copy made by the AldaRo.KMPlayerInfo copy constructor rather than keeping the
		// caller's reference.
		this.PlayerInfo = new AldaRo.KMPlayerInfo(p_PlayerInfo);
	}

	public PacketCSNotiPlayerLookChange( PacketCSNotiPlayerLookChange p_PacketCSNotiPlayerLookChange )
	{
		this.slotId = p_PacketCSNotiPlayerLookChange.slotId;
		this.PlayerInfo = new AldaRo.KMPlayerInfo(p_PacketCSNotiPlayerLookChange.PlayerInfo);
	}

	public object Clone()
	{
		// The clone shares the same PlayerInfo object with the original.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.slotId );
		// A null PlayerInfo is replaced by a default-constructed one. StreamDecoding always
		// decodes a KMPlayerInfo after the slot byte, so one must be present in the stream.
		if ( this.PlayerInfo == null ) this.PlayerInfo = new AldaRo.KMPlayerInfo();
		this.PlayerInfo.StreamEncoding( output );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.slotId = src.ReadByte();
		// A fresh KMPlayerInfo is created on every decode and filled from the stream, so an
		// earlier PlayerInfo object is not reused or modified.
		this.PlayerInfo = new AldaRo.KMPlayerInfo();
		this.PlayerInfo.StreamDecoding( src );
	}
}
/// \brief 소셜아이디리스트에 해당하는 프로필 요청
public class PacketCSRqSocialProfileByPlatformID
{
	/// <summary>
	/// Sent as a single UTF-8 string. Nothing in this class splits the list on commas.
	/// </summary>
	public string strPlatformIDList;
	// 유저들의 소셜아이디 리스트 (,로 연결된 스트링) ex) "12141,1231313,51234124"

	public PacketCSRqSocialProfileByPlatformID()
	{
	}

	public PacketCSRqSocialProfileByPlatformID(
	string p_strPlatformIDList
	)
	{
		this.strPlatformIDList = p_strPlatformIDList;
	}

	public PacketCSRqSocialProfileByPlatformID( PacketCSRqSocialProfileByPlatformID p_PacketCSRqSocialProfileByPlatformID )
	{
		this.strPlatformIDList = p_PacketCSRqSocialProfileByPlatformID.strPlatformIDList;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// A null list is sent as an empty string, with a prefix of 0 and no bytes.
		if ( this.strPlatformIDList == null ) this.strPlatformIDList = string.Empty;
		byte[] dataBufferstrPlatformIDList = Encoding.UTF8.GetBytes( this.strPlatformIDList );
		// For the sample list in the field comment, 22 ASCII characters give a prefix of 22
		// followed by 22 bytes.
		output.Write( dataBufferstrPlatformIDList.Length );
		output.Write( dataBufferstrPlatformIDList );
	}

	public void StreamDecoding( BinaryReader src )
	{
		// Reads the length first to size the buffer, mirroring the order StreamEncoding used.
		Int32 len32strPlatformIDList = src.ReadInt32();
		byte[] dataBufferstrPlatformIDList = new byte[len32strPlatformIDList];
		src.Read( dataBufferstrPlatformIDList, 0, len32strPlatformIDList );
		this.strPlatformIDList = Encoding.UTF8.GetString( dataBufferstrPlatformIDList );
	}
}
/// \brief 소셜 아이디리스트에 해당하는 프로필 응답
public class PacketCSRsSocialProfileByPlatformID
{
	public Int16 retCode;
	public AldaRo.KMPlatformSocialProfile[] platformUserSocialProfile;
	// 요청한 소셜아이디들의 프로필정보

	public PacketCSRsSocialProfileByPlatformID()
	{
	}

	public PacketCSRsSocialProfileByPlatformID(
	Int16 p_retCode,
	AldaRo.KMPlatformSocialProfile[] p_platformUserSocialProfile
	)
	{
		this.retCode = p_retCode;
		// Each profile is copied through the AldaRo.KMPlatformSocialProfile copy constructor into
		// a new array. The argument array must be non-null.
		this.platformUserSocialProfile = new AldaRo.KMPlatformSocialProfile[p_platformUserSocialProfile.Length];
		for ( int i_platformUserSocialProfile = 0; i_platformUserSocialProfile < p_platformUserSocialProfile.Length; i_platformUserSocialProfile++ )
		{
			this.platformUserSocialProfile[i_platformUserSocialProfile] = new AldaRo.KMPlatformSocialProfile(p_platformUserSocialProfile[i_platformUserSocialProfile]);
		}
	}

	public PacketCSRsSocialProfileByPlatformID( PacketCSRsSocialProfileByPlatformID p_PacketCSRsSocialProfileByPlatformID )
	{
		this.retCode = p_PacketCSRsSocialProfileByPlatformID.retCode;
		this.platformUserSocialProfile = new AldaRo.KMPlatformSocialProfile[p_PacketCSRsSocialProfileByPlatformID.platformUserSocialProfile.Length];
		for ( int i_platformUserSocialProfile = 0; i_platformUserSocialProfile < p_PacketCSRsSocialProfileByPlatformID.platformUserSocialProfile.Length; i_platformUserSocialProfile++ )
		{
			this.platformUserSocialProfile[i_platformUserSocialProfile] = new AldaRo.KMPlatformSocialProfile(p_PacketCSRsSocialProfileByPlatformID.platformUserSocialProfile[i_platformUserSocialProfile]);
		}
	}

	public object Clone()
	{
		// Shallow copy: the clone refers to the same profile array and the same profile objects.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		// The element count is taken from the array length before the loop, and every slot is then
		// encoded, so the count and the number of elements always match.
		output.Write( this.platformUserSocialProfile.Length );
		for ( int i_platformUserSocialProfile = 0; i_platformUserSocialProfile < this.platformUserSocialProfile.Length; i_platformUserSocialProfile++ )
		{
			// A null slot is filled with a default profile and stored back into the array. This
			// way the count written above still matches the number of encoded elements.
			if ( this.platformUserSocialProfile[i_platformUserSocialProfile] == null ) this.platformUserSocialProfile[i_platformUserSocialProfile] = new AldaRo.KMPlatformSocialProfile();
			this.platformUserSocialProfile[i_platformUserSocialProfile].StreamEncoding( output );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		this.retCode = src.ReadInt16();
		len32 = src.ReadInt32();
		// Each element is created and then decodes its own bytes. The stream position after the
		// loop is correct only if every KMPlatformSocialProfile reads exactly what its encoder
		// wrote.
		this.platformUserSocialProfile = new AldaRo.KMPlatformSocialProfile[len32];
		for ( int i_platformUserSocialProfile = 0; i_platformUserSocialProfile < this.platformUserSocialProfile.Length; i_platformUserSocialProfile++ )
		{
			this.platformUserSocialProfile[i_platformUserSocialProfile] = new AldaRo.KMPlatformSocialProfile();
			this.platformUserSocialProfile[i_platformUserSocialProfile].StreamDecoding( src );
		}
	}
}
/// \brief 업적 리스트 요청
public class PacketCSRqAchievementList
{
	public PacketCSRqAchievementList()
	{
	}

	public PacketCSRqAchievementList( PacketCSRqAchievementList p_PacketCSRqAchievementList )
	{
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Request with no body: zero bytes are written and none are read.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{
	}

	public void StreamDecoding( BinaryReader src )
	{
	}
}
/// \brief 업적 리스트 응답
public class PacketCSRsAchievementList
{
	public Int16 retCode;
	public AldaRo.KMAchievement[] ProgressAchievementArray;
	// 헤당유저별 업적 리스트(진행 중 , 완료된 업적)
	public Int32[] CompleteGoalIDArray;
	// 헤당유저별 업적 리스트(보상받은 업적)

	public PacketCSRsAchievementList()
	{
	}

	public PacketCSRsAchievementList(
	Int16 p_retCode,
	AldaRo.KMAchievement[] p_ProgressAchievementArray,
	Int32[] p_CompleteGoalIDArray
	)
	{
		this.retCode = p_retCode;
		// Both arrays are rebuilt. Achievements are copied through the KMAchievement copy
		// constructor and goal IDs by value, and neither argument array may be null.
		this.ProgressAchievementArray = new AldaRo.KMAchievement[p_ProgressAchievementArray.Length];
		for ( int i_ProgressAchievementArray = 0; i_ProgressAchievementArray < p_ProgressAchievementArray.Length; i_ProgressAchievementArray++ )
		{
			this.ProgressAchievementArray[i_ProgressAchievementArray] = new AldaRo.KMAchievement(p_ProgressAchievementArray[i_ProgressAchievementArray]);
		}
		this.CompleteGoalIDArray = new Int32[p_CompleteGoalIDArray.Length];
		for ( int i_CompleteGoalIDArray = 0; i_CompleteGoalIDArray < p_CompleteGoalIDArray.Length; i_CompleteGoalIDArray++ )
		{
			this.CompleteGoalIDArray[i_CompleteGoalIDArray] = p_CompleteGoalIDArray[i_CompleteGoalIDArray];
		}
	}

	public PacketCSRsAchievementList( PacketCSRsAchievementList p_PacketCSRsAchievementList )
	{
		this.retCode = p_PacketCSRsAchievementList.retCode;
		this.ProgressAchievementArray = new AldaRo.KMAchievement[p_PacketCSRsAchievementList.ProgressAchievementArray.Length];
		for ( int i_ProgressAchievementArray = 0; i_ProgressAchievementArray < p_PacketCSRsAchievementList.ProgressAchievementArray.Length; i_ProgressAchievementArray++ )
		{
			this.ProgressAchievementArray[i_ProgressAchievementArray] = new AldaRo.KMAchievement(p_PacketCSRsAchievementList.ProgressAchievementArray[i_ProgressAchievementArray]);
		}
		this.CompleteGoalIDArray = new Int32[p_PacketCSRsAchievementList.CompleteGoalIDArray.Length];
		for ( int i_CompleteGoalIDArray = 0; i_CompleteGoalIDArray < p_PacketCSRsAchievementList.CompleteGoalIDArray.Length; i_CompleteGoalIDArray++ )
		{
			this.CompleteGoalIDArray[i_CompleteGoalIDArray] = p_PacketCSRsAchievementList.CompleteGoalIDArray[i_CompleteGoalIDArray];
		}
	}

	public object Clone()
	{
		// Shallow copy: both arrays and the KMAchievement objects are shared with the original.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		// Two length-prefixed arrays follow retCode back to back. The second count sits after all
		// the achievement bytes, so it can be found only by decoding every achievement first.
		output.Write( this.ProgressAchievementArray.Length );
		for ( int i_ProgressAchievementArray = 0; i_ProgressAchievementArray < this.ProgressAchievementArray.Length; i_ProgressAchievementArray++ )
		{
			// A null entry is replaced by a default KMAchievement and kept in the array, so the
			// count written above stays accurate.
			if ( this.ProgressAchievementArray[i_ProgressAchievementArray] == null ) this.ProgressAchievementArray[i_ProgressAchievementArray] = new AldaRo.KMAchievement();
			this.ProgressAchievementArray[i_ProgressAchievementArray].StreamEncoding( output );
		}
		// For example, three goal IDs write a count of 3 followed by 3 × 4 = 12 bytes.
		output.Write( this.CompleteGoalIDArray.Length );
		for ( int i_CompleteGoalIDArray = 0; i_CompleteGoalIDArray < this.CompleteGoalIDArray.Length; i_CompleteGoalIDArray++ )
		{
			output.Write( this.CompleteGoalIDArray[i_CompleteGoalIDArray] );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		this.retCode = src.ReadInt16();
		len32 = src.ReadInt32();
		this.ProgressAchievementArray = new AldaRo.KMAchievement[len32];
		for ( int i_ProgressAchievementArray = 0; i_ProgressAchievementArray < this.ProgressAchievementArray.Length; i_ProgressAchievementArray++ )
		{
			this.ProgressAchievementArray[i_ProgressAchievementArray] = new AldaRo.KMAchievement();
			this.ProgressAchievementArray[i_ProgressAchievementArray].StreamDecoding( src );
		}
		// len32 is reused for the second array's count. This read lines up only if every
		// KMAchievement above consumed exactly the bytes it wrote.
		len32 = src.ReadInt32();
		this.CompleteGoalIDArray = new Int32[len32];
		for ( int i_CompleteGoalIDArray = 0; i_CompleteGoalIDArray < this.CompleteGoalIDArray.Length; i_CompleteGoalIDArray++ )
		{
			this.CompleteGoalIDArray[i_CompleteGoalIDArray] = src.ReadInt32();
		}
	}
}
/// \brief 업적 갱신 통지
/// \brief 무언가 업적 카운트를 증가 시켰을 때 보내주는 패킷(업적 관련하여 업데이트 된 내용)
/// \brief AchievementInfo에서 CompleteGoalID는 사용하지 않음
public class PacketCSNtUpdateAchievementList
{
	public AldaRo.KMAchievement[] AchievementInfoList;

	public PacketCSNtUpdateAchievementList()
	{
	}

	public PacketCSNtUpdateAchievementList(
	AldaRo.KMAchievement[] p_AchievementInfoList
	)
	{
		// Copies each entry through the KMAchievement copy constructor into a new array. The
		// argument must be non-null.
		this.AchievementInfoList = new AldaRo.KMAchievement[p_AchievementInfoList.Length];
		for ( int i_AchievementInfoList = 0; i_AchievementInfoList < p_AchievementInfoList.Length; i_AchievementInfoList++ )
		{
			this.AchievementInfoList[i_AchievementInfoList] = new AldaRo.KMAchievement(p_AchievementInfoList[i_AchievementInfoList]);
		}
	}

	public PacketCSNtUpdateAchievementList( PacketCSNtUpdateAchievementList p_PacketCSNtUpdateAchievementList )
	{
		this.AchievementInfoList = new AldaRo.KMAchievement[p_PacketCSNtUpdateAchievementList.AchievementInfoList.Length];
		for ( int i_AchievementInfoList = 0; i_AchievementInfoList < p_PacketCSNtUpdateAchievementList.AchievementInfoList.Length; i_AchievementInfoList++ )
		{
			this.AchievementInfoList[i_AchievementInfoList] = new AldaRo.KMAchievement(p_PacketCSNtUpdateAchievementList.AchievementInfoList[i_AchievementInfoList]);
		}
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// The whole body is this Int32 count followed by each achievement's own encoding. An empty
		// list encodes to exactly 4 bytes.
		output.Write( this.AchievementInfoList.Length );
		for ( int i_AchievementInfoList = 0; i_AchievementInfoList < this.AchievementInfoList.Length; i_AchievementInfoList++ )
		{
			// Null entries are encoded as default KMAchievement objects and stored back into the
			// list.
			if ( this.AchievementInfoList[i_AchievementInfoList] == null ) this.AchievementInfoList[i_AchievementInfoList] = new AldaRo.KMAchievement();
			this.AchievementInfoList[i_AchievementInfoList].StreamEncoding( output );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		len32 = src.ReadInt32();
		// Every slot is filled with a newly decoded KMAchievement, so after decoding no element is
		// null.
		this.AchievementInfoList = new AldaRo.KMAchievement[len32];
		for ( int i_AchievementInfoList = 0; i_AchievementInfoList < this.AchievementInfoList.Length; i_AchievementInfoList++ )
		{
			this.AchievementInfoList[i_AchievementInfoList] = new AldaRo.KMAchievement();
			this.AchievementInfoList[i_AchievementInfoList].StreamDecoding( src );
		}
	}
}
/// \brief 업적 완료 통지(보상은 아직 받지 않은 상태)
public class PacketCSNtCompleteAchievement
{
	public Int32 CompleteGoalID;
	// 완료된 업적 목표 ID(### 0이 올수 있음 ###)

	public PacketCSNtCompleteAchievement()
	{
	}

	public PacketCSNtCompleteAchievement(
	Int32 p_CompleteGoalID
	)
	{
		this.CompleteGoalID = p_CompleteGoalID;
	}

	public PacketCSNtCompleteAchievement( PacketCSNtCompleteAchievement p_PacketCSNtCompleteAchievement )
	{
		this.CompleteGoalID = p_PacketCSNtCompleteAchievement.CompleteGoalID;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// Encoded as a 4-byte Int32. A value of 0 is written and read like any other, with no
		// special case here.
		output.Write( this.CompleteGoalID );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.CompleteGoalID = src.ReadInt32();
	}
}
/// \brief 일일미션 리스트 요청
public class PacketCSRqDailyMission
{
	public PacketCSRqDailyMission()
	{
	}

	public PacketCSRqDailyMission( PacketCSRqDailyMission p_PacketCSRqDailyMission )
	{
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Zero-byte body that matches the empty StreamDecoding below.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{
	}

	public void StreamDecoding( BinaryReader src )
	{
	}
}
/// \brief 일일미션 리스트 응답
public class PacketCSRsDailyMission
{
	public Int16 retCode;
	public AldaRo.KMDailyMission[] DailyMissionArray;
	// 일일미션 리스트

	public PacketCSRsDailyMission()
	{
	}

	public PacketCSRsDailyMission(
	Int16 p_retCode,
	AldaRo.KMDailyMission[] p_DailyMissionArray
	)
	{
		this.retCode = p_retCode;
		// Copies each mission through the KMDailyMission copy constructor into a new array. The
		// argument array must be non-null.
		this.DailyMissionArray = new AldaRo.KMDailyMission[p_DailyMissionArray.Length];
		for ( int i_DailyMissionArray = 0; i_DailyMissionArray < p_DailyMissionArray.Length; i_DailyMissionArray++ )
		{
			this.DailyMissionArray[i_DailyMissionArray] = new AldaRo.KMDailyMission(p_DailyMissionArray[i_DailyMissionArray]);
		}
	}

	public PacketCSRsDailyMission( PacketCSRsDailyMission p_PacketCSRsDailyMission )
	{
		this.retCode = p_PacketCSRsDailyMission.retCode;
		this.DailyMissionArray = new AldaRo.KMDailyMission[p_PacketCSRsDailyMission.DailyMissionArray.Length];
		for ( int i_DailyMissionArray = 0; i_DailyMissionArray < p_PacketCSRsDailyMission.DailyMissionArray.Length; i_DailyMissionArray++ )
		{
			this.DailyMissionArray[i_DailyMissionArray] = new AldaRo.KMDailyMission(p_PacketCSRsDailyMission.DailyMissionArray[i_DailyMissionArray]);
		}
	}

	public object Clone()
	{
		// Shallow copy that shares DailyMissionArray and its elements with the original.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		// The count follows the 2-byte retCode. For example, a response with no missions is 2 + 4
		// = 6 bytes.
		output.Write( this.DailyMissionArray.Length );
		for ( int i_DailyMissionArray = 0; i_DailyMissionArray < this.DailyMissionArray.Length; i_DailyMissionArray++ )
		{
			// A null mission is written as a default KMDailyMission and stored back into the
			// array.
			if ( this.DailyMissionArray[i_DailyMissionArray] == null ) this.DailyMissionArray[i_DailyMissionArray] = new AldaRo.KMDailyMission();
			this.DailyMissionArray[i_DailyMissionArray].StreamEncoding( output );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		this.retCode = src.ReadInt16();
		len32 = src.ReadInt32();
		// Sizes the array from the received count, then decodes each mission in order into a new
		// object.
		this.DailyMissionArray = new AldaRo.KMDailyMission[len32];
		for ( int i_DailyMissionArray = 0; i_DailyMissionArray < this.DailyMissionArray.Length; i_DailyMissionArray++ )
		{
			this.DailyMissionArray[i_DailyMissionArray] = new AldaRo.KMDailyMission();
			this.DailyMissionArray[i_DailyMissionArray].StreamDecoding( src );
		}
	}
}
/// \brief 일일미션 완료 통지(보상은 아직 받지 않은 상태)
public class PacketCSNtCompleteDailyMission
{
	public Int32 MissionID;
	// 완료된 일일미션 ID
	public Int32 Condition;
	// 일일미션 수행조건

	public PacketCSNtCompleteDailyMission()
	{
	}

	public PacketCSNtCompleteDailyMission(
	Int32 p_MissionID,
	Int32 p_Condition
	)
	{
		this.MissionID = p_MissionID;
		this.Condition = p_Condition;
	}

	public PacketCSNtCompleteDailyMission( PacketCSNtCompleteDailyMission p_PacketCSNtCompleteDailyMission )
	{
		this.MissionID = p_PacketCSNtCompleteDailyMission.MissionID;
		this.Condition = p_PacketCSNtCompleteDailyMission.Condition;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.MissionID );
		// MissionID is written before Condition. Both are Int32, so if StreamDecoding read them in
		// a different order the swap would go unnoticed and the values would simply be exchanged.
		output.Write( this.Condition );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.MissionID = src.ReadInt32();
		this.Condition = src.ReadInt32();
	}
}
/// \brief Facebook친구초대  요청
/// \brief InviteCount 만 서버로 넘겨 주면 된다.
public class PacketCSRqInviteFacebookFriend
{
	/// <summary>
	/// Encoded as one byte, so the wire range is 0 to 255 whatever limit the server applies.
	/// </summary>
	public byte InviteCount;
	// DB에 저장된 유저가 초대한 팔로워 수(최대:30명)

	public PacketCSRqInviteFacebookFriend()
	{
	}

	public PacketCSRqInviteFacebookFriend(
	byte p_InviteCount
	)
	{
		this.InviteCount = p_InviteCount;
	}

	public PacketCSRqInviteFacebookFriend( PacketCSRqInviteFacebookFriend p_PacketCSRqInviteFacebookFriend )
	{
		this.InviteCount = p_PacketCSRqInviteFacebookFriend.InviteCount;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// The body is this single byte.
		output.Write( this.InviteCount );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.InviteCount = src.ReadByte();
	}
}
/// \brief Facebook 친구초대 응답
public class PacketCSRsInviteFacebookFriend
{
	public Int16 retCode;
	/// <summary>
	/// One byte on the wire, read back with ReadByte.
	/// </summary>
	public byte InviteFriendCount;
	// 이번에 초대에 성공하여 증가한 팔로워 수

	public PacketCSRsInviteFacebookFriend()
	{
	}

	public PacketCSRsInviteFacebookFriend(
	Int16 p_retCode,
	byte p_InviteFriendCount
	)
	{
		this.retCode = p_retCode;
		this.InviteFriendCount = p_InviteFriendCount;
	}

	public PacketCSRsInviteFacebookFriend( PacketCSRsInviteFacebookFriend p_PacketCSRsInviteFacebookFriend )
	{
		this.retCode = p_PacketCSRsInviteFacebookFriend.retCode;
		this.InviteFriendCount = p_PacketCSRsInviteFacebookFriend.InviteFriendCount;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// retCode is followed by the count, giving a body of 2 + 1 = 3 bytes.
		output.Write( this.retCode );
		output.Write( this.InviteFriendCount );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.retCode = src.ReadInt16();
		this.InviteFriendCount = src.ReadByte();
	}
}
/// \brief 유료 입장권 구매 요청
public class PacketCSRqBuyEnterTicket
{
	/// <summary>
	/// One byte on the wire, so 256 distinct channel values are possible.
	/// </summary>
	public byte ChannelType;

	public PacketCSRqBuyEnterTicket()
	{
	}

	public PacketCSRqBuyEnterTicket(
	byte p_ChannelType
	)
	{
		this.ChannelType = p_ChannelType;
	}

	public PacketCSRqBuyEnterTicket( PacketCSRqBuyEnterTicket p_PacketCSRqBuyEnterTicket )
	{
		this.ChannelType = p_PacketCSRqBuyEnterTicket.ChannelType;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.ChannelType );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.ChannelType = src.ReadByte();
	}
}
/// \brief 유료 입장권 구매 응답
public class PacketCSRsBuyEnterTicket
{
	/// <summary>
	/// The entire response body is this 2-byte code.
	/// </summary>
	public Int16 retCode;

	public PacketCSRsBuyEnterTicket()
	{
	}

	public PacketCSRsBuyEnterTicket(
	Int16 p_retCode
	)
	{
		this.retCode = p_retCode;
	}

	public PacketCSRsBuyEnterTicket( PacketCSRsBuyEnterTicket p_PacketCSRsBuyEnterTicket )
	{
		this.retCode = p_PacketCSRsBuyEnterTicket.retCode;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.retCode = src.ReadInt16();
	}
}
/// \brief C2S_ReqPossibleLoginGameServerInfo
/// \brief 게임 입장 가능한 GameServer서버 정보를 요청합니다.바로 입장하기에 반드시 호출해야 함.
public class PacketC2SReqPossibleLoginGameServerInfo
{
	/// <summary>
	/// The only field in the request, sent as 8 bytes.
	/// </summary>
	public Int64 nAuthTicket;

	public PacketC2SReqPossibleLoginGameServerInfo()
	{
	}

	public PacketC2SReqPossibleLoginGameServerInfo(
	Int64 p_nAuthTicket
	)
	{
		this.nAuthTicket = p_nAuthTicket;
	}

	public PacketC2SReqPossibleLoginGameServerInfo( PacketC2SReqPossibleLoginGameServerInfo p_PacketC2SReqPossibleLoginGameServerInfo )
	{
		this.nAuthTicket = p_PacketC2SReqPossibleLoginGameServerInfo.nAuthTicket;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.nAuthTicket );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.nAuthTicket = src.ReadInt64();
	}
}
/// \brief S2C_ResPossibleLoginGameServerInfo
/// \brief 게임 입장 가능한 GameServer서버 정보를 알려준다.
public class PacketS2CResPossibleLoginGameServerInfo
{
	/// <summary>
	/// Unlike the other responses in this file, this retCode is a 4-byte int, so readers must use
	/// ReadInt32 for it and not ReadInt16.
	/// </summary>
	public int retCode;
	public string strServerIP;
	public int nServerPort;
	public UInt32 uidChannel;

	public PacketS2CResPossibleLoginGameServerInfo()
	{
	}

	public PacketS2CResPossibleLoginGameServerInfo(
	int p_retCode,
	string p_strServerIP,
	int p_nServerPort,
	UInt32 p_uidChannel
	)
	{
		this.retCode = p_retCode;
		// Port and channel are value copies, and the address string is shared as an immutable
		// reference.
		this.strServerIP = p_strServerIP;
		this.nServerPort = p_nServerPort;
		this.uidChannel = p_uidChannel;
	}

	public PacketS2CResPossibleLoginGameServerInfo( PacketS2CResPossibleLoginGameServerInfo p_PacketS2CResPossibleLoginGameServerInfo )
	{
		this.retCode = p_PacketS2CResPossibleLoginGameServerInfo.retCode;
		this.strServerIP = p_PacketS2CResPossibleLoginGameServerInfo.strServerIP;
		this.nServerPort = p_PacketS2CResPossibleLoginGameServerInfo.nServerPort;
		this.uidChannel = p_PacketS2CResPossibleLoginGameServerInfo.uidChannel;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		// A null address is sent as an empty string with a prefix of 0.
		if ( this.strServerIP == null ) this.strServerIP = string.Empty;
		byte[] dataBufferstrServerIP = Encoding.UTF8.GetBytes( this.strServerIP );
		output.Write( dataBufferstrServerIP.Length );
		// The body is a 4-byte retCode, a 4-byte length, the UTF-8 address text, a 4-byte port and
		// a 4-byte uidChannel. A 9-character ASCII address gives 4 + 4 + 9 + 4 + 4 = 25 bytes.
		output.Write( dataBufferstrServerIP );
		output.Write( this.nServerPort );
		// Written as an unsigned 32-bit value, and read back below with ReadUInt32 so its full
		// unsigned range survives.
		output.Write( this.uidChannel );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.retCode = src.ReadInt32();
		Int32 len32strServerIP = src.ReadInt32();
		byte[] dataBufferstrServerIP = new byte[len32strServerIP];
		// The port is read only after this many bytes, so a wrong prefix would shift nPort and
		// uidChannel.
		src.Read( dataBufferstrServerIP, 0, len32strServerIP );
		this.strServerIP = Encoding.UTF8.GetString( dataBufferstrServerIP );
		this.nServerPort = src.ReadInt32();
		this.uidChannel = src.ReadUInt32();
	}
}
/// \brief 아이템 프로퍼티 정보(잠금유무) 갱신 통지
public class PacketCSNtUpdatePropertyInfo
{
	public Int64 ItemUID;
	public AldaRo.KMPropertyInfo[] PropertyInfoArray;
	// PropertyInfo 배열

	public PacketCSNtUpdatePropertyInfo()
	{
	}

	public PacketCSNtUpdatePropertyInfo(
	Int64 p_ItemUID,
	AldaRo.KMPropertyInfo[] p_PropertyInfoArray
	)
	{
		this.ItemUID = p_ItemUID;
		// Copies each property through the KMPropertyInfo copy constructor into a new array. The
		// argument must be non-null.
		this.PropertyInfoArray = new AldaRo.KMPropertyInfo[p_PropertyInfoArray.Length];
		for ( int i_PropertyInfoArray = 0; i_PropertyInfoArray < p_PropertyInfoArray.Length; i_PropertyInfoArray++ )
		{
			this.PropertyInfoArray[i_PropertyInfoArray] = new AldaRo.KMPropertyInfo(p_PropertyInfoArray[i_PropertyInfoArray]);
		}
	}

	public PacketCSNtUpdatePropertyInfo( PacketCSNtUpdatePropertyInfo p_PacketCSNtUpdatePropertyInfo )
	{
		this.ItemUID = p_PacketCSNtUpdatePropertyInfo.ItemUID;
		this.PropertyInfoArray = new AldaRo.KMPropertyInfo[p_PacketCSNtUpdatePropertyInfo.PropertyInfoArray.Length];
		for ( int i_PropertyInfoArray = 0; i_PropertyInfoArray < p_PacketCSNtUpdatePropertyInfo.PropertyInfoArray.Length; i_PropertyInfoArray++ )
		{
			this.PropertyInfoArray[i_PropertyInfoArray] = new AldaRo.KMPropertyInfo(p_PacketCSNtUpdatePropertyInfo.PropertyInfoArray[i_PropertyInfoArray]);
		}
	}

	public object Clone()
	{
		// Shallow copy that shares PropertyInfoArray with the original.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.ItemUID );
		// The 8-byte ItemUID comes first, followed by the 4-byte count and each property's own
		// encoding.
		output.Write( this.PropertyInfoArray.Length );
		for ( int i_PropertyInfoArray = 0; i_PropertyInfoArray < this.PropertyInfoArray.Length; i_PropertyInfoArray++ )
		{
			// A null property is encoded as a default KMPropertyInfo and stored back into the
			// array.
			if ( this.PropertyInfoArray[i_PropertyInfoArray] == null ) this.PropertyInfoArray[i_PropertyInfoArray] = new AldaRo.KMPropertyInfo();
			this.PropertyInfoArray[i_PropertyInfoArray].StreamEncoding( output );
		}
	}

	public void StreamDecoding( BinaryReader src )
	{
		Int32 len32;
		this.ItemUID = src.ReadInt64();
		len32 = src.ReadInt32();
		// The array length comes from the received count, and each slot gets a newly decoded
		// KMPropertyInfo.
		this.PropertyInfoArray = new AldaRo.KMPropertyInfo[len32];
		for ( int i_PropertyInfoArray = 0; i_PropertyInfoArray < this.PropertyInfoArray.Length; i_PropertyInfoArray++ )
		{
			this.PropertyInfoArray[i_PropertyInfoArray] = new AldaRo.KMPropertyInfo();
			this.PropertyInfoArray[i_PropertyInfoArray].StreamDecoding( src );
		}
	}
}
/// \brief 프로퍼티 잠금해제 요청
public class PacketCSRqUnLockProperty
{
	public Int64 ItemUID;
	// 잠금해제할 아이템의 UID
	public Int32 PropertyID;
	// 잠겨있는 프로퍼티 ID

	public PacketCSRqUnLockProperty()
	{
	}

	public PacketCSRqUnLockProperty(
	Int64 p_ItemUID,
	Int32 p_PropertyID
	)
	{
		this.ItemUID = p_ItemUID;
		this.PropertyID = p_PropertyID;
	}

	public PacketCSRqUnLockProperty( PacketCSRqUnLockProperty p_PacketCSRqUnLockProperty )
	{
		this.ItemUID = p_PacketCSRqUnLockProperty.ItemUID;
		this.PropertyID = p_PacketCSRqUnLockProperty.PropertyID;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// The fixed 12-byte body is an 8-byte ItemUID followed by a 4-byte PropertyID, and it is
		// read back in the same order.
		output.Write( this.ItemUID );
		output.Write( this.PropertyID );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.ItemUID = src.ReadInt64();
		this.PropertyID = src.ReadInt32();
	}
}
/// \brief 프로퍼티 잠금해제 응답
public class PacketCSRsUnLockProperty
{
	public Int16 retCode;
	public AldaRo.KMUserItem item;
	// 프로퍼티 잠금해제 성공한 아이템 정보

	public PacketCSRsUnLockProperty()
	{
	}

	public PacketCSRsUnLockProperty(
	Int16 p_retCode,
	AldaRo.KMUserItem p_item
	)
	{
		this.retCode = p_retCode;
		// Stores a copy made by the AldaRo.KMUserItem copy constructor rather than the caller's
		// object.
		this.item = new AldaRo.KMUserItem(p_item);
	}

	public PacketCSRsUnLockProperty( PacketCSRsUnLockProperty p_PacketCSRsUnLockProperty )
	{
		this.retCode = p_PacketCSRsUnLockProperty.retCode;
		this.item = new AldaRo.KMUserItem(p_PacketCSRsUnLockProperty.item);
	}

	public object Clone()
	{
		// The clone shares the same item object with the original.
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		output.Write( this.retCode );
		// A null item is replaced by a default KMUserItem, so the decoder always finds an item
		// after the 2-byte retCode.
		if ( this.item == null ) this.item = new AldaRo.KMUserItem();
		this.item.StreamEncoding( output );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.retCode = src.ReadInt16();
		// A new KMUserItem is created on each decode and reads its own fields from the stream.
		this.item = new AldaRo.KMUserItem();
		this.item.StreamDecoding( src );
	}
}
/// \brief 쿠폰 갱신 통지
public class PacketCSNtUpdateCouponQuantity
{
	public AldaRo.KMCouponItem couponItem;
	// 쿠폰 정보

	public PacketCSNtUpdateCouponQuantity()
	{
	}

	public PacketCSNtUpdateCouponQuantity(
	AldaRo.KMCouponItem p_couponItem
	)
	{
		// Stores a copy made by the KMCouponItem copy constructor, so later changes to the
		// caller's coupon do not reach the packet.
		this.couponItem = new AldaRo.KMCouponItem(p_couponItem);
	}

	public PacketCSNtUpdateCouponQuantity( PacketCSNtUpdateCouponQuantity p_PacketCSNtUpdateCouponQuantity )
	{
		this.couponItem = new AldaRo.KMCouponItem(p_PacketCSNtUpdateCouponQuantity.couponItem);
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// The whole body is the coupon's own encoding, with no length prefix of its own, and a
		// null coupon is replaced by a default one first.
		if ( this.couponItem == null ) this.couponItem = new AldaRo.KMCouponItem();
		this.couponItem.StreamEncoding( output );
	}

	public void StreamDecoding( BinaryReader src )
	{
		// Decoding always builds a new KMCouponItem and lets it read its fields from the stream.
		this.couponItem = new AldaRo.KMCouponItem();
		this.couponItem.StreamDecoding( src );
	}
}
/// \brief 새로 생긴 일일 미션 통지
/// \brief 일일미션 카운트 갱신을 시킬때 보내주는 패킷(새로운 일일 미션이 생성되었다.)
public class PacketCSNtNewDailyMission
{
	public bool IsNewDailyMission;

	public PacketCSNtNewDailyMission()
	{
	}

	public PacketCSNtNewDailyMission(
	bool p_IsNewDailyMission
	)
	{
		this.IsNewDailyMission = p_IsNewDailyMission;
	}

	public PacketCSNtNewDailyMission( PacketCSNtNewDailyMission p_PacketCSNtNewDailyMission )
	{
		this.IsNewDailyMission = p_PacketCSNtNewDailyMission.IsNewDailyMission;
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	public void StreamEncoding( BinaryWriter output )
	{
		// BinaryWriter writes a bool as one byte (0 or 1), and ReadBoolean treats any non-zero
		// byte as true.
		output.Write( this.IsNewDailyMission );
	}

	public void StreamDecoding( BinaryReader src )
	{
		this.IsNewDailyMission = src.ReadBoolean();
	}
}
/// \brief 아이템 도감 정보 요청
public class PacketCSRqItemBookList
{
	public PacketCSRqItemBookList()
	{
	}

	public PacketCSRqItemBookList( PacketCSRqItemBookList p_PacketCSRqItemBookList )
	{
	}

	public object Clone()
	{
		return MemberwiseClone();
	}

	/// <summary>
	/// Request with no body: zero bytes are written here and none are read in StreamDecoding.
	/// </summary>
	public void StreamEncoding( BinaryWriter output )
	{
	}

	public void StreamDecoding( BinaryReader src )
	{
	}
}
