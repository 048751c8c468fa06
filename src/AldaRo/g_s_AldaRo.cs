/*
 * Defines plain message records that are written to and read from a binary stream, each as
 * fixed-order fields with no tags or type markers. Every class pairs StreamEncoding, which writes
 * its fields through a BinaryWriter, with StreamDecoding, which reads them back in the same order,
 * so both sides must list the fields identically. Strings travel as a four-byte UTF-8 byte count
 * followed by the bytes, and arrays as a four-byte element count followed by each element's own
 * encoding. Composite records nest these calls, and a private ReadLength guard checks every
 * decoded count before anything is allocated.
 */
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace AldaRo {
	/// <summary>
	/// Holds an address string, a port and an unsigned channel id; its encoding takes 12 bytes plus
	/// the UTF-8 byte length of strServerIP.
	/// </summary>
	public class TD_POSSIBLE_ENTER_GAMESERVER_INFO {
		public string strServerIP;
		public int nServerPort;
		public uint uidEnterChannel;

		public TD_POSSIBLE_ENTER_GAMESERVER_INFO() {
		}

		public TD_POSSIBLE_ENTER_GAMESERVER_INFO(string p_strServerIP, int p_nServerPort, uint p_uidEnterChannel) {
			strServerIP = p_strServerIP;
			nServerPort = p_nServerPort;
			uidEnterChannel = p_uidEnterChannel;
		}

		public TD_POSSIBLE_ENTER_GAMESERVER_INFO(TD_POSSIBLE_ENTER_GAMESERVER_INFO p_TD_POSSIBLE_ENTER_GAMESERVER_INFO) {
		    strServerIP = p_TD_POSSIBLE_ENTER_GAMESERVER_INFO.strServerIP;
		    nServerPort = p_TD_POSSIBLE_ENTER_GAMESERVER_INFO.nServerPort;
		    uidEnterChannel = p_TD_POSSIBLE_ENTER_GAMESERVER_INFO.uidEnterChannel;
		}

		/// <summary>
		/// Shallow copy through MemberwiseClone; every field here is a value or an immutable
		/// string, so the copy shares nothing that can change under the original.
		/// </summary>
		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			// A null address is replaced by an empty string on this instance itself, so encoding
			// mutates the object; after a round trip the field reads back as empty, never null.
			if ( strServerIP == null ) {
				strServerIP = string.Empty;
			}
			// The prefix is the UTF-8 byte count, not the character count: "aé" has two characters
			// but three bytes, so 3 is written. Write(byte[]) adds no prefix of its own, which is
			// why the length goes out explicitly as a four-byte int rather than the
			// variable-length prefix Write(string) would use.
			byte[] _byteBufferstrServerIP = System.Text.Encoding.UTF8.GetBytes(strServerIP);
			output.Write(_byteBufferstrServerIP.Length);
			output.Write(_byteBufferstrServerIP);
			output.Write(nServerPort);
			output.Write(uidEnterChannel);

		}

		/// <summary>
		/// Reads a four-byte length and throws EndOfStreamException if it is negative or, on a
		/// seekable stream, larger than the bytes still left; a prefix of 12 with only 10 bytes
		/// remaining throws before any buffer is allocated. A non-seekable stream gets only the
		/// negative check.
		/// </summary>
		private static int ReadLength(BinaryReader src) {
			int len = src.ReadInt32();
			Stream s = src.BaseStream;
			// CanSeek is tested first because Length and Position throw NotSupportedException on
			// streams that cannot seek, and the short-circuit skips them there.
			if ( len < 0 || ( s.CanSeek && len > s.Length - s.Position ) ) {
				throw new EndOfStreamException();
			}
			return len;
		}

		/// <summary>
		/// Mirrors StreamEncoding field for field; reading in any other order would shift and
		/// misplace every following value.
		/// </summary>
		public void StreamDecoding(BinaryReader src) {
			int nstrServerIPLen = ReadLength(src);
			// Sized from the guarded length, so a negative prefix never reaches the allocation.
			byte[] _byteBufferstrServerIP = new byte[nstrServerIPLen];
			src.Read(_byteBufferstrServerIP, 0, nstrServerIPLen);
			// A zero length yields an empty buffer and so an empty string.
			strServerIP = System.Text.Encoding.UTF8.GetString(_byteBufferstrServerIP);
			nServerPort = src.ReadInt32();
			uidEnterChannel = src.ReadUInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Five bytes on the wire: a four-byte int, then the bool written as a single byte.
	/// </summary>
	public class VIPSaleItem {
		public int SaleID;
		public bool Blind;

		public VIPSaleItem() {
		}

		public VIPSaleItem(int p_SaleID, bool p_Blind) {
			SaleID = p_SaleID;
			Blind = p_Blind;
		}

		public VIPSaleItem(VIPSaleItem p_VIPSaleItem) {
		    SaleID = p_VIPSaleItem.SaleID;
		    Blind = p_VIPSaleItem.Blind;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(SaleID);
			output.Write(Blind);

		}

		public void StreamDecoding(BinaryReader src) {
			SaleID = src.ReadInt32();
			// ReadBoolean treats any nonzero byte as true.
			Blind = src.ReadBoolean();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 10 bytes: two shorts, an int and a short, in declaration order; nEloStressPoint
	/// is a short and so takes two bytes.
	/// </summary>
	public class TD_MATCHING_REGISTER_DATA {
		public short sGameRoomGroup;
		public short sGameMode;
		public int nEloPoint;
		public short nEloStressPoint;

		public TD_MATCHING_REGISTER_DATA() {
		}

		public TD_MATCHING_REGISTER_DATA(short p_sGameRoomGroup, short p_sGameMode, int p_nEloPoint, short p_nEloStressPoint) {
			sGameRoomGroup = p_sGameRoomGroup;
			sGameMode = p_sGameMode;
			nEloPoint = p_nEloPoint;
			nEloStressPoint = p_nEloStressPoint;
		}

		public TD_MATCHING_REGISTER_DATA(TD_MATCHING_REGISTER_DATA p_TD_MATCHING_REGISTER_DATA) {
		    sGameRoomGroup = p_TD_MATCHING_REGISTER_DATA.sGameRoomGroup;
		    sGameMode = p_TD_MATCHING_REGISTER_DATA.sGameMode;
		    nEloPoint = p_TD_MATCHING_REGISTER_DATA.nEloPoint;
		    nEloStressPoint = p_TD_MATCHING_REGISTER_DATA.nEloStressPoint;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(sGameRoomGroup);
			output.Write(sGameMode);
			output.Write(nEloPoint);
			output.Write(nEloStressPoint);

		}

		public void StreamDecoding(BinaryReader src) {
			sGameRoomGroup = src.ReadInt16();
			sGameMode = src.ReadInt16();
			nEloPoint = src.ReadInt32();
			// Read as Int16 to match the two bytes StreamEncoding writes for this short field.
			nEloStressPoint = src.ReadInt16();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 18 bytes: 8 for the room id, 2 and 2 for the shorts, 1 for capacity, 4 for the
	/// server id and 1 for the flag.
	/// </summary>
	public class TD_MATCHING_GAMEROOM_DATA {
		public ulong ulGameRoomUID;
		public short sGameRoomGroup;
		public short sGameMode;
		public byte byCapacity;
		public uint unGameServerID;
		public bool bIsPublic;

		public TD_MATCHING_GAMEROOM_DATA() {
		}

		public TD_MATCHING_GAMEROOM_DATA(ulong p_ulGameRoomUID, short p_sGameRoomGroup, short p_sGameMode, byte p_byCapacity, uint p_unGameServerID, bool p_bIsPublic) {
			ulGameRoomUID = p_ulGameRoomUID;
			sGameRoomGroup = p_sGameRoomGroup;
			sGameMode = p_sGameMode;
			byCapacity = p_byCapacity;
			unGameServerID = p_unGameServerID;
			bIsPublic = p_bIsPublic;
		}

		public TD_MATCHING_GAMEROOM_DATA(TD_MATCHING_GAMEROOM_DATA p_TD_MATCHING_GAMEROOM_DATA) {
		    ulGameRoomUID = p_TD_MATCHING_GAMEROOM_DATA.ulGameRoomUID;
		    sGameRoomGroup = p_TD_MATCHING_GAMEROOM_DATA.sGameRoomGroup;
		    sGameMode = p_TD_MATCHING_GAMEROOM_DATA.sGameMode;
		    byCapacity = p_TD_MATCHING_GAMEROOM_DATA.byCapacity;
		    unGameServerID = p_TD_MATCHING_GAMEROOM_DATA.unGameServerID;
		    bIsPublic = p_TD_MATCHING_GAMEROOM_DATA.bIsPublic;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(ulGameRoomUID);
			output.Write(sGameRoomGroup);
			output.Write(sGameMode);
			output.Write(byCapacity);
			output.Write(unGameServerID);
			output.Write(bIsPublic);

		}

		public void StreamDecoding(BinaryReader src) {
			ulGameRoomUID = src.ReadUInt64();
			sGameRoomGroup = src.ReadInt16();
			sGameMode = src.ReadInt16();
			byCapacity = src.ReadByte();
			unGameServerID = src.ReadUInt32();
			bIsPublic = src.ReadBoolean();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Same fields, order and 18-byte layout as TD_MATCHING_GAMEROOM_DATA, so the two encodings are
	/// byte-identical for equal values, though the types are separate in code.
	/// </summary>
	public class TD_SYNC_MATCH_ROOM_DATA {
		public ulong ulGameRoomUID;
		public short sGameRoomGroup;
		public short sGameMode;
		public byte byCapacity;
		public uint unGameServerID;
		public bool bIsPublic;

		public TD_SYNC_MATCH_ROOM_DATA() {
		}

		public TD_SYNC_MATCH_ROOM_DATA(ulong p_ulGameRoomUID, short p_sGameRoomGroup, short p_sGameMode, byte p_byCapacity, uint p_unGameServerID, bool p_bIsPublic) {
			ulGameRoomUID = p_ulGameRoomUID;
			sGameRoomGroup = p_sGameRoomGroup;
			sGameMode = p_sGameMode;
			byCapacity = p_byCapacity;
			unGameServerID = p_unGameServerID;
			bIsPublic = p_bIsPublic;
		}

		public TD_SYNC_MATCH_ROOM_DATA(TD_SYNC_MATCH_ROOM_DATA p_TD_SYNC_MATCH_ROOM_DATA) {
		    ulGameRoomUID = p_TD_SYNC_MATCH_ROOM_DATA.ulGameRoomUID;
		    sGameRoomGroup = p_TD_SYNC_MATCH_ROOM_DATA.sGameRoomGroup;
		    sGameMode = p_TD_SYNC_MATCH_ROOM_DATA.sGameMode;
		    byCapacity = p_TD_SYNC_MATCH_ROOM_DATA.byCapacity;
		    unGameServerID = p_TD_SYNC_MATCH_ROOM_DATA.unGameServerID;
		    bIsPublic = p_TD_SYNC_MATCH_ROOM_DATA.bIsPublic;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(ulGameRoomUID);
			output.Write(sGameRoomGroup);
			output.Write(sGameMode);
			output.Write(byCapacity);
			output.Write(unGameServerID);
			output.Write(bIsPublic);

		}

		public void StreamDecoding(BinaryReader src) {
			ulGameRoomUID = src.ReadUInt64();
			sGameRoomGroup = src.ReadInt16();
			sGameMode = src.ReadInt16();
			byCapacity = src.ReadByte();
			unGameServerID = src.ReadUInt32();
			bIsPublic = src.ReadBoolean();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 18 bytes: a uint, a long, an int and a short; TD_SYNC_ROOM_DATA writes one of
	/// these per player.
	/// </summary>
	public class TD_SYNC_MATCH_PLAYER_DATA {
		public uint unClientID;
		public long uidPlayer;
		public int nEloPoint;
		public short nEloStressPoint;

		public TD_SYNC_MATCH_PLAYER_DATA() {
		}

		public TD_SYNC_MATCH_PLAYER_DATA(uint p_unClientID, long p_uidPlayer, int p_nEloPoint, short p_nEloStressPoint) {
			unClientID = p_unClientID;
			uidPlayer = p_uidPlayer;
			nEloPoint = p_nEloPoint;
			nEloStressPoint = p_nEloStressPoint;
		}

		public TD_SYNC_MATCH_PLAYER_DATA(TD_SYNC_MATCH_PLAYER_DATA p_TD_SYNC_MATCH_PLAYER_DATA) {
		    unClientID = p_TD_SYNC_MATCH_PLAYER_DATA.unClientID;
		    uidPlayer = p_TD_SYNC_MATCH_PLAYER_DATA.uidPlayer;
		    nEloPoint = p_TD_SYNC_MATCH_PLAYER_DATA.nEloPoint;
		    nEloStressPoint = p_TD_SYNC_MATCH_PLAYER_DATA.nEloStressPoint;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(unClientID);
			output.Write(uidPlayer);
			output.Write(nEloPoint);
			output.Write(nEloStressPoint);

		}

		public void StreamDecoding(BinaryReader src) {
			unClientID = src.ReadUInt32();
			uidPlayer = src.ReadInt64();
			nEloPoint = src.ReadInt32();
			nEloStressPoint = src.ReadInt16();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// A single byte on the wire, so the count is limited to 0 through 255.
	/// </summary>
	public class TD_SYNC_MATCH_AI_DATA {
		public byte byAICnt;

		public TD_SYNC_MATCH_AI_DATA() {
		}

		public TD_SYNC_MATCH_AI_DATA(byte p_byAICnt) {
			byAICnt = p_byAICnt;
		}

		public TD_SYNC_MATCH_AI_DATA(TD_SYNC_MATCH_AI_DATA p_TD_SYNC_MATCH_AI_DATA) {
		    byAICnt = p_TD_SYNC_MATCH_AI_DATA.byAICnt;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(byAICnt);

		}

		public void StreamDecoding(BinaryReader src) {
			byAICnt = src.ReadByte();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Groups one room record, a player array and an AI record; the encoding is the room's 18
	/// bytes, a four-byte player count, 18 bytes per player, then one AI byte, so two players take
	/// 18 + 4 + 36 + 1 = 59 bytes.
	/// </summary>
	public class TD_SYNC_ROOM_DATA {
		public TD_SYNC_MATCH_ROOM_DATA tdSyncRoomData;
		public TD_SYNC_MATCH_PLAYER_DATA[] tdSyncPlayerData;
		public TD_SYNC_MATCH_AI_DATA tdSyncAIData;

		public TD_SYNC_ROOM_DATA() {
		}

		/// <summary>
		/// Deep-copies each argument through the copy constructors, so later changes to the
		/// caller's objects do not reach this instance; a null argument or null array element
		/// throws NullReferenceException when its fields or Length are read.
		/// </summary>
		public TD_SYNC_ROOM_DATA(TD_SYNC_MATCH_ROOM_DATA p_tdSyncRoomData, TD_SYNC_MATCH_PLAYER_DATA[] p_tdSyncPlayerData, TD_SYNC_MATCH_AI_DATA p_tdSyncAIData) {
			tdSyncRoomData = new TD_SYNC_MATCH_ROOM_DATA(p_tdSyncRoomData);

		    tdSyncPlayerData = new TD_SYNC_MATCH_PLAYER_DATA[p_tdSyncPlayerData.Length];
		    for ( int i=0; i < p_tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_MATCH_PLAYER_DATA(p_tdSyncPlayerData[i]);
		    }
			tdSyncAIData = new TD_SYNC_MATCH_AI_DATA(p_tdSyncAIData);
		}

		/// <summary>
		/// Builds fresh nested objects and a fresh array, unlike Clone, which copies only the
		/// references.
		/// </summary>
		public TD_SYNC_ROOM_DATA(TD_SYNC_ROOM_DATA p_TD_SYNC_ROOM_DATA) {
			tdSyncRoomData = new TD_SYNC_MATCH_ROOM_DATA(p_TD_SYNC_ROOM_DATA.tdSyncRoomData);
		    tdSyncPlayerData = new TD_SYNC_MATCH_PLAYER_DATA[p_TD_SYNC_ROOM_DATA.tdSyncPlayerData.Length];
		    for ( int i=0; i < p_TD_SYNC_ROOM_DATA.tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_MATCH_PLAYER_DATA(p_TD_SYNC_ROOM_DATA.tdSyncPlayerData[i]);
		    }
			tdSyncAIData = new TD_SYNC_MATCH_AI_DATA(p_TD_SYNC_ROOM_DATA.tdSyncAIData);
		}

		/// <summary>
		/// MemberwiseClone copies only references here, so the clone shares tdSyncRoomData, the
		/// player array and tdSyncAIData with the original; use the copy constructor for an
		/// independent copy.
		/// </summary>
		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			// Null nested records are replaced by default instances stored back into this object,
			// so they encode as zeros and the byte layout stays fixed.
			if ( tdSyncRoomData == null ) {
				tdSyncRoomData = new TD_SYNC_MATCH_ROOM_DATA();
			}
		    tdSyncRoomData.StreamEncoding(output);

		    // The count is written before the elements so StreamDecoding knows how many to read;
		    // the array itself must be non-null, as its Length is read directly.
		    output.Write(tdSyncPlayerData.Length);
   	    	for ( int i=0; i < tdSyncPlayerData.Length; ++i ) {
   	    		// Null slots are filled in place with default records, keeping the written count
   	    		// equal to the number of encoded elements.
   	    		if ( tdSyncPlayerData[i] == null ) {
				    tdSyncPlayerData[i] = new TD_SYNC_MATCH_PLAYER_DATA();
				}
		        tdSyncPlayerData[i].StreamEncoding(output);
   	    	}
			if ( tdSyncAIData == null ) {
				tdSyncAIData = new TD_SYNC_MATCH_AI_DATA();
			}
		    tdSyncAIData.StreamEncoding(output);

		}

		/// <summary>
		/// Same guard as in the other records; here it checks an element count against bytes
		/// remaining, a loose bound that still stops a negative or grossly oversized count before
		/// the array is allocated, since each element takes at least one byte.
		/// </summary>
		private static int ReadLength(BinaryReader src) {
			int len = src.ReadInt32();
			Stream s = src.BaseStream;
			if ( len < 0 || ( s.CanSeek && len > s.Length - s.Position ) ) {
				throw new EndOfStreamException();
			}
			return len;
		}

		/// <summary>
		/// Always allocates new nested objects, replacing whatever references this instance held;
		/// the room, the player count and list, and the AI record are read in the order
		/// StreamEncoding wrote them.
		/// </summary>
		public void StreamDecoding(BinaryReader src) {
		    tdSyncRoomData = new TD_SYNC_MATCH_ROOM_DATA();
		    tdSyncRoomData.StreamDecoding(src);

		    int tdSyncPlayerDataLen = ReadLength(src);
		    tdSyncPlayerData = new TD_SYNC_MATCH_PLAYER_DATA[tdSyncPlayerDataLen];
		    for ( int i=0; i < tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_MATCH_PLAYER_DATA();
		        tdSyncPlayerData[i].StreamDecoding(src);
		    }

		    tdSyncAIData = new TD_SYNC_MATCH_AI_DATA();
		    tdSyncAIData.StreamDecoding(src);

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Eight bytes: only the signed 64-bit player id.
	/// </summary>
	public class TD_SYNC_CENTER_PLAYER_DATA {
		public long uidPlayer;

		public TD_SYNC_CENTER_PLAYER_DATA() {
		}

		public TD_SYNC_CENTER_PLAYER_DATA(long p_uidPlayer) {
			uidPlayer = p_uidPlayer;
		}

		public TD_SYNC_CENTER_PLAYER_DATA(TD_SYNC_CENTER_PLAYER_DATA p_TD_SYNC_CENTER_PLAYER_DATA) {
		    uidPlayer = p_TD_SYNC_CENTER_PLAYER_DATA.uidPlayer;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(uidPlayer);

		}

		public void StreamDecoding(BinaryReader src) {
			uidPlayer = src.ReadInt64();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Pairs a TD_SHARED_CHANNEL_INFO, encoded through its own StreamEncoding, with an array of
	/// player records written as a count and then eight bytes each.
	/// </summary>
	public class TD_SYNC_CHANNEL_DATA {
		public TD_SHARED_CHANNEL_INFO tdSyncChannelData;
		public TD_SYNC_CENTER_PLAYER_DATA[] tdSyncPlayerData;

		public TD_SYNC_CHANNEL_DATA() {
		}

		/// <summary>
		/// Copies the channel info through its copy constructor and each player record into a new
		/// array; a null array argument throws NullReferenceException at Length.
		/// </summary>
		public TD_SYNC_CHANNEL_DATA(TD_SHARED_CHANNEL_INFO p_tdSyncChannelData, TD_SYNC_CENTER_PLAYER_DATA[] p_tdSyncPlayerData) {
			tdSyncChannelData = new TD_SHARED_CHANNEL_INFO(p_tdSyncChannelData);

		    tdSyncPlayerData = new TD_SYNC_CENTER_PLAYER_DATA[p_tdSyncPlayerData.Length];
		    for ( int i=0; i < p_tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_CENTER_PLAYER_DATA(p_tdSyncPlayerData[i]);
		    }
		}

		public TD_SYNC_CHANNEL_DATA(TD_SYNC_CHANNEL_DATA p_TD_SYNC_CHANNEL_DATA) {
			tdSyncChannelData = new TD_SHARED_CHANNEL_INFO(p_TD_SYNC_CHANNEL_DATA.tdSyncChannelData);
		    tdSyncPlayerData = new TD_SYNC_CENTER_PLAYER_DATA[p_TD_SYNC_CHANNEL_DATA.tdSyncPlayerData.Length];
		    for ( int i=0; i < p_TD_SYNC_CHANNEL_DATA.tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_CENTER_PLAYER_DATA(p_TD_SYNC_CHANNEL_DATA.tdSyncPlayerData[i]);
		    }
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		/// <summary>
		/// Same null handling as TD_SYNC_ROOM_DATA: a null channel info or element is replaced in
		/// place with a default instance, while the array itself must exist.
		/// </summary>
		public void StreamEncoding(BinaryWriter output) {
			if ( tdSyncChannelData == null ) {
				tdSyncChannelData = new TD_SHARED_CHANNEL_INFO();
			}
		    tdSyncChannelData.StreamEncoding(output);

		    output.Write(tdSyncPlayerData.Length);
   	    	for ( int i=0; i < tdSyncPlayerData.Length; ++i ) {
   	    		if ( tdSyncPlayerData[i] == null ) {
				    tdSyncPlayerData[i] = new TD_SYNC_CENTER_PLAYER_DATA();
				}
		        tdSyncPlayerData[i].StreamEncoding(output);
   	    	}

		}

		private static int ReadLength(BinaryReader src) {
			int len = src.ReadInt32();
			Stream s = src.BaseStream;
			if ( len < 0 || ( s.CanSeek && len > s.Length - s.Position ) ) {
				throw new EndOfStreamException();
			}
			return len;
		}

		/// <summary>
		/// The channel info is decoded first because it was written first; its size is whatever its
		/// own StreamDecoding consumes, and the player count is read from the stream position it
		/// leaves.
		/// </summary>
		public void StreamDecoding(BinaryReader src) {
		    tdSyncChannelData = new TD_SHARED_CHANNEL_INFO();
		    tdSyncChannelData.StreamDecoding(src);

		    int tdSyncPlayerDataLen = ReadLength(src);
		    tdSyncPlayerData = new TD_SYNC_CENTER_PLAYER_DATA[tdSyncPlayerDataLen];
		    for ( int i=0; i < tdSyncPlayerData.Length; ++i ) {
		        tdSyncPlayerData[i] = new TD_SYNC_CENTER_PLAYER_DATA();
		        tdSyncPlayerData[i].StreamDecoding(src);
		    }

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 17 bytes: a signed long, an unsigned long and one slot byte.
	/// </summary>
	public class TD_KICK_USER_DATA {
		public long lKickUserUID;
		public ulong ulGameRoomUID;
		public byte bySlot;

		public TD_KICK_USER_DATA() {
		}

		public TD_KICK_USER_DATA(long p_lKickUserUID, ulong p_ulGameRoomUID, byte p_bySlot) {
			lKickUserUID = p_lKickUserUID;
			ulGameRoomUID = p_ulGameRoomUID;
			bySlot = p_bySlot;
		}

		public TD_KICK_USER_DATA(TD_KICK_USER_DATA p_TD_KICK_USER_DATA) {
		    lKickUserUID = p_TD_KICK_USER_DATA.lKickUserUID;
		    ulGameRoomUID = p_TD_KICK_USER_DATA.ulGameRoomUID;
		    bySlot = p_TD_KICK_USER_DATA.bySlot;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(lKickUserUID);
			output.Write(ulGameRoomUID);
			output.Write(bySlot);

		}

		public void StreamDecoding(BinaryReader src) {
			lKickUserUID = src.ReadInt64();
			ulGameRoomUID = src.ReadUInt64();
			bySlot = src.ReadByte();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Eight bytes: two ints, MaxRank first.
	/// </summary>
	public class SocialRankRewardGrade {
		public int MaxRank;
		public int RewardID;

		public SocialRankRewardGrade() {
		}

		public SocialRankRewardGrade(int p_MaxRank, int p_RewardID) {
			MaxRank = p_MaxRank;
			RewardID = p_RewardID;
		}

		public SocialRankRewardGrade(SocialRankRewardGrade p_SocialRankRewardGrade) {
		    MaxRank = p_SocialRankRewardGrade.MaxRank;
		    RewardID = p_SocialRankRewardGrade.RewardID;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(MaxRank);
			output.Write(RewardID);

		}

		public void StreamDecoding(BinaryReader src) {
			MaxRank = src.ReadInt32();
			RewardID = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as the four-byte TrackID, a four-byte grade count and eight bytes per grade; three
	/// grades give 4 + 4 + 24 = 32 bytes.
	/// </summary>
	public class SocialRankReward {
		public int TrackID;
		public SocialRankRewardGrade[] listGrade;

		public SocialRankReward() {
		}

		/// <summary>
		/// Copies each grade into a new array, so the caller's array and grade objects are not
		/// shared; a null array or element throws NullReferenceException.
		/// </summary>
		public SocialRankReward(int p_TrackID, SocialRankRewardGrade[] p_listGrade) {
			TrackID = p_TrackID;

		    listGrade = new SocialRankRewardGrade[p_listGrade.Length];
		    for ( int i=0; i < p_listGrade.Length; ++i ) {
		        listGrade[i] = new SocialRankRewardGrade(p_listGrade[i]);
		    }
		}

		public SocialRankReward(SocialRankReward p_SocialRankReward) {
		    TrackID = p_SocialRankReward.TrackID;
		    listGrade = new SocialRankRewardGrade[p_SocialRankReward.listGrade.Length];
		    for ( int i=0; i < p_SocialRankReward.listGrade.Length; ++i ) {
		        listGrade[i] = new SocialRankRewardGrade(p_SocialRankReward.listGrade[i]);
		    }
		}

		/// <summary>
		/// Shallow: the clone and the original share the same listGrade array and its grade
		/// objects.
		/// </summary>
		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(TrackID);

		    output.Write(listGrade.Length);
   	    	for ( int i=0; i < listGrade.Length; ++i ) {
   	    		// A null grade is replaced in the array with a zeroed grade before encoding, so
   	    		// the count still matches.
   	    		if ( listGrade[i] == null ) {
				    listGrade[i] = new SocialRankRewardGrade();
				}
		        listGrade[i].StreamEncoding(output);
   	    	}

		}

		private static int ReadLength(BinaryReader src) {
			int len = src.ReadInt32();
			Stream s = src.BaseStream;
			if ( len < 0 || ( s.CanSeek && len > s.Length - s.Position ) ) {
				throw new EndOfStreamException();
			}
			return len;
		}

		/// <summary>
		/// TrackID precedes the count here, matching StreamEncoding; the count goes through
		/// ReadLength before the array is sized.
		/// </summary>
		public void StreamDecoding(BinaryReader src) {
			TrackID = src.ReadInt32();

		    int listGradeLen = ReadLength(src);
		    listGrade = new SocialRankRewardGrade[listGradeLen];
		    for ( int i=0; i < listGrade.Length; ++i ) {
		        listGrade[i] = new SocialRankRewardGrade();
		        listGrade[i].StreamDecoding(src);
		    }

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Eight bytes: two ints, UserRank first.
	/// </summary>
	public class SocialRankUIInfo {
		public int UserRank;
		public int PlayCount;

		public SocialRankUIInfo() {
		}

		public SocialRankUIInfo(int p_UserRank, int p_PlayCount) {
			UserRank = p_UserRank;
			PlayCount = p_PlayCount;
		}

		public SocialRankUIInfo(SocialRankUIInfo p_SocialRankUIInfo) {
		    UserRank = p_SocialRankUIInfo.UserRank;
		    PlayCount = p_SocialRankUIInfo.PlayCount;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(UserRank);
			output.Write(PlayCount);

		}

		public void StreamDecoding(BinaryReader src) {
			UserRank = src.ReadInt32();
			PlayCount = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 20 bytes: an eight-byte id followed by three ints.
	/// </summary>
	public class SocialItemRank {
		public long UserUID;
		public int WinCount;
		public int Ranking;
		public int CursorIndex;

		public SocialItemRank() {
		}

		public SocialItemRank(long p_UserUID, int p_WinCount, int p_Ranking, int p_CursorIndex) {
			UserUID = p_UserUID;
			WinCount = p_WinCount;
			Ranking = p_Ranking;
			CursorIndex = p_CursorIndex;
		}

		public SocialItemRank(SocialItemRank p_SocialItemRank) {
		    UserUID = p_SocialItemRank.UserUID;
		    WinCount = p_SocialItemRank.WinCount;
		    Ranking = p_SocialItemRank.Ranking;
		    CursorIndex = p_SocialItemRank.CursorIndex;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(UserUID);
			output.Write(WinCount);
			output.Write(Ranking);
			output.Write(CursorIndex);

		}

		public void StreamDecoding(BinaryReader src) {
			UserUID = src.ReadInt64();
			WinCount = src.ReadInt32();
			Ranking = src.ReadInt32();
			CursorIndex = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 20 bytes; RaceRecord is a four-byte IEEE float written with Write(float) and read
	/// back with ReadSingle.
	/// </summary>
	public class SocialSpeedRank {
		public long UserUID;
		public float RaceRecord;
		public int Ranking;
		public int CursorIndex;

		public SocialSpeedRank() {
		}

		public SocialSpeedRank(long p_UserUID, float p_RaceRecord, int p_Ranking, int p_CursorIndex) {
			UserUID = p_UserUID;
			RaceRecord = p_RaceRecord;
			Ranking = p_Ranking;
			CursorIndex = p_CursorIndex;
		}

		public SocialSpeedRank(SocialSpeedRank p_SocialSpeedRank) {
		    UserUID = p_SocialSpeedRank.UserUID;
		    RaceRecord = p_SocialSpeedRank.RaceRecord;
		    Ranking = p_SocialSpeedRank.Ranking;
		    CursorIndex = p_SocialSpeedRank.CursorIndex;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(UserUID);
			output.Write(RaceRecord);
			output.Write(Ranking);
			output.Write(CursorIndex);

		}

		public void StreamDecoding(BinaryReader src) {
			UserUID = src.ReadInt64();
			RaceRecord = src.ReadSingle();
			Ranking = src.ReadInt32();
			CursorIndex = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 16 bytes: an eight-byte id and two ints.
	/// </summary>
	public class SocialChangeItemRank {
		public long UserUID;
		public int WinCount;
		public int Ranking;

		public SocialChangeItemRank() {
		}

		public SocialChangeItemRank(long p_UserUID, int p_WinCount, int p_Ranking) {
			UserUID = p_UserUID;
			WinCount = p_WinCount;
			Ranking = p_Ranking;
		}

		public SocialChangeItemRank(SocialChangeItemRank p_SocialChangeItemRank) {
		    UserUID = p_SocialChangeItemRank.UserUID;
		    WinCount = p_SocialChangeItemRank.WinCount;
		    Ranking = p_SocialChangeItemRank.Ranking;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(UserUID);
			output.Write(WinCount);
			output.Write(Ranking);

		}

		public void StreamDecoding(BinaryReader src) {
			UserUID = src.ReadInt64();
			WinCount = src.ReadInt32();
			Ranking = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoded as 16 bytes: an eight-byte id, a four-byte float and an int.
	/// </summary>
	public class SocialChangeSpeedRank {
		public long UserUID;
		public float RaceRecord;
		public int Ranking;

		public SocialChangeSpeedRank() {
		}

		public SocialChangeSpeedRank(long p_UserUID, float p_RaceRecord, int p_Ranking) {
			UserUID = p_UserUID;
			RaceRecord = p_RaceRecord;
			Ranking = p_Ranking;
		}

		public SocialChangeSpeedRank(SocialChangeSpeedRank p_SocialChangeSpeedRank) {
		    UserUID = p_SocialChangeSpeedRank.UserUID;
		    RaceRecord = p_SocialChangeSpeedRank.RaceRecord;
		    Ranking = p_SocialChangeSpeedRank.Ranking;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			output.Write(UserUID);
			output.Write(RaceRecord);
			output.Write(Ranking);

		}

		public void StreamDecoding(BinaryReader src) {
			UserUID = src.ReadInt64();
			RaceRecord = src.ReadSingle();
			Ranking = src.ReadInt32();

		}
	}
}
namespace AldaRo {
	/// <summary>
	/// Encoding is a four-byte byte count, the UTF-8 Nickname bytes, two ints and one byte, so an
	/// empty nickname gives 4 + 0 + 4 + 4 + 1 = 13 bytes.
	/// </summary>
	public class TD_ANNOUNCE_EXTEND_DATA {
		public string Nickname;
		public int nItemID;
		public int nTrackID;
		public byte RaceRanking;

		public TD_ANNOUNCE_EXTEND_DATA() {
		}

		public TD_ANNOUNCE_EXTEND_DATA(string p_Nickname, int p_nItemID, int p_nTrackID, byte p_RaceRanking) {
			Nickname = p_Nickname;
			nItemID = p_nItemID;
			nTrackID = p_nTrackID;
			RaceRanking = p_RaceRanking;
		}

		public TD_ANNOUNCE_EXTEND_DATA(TD_ANNOUNCE_EXTEND_DATA p_TD_ANNOUNCE_EXTEND_DATA) {
		    Nickname = p_TD_ANNOUNCE_EXTEND_DATA.Nickname;
		    nItemID = p_TD_ANNOUNCE_EXTEND_DATA.nItemID;
		    nTrackID = p_TD_ANNOUNCE_EXTEND_DATA.nTrackID;
		    RaceRanking = p_TD_ANNOUNCE_EXTEND_DATA.RaceRanking;
		}

		public object Clone() {
			return this.MemberwiseClone();
		}

		public void StreamEncoding(BinaryWriter output) {
			// As with strServerIP above, a null Nickname becomes an empty string on this instance
			// and decodes back as empty.
			if ( Nickname == null ) {
				Nickname = string.Empty;
			}
			byte[] _byteBufferNickname = System.Text.Encoding.UTF8.GetBytes(Nickname);
			output.Write(_byteBufferNickname.Length);
			output.Write(_byteBufferNickname);
			output.Write(nItemID);
			output.Write(nTrackID);
			output.Write(RaceRanking);

		}

		private static int ReadLength(BinaryReader src) {
			int len = src.ReadInt32();
			Stream s = src.BaseStream;
			if ( len < 0 || ( s.CanSeek && len > s.Length - s.Position ) ) {
				throw new EndOfStreamException();
			}
			return len;
		}

		/// <summary>
		/// Reads the guarded length, then that many bytes as UTF-8, then the two ints and the
		/// ranking byte in the order they were written.
		/// </summary>
		public void StreamDecoding(BinaryReader src) {
			int nNicknameLen = ReadLength(src);
			byte[] _byteBufferNickname = new byte[nNicknameLen];
			src.Read(_byteBufferNickname, 0, nNicknameLen);
			Nickname = System.Text.Encoding.UTF8.GetString(_byteBufferNickname);
			nItemID = src.ReadInt32();
			nTrackID = src.ReadInt32();
			RaceRanking = src.ReadByte();

		}
	}
}
