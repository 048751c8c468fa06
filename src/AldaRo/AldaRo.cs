/*
 * Defines records for players, rooms, race results, items, posts and friends, each of which writes
 * itself to a BinaryWriter and reads itself back from a BinaryReader in one fixed field order. A
 * string goes on the wire as a 4-byte byte count followed by its UTF-8 bytes. An array goes as a
 * 4-byte element count followed by each element's own encoding. A record nests by calling its
 * children's StreamEncoding and StreamDecoding in turn on the same stream, so decoding must
 * consume exactly what encoding wrote, field for field, or every later value is read from the
 * wrong offset. Classes with counted fields each carry the same private ReadLength guard, and
 * every class offers a shallow Clone beside a copy constructor.
 */
using System.IO;
using System.Text;
using UnityEngine;

namespace AldaRo
{
	/// <summary>
	/// One player's place in a room: a slot byte, a name, a ready flag and three look records whose
	/// wire format belongs to their own classes.
	/// </summary>
	public class KMRoomPlayer
	{
		public byte slotId;
		public string Name;
		public bool isReady;
		public KMPlayerLook playerLook ;
		public KMVehicleLook vehicleLook ;
		public KMSocialLook socialLook ;
		
		/// <summary>
		/// Leaves the three look references null; StreamEncoding substitutes defaults and
		/// StreamDecoding assigns new ones, so both work on an instance built this way.
		/// </summary>
		public KMRoomPlayer ()
		{

		}

		/// <summary>
		/// Stores new instances built by each look class's copy constructor rather than the
		/// caller's references.
		/// </summary>
		public KMRoomPlayer (byte p_slotId, string p_Name, bool p_isReady, KMPlayerLook p_playerLook, KMVehicleLook p_vehicleLook, KMSocialLook p_socialLook)
		{
			slotId = p_slotId;
			Name = p_Name;
			isReady = p_isReady;
			playerLook = new KMPlayerLook(p_playerLook);
			vehicleLook = new KMVehicleLook(p_vehicleLook);
			socialLook = new KMSocialLook(p_socialLook);
		}

		/// <summary>
		/// Builds the same kind of copy as the parameter constructor, taking the values from
		/// another player and running each look through its class's copy constructor.
		/// </summary>
		public KMRoomPlayer (KMRoomPlayer p_KMRoomPlayer)
		{
			slotId = p_KMRoomPlayer.slotId;
			Name = p_KMRoomPlayer.Name;
			isReady = p_KMRoomPlayer.isReady;
			playerLook = new KMPlayerLook(p_KMRoomPlayer.playerLook);
			vehicleLook = new KMVehicleLook(p_KMRoomPlayer.vehicleLook);
			socialLook = new KMSocialLook(p_KMRoomPlayer.socialLook);
		}
		
		/// <summary>
		/// MemberwiseClone is shallow, so the clone shares the three look objects with this player;
		/// use the copy constructor when they must be separate instances.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Writes slotId (1 byte), Name (count plus UTF-8), isReady (1 byte), then the player,
		/// vehicle and social looks through their own encoders in that order; StreamDecoding reads
		/// in the same order.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (slotId);
			// A null Name is replaced on this object itself, so it goes out as a zero count and
			// decodes as an empty string, not null.
			if(Name == null) Name = string.Empty;
			byte[] BufName = System.Text.Encoding.UTF8.GetBytes(Name);
			// Write(byte[]) adds no length prefix, so the count is written first; it counts bytes,
			// not characters, e.g. "Ré" is 3 UTF-8 bytes and writes 3.
			output.Write (BufName.Length);
			output.Write (BufName);
			output.Write (isReady);
			// A missing look is replaced by a default instance that stays on this object, so the
			// stream always holds all three look records and the decoder can read them
			// unconditionally.
			if (playerLook == null) { playerLook = new KMPlayerLook(); } playerLook.StreamEncoding (output);
			if (vehicleLook == null) { vehicleLook = new KMVehicleLook(); } vehicleLook.StreamEncoding (output);
			if (socialLook == null) { socialLook = new KMSocialLook(); } socialLook.StreamEncoding (output);
		}
		
		/// <summary>
		/// Reads a 4-byte count and throws EndOfStreamException when it is negative or, on a
		/// seekable stream, larger than the bytes left; e.g. with Length 100 and Position 90, a
		/// count of 20 throws while 10 passes. On a non-seekable stream only the negative check
		/// applies. It runs before the buffer is allocated, so on seekable input a bad count cannot
		/// size the buffer beyond the remaining data.
		/// </summary>
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Reads each field in exactly the order StreamEncoding wrote it, then replaces all three
		/// look references with newly decoded instances.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			slotId = (byte)src.ReadByte();
			int BufNameLength = ReadLength(src);
			byte[] BufName = new byte[BufNameLength];
			// The buffer is sized from the checked count; a zero count gives an empty buffer and
			// therefore an empty Name.
			src.Read(BufName, 0, BufNameLength);
			Name = System.Text.Encoding.UTF8.GetString(BufName);
			isReady = src.ReadBoolean();
			// New objects are created instead of decoding into the existing looks, so any look
			// objects held before the call are no longer referenced by this player.
			playerLook = new KMPlayerLook();
			playerLook.StreamDecoding(src);
			vehicleLook = new KMVehicleLook();
			vehicleLook.StreamDecoding(src);
			socialLook = new KMSocialLook();
			socialLook.StreamDecoding(src);
		}

	};
	
	/// <summary>
	/// Full profile of one player: slot, name, state byte, avatar and vehicle part choices with
	/// their levels, profile fields, streak and team bytes, a 64-bit user id and a list of property
	/// records.
	/// </summary>
	public class KMPlayerInfo
	{
		public byte slotId;
		public string Name;
		public byte PlayerState;
		public int selectAvatar;
		public int avatarCostume;
		public byte vehicleBodyLevel;
		public int vehicleBody;
		public byte vehicleSpoilerLevel;
		public int vehicleSpoiler;
		public byte vehicleTireLevel;
		public int vehicleTire;
		public int vehiclePaint;
		/// <summary>
		/// aiTableID and iconID are 2 bytes each on the wire and are read back with ReadInt16, so
		/// changing either type changes the format.
		/// </summary>
		public short aiTableID;
		public short iconID;
		public string platformID;
		public string ImageURL;
		public bool optionViewPicture;
		public byte winningStreak;         // 연승수
		public byte teamType;              // 팀유형
		public int ProfileImgIndex;
		public long UserUID;

		/// <summary>
		/// Encoded as a count followed by each element; StreamEncoding reads its Length first, so
		/// it must not be null then.
		/// </summary>
		public KMPropertyInfo[] PropertyInfoArray;

		/// <summary>
		/// Leaves PropertyInfoArray null; StreamDecoding assigns it, but StreamEncoding needs it
		/// set first.
		/// </summary>
		public KMPlayerInfo ()
		{

		}

		/// <summary>
		/// Copies scalars and strings directly and builds a new PropertyInfoArray of the same
		/// length, filling it through KMPropertyInfo's copy constructor so the caller's array is
		/// not kept; p_PropertyInfoArray must be non-null because its Length is read.
		/// </summary>
		public KMPlayerInfo (byte p_slotId, string p_Name, byte p_PlayerState, int p_selectAvatar, int p_avatarCostume, byte p_vehicleBodyLevel, int p_vehicleBody, byte p_vehicleSpoilerLevel, int p_vehicleSpoiler, byte p_vehicleTireLevel, int p_vehicleTire, int p_vehiclePaint, short p_aiTableID, short p_iconID, string p_platformID, string p_ImageURL, bool p_optionViewPicture, byte p_winningStreak, byte p_teamType, int p_ProfileImgIndex, long p_UserUID, KMPropertyInfo[] p_PropertyInfoArray)
		{
			this.slotId = p_slotId;
			this.Name = p_Name;
			this.PlayerState = p_PlayerState;
			this.selectAvatar = p_selectAvatar;
			this.avatarCostume = p_avatarCostume;
			this.vehicleBodyLevel = p_vehicleBodyLevel;
			this.vehicleBody = p_vehicleBody;
			this.vehicleSpoilerLevel = p_vehicleSpoilerLevel;
			this.vehicleSpoiler = p_vehicleSpoiler;
			this.vehicleTireLevel = p_vehicleTireLevel;
			this.vehicleTire = p_vehicleTire;
			this.vehiclePaint = p_vehiclePaint;
			this.aiTableID = p_aiTableID;
			this.iconID = p_iconID;
			this.platformID = p_platformID;
			this.ImageURL = p_ImageURL;
			this.optionViewPicture = p_optionViewPicture;
			this.winningStreak = p_winningStreak;
			this.teamType = p_teamType;
			this.ProfileImgIndex = p_ProfileImgIndex;
			this.UserUID = p_UserUID;

			this.PropertyInfoArray = new KMPropertyInfo[p_PropertyInfoArray.Length];
			for(int i=0; i<p_PropertyInfoArray.Length; i++)
			{
				this.PropertyInfoArray[i] = new KMPropertyInfo(p_PropertyInfoArray[i]);
			}
		}
		
		/// <summary>
		/// Field-by-field copy of another player, with a new property array filled through
		/// KMPropertyInfo's copy constructor, the same as the parameter constructor.
		/// </summary>
		public KMPlayerInfo (KMPlayerInfo p_KMPlayerInfo)
		{
			this.slotId = p_KMPlayerInfo.slotId;
			this.Name = p_KMPlayerInfo.Name;
			this.PlayerState = p_KMPlayerInfo.PlayerState;
			this.selectAvatar = p_KMPlayerInfo.selectAvatar;
			this.avatarCostume = p_KMPlayerInfo.avatarCostume;
			this.vehicleBodyLevel = p_KMPlayerInfo.vehicleBodyLevel;
			this.vehicleBody = p_KMPlayerInfo.vehicleBody;
			this.vehicleSpoilerLevel = p_KMPlayerInfo.vehicleSpoilerLevel;
			this.vehicleSpoiler = p_KMPlayerInfo.vehicleSpoiler;
			this.vehicleTireLevel = p_KMPlayerInfo.vehicleTireLevel;
			this.vehicleTire = p_KMPlayerInfo.vehicleTire;
			this.vehiclePaint = p_KMPlayerInfo.vehiclePaint;
			this.aiTableID = p_KMPlayerInfo.aiTableID;
			this.iconID = p_KMPlayerInfo.iconID;
			this.platformID = p_KMPlayerInfo.platformID;
			this.ImageURL = p_KMPlayerInfo.ImageURL;
			this.optionViewPicture = p_KMPlayerInfo.optionViewPicture;
			this.winningStreak = p_KMPlayerInfo.winningStreak;
			this.teamType = p_KMPlayerInfo.teamType;
			this.ProfileImgIndex = p_KMPlayerInfo.ProfileImgIndex;
			this.UserUID = p_KMPlayerInfo.UserUID;
			
			this.PropertyInfoArray = new KMPropertyInfo[p_KMPlayerInfo.PropertyInfoArray.Length];
			for(int i=0; i<p_KMPlayerInfo.PropertyInfoArray.Length; i++)
			{
				this.PropertyInfoArray[i] = new KMPropertyInfo(p_KMPlayerInfo.PropertyInfoArray[i]);
			}
		}
		
		/// <summary>
		/// Shallow copy: the clone shares PropertyInfoArray and its elements with this instance.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Wire layout: slotId (1), Name (counted), 32 fixed bytes from PlayerState through iconID,
		/// platformID and ImageURL (counted), 15 fixed bytes from optionViewPicture through
		/// UserUID, then the property count and elements.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (slotId);
			if(Name == null) Name = string.Empty;
			byte[] BufName = System.Text.Encoding.UTF8.GetBytes(Name);
			output.Write (BufName.Length);
			output.Write (BufName);
            output.Write(PlayerState);
			output.Write (selectAvatar);
			output.Write (avatarCostume);
			output.Write (vehicleBodyLevel);
			output.Write (vehicleBody);
			output.Write (vehicleSpoilerLevel);
			output.Write (vehicleSpoiler);
			output.Write (vehicleTireLevel);
			output.Write (vehicleTire);
			output.Write (vehiclePaint);
			output.Write (aiTableID);
			output.Write (iconID);
			// Like Name, a null platformID or ImageURL is stored back on this object as an empty
			// string before encoding.
			if(platformID == null) platformID = string.Empty;
			byte[] BufPlatformID = System.Text.Encoding.UTF8.GetBytes(platformID);
			output.Write (BufPlatformID.Length);
			output.Write (BufPlatformID);
			if(ImageURL == null) ImageURL = string.Empty;
			byte[] BufImageURL = System.Text.Encoding.UTF8.GetBytes(ImageURL);
			output.Write (BufImageURL.Length);
			output.Write (BufImageURL);
			output.Write (optionViewPicture);
			output.Write (winningStreak);
			output.Write (teamType);
			output.Write (ProfileImgIndex);
			output.Write (UserUID);
			
			// The count precedes the elements so StreamDecoding can size the array; e.g. three
			// properties write 3, then three KMPropertyInfo encodings back to back.
			output.Write (PropertyInfoArray.Length);
			for (int i = 0; i < PropertyInfoArray.Length; i++) 
			{
				// A null slot is filled with a default KMPropertyInfo and kept in the array, so
				// the count written above matches the number of encoded elements.
				if(PropertyInfoArray[i] == null) PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamEncoding (output);
			}
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Mirrors StreamEncoding step by step; moving any read makes it and every later field come
		/// from the wrong offset.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			slotId = (byte)src.ReadByte();
			int BufNameLength = ReadLength(src);
			byte[] BufName = new byte[BufNameLength];
			src.Read(BufName, 0, BufNameLength);
			Name = System.Text.Encoding.UTF8.GetString(BufName);
            PlayerState = (byte)src.ReadByte();
			selectAvatar = src.ReadInt32();
			avatarCostume = src.ReadInt32();
			vehicleBodyLevel = (byte)src.ReadByte();
			vehicleBody = src.ReadInt32();
			vehicleSpoilerLevel = (byte)src.ReadByte();
			vehicleSpoiler = src.ReadInt32();
			vehicleTireLevel = (byte)src.ReadByte();
			vehicleTire = src.ReadInt32();
			vehiclePaint = src.ReadInt32();
			// Read as 16-bit values to match the short writes in StreamEncoding.
			aiTableID = src.ReadInt16();
			iconID = src.ReadInt16();
			// Each string length passes ReadLength before its buffer is allocated, as with Name.
			int iPlatformID = ReadLength(src);
			byte[] BufPlatformID = new byte[iPlatformID];
			src.Read(BufPlatformID, 0, iPlatformID);
			platformID = System.Text.Encoding.UTF8.GetString(BufPlatformID);
			int BufImageURLLength = ReadLength(src);
			byte[] BufImageURL = new byte[BufImageURLLength];
			src.Read(BufImageURL, 0, BufImageURLLength);
			ImageURL = System.Text.Encoding.UTF8.GetString(BufImageURL);
			optionViewPicture = src.ReadBoolean();
			winningStreak = (byte)src.ReadByte();
			teamType = (byte)src.ReadByte();
			ProfileImgIndex = src.ReadInt32();
			UserUID = src.ReadInt64();
			
			// The element count goes through the same ReadLength check as string lengths, so on a
			// seekable stream it cannot exceed the remaining bytes, which bounds the array size.
			int BufPropertyInfoArrayLength = ReadLength(src);
			PropertyInfoArray = new KMPropertyInfo[BufPropertyInfoArrayLength];
			for (int i = 0; i < PropertyInfoArray.Length; i++) {
				// Every slot gets a new instance decoded in stream order, so the decoded array
				// holds no nulls.
				PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamDecoding (src);
			}
		}
		
	};

	/// <summary>
	/// One slot's race outcome, encoded as a fixed 7-byte record: slotId 1, rank 1, retire 1 and
	/// raceTime as a 4-byte float, with no counted fields.
	/// </summary>
	public class SolleNixResult
	{
		public byte slotId;
		public byte rank;
		public bool retire;
		public float raceTime;

		public SolleNixResult()
		{

		}
		
		public SolleNixResult (byte p_slotId, byte p_rank, bool p_retire, float p_raceTime)
		{
			this.slotId = p_slotId;
			this.rank = p_rank;
			this.retire = p_retire;
			this.raceTime = p_raceTime;
		}
		
		public SolleNixResult (SolleNixResult p_SolleNixResult)
		{
			this.slotId = p_SolleNixResult.slotId;
			this.rank = p_SolleNixResult.rank;
			this.retire = p_SolleNixResult.retire;
			this.raceTime = p_SolleNixResult.raceTime;
		}
		
		/// <summary>
		/// All fields are value types, so the shallow copy here is already independent of the
		/// original.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Write(float) stores raceTime as a 4-byte IEEE single, which ReadSingle restores exactly.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (slotId);
			output.Write (rank);
			output.Write (retire);
			output.Write (raceTime);
		}
		
		/// <summary>
		/// No length checks are needed because every field has a fixed size; the read order must
		/// match StreamEncoding.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			slotId = (byte)src.ReadByte();
			rank = (byte)src.ReadByte();
			retire = src.ReadBoolean();
			raceTime = src.ReadSingle();
		}
		
	};
	
	/// <summary>
	/// An owned item: ids, equip and upgrade state, 64-bit tick values, a period flag with its
	/// expiry tick, a property list, a skill record, a quantity and a type.
	/// </summary>
	public class KMUserItem
	{
		public long itemUid;
		public int itemId;
		public int attachItemID;
		public bool isEquip;
		public byte upgradeLevel;
		public byte itemClass;
		public int ExpPoint;
		public long UpgradeCompleteDate;
		public bool isOpenSkill;
		/// <summary>
		/// bPeriod and lExpirationDateTick are encoded independently; the flag does not decide
		/// whether the tick is written.
		/// </summary>
		public bool bPeriod;
		public long lExpirationDateTick;
		public KMPropertyInfo[] PropertyInfoArray;
		/// <summary>
		/// Always present on the wire; StreamEncoding substitutes a default instance when it is
		/// null.
		/// </summary>
		public KMSkillInfo SkillInfo;
		public short Quantity; 
		public short ItemType;
		
		public KMUserItem ()
		{

		}

		/// <summary>
		/// Builds new containers: a new property array filled through KMPropertyInfo's copy
		/// constructor and a SkillInfo from KMSkillInfo's copy constructor; p_PropertyInfoArray
		/// must be non-null because its Length is read.
		/// </summary>
		public KMUserItem (long p_itemUid, int p_itemId, int p_attachItemID, bool p_isEquip, byte p_upgradeLevel, byte p_itemClass, int p_ExpPoint, long p_UpgradeCompleteDate, bool p_isOpenSkill, bool p_bPeriod, long p_lExpirationDateTick, KMPropertyInfo[] p_PropertyInfoArray, KMSkillInfo p_SkillInfo, short p_Quantity, short p_ItemType)
		{
			this.itemUid = p_itemUid;
			this.itemId = p_itemId;
			this.attachItemID = p_attachItemID;
			this.isEquip = p_isEquip;
			this.upgradeLevel = p_upgradeLevel;
			this.itemClass = p_itemClass;
			this.ExpPoint = p_ExpPoint;
			this.UpgradeCompleteDate = p_UpgradeCompleteDate;
			this.isOpenSkill = p_isOpenSkill;
			this.bPeriod = p_bPeriod;
			this.lExpirationDateTick = p_lExpirationDateTick;
			this.PropertyInfoArray = new KMPropertyInfo[p_PropertyInfoArray.Length];
			for(int i=0; i<p_PropertyInfoArray.Length; i++)
			{
				this.PropertyInfoArray[i] = new KMPropertyInfo(p_PropertyInfoArray[i]);
			}

			this.SkillInfo = new KMSkillInfo(p_SkillInfo);
			this.Quantity = p_Quantity;
			this.ItemType = p_ItemType;
		}
		
		/// <summary>
		/// Field-by-field copy of another item using the same element and skill copy constructors
		/// as the parameter constructor.
		/// </summary>
		public KMUserItem (KMUserItem p_KMUserItem)
		{
			this.itemUid = p_KMUserItem.itemUid;
			this.itemId = p_KMUserItem.itemId;
			this.attachItemID = p_KMUserItem.attachItemID;
			this.isEquip = p_KMUserItem.isEquip;
			this.upgradeLevel = p_KMUserItem.upgradeLevel;
			this.itemClass = p_KMUserItem.itemClass;
			this.ExpPoint = p_KMUserItem.ExpPoint;
			this.UpgradeCompleteDate = p_KMUserItem.UpgradeCompleteDate;
			this.isOpenSkill = p_KMUserItem.isOpenSkill;
			this.bPeriod = p_KMUserItem.bPeriod;
			this.lExpirationDateTick = p_KMUserItem.lExpirationDateTick;
			this.PropertyInfoArray = new KMPropertyInfo[p_KMUserItem.PropertyInfoArray.Length];
			for(int i=0; i<p_KMUserItem.PropertyInfoArray.Length; i++)
			{
				this.PropertyInfoArray[i] = new KMPropertyInfo(p_KMUserItem.PropertyInfoArray[i]);
			}

			this.SkillInfo = new KMSkillInfo(p_KMUserItem.SkillInfo);
			this.Quantity = p_KMUserItem.Quantity;
			this.ItemType = p_KMUserItem.ItemType;
		}
		
		/// <summary>
		/// Shallow copy: the clone shares PropertyInfoArray, its elements and SkillInfo with this
		/// item.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Wire layout: 41 fixed bytes from itemUid through lExpirationDateTick, then the property
		/// count and elements, then the SkillInfo record, then Quantity and ItemType at 2 bytes
		/// each.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (itemUid);
			output.Write (itemId);
			output.Write (attachItemID);
			output.Write (isEquip);
			output.Write (upgradeLevel);
			output.Write (itemClass);
			output.Write (ExpPoint);
			output.Write (UpgradeCompleteDate);
			output.Write (isOpenSkill);
			output.Write (bPeriod);
			output.Write (lExpirationDateTick);
			
			output.Write (PropertyInfoArray.Length);
			for (int i = 0; i < PropertyInfoArray.Length; i++) 
			{
				// Null elements become default properties and stay in the array, keeping the
				// element count and the encoded records in step.
				if(PropertyInfoArray[i] == null) PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamEncoding (output);
			}

			// A null SkillInfo is replaced on this object before encoding, so a skill record is
			// always written and always read back.
			if(SkillInfo == null) SkillInfo = new KMSkillInfo();SkillInfo.StreamEncoding (output);
			output.Write (Quantity);
			output.Write (ItemType);
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Reads in the same order as StreamEncoding; the skill record sits between the property
		/// list and the two 16-bit fields, so it must be decoded exactly there.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			itemUid = src.ReadInt64();
			itemId = src.ReadInt32();
			attachItemID = src.ReadInt32();
			isEquip = src.ReadBoolean();
			upgradeLevel = (byte)src.ReadByte();
			itemClass = (byte)src.ReadByte();
			ExpPoint = src.ReadInt32();
			UpgradeCompleteDate = src.ReadInt64();
			isOpenSkill = src.ReadBoolean();
			bPeriod = src.ReadBoolean();
			lExpirationDateTick = src.ReadInt64();
			
			// The count is checked by ReadLength before the array is allocated; a zero count gives
			// an empty, non-null array.
			int BufPropertyInfoArrayLength = ReadLength(src);
			PropertyInfoArray = new KMPropertyInfo[BufPropertyInfoArrayLength];
			for (int i = 0; i < PropertyInfoArray.Length; i++) {
				PropertyInfoArray[i] = new KMPropertyInfo();
				PropertyInfoArray[i].StreamDecoding (src);
			}

			// Always decodes a new KMSkillInfo, matching the unconditional write in
			// StreamEncoding.
			SkillInfo = new KMSkillInfo(); SkillInfo.StreamDecoding (src);
			Quantity =  (short)src.ReadInt16();
			ItemType =  (short)src.ReadInt16();
		}
		
	};
	
	/// <summary>
	/// A change to one item's quantity, encoded as a fixed 21-byte record: 8-byte uidItem, three
	/// 4-byte ints, then a 1-byte ModifyType.
	/// </summary>
	public class KMModifyItemInfo
	{	
		public long uidItem;           // 수정한 아이템 UID
		public int ItemID;             // 수정한 아이템 ID
		public int ApplyQty;           // 증감된 최종 수량
		public int ModifyQty;          // 변경된 수량
		public byte ModifyType; 		// 일반/길드 구분
		
		public KMModifyItemInfo ()
		{

		}
		
		public KMModifyItemInfo (long p_uidItem, int p_ItemID, int p_ApplyQty, int p_ModifyQty, byte p_ModifyType)
		{
			this.uidItem = p_uidItem;
			this.ItemID = p_ItemID;
			this.ApplyQty = p_ApplyQty;
			this.ModifyQty = p_ModifyQty;
			this.ModifyType = p_ModifyType;
		}
		
		public KMModifyItemInfo (KMModifyItemInfo p_KMModifyItemInfo)
		{
			this.uidItem = p_KMModifyItemInfo.uidItem;
			this.ItemID = p_KMModifyItemInfo.ItemID;
			this.ApplyQty = p_KMModifyItemInfo.ApplyQty;
			this.ModifyQty = p_KMModifyItemInfo.ModifyQty;
			this.ModifyType = p_KMModifyItemInfo.ModifyType;
		}
		
		/// <summary>
		/// Only value fields, so this shallow copy is fully independent.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Field order here defines the record layout that StreamDecoding expects.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (uidItem);
			output.Write (ItemID);
			output.Write (ApplyQty);
			output.Write (ModifyQty);
			output.Write (ModifyType);
		}
		
		/// <summary>
		/// Reads the five fields in write order with no length checks, since every field has a
		/// fixed size.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			uidItem = src.ReadInt64();
			ItemID = src.ReadInt32();
			ApplyQty = src.ReadInt32();
			ModifyQty = src.ReadInt32();
			ModifyType = (byte)src.ReadByte();
		}
		
	};
	
	/// <summary>
	/// Links an item to a post record, encoded as a fixed 23-byte record: postUid 8, itemUid 8,
	/// itemId 4, then three 1-byte fields.
	/// </summary>
	public class KMUserPostItem
	{
		public long postUid;
		public long itemUid;
		public int itemId;
		public bool isEquip;
		public byte upgradeLevel;
		public byte itemClass;
		
		public KMUserPostItem ()
		{

		}

		public KMUserPostItem (long p_postUid, long p_itemUid, int p_itemId, bool p_isEquip, byte p_upgradeLevel, byte p_itemClass)
		{
			this.postUid = p_postUid;
			this.itemUid = p_itemUid;
			this.itemId = p_itemId;
			this.isEquip = p_isEquip;
			this.upgradeLevel = p_upgradeLevel;
			this.itemClass = p_itemClass;
		}
		
		public KMUserPostItem (KMUserPostItem p_KMUserPostItem)
		{
			this.postUid = p_KMUserPostItem.postUid;
			this.itemUid = p_KMUserPostItem.itemUid;
			this.itemId = p_KMUserPostItem.itemId;
			this.isEquip = p_KMUserPostItem.isEquip;
			this.upgradeLevel = p_KMUserPostItem.upgradeLevel;
			this.itemClass = p_KMUserPostItem.itemClass;
		}
		
		/// <summary>
		/// Only value fields, so this shallow copy is fully independent.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Field order here defines the layout that StreamDecoding reads back.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (postUid);
			output.Write (itemUid);
			output.Write (itemId);
			output.Write (isEquip);
			output.Write (upgradeLevel);
			output.Write (itemClass);
		}
		
		/// <summary>
		/// Reads fixed-size fields in write order; nothing here is length-checked.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			postUid = src.ReadInt64();
			itemUid = src.ReadInt64();
			itemId = src.ReadInt32();
			isEquip = src.ReadBoolean();
			upgradeLevel = (byte)src.ReadByte();
			itemClass = (byte)src.ReadByte();
		}
		
	};
	
	/// <summary>
	/// An amount of one goods type attached to a post, encoded as a fixed 13-byte record: postUid
	/// 8, goodsType 1, totalAmount 4.
	/// </summary>
	public class KMUserPostGoods
	{
		public long postUid;
		public byte goodsType;
		public int totalAmount;
		
		public KMUserPostGoods ()
		{

		}
		
		public KMUserPostGoods (long p_postUid, byte p_goodsType, int p_totalAmount)
		{
			this.postUid = p_postUid;
			this.goodsType = p_goodsType;
			this.totalAmount = p_totalAmount;
		}
		
		public KMUserPostGoods (KMUserPostGoods p_KMUserPostGoods)
		{
			this.postUid = p_KMUserPostGoods.postUid;
			this.goodsType = p_KMUserPostGoods.goodsType;
			this.totalAmount = p_KMUserPostGoods.totalAmount;
		}
		
		/// <summary>
		/// Only value fields, so this shallow copy is fully independent.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Field order here defines the layout that StreamDecoding reads back.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (postUid);
			output.Write (goodsType);
			output.Write (totalAmount);
		}
		
		/// <summary>
		/// Reads the three fixed-size fields in write order.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			postUid = src.ReadInt64();
			goodsType = (byte)src.ReadByte();
			totalAmount = src.ReadInt32();
		}
		
	};
	
	/// <summary>
	/// A post entry with sender, type bytes, item and quantity, a text field and a tick value; the
	/// wire layout is 26 fixed bytes, then info as a counted string, then the 8-byte tickTime.
	/// </summary>
	public class KMPost
	{
		public long postUid;
		public long fromUserUid;
		public byte type;
		public byte MessageType;
		public int itemID;
		public int quantity;
		/// <summary>
		/// Encoded as a byte count plus UTF-8 bytes; a null value is turned into an empty string by
		/// StreamEncoding.
		/// </summary>
		public string info;
		public long tickTime;
		
		public KMPost ()
		{

		}
		
		public KMPost (long p_postUid, long p_fromUserUid, byte p_type, byte p_MessageType, int p_itemID, int p_quantity, string p_info, long p_tickTime)
		{
			this.postUid = p_postUid;
			this.fromUserUid = p_fromUserUid;
			this.type = p_type;
			this.MessageType = p_MessageType;
			this.itemID = p_itemID;
			this.quantity = p_quantity;
			this.info = p_info;
			this.tickTime = p_tickTime;
		}
		
		public KMPost (KMPost p_KMPost)
		{
			this.postUid = p_KMPost.postUid;
			this.fromUserUid = p_KMPost.fromUserUid;
			this.type = p_KMPost.type;
			this.MessageType = p_KMPost.MessageType;
			this.itemID = p_KMPost.itemID;
			this.quantity = p_KMPost.quantity;
			this.info = p_KMPost.info;
			this.tickTime = p_KMPost.tickTime;
		}
		
		/// <summary>
		/// The fields are value types plus one immutable string, so the shallow copy cannot be
		/// altered through the original.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// tickTime comes after the variable-length info, so a reader can find it only by first
		/// consuming info's counted bytes.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (postUid);
			output.Write (fromUserUid);
			output.Write (type);
			output.Write (MessageType);
			output.Write (itemID);
			output.Write (quantity);
			// The null replacement is stored back on this object, so encoding changes the instance
			// as well as writing it.
			if(info == null) info = string.Empty;
			byte[] Bufinfo = System.Text.Encoding.UTF8.GetBytes(info);
			output.Write (Bufinfo.Length);
			output.Write (Bufinfo);
			output.Write (tickTime);
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Reads in write order; the length check on info must pass before tickTime can be reached.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			postUid = src.ReadInt64();
			fromUserUid = src.ReadInt64();
			type = (byte)src.ReadByte();
			MessageType = (byte)src.ReadByte();
			itemID = src.ReadInt32();
			quantity = src.ReadInt32();
			int BufinfoLength = ReadLength(src);
			byte[] Bufinfo = new byte[BufinfoLength];
			src.Read(Bufinfo, 0, BufinfoLength);
			info = System.Text.Encoding.UTF8.GetString(Bufinfo);
			tickTime = src.ReadInt64();
		}
		
	};
	
	/// <summary>
	/// Holds only a platform id string, encoded as a count plus UTF-8 bytes, e.g. "ab" takes 6
	/// bytes: a count of 2, then two bytes.
	/// </summary>
	public class KMSocialFriendDigest
	{
		public string platformID;
		
		public KMSocialFriendDigest ()
		{
			
		}
		
		public KMSocialFriendDigest (string p_platformID)
		{
			this.platformID = p_platformID;
		}
		
		public KMSocialFriendDigest (KMSocialFriendDigest p_KMSocialFriendDigest)
		{
			this.platformID = p_KMSocialFriendDigest.platformID;
		}
		
		/// <summary>
		/// The only field is an immutable string, so the shallow copy cannot be altered through the
		/// original.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}

		/// <summary>
		/// A null platformID is stored back as an empty string and written as a zero count.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			if(platformID == null) platformID = string.Empty;
			byte[] Bufplatform_ID = System.Text.Encoding.UTF8.GetBytes(platformID);
			output.Write (Bufplatform_ID.Length);
			output.Write (Bufplatform_ID);
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// ReadLength rejects a negative count, or on a seekable stream a count larger than the
		/// remaining bytes, before the buffer is allocated.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			int Bufplatform_IDLength = ReadLength(src);
			byte[] Bufplatform_ID = new byte[Bufplatform_IDLength];
			src.Read(Bufplatform_ID, 0, Bufplatform_IDLength);
			platformID = System.Text.Encoding.UTF8.GetString(Bufplatform_ID);
		}
	}
	
	/// <summary>
	/// Social profile data: six strings plus a message flag and two type bytes, encoded with
	/// strings and fixed fields interleaved in the declared order.
	/// </summary>
	public class KMSocialPlayerData
	{
		public string user_id;
		public string name;
		public string profileImgURL;
		public string hashedTalkUserID;
		public bool messageBlocked;
		public byte platformType;
		public string deviceID;
		public byte storeType;
		public string applicationID;
		
		public KMSocialPlayerData ()
		{

		}
		
		public KMSocialPlayerData (string p_user_id, string p_name, string p_profileImgURL, string p_hashedTalkUserID, bool p_messageBlocked, byte p_platformType, string p_deviceID, byte p_storeType, string p_applicationID)
		{
			this.user_id = p_user_id;
			this.name = p_name;
			this.profileImgURL = p_profileImgURL;
			this.hashedTalkUserID = p_hashedTalkUserID;
			this.messageBlocked = p_messageBlocked;
			this.platformType = p_platformType;
			this.deviceID = p_deviceID;
			this.storeType = p_storeType;
			this.applicationID = p_applicationID;
		}
		
		public KMSocialPlayerData (KMSocialPlayerData p_KMSocialPlayerData)
		{
			this.user_id = p_KMSocialPlayerData.user_id;
			this.name = p_KMSocialPlayerData.name;
			this.profileImgURL = p_KMSocialPlayerData.profileImgURL;
			this.hashedTalkUserID = p_KMSocialPlayerData.hashedTalkUserID;
			this.messageBlocked = p_KMSocialPlayerData.messageBlocked;
			this.platformType = p_KMSocialPlayerData.platformType;
			this.deviceID = p_KMSocialPlayerData.deviceID;
			this.storeType = p_KMSocialPlayerData.storeType;
			this.applicationID = p_KMSocialPlayerData.applicationID;
		}
		
		/// <summary>
		/// All fields are value types or immutable strings, so this shallow copy cannot be altered
		/// through the original.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Wire layout: user_id, name, profileImgURL and hashedTalkUserID as counted strings,
		/// messageBlocked (1), platformType (1), deviceID (counted), storeType (1), applicationID
		/// (counted); each null string is stored back as empty first.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			if(user_id == null) user_id = string.Empty;
			byte[] Bufuser_ID = System.Text.Encoding.UTF8.GetBytes(user_id);
			output.Write (Bufuser_ID.Length);
			output.Write (Bufuser_ID);
			if(name == null) name = string.Empty;
			byte[] Bufname = System.Text.Encoding.UTF8.GetBytes(name);
			output.Write (Bufname.Length);
			output.Write (Bufname);
			if(profileImgURL == null) profileImgURL = string.Empty;
			byte[] BufprofileImgURL = System.Text.Encoding.UTF8.GetBytes(profileImgURL);
			output.Write (BufprofileImgURL.Length);
			output.Write (BufprofileImgURL);
			
			if(hashedTalkUserID == null) hashedTalkUserID = string.Empty;
			byte[] BufhashedTalkUserID = System.Text.Encoding.UTF8.GetBytes(hashedTalkUserID);
			output.Write (BufhashedTalkUserID.Length);
			output.Write (BufhashedTalkUserID);
			
			// These two fixed bytes sit between counted strings, so the decoder must read them at
			// exactly this point.
			output.Write (messageBlocked);
			output.Write (platformType);
			
			if(deviceID == null) deviceID = string.Empty;
			byte[] BufdeviceID = System.Text.Encoding.UTF8.GetBytes(deviceID);
			output.Write (BufdeviceID.Length);
			output.Write (BufdeviceID);
			
			// storeType separates deviceID from applicationID on the wire; moving it shifts the
			// following string's count.
			output.Write (storeType);
			
			if(applicationID == null) applicationID = string.Empty;
			byte[] BufApplicationID = System.Text.Encoding.UTF8.GetBytes(applicationID);
			output.Write (BufApplicationID.Length);
			output.Write (BufApplicationID);
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Six counted strings, each checked by ReadLength before allocation, read in the same
		/// interleaved order StreamEncoding wrote.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			int Bufuser_IDLength = ReadLength(src);
			byte[] Bufuser_ID = new byte[Bufuser_IDLength];
			src.Read(Bufuser_ID, 0, Bufuser_IDLength);
			user_id = System.Text.Encoding.UTF8.GetString(Bufuser_ID);
			int BufnameLength = ReadLength(src);
			byte[] Bufname = new byte[BufnameLength];
			src.Read(Bufname, 0, BufnameLength);
			name = System.Text.Encoding.UTF8.GetString(Bufname);
			int BufprofileImgURLLength = ReadLength(src);
			byte[] BufprofileImgURL = new byte[BufprofileImgURLLength];
			src.Read(BufprofileImgURL, 0, BufprofileImgURLLength);
			profileImgURL = System.Text.Encoding.UTF8.GetString(BufprofileImgURL);
			
			int BufhashedTalkUserIDLength = ReadLength(src);
			byte[] BufhashedTalkUserID = new byte[BufhashedTalkUserIDLength];
			src.Read(BufhashedTalkUserID, 0, BufhashedTalkUserIDLength);
			hashedTalkUserID = System.Text.Encoding.UTF8.GetString(BufhashedTalkUserID);
			
			// Read after hashedTalkUserID and before deviceID, matching where StreamEncoding
			// placed these bytes.
			messageBlocked = src.ReadBoolean();
			platformType = (byte)src.ReadByte();
			
			int BufdeviceIDLength = ReadLength(src);
			byte[] BufdeviceID = new byte[BufdeviceIDLength];
			src.Read(BufdeviceID, 0, BufdeviceIDLength);
			deviceID = System.Text.Encoding.UTF8.GetString(BufdeviceID);
			
			storeType = (byte)src.ReadByte();
			
			int BufApplicationIDLength = ReadLength(src);
			byte[] BufApplicationID = new byte[BufApplicationIDLength];
			src.Read(BufApplicationID, 0, BufApplicationIDLength);
			applicationID = System.Text.Encoding.UTF8.GetString(BufApplicationID);
		}
		
	};
	
	/// <summary>
	/// A friend entry: user id, platform id, three 64-bit time values, score, car body item id, two
	/// flags, a level byte and a login tick value.
	/// </summary>
	public class KMAppFriendInfo
	{
		public long userUID;
		public string platformID;
		public long giftDateTime;
		public long pesterDateTime;
		public long flowerDateTime;
		public int score;
		public int carBodyItemID;
		public bool msgReceiveFlower;
		public bool msgAlarm;
		public byte level;
		public long loginTicks;

		public KMAppFriendInfo ()
		{
			
		}

		public KMAppFriendInfo (long p_userUID, string p_platformID, long p_giftDateTime, long p_pesterDateTime, long p_flowerDateTime, int p_score, int p_carBodyItemID, bool p_msgReceiveFlower, bool p_msgAlarm, byte p_level, long p_loginTicks)
		{
			this.userUID = p_userUID;
			this.platformID = p_platformID;
			this.giftDateTime = p_giftDateTime;
			this.pesterDateTime = p_pesterDateTime;
			this.flowerDateTime = p_flowerDateTime;
			this.score = p_score;
			this.carBodyItemID = p_carBodyItemID;
			this.msgReceiveFlower = p_msgReceiveFlower;
			this.msgAlarm = p_msgAlarm;
			this.level = p_level;
			this.loginTicks = p_loginTicks;
		}
		
		public KMAppFriendInfo (KMAppFriendInfo p_KMAppFriendInfo)
		{
			this.userUID = p_KMAppFriendInfo.userUID;
			this.platformID = p_KMAppFriendInfo.platformID;
			this.giftDateTime = p_KMAppFriendInfo.giftDateTime;
			this.pesterDateTime = p_KMAppFriendInfo.pesterDateTime;
			this.flowerDateTime = p_KMAppFriendInfo.flowerDateTime;
			this.score = p_KMAppFriendInfo.score;
			this.carBodyItemID = p_KMAppFriendInfo.carBodyItemID;
			this.msgReceiveFlower = p_KMAppFriendInfo.msgReceiveFlower;
			this.msgAlarm = p_KMAppFriendInfo.msgAlarm;
			this.level = p_KMAppFriendInfo.level;
			this.loginTicks = p_KMAppFriendInfo.loginTicks;
		}
		
		/// <summary>
		/// All fields are value types or an immutable string, so this shallow copy cannot be
		/// altered through the original.
		/// </summary>
		public object Clone ()
		{
			return this.MemberwiseClone();
		}
		
		/// <summary>
		/// Wire layout: 8-byte userUID, platformID as a counted string, then 43 fixed bytes from
		/// giftDateTime through loginTicks.
		/// </summary>
		public void StreamEncoding (BinaryWriter output)
		{
			output.Write (userUID);
			// A null platformID is stored back on this object as an empty string and written as a
			// zero count.
			if(platformID == null) platformID = string.Empty;
			byte[] Bufplatform_ID = System.Text.Encoding.UTF8.GetBytes(platformID);
			output.Write (Bufplatform_ID.Length);
			output.Write (Bufplatform_ID);
			output.Write (giftDateTime);
			output.Write (pesterDateTime);
			output.Write (flowerDateTime);
			output.Write (score);
			output.Write (carBodyItemID);
			output.Write (msgReceiveFlower);
			output.Write (msgAlarm);
			output.Write (level);
			output.Write (loginTicks);
		}
		
		private static int ReadLength (BinaryReader src)
		{
			int length = src.ReadInt32();
			if (length < 0 || (src.BaseStream.CanSeek && length > src.BaseStream.Length - src.BaseStream.Position))
				throw new EndOfStreamException();
			return length;
		}
		
		/// <summary>
		/// Reads in write order; the platformID count is checked by ReadLength before its buffer is
		/// allocated, and the remaining fields have fixed sizes.
		/// </summary>
		public void StreamDecoding (BinaryReader src)
		{
			userUID = src.ReadInt64();
			int Bufplatform_IDLength = ReadLength(src);
			byte[] Bufplatform_ID = new byte[Bufplatform_IDLength];
			src.Read(Bufplatform_ID, 0, Bufplatform_IDLength);
			platformID = System.Text.Encoding.UTF8.GetString(Bufplatform_ID);
			giftDateTime = src.ReadInt64();
			pesterDateTime = src.ReadInt64();
			flowerDateTime = src.ReadInt64();
			score = src.ReadInt32();
			carBodyItemID = src.ReadInt32();
			msgReceiveFlower = src.ReadBoolean();
			msgAlarm = src.ReadBoolean();
			level = (byte)src.ReadByte();
			loginTicks = src.ReadInt64();
		}
		
	}
}
