/*
 * Holds the local player's client-side state in a MonoBehaviour that registers itself as
 * ZpGlobals.PlayerM in Awake and clears that reference in OnDestroy. Packet handlers push server
 * data in through setters and upsert methods (currencies, coupons, tutorial flags, friend lists,
 * package purchases), and UI code reads it back through properties and query methods. Friend data
 * sits in two UID-keyed dictionaries, game and social, which stay null until their first update
 * and are merged on demand. The two ranking methods build their windows from a per-track cache
 * that they share. Room state is a room data object plus a slot-keyed player dictionary, and
 * ClearRoom clears both together, while PlayerDataReset empties most per-account collections for a
 * new login.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

using NMSSSV;

/// <summary>
/// Scene-level owner of the local player's data; most numeric and flag values sit in NmssSv wrapper
/// objects and are read and written only through get() and set() on the matching property.
/// </summary>
public class ZpPlayerManager : MonoBehaviour 
{
	/// <summary>
	/// Replaced by a new EventReward in Awake, so each Awake starts it from that class's
	/// constructor defaults.
	/// </summary>
	public EventReward m_EventReward;

	/// <summary>
	/// Mode that GetGameMode reports whenever no room data is set.
	/// </summary>
	public SolleNixMode m_GameModeOffLine;

	public string m_KMDBPlayerID = string.Empty;

	/// <summary>
	/// Monthly package records keyed by the purchase type cast from each record's SerialNumber;
	/// UpdatePackageItemInfo fills it and PlayerDataReset empties it.
	/// </summary>
	private Dictionary<AldaRo.PurchaseType, AldaRo.KMMonthlyPackageInfo> mDict_PackageItem;
	
	void Awake()
	{
		// Registration comes first in Awake, so code that reaches ZpGlobals.PlayerM during the
		// rest of setup finds this instance; OnDestroy sets it back to null.
		ZpGlobals.PlayerM = this;
		// Room players are keyed by slot number; the dictionary is created here rather than at its
		// declaration, so the room methods need Awake to have run first.
		m_DictionaryRoomPlayer = new Dictionary<int, ZpRoomPlayer>();
		m_EventReward = new EventReward();

		// No random consumable combination exists until SetConsumeItem_RANDOM builds one.
		m_ConsumeRandom = null;
		
		mDict_PackageItem = new Dictionary<AldaRo.PurchaseType, AldaRo.KMMonthlyPackageInfo>();

		m_cashguide = CASHGUIDE.NONE;

		// The device label, billing store and platform type follow the runtime platform; any
		// platform other than Android and iPhone, the editor included, is labelled "PC" and keeps
		// whatever billing store Device already held.
		switch (Application.platform)
		{
		case RuntimePlatform.Android:
			Device.m_Device = "Android";
			Device.m_BillingStore = BillingStore.googleplay;
			Device.m_PlatformType = MobilePlatformType.ANDROID;
			break;
		case RuntimePlatform.IPhonePlayer:
			Device.m_Device = "IPhone";
			Device.m_BillingStore = BillingStore.appstore;
			Device.m_PlatformType = MobilePlatformType.IOS;
			break;
		default:
			Device.m_Device = "PC";
			Device.m_PlatformType = MobilePlatformType.WINDOWSPHONE;
			break;
		}

		// Hardware details come from Unity's SystemInfo; Device already exists at this point
		// because its field initializer runs when the component is constructed, before Awake.
		Device.m_DeviceModel = SystemInfo.deviceModel;		
		Device.m_DeviceName = SystemInfo.deviceName;
		Device.m_DeviceVersion = SystemInfo.operatingSystem;
		// The UUID becomes the first value of the login device packet built by
		// ZpDevice.GetDeviceInfoForSendPacket.
		Device.m_UUID = ZpUtility.GetDeviceUniqueID();
		Device.m_ProcessorType = SystemInfo.processorType;					
		Device.m_ProcessorCount = SystemInfo.processorCount;	

		ZpLog.Normal(ZpLog.E_Category.None, "m_Device : "+Device.m_Device);
		ZpLog.Normal(ZpLog.E_Category.None, "m_DeviceName : "+Device.m_DeviceName);
		ZpLog.Normal(ZpLog.E_Category.None, "m_DeviceVersion : "+Device.m_DeviceVersion);

	}

	void OnDestroy()
	{
		ZpGlobals.PlayerM = null;
	}

	/// <summary>
	/// Sends the login social-info packet. The profile URL is encrypted with ACECryptor under a
	/// fixed key before sending, and the device info comes from
	/// ZpDevice.GetDeviceInfoForSendPacket; the method reads Device through ZpGlobals.PlayerM
	/// rather than this, so it expects this instance to be the registered one.
	/// </summary>
	public void SendLoginUserSocialInfo()
	{
		// A missing profile URL is replaced with a fixed default that is written back into
		// SocialUser, so later readers of the profile see the default as well.
		if( SocialUser.m_ProfileInfo.m_ProfileURL == null )
		{
			SocialUser.m_ProfileInfo.m_ProfileURL = "http://fimg2.pann.com/new/download.jsp?FileID=31422449";
		}

		string profileURL = NorlaNix.ACECryptor.Encrypt( SocialUser.m_ProfileInfo.m_ProfileURL, "0123456789abcdef" );
		AldaRo.KMDeviceInfo deviceInfo = ZpGlobals.PlayerM.Device.GetDeviceInfoForSendPacket();
		ZpGlobals.Network.SendTCP_Login_UserSocialInfo(deviceInfo, profileURL);
	}

	public void SetAuthTicket(long InTicket)
	{
		m_AuthTicket = InTicket;
	}

	public long GetAuthTicket()
	{
		return m_AuthTicket;
	}

	/// <summary>
	/// The ranking methods compare each ranking entry against this UID to find the local player.
	/// </summary>
	public long GetUserUID()
	{
		return m_SocialUser.m_UserInfo.m_UserUID;
	}

	public void setChannelUserInfo(string userId, string token)
	{
		m_ChannelUserID = userId;
		m_ChannelToken = token;
	}
	
	public string getChannelUserId()
	{ 
		return m_ChannelUserID;
	}
	
	public string getChannelToken()
	{ 
		return m_ChannelToken;
	}


	/// <summary>
	/// Returns the upgrade level of the equipped vehicle part of the given type as the inventory
	/// reports it, or 0 when no part of that type is equipped.
	/// </summary>
	public int GetPartsUpgrade( ZpInventory.VEHICLE_PARTS InType )
	{
		ZpInventory inventoryMan = ZpGlobals.s_ScriptInventoryM;

		AldaRo.KMUserItem UserEquipVehicle = null;
		inventoryMan.GetCurrentVehicelValue(InType, out UserEquipVehicle);

		if( UserEquipVehicle == null )
			return 0;

		return UserEquipVehicle.upgradeLevel;
	}
	
	/// <summary>
	/// Level of the selected original avatar: the three named classes read their level properties,
	/// and any other class falls back to the upgrade level of the avatar item that
	/// GetOriginalAvatarValue returns. When that lookup fails, the starting value of 1 is returned.
	/// </summary>
	public int GetEquipCharacterLevel()
	{
		int charLevel = 1;
		
		// The class comes from the inventory's selected original avatar, not from its current
		// avatar type.
		BMAvatarClass type = ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType;
		switch( type )
		{
			case BMAvatarClass.RIO:
			{
				charLevel = ZpGlobals.PlayerM.rioLevel;
			}
			break;
			case BMAvatarClass.VANILLA:
			{
				charLevel = ZpGlobals.PlayerM.vanillaLevel;
			}
			break;
			case BMAvatarClass.TOTO:
			{
				charLevel = ZpGlobals.PlayerM.totoLevel;
			}
			break;
			default:
			{
				AldaRo.KMUserItem itemInfo;
				if( ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue( BMAvatarClass.DISNEY, out itemInfo ) )
				{
					charLevel = itemInfo.upgradeLevel;
				}
			}
			break;
		}
		
		return charLevel;
	}
	
	
	/// <summary>
	/// Character stat bonuses that are already multiplied by the character level;
	/// GetMyCharacterStatus fills them.
	/// </summary>
	public struct tagCharacterStatus
	{
		public int maxSpeedBonus;
		public int accelBonus;
		public int turboBouns;
	};

	/// <summary>
	/// Picks the selected avatar's face item and level, reads the three per-level upgrade values
	/// for that item from the item DB and multiplies each by the level. For example, level 4 with a
	/// max-speed value of 3 per level gives a maxSpeedBonus of 12. A class outside the four cases
	/// keeps item ID 0 and level 1.
	/// </summary>
	public tagCharacterStatus GetMyCharacterStatus()
	{
		tagCharacterStatus status;
		
		int itemID = 0;
		int characterLevel = 1;
		BMAvatarClass type = ZpGlobals.s_ScriptInventoryM.getSelectOriginalAvatarType;
		switch( type )
		{
			case BMAvatarClass.RIO:
			{
				itemID = ZpInventory.defaultRioFace;
				characterLevel = ZpGlobals.PlayerM.rioLevel;
			}
			break;
			case BMAvatarClass.VANILLA:
			{
				itemID = ZpInventory.defaultVanillaFace;
				characterLevel = ZpGlobals.PlayerM.vanillaLevel;
			}
			break;
			case BMAvatarClass.TOTO:
			{
				itemID = ZpInventory.defaultTotoFace;
				characterLevel = ZpGlobals.PlayerM.totoLevel;
			}
			break;
			case BMAvatarClass.DISNEY:
			{
				AldaRo.KMUserItem itemInfo;
				if( ZpGlobals.s_ScriptInventoryM.GetOriginalAvatarValue( BMAvatarClass.DISNEY, out itemInfo ) )
				{
					itemID = itemInfo.itemId;
					characterLevel = itemInfo.upgradeLevel;
				}
			}
			break;
		}
		
		// Item DB values come back as object and are unboxed to int, so each key must hold an int
		// for this item.
		int maxSpeed = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_UpgradeMaxSpeedPerLevel.ToString());
		int accel = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_UpgradeAccelPerLevel.ToString());
		int turbo = (int)ZpGlobals.s_ScriptItemDB.GetItemDB(itemID, KEY_ITEMDB.i_UpgradeTurboPerLevel.ToString());
		
		status.maxSpeedBonus = characterLevel*maxSpeed;
		status.accelBonus = characterLevel*accel;
		status.turboBouns = characterLevel*turbo;
		
		return status;
	}

	/// <summary>
	/// Returns the room's mode while room data is set and the offline mode otherwise; m_RoomData is
	/// tested through its implicit bool conversion.
	/// </summary>
	public SolleNixMode GetGameMode()
	{
		SolleNixMode gameMode = m_GameModeOffLine;
		if( m_RoomData ) 
		{
			gameMode = m_RoomData.m_GameMode;
		}
		return gameMode;
	}

	/// <summary>
	/// Room data and players are cleared together, so that GetGameMode falls back to the offline
	/// mode and slot lookups return null afterwards; ZpInviteGameInfo's inviting state is ended as
	/// well.
	/// </summary>
	public void ClearRoom()
	{
		m_RoomData = null;
		m_DictionaryRoomPlayer.Clear();
		ZpInviteGameInfo.EndInvitingState();
	}

	/// <summary>
	/// GetGameMode is evaluated again for each comparison; the league and grand-prix speed variants
	/// and time attack count as speed modes along with plain speed.
	/// </summary>
	public bool IsSpeedMode()
	{
		if(GetGameMode() == SolleNixMode.SPEED ||
		   GetGameMode() == SolleNixMode.LEAGUE_SPEED ||
		   GetGameMode() == SolleNixMode.TIMEATTACK ||
		   GetGameMode() == SolleNixMode.GRANDPRIX_SPEED) {
			return true;
		}
		return false;
	}

	public void SetRoomData( ZpRoomData InData )
	{
		m_RoomData = InData;
	}

	public ZpRoomData GetRoomData()
	{
		return m_RoomData;
	}

	/// <summary>
	/// Builds a new list holding the fixed IDs 1, 2 and 3 on each call, so callers may change it
	/// freely.
	/// </summary>
	public List<int> GetAIList()
	{
		List<int> AIList = new List<int>();
		AIList.Add(1);
		AIList.Add(2);
		AIList.Add(3);
		return AIList;
	}
	/// <summary>
	/// Scans slots 0 to 7 only, and turns each remote player that carries an AI table ID above zero
	/// into an AI player.
	/// </summary>
	public void ChangeRemoteToAIPlayer()
	{
		for( int idx = 0; idx < 8; ++idx ) 
		{
			ZpRoomPlayer player = GetRoomPlayerFromSlot(idx);
			if( player && 
			    player.m_PlayerType == BMPlayerType.REMOTE &&
			    player.m_AITableID > 0 )
			{
				player.m_PlayerType = BMPlayerType.AI;
			}
		}
	}
	/// <summary>
	/// Keeps the first player registered for a slot; a later player with the same slot is ignored
	/// rather than replacing it, so delete the slot first to swap players.
	/// </summary>
	public void AddRoomPlayer(ZpRoomPlayer InRoomPlayer)
	{
		if( !m_DictionaryRoomPlayer.ContainsKey( InRoomPlayer.m_Slot ) ) {
			m_DictionaryRoomPlayer.Add(InRoomPlayer.m_Slot, InRoomPlayer);
		}
	}

	/// <summary>
	/// Returns the first LOCAL player met while enumerating the dictionary, or null when the room
	/// has none.
	/// </summary>
	public ZpRoomPlayer GetRoomPlayerLocal()
	{
		foreach (ZpRoomPlayer _RoomPlayer in m_DictionaryRoomPlayer.Values)
		{
			if( _RoomPlayer.m_PlayerType == BMPlayerType.LOCAL ) 
				return _RoomPlayer;
		}
		return null;
	}

	/// <summary>
	/// False whenever no room data is set.
	/// </summary>
	public bool IsHostSlot(int InSlot)
	{
		return m_RoomData != null && m_RoomData.m_SlotHost == InSlot;
	}

	/// <summary>
	/// Returns a new list, so callers can add or remove entries without touching the room
	/// dictionary; the player objects themselves are shared.
	/// </summary>
	public List<ZpRoomPlayer> GetRoomPlayerList()
	{
		return new List<ZpRoomPlayer>(m_DictionaryRoomPlayer.Values);
	}

	/// <summary>
	/// An unused slot yields null instead of an exception.
	/// </summary>
	public ZpRoomPlayer GetRoomPlayerFromSlot( int InSlot )
	{
		ZpRoomPlayer _RoomPlayer = null;
		m_DictionaryRoomPlayer.TryGetValue(InSlot,out _RoomPlayer);
		return _RoomPlayer;
	}

	public void DeleteRoomPlayerFromSlot( int InSlot )
	{
		if(m_DictionaryRoomPlayer.ContainsKey(InSlot)) {
			m_DictionaryRoomPlayer.Remove(InSlot);
		}
	}

	/// <summary>
	/// Removes every player in slots 0 to 7 whose AI table ID is above zero, whatever its player
	/// type, so this also removes the remote players that ChangeRemoteToAIPlayer would convert.
	/// </summary>
	public void DeleteAIplayer()
	{
		for( int cnt = 0; cnt < 8; ++cnt )
		{
			ZpRoomPlayer roomPlayer = GetRoomPlayerFromSlot( cnt );
			if( roomPlayer == null ) continue;
			if( roomPlayer.m_AITableID <= 0 ) continue;
			// Removing inside the loop does not disturb it, because the loop walks slot numbers
			// rather than enumerating the dictionary.
			ZpGlobals.PlayerM.DeleteRoomPlayerFromSlot( cnt );
		}
	}

	public int GetCountPlayer()
	{
		return m_DictionaryRoomPlayer != null ? m_DictionaryRoomPlayer.Count : 0;
	}

	/// <summary>
	/// With a room set, disables starting and marks every room player NOT_READY; without room data,
	/// nothing changes.
	/// </summary>
	public void ResetRoomPlayers()
	{
		if( m_RoomData ) 
		{
			m_RoomData.m_StartEnabled = false;
			foreach(ZpRoomPlayer _RoomPlayer in m_DictionaryRoomPlayer.Values)
			{
				_RoomPlayer.m_State = AldaRo.PlayerState.NOT_READY;
			}
		}
	}

	/// <summary>
	/// True when a room is set and any player's AI table ID lies between 1001 and 1012 inclusive;
	/// the scan stops at the first match.
	/// </summary>
	public bool IsThereEXOPlayer()
	{
		bool bThereEXOPlayer = false;
		
		if( m_RoomData ) 
		{
			foreach(ZpRoomPlayer _RoomPlayer in m_DictionaryRoomPlayer.Values)
			{
				if( 1001 <= _RoomPlayer.m_AITableID && _RoomPlayer.m_AITableID <= 1012 )
				{
					bThereEXOPlayer = true;
					break;
				}
			}
		}

		return bThereEXOPlayer;
	}

	/// <summary>
	/// Only the ITEMTEAM mode is checked, and every other mode returns true; room data must be set.
	/// Players are counted per team and all counts must match: two red and two blue players pass,
	/// three and one fail, and an odd total fails at once.
	/// </summary>
	public bool IsPossibleStartTeamMode()
	{
		if( m_RoomData.m_GameMode == SolleNixMode.ITEMTEAM ) 
		{
			if( m_DictionaryRoomPlayer.Count % 2 != 0 )
			{
				return false;
			}
			Dictionary<BMTeamColor, int> TeamPlayerNumberDic = new Dictionary<BMTeamColor, int>();
			foreach(ZpRoomPlayer _RoomPlayer in m_DictionaryRoomPlayer.Values)
			{
				if( TeamPlayerNumberDic.ContainsKey(_RoomPlayer.m_Team) ) {
					TeamPlayerNumberDic[_RoomPlayer.m_Team]++;
				}
				else {
					TeamPlayerNumberDic.Add(_RoomPlayer.m_Team,1);
				}
			}
			
			int nCompareNumber = 0;
			
			// Each team count is compared with the one before it; nCompareNumber starts at 0, so
			// the first team only seeds the comparison.
			foreach(int nPlayerNumber in TeamPlayerNumberDic.Values)
			{
				if(nCompareNumber > 0) {
					if(nCompareNumber != nPlayerNumber) {
						return false;
					}
				}
				nCompareNumber = nPlayerNumber;
			}
			
		}
		return true;
	}

	/// <summary>
	/// Seeds fixed test values for offline play; it does nothing when ZpGlobals.UsingNetwork is set
	/// or when no inventory manager exists.
	/// </summary>
	public void SetDummyData()
	{
		if( ZpGlobals.UsingNetwork )
			return;
		
		ZpInventory inventoryMan = ZpGlobals.s_ScriptInventoryM;
		
		if( inventoryMan == null )
			return;
		
		//for test .. level
		inventoryMan.setSelectOriginalAvatarType = BMAvatarClass.TOTO;
		inventoryMan.setCurrentAvatarType = BMAvatarClass.TOTO;
		Level = 1;
		Exp = 10;

		GameMoneyGold = 5000;
		CashStar = 5000;
		MagicPoint = 50;
		PlayCount = 20;
		
		rioLevel = 2;
		vanillaLevel = 3;
		totoLevel = 4;

		Energy = 20;
		// The charge timer starts from the current real time.
		FlowerChargeTime = ZpRealTime.NowRealTime();

		IsFirstBuy = true;
	}

	/// <summary>
	/// Builds an offline room: clears the old one, installs default room data and a default player,
	/// then adds an AI player marked READY in slot 1. Because AddRoomPlayer keeps the first entry
	/// per slot, the AI player is added only if slot 1 is still free.
	/// </summary>
	public void SetDummyRoomDataAndPlayer()
	{
		ClearRoom();

		SetRoomData(ZpRoomData.CreateDefaultRoomData());
		AddRoomPlayer(ZpRoomPlayer.CreateDefaultData());

		ZpRoomPlayer roomPlayer = ZpRoomPlayer.CreateDefaultData();
		roomPlayer.m_PlayerType = BMPlayerType.AI;
		roomPlayer.m_Slot = 1;
		roomPlayer.m_Nick = "AI_1";
		roomPlayer.m_State = AldaRo.PlayerState.READY;
		AddRoomPlayer(roomPlayer);
	}

	/// <summary>
	/// Checks only the mode passed in, not the current room; four modes count as single-player.
	/// </summary>
	static public bool IsSingleGameMode( SolleNixMode _Mode )
	{
		return _Mode == SolleNixMode.TIMEATTACK ||
			   _Mode == SolleNixMode.CAREER ||
			   _Mode == SolleNixMode.PRACTICE ||
			   _Mode == SolleNixMode.STANDALONE;
	}

	/// <summary>
	/// Sets the cash guide back to NONE and the parts guide tab back to VEHICLE_BODY.
	/// </summary>
	public void CashGuideInit()
	{
		CashGuide = CASHGUIDE.NONE;
		m_cashguide = CASHGUIDE.NONE;
		m_partGuide = ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB.VEHICLE_BODY;
	}

	/// <summary>
	/// Builds profile entries for the app friends who are not in _contentsList. It copies
	/// m_AppFriends into a new m_AppSeasonOneFriends, removes each friend whose platform ID appears
	/// in the list, and turns each remaining friend into a FriendProfileInfo flagged SeasonOne.
	/// </summary>
	public List<FriendProfileInfo> MakeSeasonOneFriend(List<FriendProfileInfo> _contentsList)
	{
		m_AppSeasonOneFriends = new Dictionary<string, SocialFriendInfo>(m_AppFriends);

		// Keys are collected first and removed from the copy afterwards; the same key can be
		// collected more than once, and the extra Remove calls just return false.
		List<string> removeKeys = new List<string>();
		foreach( KeyValuePair<string, SocialFriendInfo> elem in m_AppFriends )
		{
			for(int i = 0; i < _contentsList.Count; ++i)
			{
				if( _contentsList[i].m_strPlatformID == elem.Value.m_strPlatformID )
				{
					removeKeys.Add(elem.Key);
				}
			}
		}

		foreach( string key in removeKeys )
		{
			m_AppSeasonOneFriends.Remove(key);
		}

		List<FriendProfileInfo> list = new List<FriendProfileInfo>();
		// Each entry gets a synthetic UID counting up from this seed, so the first one is
		// 9000000000000001, assigned in dictionary enumeration order.
		long seasonOneUID = 9000000000000000L;
		foreach( KeyValuePair<string, SocialFriendInfo> elem in m_AppSeasonOneFriends )
		{
			++seasonOneUID;
			AldaRo.KMSocialProfile _socialProfile = new AldaRo.KMSocialProfile(
				seasonOneUID
				, elem.Value.m_strNickName
				, elem.Value.m_strProfileImgURL
				, 0
				, 0
				, 0
				, 0
				, 0
				, elem.Value.m_strPlatformID
				, true);

			FriendProfileInfo profileInfo = new FriendProfileInfo();
			// The platform ID and the image URL are encrypted here because SetInfo decrypts both
			// with the same key, so the profile ends up holding the original plain strings.
			_socialProfile.PlatformID = NorlaNix.ACECryptor.Encrypt( _socialProfile.PlatformID, "0123456789abcdef" );
			_socialProfile.profileImgURL = NorlaNix.ACECryptor.Encrypt( _socialProfile.profileImgURL, "0123456789abcdef" );
			profileInfo.SetInfo(_socialProfile, false);
			// Must come after SetInfo, which sets the SeasonOne flag back to false.
			profileInfo.SeasonOne = true;
			list.Add(profileInfo);
		}

		return list;
	}

	/// <summary>
	/// Clears per-account data for a new login: friend collections, both friend lists (set back to
	/// null) together with the ranking caches, package records, the character package count,
	/// tutorial states and coupons. League info is replaced, and push data is dropped, so PushData
	/// builds a new one on its next read.
	/// </summary>
	public void PlayerDataReset()
	{
		if( Friends != null )
		{
			Friends.Clear();
		}
		if( AppFriends != null )
		{
			AppFriends.Clear();
		}
		if( SocialFriendsInviteTime != null )
		{
			SocialFriendsInviteTime.Clear();
		}

		ReleaseTotalFriendsList();

		if( mDict_PackageItem != null )
		{
			mDict_PackageItem.Clear();
		}

		m_CharacterPackgeBuyCount = 0;

		if( m_dicTutorialState != null )
		{
			m_dicTutorialState.Clear();
		}
		if( m_dicCoupon != null )
		{
			m_dicCoupon.Clear();
		}

		LeagueInfos = new LeagueInfo();
		m_pushData = null;
	}

	/// <summary>
	/// Four new-mail flags, which SetPostNew stores at index 0 for energy, 1 for gold, 2 for item
	/// and 3 for star.
	/// </summary>
	public class ZpPostNewDate
	{
		public bool[] NewPostState = new bool[4];

		public ZpPostNewDate()
		{}

		/// <summary>
		/// Overwrites all four flags at once and returns true if any of them is set.
		/// </summary>
		public bool SetPostNew(bool _bEnergy, bool _bGold, bool _bItem, bool _bStar)
		{
			NewPostState[0] = _bEnergy;
			NewPostState[1] = _bGold;
			NewPostState[2] = _bItem;
			NewPostState[3] = _bStar;

			if( _bEnergy || _bGold || _bItem || _bStar ) 
				return true;

			return false;
		}
	}
	public ZpPostNewDate PostNew
	{
		get { return m_PostNew; }
		set { m_PostNew = value; }
	}
	ZpPostNewDate m_PostNew = new ZpPostNewDate();

	//------------------------------------------------------------------------------------
	//[ KM Code
	//------------------------------------------------------------------------------------
	public class ZpDevice
	{
		public string m_Device;
		public string m_DeviceModel;
		public string m_DeviceName;
		public string m_DeviceVersion;
		public string m_ProcessorType;
		public string m_UUID;

		public int m_ProcessorCount;

		public BillingStore m_BillingStore;
		public MobilePlatformType m_PlatformType;
		public PlatformIDs m_PlatformID;
		
		public ZpDevice()
		{}

		/// <summary>
		/// Packs the device identity for the login packet; the platform type, platform ID and
		/// billing store enums are narrowed to bytes, so their values must fit in 0 to 255.
		/// </summary>
		public AldaRo.KMDeviceInfo GetDeviceInfoForSendPacket()
		{
			string Version = string.Empty;
			
			return new AldaRo.KMDeviceInfo( m_UUID, (byte)m_PlatformType, (byte)m_PlatformID, Version, (byte)m_BillingStore, ZpConst.APP_ID  );
		}
	}
	public ZpDevice Device
	{
		get { return m_Device; }
		set { m_Device = value; }
	}
	ZpDevice m_Device = new ZpDevice();
	
	//[ Certification ----------------------------------
	public bool IsCertification
	{
		get { return m_Certification.get(); }
		set { m_Certification.set(value); }
	}
	NmssSvBool m_Certification = new NmssSvBool(false);
	//---------------------------------- Certification ]
	//[ SocialUser -------------------------------------	
	public List<SocialFriendInfo> Friends
	{
		get { return m_Friends; }
		set { m_Friends = value; }
	}
	List<SocialFriendInfo> m_Friends = new List<SocialFriendInfo>();

	public Dictionary<string, SocialFriendInfo> AppFriends
	{
		get { return m_AppFriends; }
		set { m_AppFriends = value; }
	}
	/// <summary>
	/// App friends with string keys; IsReceiveMessage and MakeSeasonOneFriend search them by the
	/// platform ID stored in each value, not by key.
	/// </summary>
	Dictionary<string, SocialFriendInfo> m_AppFriends = new Dictionary<string, SocialFriendInfo>();

	public Dictionary<string, SocialFriendInfo> AppSeasonOneFriends
	{
		get { return m_AppSeasonOneFriends; }
		set { m_AppSeasonOneFriends = value; }
	}
	/// <summary>
	/// Replaced with a filtered copy of m_AppFriends by each MakeSeasonOneFriend call.
	/// </summary>
	Dictionary<string, SocialFriendInfo> m_AppSeasonOneFriends = new Dictionary<string, SocialFriendInfo>();

	Dictionary<string, AldaRo.KMFriendInfo> m_KMFriends = new Dictionary<string, AldaRo.KMFriendInfo>();
	public Dictionary<string, AldaRo.KMFriendInfo> KMFriends
	{
		get { return m_KMFriends; }
	}

	Dictionary<string, AldaRo.KMAppFriendInfo> m_KMAppFriends = new Dictionary<string, AldaRo.KMAppFriendInfo>();
	public Dictionary<string, AldaRo.KMAppFriendInfo> KMAppFriends
	{
		get { return m_KMAppFriends; }
	}

	/// <summary>
	/// Game friends keyed by UID. The dictionary stays null until GameFriendsListUpdate or
	/// AddGameFriend first creates it, and ReleaseTotalFriendsList sets it back to null, so most
	/// readers null-check it; IsMaxCountGameFriends expects it to exist.
	/// </summary>
	Dictionary<long, ZpPlayerManager.FriendProfileInfo> m_GameFriendsList = null;
	public Dictionary<long, ZpPlayerManager.FriendProfileInfo> GameFriendsList
	{
		get { return m_GameFriendsList; }
	}
	
	/// <summary>
	/// Compares the friend count with the GameFriends_Max_Count constant from the CSV data pool,
	/// and reaching the limit counts as full: 50 friends with a limit of 50 returns true.
	/// </summary>
	public bool IsMaxCountGameFriends()
	{
		return (m_GameFriendsList.Count >= (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("GameFriends_Max_Count"));
	}
	
	/// <summary>
	/// False for UIDs that are not game friends; otherwise ZpUtility.CheckSendEnergyTime decides
	/// from the friend's stored refresh time.
	/// </summary>
	public bool IsReadySendEnergyInGameFriends(long userUid)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(userUid) )
		{
			return ZpUtility.CheckSendEnergyTime(m_GameFriendsList[userUid].sendEnergyRefreshTime);		
		}
		
		return false;
	}
	/// <summary>
	/// Stores a new refresh time for the friend and reports whether the UID was found; nothing is
	/// added for an unknown UID.
	/// </summary>
	public bool UpdateGameFriendSendEnableEnergyTime(long _uID, long _timeTick)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(_uID) )
		{
			m_GameFriendsList[_uID].sendEnergyRefreshTime = _timeTick;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Collects the game friends whose refresh time passes CheckSendEnergyTime; a list that was
	/// never created yields an empty result rather than null.
	/// </summary>
	public List<ZpPlayerManager.FriendProfileInfo> GetEnergyReplyListInGameFriends()
	{
		List<FriendProfileInfo> list = new List<FriendProfileInfo>();

		if( m_GameFriendsList != null )
		{
			foreach(KeyValuePair<long, FriendProfileInfo> elem in m_GameFriendsList)
			{
				if( ZpUtility.CheckSendEnergyTime(elem.Value.sendEnergyRefreshTime) )
				{
					list.Add(elem.Value);		
				}
			}
		}

		return list;
	}
	
	/// <summary>
	/// Same filter as GetEnergyReplyListInGameFriends, but returns the dictionary keys (UIDs)
	/// instead of the profiles.
	/// </summary>
	public List<long> GetEnergyReplyListInGameFriendsUID()
	{
		List<long> list = new List<long>();
		
		if( m_GameFriendsList != null )
		{
			foreach(KeyValuePair<long, FriendProfileInfo> elem in m_GameFriendsList)
			{
				if( ZpUtility.CheckSendEnergyTime(elem.Value.sendEnergyRefreshTime) )
				{
					list.Add(elem.Key);		
				}
			}
		}
		
		return list;
	}
	
	/// <summary>
	/// Merges a server batch into the game list: known UIDs are refreshed in place through SetInfo,
	/// new ones are added, and friends missing from the batch stay. Refreshing in place keeps the
	/// existing FriendProfileInfo objects, including their bRequestedFavor flag, which SetInfo does
	/// not touch.
	/// </summary>
	public void GameFriendsListUpdate( AldaRo.KMSocialProfile[] _arrayFriendslist )
	{
		// A null batch leaves the list as it is, and does not create it either.
		if( _arrayFriendslist == null ) 
			return;
		
		if( m_GameFriendsList == null ) 
		{
			m_GameFriendsList = new Dictionary<long, ZpPlayerManager.FriendProfileInfo>();
		}
		
		for(int i = 0; i < _arrayFriendslist.Length; ++i)
		{
			AldaRo.KMSocialProfile elem = _arrayFriendslist[i];
			if( m_GameFriendsList.ContainsKey(elem.UserUID) )
			{
				m_GameFriendsList[elem.UserUID].SetInfo(elem, true);
			}
			else 
			{
				m_GameFriendsList.Add(elem.UserUID, new FriendProfileInfo(elem, true));
			}
		}
	}
	/// <summary>
	/// Single-entry form of the same upsert, flagged as a game friend; a null profile is ignored.
	/// </summary>
	public void AddGameFriend(AldaRo.KMSocialProfile _friendInfo)
	{
		if( _friendInfo == null ) 
			return;
		
		if( m_GameFriendsList == null ) 
		{
			m_GameFriendsList = new Dictionary<long, ZpPlayerManager.FriendProfileInfo>();
		}
		
		if( m_GameFriendsList.ContainsKey(_friendInfo.UserUID) )
		{
			m_GameFriendsList[_friendInfo.UserUID].SetInfo(_friendInfo, true);
		}
		else 
		{
			m_GameFriendsList.Add(_friendInfo.UserUID, new FriendProfileInfo(_friendInfo, true));
		}
	}
	public void RemoveGameFriend(long _uID)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(_uID) )
		{
			m_GameFriendsList.Remove(_uID);
		}
	}
	
	/// <summary>
	/// Returns an empty string for an unknown UID.
	/// </summary>
	public string GetGameFriendName(long UID)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(UID) ) 
		{
			return m_GameFriendsList[UID].strNickName;
		}
		return string.Empty;
	}

	public FriendProfileInfo GetGameFriendInfo(long UID)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(UID) ) 
		{
			return m_GameFriendsList[UID];
		}
		return null;
	}

	
	/// <summary>
	/// Social friends keyed by UID, with the same null-until-first-update lifecycle as
	/// m_GameFriendsList; its entries are stored with bGameFriend set to false.
	/// </summary>
	Dictionary<long, ZpPlayerManager.FriendProfileInfo> m_SocialFriendsList = null;
	public Dictionary<long, ZpPlayerManager.FriendProfileInfo> SocialFriendsList
	{
		get { return m_SocialFriendsList; }
	}
	
	/// <summary>
	/// Only stored and read back here; nothing in this class sets it.
	/// </summary>
	bool m_bSocialFriendsListUpdateEnd;
	public bool IsSocialFriendsListUpdateEnd
	{
		get { return m_bSocialFriendsListUpdateEnd; }
		set { m_bSocialFriendsListUpdateEnd = value; }
	}
	
	
	public bool IsReadySendEnergyInSocialFriends(long userUid)
	{
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(userUid) )
		{
			return ZpUtility.CheckSendEnergyTime(m_SocialFriendsList[userUid].sendEnergyRefreshTime);		
		}
		
		return false;
	}
	public bool UpdateSocialFriendSendEnableEnergyTime(long _uID, long _timeTick)
	{
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(_uID) )
		{
			m_SocialFriendsList[_uID].sendEnergyRefreshTime = _timeTick;
			return true;
		}
		return false;
	}
	
	public List<ZpPlayerManager.FriendProfileInfo> GetEnergyReplyListInSocialFriends()
	{
		List<FriendProfileInfo> list = new List<FriendProfileInfo>();

		if( m_SocialFriendsList != null )
		{
			foreach(KeyValuePair<long, FriendProfileInfo> elem in m_SocialFriendsList)
			{
				if( ZpUtility.CheckSendEnergyTime(elem.Value.sendEnergyRefreshTime) )
				{
					list.Add(elem.Value);		
				}
			}
		}

		return list;
	}
	
	
	/// <summary>
	/// Same merge as GameFriendsListUpdate, applied to the social list with bGameFriend set to
	/// false.
	/// </summary>
	public void SocialFriendsListUpdate( AldaRo.KMSocialProfile[] _arrayFriendslist )
	{
		if( _arrayFriendslist == null ) 
			return;
		
		if( m_SocialFriendsList == null ) 
		{
			m_SocialFriendsList = new Dictionary<long, ZpPlayerManager.FriendProfileInfo>();
		}
		
		for(int i = 0; i < _arrayFriendslist.Length; ++i)
		{
			AldaRo.KMSocialProfile elem = _arrayFriendslist[i];
			if( m_SocialFriendsList.ContainsKey(elem.UserUID) )
			{
				m_SocialFriendsList[elem.UserUID].SetInfo(elem, false);
			}
			else 
			{
				m_SocialFriendsList.Add(elem.UserUID, new FriendProfileInfo(elem, false));
			}
		}
	}
	/// <summary>
	/// Upserts one social friend, creating the list when needed; _friendInfo must be non-null here.
	/// </summary>
	public void AddSocialFriend(AldaRo.KMSocialProfile _friendInfo)
	{
		if( m_SocialFriendsList == null ) 
		{
			m_SocialFriendsList = new Dictionary<long, ZpPlayerManager.FriendProfileInfo>();
		}
		
		if( m_SocialFriendsList.ContainsKey(_friendInfo.UserUID) )
		{
			m_SocialFriendsList[_friendInfo.UserUID].SetInfo(_friendInfo, false);
		}
		else 
		{
			m_SocialFriendsList.Add(_friendInfo.UserUID, new FriendProfileInfo(_friendInfo, false));
		}
	}
	public void RemoveSocialFriend(long _uID)
	{
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(_uID) )
		{
			m_SocialFriendsList.Remove(_uID);
		}
	}
	
	public string GetSocialFriendName(long UID)
	{
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(UID) ) 
		{
			return m_SocialFriendsList[UID].strNickName;
		}
		return string.Empty;
	}

	public FriendProfileInfo GetSocialFriendInfo(long UID)
	{
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(UID) ) 
		{
			return m_SocialFriendsList[UID];
		}
		return null;
	}
	
	/// <summary>
	/// Finds the first app friend whose platform ID equals the argument and returns the inverse of
	/// its message-block flag; when no friend matches, it returns false.
	/// </summary>
	public bool IsReceiveMessage(string _strPlaformID)
	{
		foreach( KeyValuePair<string, SocialFriendInfo> elem in m_AppFriends )
		{
			if( elem.Value.m_strPlatformID.Equals( _strPlaformID ) )
			{
				return !elem.Value.m_bMessageBlock;
			}
		}
		
		return false;
	}


	/// <summary>
	/// Returns a new merged dictionary: the preferred list is copied whole, and the other list adds
	/// only UIDs not already present, so for a duplicate UID the preferred list's entry wins. The
	/// preferred list must exist because the copy constructor receives it directly, while the other
	/// list may be null.
	/// </summary>
	public Dictionary<long, ZpPlayerManager.FriendProfileInfo> GetTotalFriendsList(bool _bFirstSocial)
	{
		Dictionary<long, ZpPlayerManager.FriendProfileInfo> dicAllList = 
			new Dictionary<long, ZpPlayerManager.FriendProfileInfo>(_bFirstSocial ? m_SocialFriendsList : m_GameFriendsList);
		
		if( _bFirstSocial )
		{
			if (m_GameFriendsList != null)
			foreach( KeyValuePair<long, FriendProfileInfo> elem in m_GameFriendsList )
			{
				if( !dicAllList.ContainsKey(elem.Key) )
					dicAllList.Add( elem.Key, elem.Value );
			}
		}
		else
		{
			if (m_SocialFriendsList != null)
			foreach( KeyValuePair<long, FriendProfileInfo> elem in m_SocialFriendsList )
			{
				if( !dicAllList.ContainsKey(elem.Key) )
					dicAllList.Add( elem.Key, elem.Value );
			}
		}
		
		return dicAllList;
	}



 	/// <summary>
 	/// Checks the game list first and consults the social list only when the UID is not a game
 	/// friend; an unknown UID gives false.
 	/// </summary>
 	public bool IsReadySendEnergyFriends(long userUid)
	{
		if( m_GameFriendsList != null && m_GameFriendsList.ContainsKey(userUid) )
		{
			long LogoutTicks = m_GameFriendsList[userUid].sendEnergyRefreshTime;
			return ZpUtility.CheckSendEnergyTime(LogoutTicks);
		}
		
		if( m_SocialFriendsList != null && m_SocialFriendsList.ContainsKey(userUid) )
		{
			long LogoutTicks = m_SocialFriendsList[userUid].sendEnergyRefreshTime;
			return ZpUtility.CheckSendEnergyTime(LogoutTicks);
		}
		
		return false;
	}
	
	/// <summary>
	/// Game friends take precedence; the social list is searched only when the game list has no
	/// entry for the UID.
	/// </summary>
	public ZpPlayerManager.FriendProfileInfo GetFriendInfo(long UID)
	{
		ZpPlayerManager.FriendProfileInfo _info = GetGameFriendInfo(UID);
		if( _info == null ) 
		{
			_info = GetSocialFriendInfo(UID);
		}
		return _info;
	}
	
	/// <summary>
	/// Empties both lists and sets them to null, so IsInitializedFriendsList turns false and the
	/// next update recreates them; the ranking caches are cleared along with them.
	/// </summary>
	public void ReleaseTotalFriendsList()
	{
		if( m_GameFriendsList != null ) 
		{
			m_GameFriendsList.Clear();
			m_GameFriendsList = null;
		}
		
		if( m_SocialFriendsList != null )
		{
			m_SocialFriendsList.Clear();
			m_SocialFriendsList = null;
		}

		ClearFriendsRankingInfo();
	}
	
	/// <summary>
	/// Both lists must have been created by an update or add since the last release.
	/// </summary>
	public bool IsInitializedFriendsList()
	{
		return ( m_GameFriendsList != null && 
				 m_SocialFriendsList != null );
	}
	
	/// <summary>
	/// Clears bRequestedFavor on each listed friend that is found in either list; UIDs that are not
	/// found are skipped.
	/// </summary>
	public void InitializeFavorRequestedInfo(AldaRo.KMCareerFriendProfileInfo[] _arrayProfileInfo)
	{
		if( _arrayProfileInfo != null )
		{
			for(int i = 0; i < _arrayProfileInfo.Length; ++i)
			{
				ZpPlayerManager.FriendProfileInfo profileInfo = GetFriendInfo(_arrayProfileInfo[i].lUserUID);
				if(profileInfo != null)
				{
					profileInfo.bRequestedFavor = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Last invite time per UID, stored as DateTime ticks taken from ZpRealTime.
	/// </summary>
	Dictionary<long, long> m_dicSocialFriendsInviteTime = new Dictionary<long, long>();
    public Dictionary<long, long> SocialFriendsInviteTime
	{
		get { return m_dicSocialFriendsInviteTime; }
	}
	
	/// <summary>
	/// Records the current time as the invite time, overwriting any earlier one.
	/// </summary>
	public void AddSocialFriendInviteTime(long _uID)
	{
		if( !m_dicSocialFriendsInviteTime.ContainsKey(_uID) )
		{
			m_dicSocialFriendsInviteTime.Add(_uID, ZpRealTime.NowRealTime().Ticks);
		}
		else
		{
			m_dicSocialFriendsInviteTime[_uID] = ZpRealTime.NowRealTime().Ticks;
		}
	}
	/// <summary>
	/// Removes the entry only once its wait has run out; IsAbleInviteSocialFriend already removes
	/// expired entries itself, so an entry that is still waiting is kept.
	/// </summary>
	public void RemoveSocialFriendInvite(long _uID)
	{
		if( m_dicSocialFriendsInviteTime.ContainsKey(_uID) )
		{
			float _fRemainTime = 0.0f;
			if( IsAbleInviteSocialFriend(_uID, ref _fRemainTime) )
			{
				m_dicSocialFriendsInviteTime.Remove(_uID);
			}
		}
	}
	/// <summary>
	/// Returns false, with the seconds left in _fRemainTime, while the configured wait has not
	/// passed since the last invite; otherwise it returns true and drops the entry. For example, a
	/// 60-second wait with 45 seconds elapsed gives false and 15; at exactly 60 seconds elapsed the
	/// result is still false with 0, because the comparison uses &gt;=.
	/// </summary>
	public bool IsAbleInviteSocialFriend(long _uID, ref float _fRemainTime)
	{
		_fRemainTime = 0.0f;
		if( m_dicSocialFriendsInviteTime.ContainsKey(_uID) )
		{
			float _fStandRemainTime = GetWaitingTimeInviteKaKaoFriendTotheWaitingRoom();
			// The stored ticks are turned back into a DateTime so that the elapsed time comes out
			// as a TimeSpan.
			global::System.TimeSpan _tsTerm  = ZpRealTime.NowRealTime().Subtract(new global::System.DateTime(m_dicSocialFriendsInviteTime[_uID]));
			if( _fStandRemainTime >= _tsTerm.TotalSeconds )
			{
				_fRemainTime = _fStandRemainTime - (float)_tsTerm.TotalSeconds;
				return false;
			}
			else
			{
				m_dicSocialFriendsInviteTime.Remove(_uID);
			}
		}
		
		return true;
	}
	/// <summary>
	/// Wait time in seconds, read from the constant table and truncated to int;
	/// IsAbleInviteSocialFriend compares it with TotalSeconds.
	/// </summary>
	public int GetWaitingTimeInviteKaKaoFriendTotheWaitingRoom()
	{
		return (int)ZpGlobals.s_ScriptCSVDataPool.IfConstValueInfo.GetValue("WaitingTime_Invite_KaKaoFriend_Tothe_WaitingRoom");
	}
	
	public AldaRo.KMSchoolCompetition SchoolCompetitionInfo
	{
		get { return m_SchoolCompetitionInfo; }
		set { m_SchoolCompetitionInfo = value; }
	}
	private AldaRo.KMSchoolCompetition m_SchoolCompetitionInfo = new AldaRo.KMSchoolCompetition();


#region Friends Ranking

	tagRankingBaseInfo m_rankingBaseInfo;
    public tagRankingBaseInfo RankingBaseInfo
	{
		get { return m_rankingBaseInfo; }
		set { m_rankingBaseInfo = value; }
	}
	
	/// <summary>
	/// Ranking cache per track ID, where each inner dictionary maps a 1-based cursor index to the
	/// display entry at that position. It is filled only from responses that carry entries, and
	/// both ranking methods build their windows from it.
	/// </summary>
	Dictionary<int, Dictionary<int, tagRankingProfileInfo>> m_dicFriendsRanking;
	/// <summary>
	/// Per-track UI summaries; SetFriendsRankingUIinfoMyRank writes the local player's rank into
	/// them.
	/// </summary>
	Dictionary<int, AldaRo.SocialRankUIInfo> m_dicFriendsRankingUIinfo;

	/// <summary>
	/// Cursor index of the local player on a track, or -1 when it is unknown; a miss also stores -1
	/// for that track.
	/// </summary>
	public int GetMyRankIndex(int _nTrackID)
	{
		if( m_dicFriendsRankingMyRankIndex == null ) 
		{
			m_dicFriendsRankingMyRankIndex = new Dictionary<int, int>();
		}
		
		if( m_dicFriendsRankingMyRankIndex.ContainsKey(_nTrackID) )
		{
			return m_dicFriendsRankingMyRankIndex[_nTrackID];
		}
		
		m_dicFriendsRankingMyRankIndex.Add(_nTrackID, -1);
		return -1;
	}
	/// <summary>
	/// Upserts the local player's cursor index for a track, creating the dictionary when needed.
	/// </summary>
	void SetMyRankIndex(int _nTrackID, int _nIndex)
	{
		if( m_dicFriendsRankingMyRankIndex == null ) 
		{
			m_dicFriendsRankingMyRankIndex = new Dictionary<int, int>();
		}
		
		if( m_dicFriendsRankingMyRankIndex.ContainsKey(_nTrackID) )
		{
			m_dicFriendsRankingMyRankIndex[_nTrackID] = _nIndex;
		}
		else 
		{
			m_dicFriendsRankingMyRankIndex.Add(_nTrackID, _nIndex);
		}
	}
	/// <summary>
	/// Created lazily by either accessor; ClearFriendsRankingInfo empties it but does not set it to
	/// null.
	/// </summary>
	Dictionary<int, int> m_dicFriendsRankingMyRankIndex;

	/// <summary>
	/// Empties all three ranking caches without setting them to null, so later ranking calls refill
	/// the same objects.
	/// </summary>
	public void ClearFriendsRankingInfo()
	{
		if( m_dicFriendsRanking != null ) 
		{
			m_dicFriendsRanking.Clear();
		}
		if( m_dicFriendsRankingUIinfo != null ) 
		{
			m_dicFriendsRankingUIinfo.Clear();
		}
		if( m_dicFriendsRankingMyRankIndex != null ) 
		{
			m_dicFriendsRankingMyRankIndex.Clear();
		}
	}
	
	/// <summary>
	/// Turns an item-mode ranking response into the window of entries to show and writes the focus
	/// position to _nGetFocusIndex. With entries, they are ordered, ranked and cached at their
	/// cursor indices, and the window spans the first to the last cursor index received. Without
	/// entries, the cache is reused and a window of up to _nMaxCount slots is centred on the focus
	/// or on the local player's last index. _nNoneFocusIndex is the caller's no-focus value, and
	/// _nGetFocusIndex should start equal to it.
	/// </summary>
	public List<tagRankingProfileInfo> SetSocialFriendsItemModeRankingList(int _nTrackID, AldaRo.SocialItemRank[] _arrayRankingList, int _nFocusIndex, int _nNoneFocusIndex, int _nMaxCount, int _nTotalPlayedCount, ref int _nGetFocusIndex)
	{
		if(m_dicFriendsRanking == null) 
		{
			m_dicFriendsRanking = new Dictionary<int, Dictionary<int, tagRankingProfileInfo>>();
		}
		
		Dictionary<int, tagRankingProfileInfo> rankingList;
		// An existing cache for the track is updated in place; a new one is stored only at the end
		// of the branch that has entries, so an empty response for an unseen track reads from an
		// empty list that is not kept.
		bool bUpdateList = m_dicFriendsRanking.TryGetValue(_nTrackID, out rankingList);
		if( !bUpdateList ) 
		{
			rankingList = new Dictionary<int, tagRankingProfileInfo>();
		}
		
		long uid = GetUserUID();
		
		// Window centre: 0 when no focus is requested, otherwise the focus clamped to at least 0.
		int curFocusIndex = ( _nFocusIndex == _nNoneFocusIndex ) ? 0 : Mathf.Max(0, _nFocusIndex);
		
		int startIndex = 0;
		int endIndex = 0;
		
		// A null or empty response takes the cache-only branch below.
		bool bSocialInfo = ( _arrayRankingList != null && _arrayRankingList.Length > 0 );

		if( bSocialInfo ) // 소셜 정보가 있는 경우
		{
			//-------------------------------------------------------
			// sort...
			List<AldaRo.SocialItemRank> list = new List<AldaRo.SocialItemRank>();
			list.AddRange(_arrayRankingList);
			// When everyone who played fits in one page, the list is ordered and numbered here: by
			// server Ranking ascending, then more wins first, then lower UID, and the cursor
			// indices become 1, 2, 3 in that order. Larger boards keep the server's order and
			// cursor indices.
			if( _nTotalPlayedCount <= _nMaxCount ) 
			{
				ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list sort");
				list.Sort((AldaRo.SocialItemRank _lValue, AldaRo.SocialItemRank _rValue) => 
				          { 
				if( _lValue.Ranking > _rValue.Ranking )			return 1;
				else if( _lValue.Ranking < _rValue.Ranking )	return -1;
				else 
				{
					if( _lValue.WinCount > _rValue.WinCount ) 		return -1;
					else if( _lValue.WinCount < _rValue.WinCount ) 	return 1;
					
					if( _lValue.UserUID > _rValue.UserUID ) 		return 1;
					else if( _lValue.UserUID < _rValue.UserUID ) 	return -1;
					else 											return 0;
				}
			});
				for(int i = 0; i < list.Count; ++i)
				{
					list[i].CursorIndex = i+1;
				}
			}
			//-------------------------------------------------------
			
			startIndex = list[0].CursorIndex;
			// The window covers exactly the received cursor range, so entries cached outside it
			// for this track are not returned.
			endIndex = list[list.Count-1].CursorIndex;
			ZpLog.Normal(ZpLog.E_Category.Friends, "Update friends item ranking list / Start index - "+startIndex);
			
			// listing...
			int compareRank = 1;
			// On the one-page path, ranks are recomputed competition-style: an entry with fewer
			// wins than the one before it takes its position plus one, and equal wins share the
			// previous rank. For example, wins of 10, 10, 7, 7, 3 become ranks 1, 1, 3, 3, 5.
			int compareWinCount = list[0].WinCount;
			for(int i = 0; i < list.Count; ++i)
			{
				AldaRo.SocialItemRank rankInfo = list[i];
				if(rankInfo == null)
					continue;
				
				// 순위 체크....
				if( _nTotalPlayedCount <= _nMaxCount ) 
				{
					if( compareWinCount > rankInfo.WinCount )
					{
						rankInfo.Ranking = i+1;
						compareRank = rankInfo.Ranking;
					}
					else 
					{
						rankInfo.Ranking = compareRank;
					}
					compareWinCount = rankInfo.WinCount;
				}
				
				// Social friends use their cached profile; the focus is stored as the position in
				// this list whose cursor index matches the requested focus.
				ZpPlayerManager.FriendProfileInfo profileInfo = GetSocialFriendInfo(rankInfo.UserUID);
				tagRankingProfileInfo info;
				if( profileInfo != null ) 
				{
					info = new tagRankingProfileInfo(profileInfo, rankInfo.WinCount, 0, rankInfo.Ranking, rankInfo.CursorIndex);
					if( _nFocusIndex != _nNoneFocusIndex && _nFocusIndex == rankInfo.CursorIndex ) 
					{
						_nGetFocusIndex = i;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else if( rankInfo.Ranking > 0 && rankInfo.UserUID == uid ) 
				{
					// The local player is not in the social list, so a profile is built from
					// SocialUser, with message receipt taken from the settings manager; the cursor
					// index and rank are remembered for later windows and for the UI summary.
					ZpPlayerManager.ZpSocialUser socialUser = SocialUser;
					AldaRo.KMSocialProfile _socialProfile = new AldaRo.KMSocialProfile(
						socialUser.m_UserInfo.m_UserUID
						, socialUser.m_UserInfo.m_NickName
						, socialUser.m_ProfileInfo.m_ProfileURL
						, socialUser.m_ProfileInfo.m_ProfileIndex
						, (byte)socialUser.m_UserInfo.m_Level
						, (byte)socialUser.m_UserInfo.m_VIPInfo.m_VipGrade
						, socialUser.m_UserInfo.m_LogoutTick
						, 0
						, null
						, ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.ON);
					
					profileInfo = new ZpPlayerManager.FriendProfileInfo(_socialProfile, false);
					
					info = new tagRankingProfileInfo(profileInfo, rankInfo.WinCount, 0, rankInfo.Ranking, rankInfo.CursorIndex);
					
					// Remembered so that a later empty response can centre its window on the local
					// player.
					SetMyRankIndex(_nTrackID, rankInfo.CursorIndex);
					SetFriendsRankingUIinfoMyRank(_nTrackID, rankInfo.Ranking);
					ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list mine index - "+rankInfo.CursorIndex);
					
					// The local player takes the focus only when no focus has been set so far; a
					// requested friend later in the list still overrides it.
					if( _nGetFocusIndex == _nNoneFocusIndex ) 
					{
						_nGetFocusIndex = i;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else 
				{
					// Any other UID, one that is neither a cached social friend nor a ranked local
					// player, gets an empty entry.
					info = new tagRankingProfileInfo();
				}
				
				// Only ranked entries (Ranking above 0) enter the cache, each replacing whatever
				// was stored at that cursor index before.
				if(rankInfo.Ranking > 0) {
					int _index = list[i].CursorIndex;
					if( rankingList.ContainsKey(_index) ) {
						rankingList[_index] = info;
					}
					else {
						rankingList.Add(_index, info);
					}
				}
			}
			// A new track cache is registered only after it has been filled.
			if( !bUpdateList ) 
			{
				m_dicFriendsRanking.Add(_nTrackID, rankingList);
			}
		}
		else
		{
			// 순위에 소셜친구 내가 포함되지 않은 경우 - KM친구만 해당
			int nGetMyRankIndex = GetMyRankIndex(_nTrackID);
			// When a last index is known, the local player is counted into the total, and that
			// index becomes the centre unless the caller requested a focus.
			if( nGetMyRankIndex != _nNoneFocusIndex ) 
			{
				++_nTotalPlayedCount;
				if( _nFocusIndex == _nNoneFocusIndex ) 
				{
					curFocusIndex = nGetMyRankIndex;
				}
			}
			
			// Clamps a window of _nMaxCount slots around the centre to the range from 1 to the
			// total, sliding it back when it runs past the end. With 10 per page and 30 played,
			// centre 25 gives 21..30, centre 29 also gives 21..30, centre 2 gives 1..10, and
			// centre 0 gives 1..10.
			startIndex = Mathf.Max(curFocusIndex - _nMaxCount/2 + 1, 1);
			endIndex = Mathf.Min(curFocusIndex + _nMaxCount/2, _nTotalPlayedCount);
			// This step equals max(end - _nMaxCount + 1, 1); it pulls start back so that the
			// window keeps its full size when the total clamped its end.
			startIndex = Mathf.Max(startIndex + (endIndex - (startIndex + _nMaxCount - 1)), 1);
			endIndex = Mathf.Min((startIndex + _nMaxCount - 1), _nTotalPlayedCount);

			ZpLog.Normal(ZpLog.E_Category.Friends, "Don't update friends item ranking list / Start index - "+startIndex);
			ZpLog.Normal(ZpLog.E_Category.Friends, "Don't update friends item ranking list / End index - "+endIndex);
		}
		
		
		// return...
		List<tagRankingProfileInfo> windowList = new List<tagRankingProfileInfo>();
		// _iCnt is the index of the last entry added to the window, and stays -1 while the window
		// is empty.
		int _iCnt = -1;
		// Cursor indices with no cached entry are skipped, so the window can hold fewer than
		// endIndex - startIndex + 1 entries.
		for(int i = startIndex; i <= endIndex; ++i)
		{
			if( rankingList.ContainsKey(i) ) 
			{
				windowList.Add(rankingList[i]);
				++_iCnt;
			}
			
			// On the cache-only path, the last added entry is checked at each step. If it is the
			// local player, its image index and URL are refreshed from SocialUser, the entry is
			// written back into the window, its index is remembered and it may take the focus;
			// otherwise a requested cursor index can take the focus, as a window position.
			if( !bSocialInfo && _iCnt >= 0 )
			{
				tagRankingProfileInfo info = windowList[_iCnt];
				if( info.profileInfo.uID == uid ) 
				{
					ZpPlayerManager.ZpSocialUser socialUser = SocialUser;
					info.profileInfo.nProfileImgIndex = socialUser.m_ProfileInfo.m_ProfileIndex;
					info.profileInfo.strProfileImgURL = socialUser.m_ProfileInfo.m_ProfileURL;
					windowList[_iCnt] = info;
					
					SetMyRankIndex(_nTrackID, info.nIndex);
					ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list mine index - "+info.nIndex);
					
					if( _nGetFocusIndex == _nNoneFocusIndex ) 
					{
						_nGetFocusIndex = _iCnt;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else if( _nFocusIndex != _nNoneFocusIndex && _nFocusIndex == info.nIndex ) 
				{
					_nGetFocusIndex = _iCnt;
					ZpLog.Normal(ZpLog.E_Category.Friends, "Item ranking list focus index - "+_nGetFocusIndex);
				}
			}
		}
		
		return windowList;
	}
	/// <summary>
	/// Speed-mode counterpart of the item-mode method, with the same caching, window and focus
	/// rules; only the ordering and the tie test differ, using race records, where a lower record
	/// ranks higher.
	/// </summary>
	public List<tagRankingProfileInfo> SetSocialFriendsSpeedModeRankingList(int _nTrackID, AldaRo.SocialSpeedRank[] _arrayRankingList, int _nFocusIndex, int _nNoneFocusIndex, int _nMaxCount, int _nTotalPlayedCount, ref int _nGetFocusIndex)
	{
		if(m_dicFriendsRanking == null) 
		{
			m_dicFriendsRanking = new Dictionary<int, Dictionary<int, tagRankingProfileInfo>>();
		}
		
		Dictionary<int, tagRankingProfileInfo> rankingList;
		// As in the item-mode method, a new track cache is stored only after a response with
		// entries has filled it.
		bool bUpdateList = m_dicFriendsRanking.TryGetValue(_nTrackID, out rankingList);
		if( !bUpdateList ) 
		{
			rankingList = new Dictionary<int, tagRankingProfileInfo>();
		}
		
		long uid = GetUserUID();
		
		int curFocusIndex = ( _nFocusIndex == _nNoneFocusIndex ) ? 0 : Mathf.Max(0, _nFocusIndex);
		
		int startIndex = 0;
		int endIndex = 0;
		
		bool bSocialInfo = ( _arrayRankingList != null && _arrayRankingList.Length > 0 );

		if( bSocialInfo ) // 소셜 정보가 있는 경우
		{
			//-------------------------------------------------------
			// sort...
			List<AldaRo.SocialSpeedRank> list = new List<AldaRo.SocialSpeedRank>();
			list.AddRange(_arrayRankingList);
			// On the one-page path, ties in server Ranking are ordered by lower race record first,
			// then by lower UID.
			if( _nTotalPlayedCount <= _nMaxCount ) 
			{
				ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list sort");
				list.Sort((AldaRo.SocialSpeedRank _lValue, AldaRo.SocialSpeedRank _rValue) => 
				          { 
				if( _lValue.Ranking > _rValue.Ranking )			return 1;
				else if( _lValue.Ranking < _rValue.Ranking )	return -1;
				else 
				{
					if( _lValue.RaceRecord > _rValue.RaceRecord ) 	return 1;
					else if( _lValue.RaceRecord < _rValue.RaceRecord ) 	return -1;
					
					if( _lValue.UserUID > _rValue.UserUID ) 		return 1;
					else if( _lValue.UserUID < _rValue.UserUID ) 	return -1;
					else 											return 0;
				}
			});
				for(int i = 0; i < list.Count; ++i)
				{
					list[i].CursorIndex = i+1;
				}
			}
			//-------------------------------------------------------
			
			startIndex = list[0].CursorIndex;
			endIndex = list[list.Count-1].CursorIndex;
			ZpLog.Normal(ZpLog.E_Category.Friends, "Update friends speed ranking list / Start index - "+startIndex);
			
			// listing...
			int compareRank = 1;
			// A record greater than the one before it starts a new rank at its position plus one,
			// while equal records share a rank. For example, records of 50.0, 50.0, 52.1 become
			// ranks 1, 1, 3.
			float compareTime = list[0].RaceRecord;
			for(int i = 0; i < list.Count; ++i)
			{
				AldaRo.SocialSpeedRank rankInfo = list[i];
				if(rankInfo == null)
					continue;
				
				// 순위 체크....
				if( _nTotalPlayedCount <= _nMaxCount ) 
				{
					if( compareTime < rankInfo.RaceRecord )
					{
						rankInfo.Ranking = i+1;
						compareRank = rankInfo.Ranking;
					}
					else 
					{
						rankInfo.Ranking = compareRank;
					}
					compareTime = rankInfo.RaceRecord;
				}
				
				// Cached social friends become entries carrying their race record and no win
				// count.
				ZpPlayerManager.FriendProfileInfo profileInfo = GetSocialFriendInfo(rankInfo.UserUID);
				tagRankingProfileInfo info;
				if( profileInfo != null ) 
				{
					info = new tagRankingProfileInfo(profileInfo, 0, rankInfo.RaceRecord, rankInfo.Ranking, rankInfo.CursorIndex);
					if( _nFocusIndex != _nNoneFocusIndex && _nFocusIndex == rankInfo.CursorIndex ) 
					{
						_nGetFocusIndex = i;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else if( rankInfo.Ranking > 0 && rankInfo.UserUID == uid ) 
				{
					// The local player's entry is built from SocialUser, and its index and rank
					// are recorded exactly as in the item-mode method.
					ZpPlayerManager.ZpSocialUser socialUser = SocialUser;
					AldaRo.KMSocialProfile _socialProfile = new AldaRo.KMSocialProfile(
						socialUser.m_UserInfo.m_UserUID
						, socialUser.m_UserInfo.m_NickName
						, socialUser.m_ProfileInfo.m_ProfileURL
						, socialUser.m_ProfileInfo.m_ProfileIndex
						, (byte)socialUser.m_UserInfo.m_Level
						, (byte)socialUser.m_UserInfo.m_VIPInfo.m_VipGrade
						, socialUser.m_UserInfo.m_LogoutTick
						, 0
						, null
						, ZpSingleton<ZpSettingManager>.instance.RECEIVEMESSAGE == Setting.ON);
					
					profileInfo = new ZpPlayerManager.FriendProfileInfo(_socialProfile, false);
					
					info = new tagRankingProfileInfo(profileInfo, 0, rankInfo.RaceRecord, rankInfo.Ranking, rankInfo.CursorIndex);
					
					SetMyRankIndex(_nTrackID, rankInfo.CursorIndex);
					SetFriendsRankingUIinfoMyRank(_nTrackID, rankInfo.Ranking);
					ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list mine index - "+rankInfo.CursorIndex);

					if( _nGetFocusIndex == _nNoneFocusIndex ) 
					{
						_nGetFocusIndex = i;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else 
				{
					info = new tagRankingProfileInfo();
				}
				
				// Only ranked entries are cached, keyed by cursor index.
				if(rankInfo.Ranking > 0) {
					int _index = list[i].CursorIndex;
					if( rankingList.ContainsKey(_index) ) {
						rankingList[_index] = info;
					}
					else {
						rankingList.Add(_index, info);
					}
				}
			}
			if( !bUpdateList ) 
			{
				m_dicFriendsRanking.Add(_nTrackID, rankingList);
			}
		}
		else
		{
			// 순위에 소셜친구 내가 포함되지 않은 경우 - KM친구만 해당
			int nGetMyRankIndex = GetMyRankIndex(_nTrackID);
			// A known last index adds the local player to the total and centres the window on it
			// when no focus was requested.
			if( nGetMyRankIndex != _nNoneFocusIndex ) 
			{
				++_nTotalPlayedCount;
				if( _nFocusIndex == _nNoneFocusIndex ) 
				{
					curFocusIndex = nGetMyRankIndex;
				}
			}
			
			// Same window clamp as the item-mode method: with 10 per page and 12 played, centre 11
			// gives 3..12.
			startIndex = Mathf.Max(curFocusIndex - _nMaxCount/2 + 1, 1);
			endIndex = Mathf.Min(curFocusIndex + _nMaxCount/2, _nTotalPlayedCount);
			startIndex = Mathf.Max(startIndex + (endIndex - (startIndex + _nMaxCount - 1)), 1);
			endIndex = Mathf.Min((startIndex + _nMaxCount - 1), _nTotalPlayedCount);
			
			ZpLog.Normal(ZpLog.E_Category.Friends, "Don't update friends speed ranking list / Start index - "+startIndex);
			ZpLog.Normal(ZpLog.E_Category.Friends, "Don't update friends speed ranking list / End index - "+endIndex);
		}
		
		
		// return...
		List<tagRankingProfileInfo> windowList = new List<tagRankingProfileInfo>();
		int _iCnt = -1;
		for(int i = startIndex; i <= endIndex; ++i)
		{
			if( rankingList.ContainsKey(i) ) 
			{
				windowList.Add(rankingList[i]);
				++_iCnt;
			}
			
			// Same per-step refresh of the local player's entry and focus search as in the
			// item-mode method, run only on the cache-only path.
			if( !bSocialInfo && _iCnt >= 0 )
			{
				tagRankingProfileInfo info = windowList[_iCnt];
				if( info.profileInfo.uID == uid ) 
				{
					ZpPlayerManager.ZpSocialUser socialUser = SocialUser;
					info.profileInfo.nProfileImgIndex = socialUser.m_ProfileInfo.m_ProfileIndex;
					info.profileInfo.strProfileImgURL = socialUser.m_ProfileInfo.m_ProfileURL;
					windowList[_iCnt] = info;
					
					SetMyRankIndex(_nTrackID, info.nIndex);
					ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list mine index - "+info.nIndex);
					
					if( _nGetFocusIndex == _nNoneFocusIndex ) 
					{
						_nGetFocusIndex = _iCnt;
						ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list focus index - "+_nGetFocusIndex);
					}
				}
				else if( _nFocusIndex != _nNoneFocusIndex && _nFocusIndex == info.nIndex ) 
				{
					_nGetFocusIndex = _iCnt;
					ZpLog.Normal(ZpLog.E_Category.Friends, "Speed ranking list focus index - "+_nGetFocusIndex);
				}
			}
		}
		
		return windowList;
	}
	
	/// <summary>
	/// Stores the UI summary for a track, replacing any earlier one; null is stored as a new
	/// default SocialRankUIInfo, so later reads and rank updates find an object.
	/// </summary>
	public void SetFriendsRankingUIinfo(int _nTrackID, AldaRo.SocialRankUIInfo _uiInfo)
	{
		if( _uiInfo == null ) 
		{
			_uiInfo = new AldaRo.SocialRankUIInfo();
		}
		
		if( m_dicFriendsRankingUIinfo == null ) 
		{
			m_dicFriendsRankingUIinfo = new Dictionary<int, AldaRo.SocialRankUIInfo>();
		}

		if( !m_dicFriendsRankingUIinfo.ContainsKey(_nTrackID) ) 
		{
			m_dicFriendsRankingUIinfo.Add(_nTrackID, _uiInfo);
		}
		else 
		{
			m_dicFriendsRankingUIinfo[_nTrackID] = _uiInfo;
		}
	}
	/// <summary>
	/// Writes the local player's rank only into tracks whose summary already exists; for other
	/// tracks the rank is dropped.
	/// </summary>
	void SetFriendsRankingUIinfoMyRank(int _nTrackID, int _nRank)
	{
		if( m_dicFriendsRankingUIinfo != null && m_dicFriendsRankingUIinfo.ContainsKey(_nTrackID) ) 
		{
			m_dicFriendsRankingUIinfo[_nTrackID].UserRank = _nRank;
		}
	}
	/// <summary>
	/// A track with no stored summary gets a new default one that is not added to the cache.
	/// </summary>
	public AldaRo.SocialRankUIInfo GetFriendsRankingUIinfo(int _nTrackID)
	{
		if( m_dicFriendsRankingUIinfo == null ) 
		{
			m_dicFriendsRankingUIinfo = new Dictionary<int, AldaRo.SocialRankUIInfo>();
		}
		
		if( m_dicFriendsRankingUIinfo.ContainsKey(_nTrackID) ) 
		{
			return m_dicFriendsRankingUIinfo[_nTrackID];
		}
		
		return new AldaRo.SocialRankUIInfo();
	}
	
	
#endregion
	
	/// <summary>
	/// Forwards the league ranking list directly to the lobby's league UI without storing anything
	/// here.
	/// </summary>
	public void SetLeagueList(AldaRo.KMListLeagueInfo[] info, byte cla, byte tier)
	{
		ZpGlobals.SceneM.MainMenuScene.Lobby.League.NETLeagueRankListInfo(info,cla,tier);
	}
	
	private ZpSocialUser m_SocialUser = new ZpSocialUser();
	public ZpSocialUser SocialUser
	{
		get { return m_SocialUser;}
		set { m_SocialUser = value; }
	}

	public uint LoginChannelUID
	{
		get { return m_LoginChannelUID; }
		set { m_LoginChannelUID = value; }
	}
	
	//보유 금화
	public int GameMoneyGold
	{
		get 
		{
			return m_GameMoneyGold.get();
		}
		// Positive changes are added to the user's lifetime gold gain before the value is clamped
		// at 0: going from 100 to 250 adds 150, and dropping to 40 adds nothing.
		set 
		{
			int GainMoney = value - GameMoneyGold;
			if( GainMoney > 0 ) {
				SocialUser.m_UserInfo.m_TotalGainGameMoneyGold+=GainMoney;
			}
			m_GameMoneyGold.set(Mathf.Max(0, value));
		}
	}
	NmssSvInt m_GameMoneyGold = new NmssSvInt(0);
	
	//보유 보석	
	public int CashStar
	{
		get 
		{
			return m_CashStar.get();	
		}
		// Decreases are added to the lifetime star spend: going from 500 to 300 adds 200, while
		// raising the balance adds nothing; the stored value is clamped at 0.
		set 
		{
			int UseStar = CashStar - value;
			if( UseStar > 0 ) {
				SocialUser.m_UserInfo.m_TotalUseCashStar+=UseStar;
			}
			m_CashStar.set(Mathf.Max(0, value));
		}
	}
	NmssSvInt m_CashStar = new NmssSvInt(0);

	//보유 프리미엄 포인트
	public int PremiumPoint
	{
		get 
		{
			return m_PremiumPoint.get();	
		}
		// Same decrease tally as CashStar, accumulated into m_TotalPrimeiumPoint, with the stored
		// value clamped at 0.
		set 
		{
			int UseStar = PremiumPoint - value;
			if( UseStar > 0 ) {
				SocialUser.m_UserInfo.m_TotalPrimeiumPoint +=UseStar;
			}
			m_PremiumPoint.set(Mathf.Max(0, value));
		}
	}
	NmssSvInt m_PremiumPoint = new NmssSvInt(0);

	//보유 연료(에너지)
	public int Energy 
	{
		get 
		{
			return m_Energy.get();	
		}
		// Negative values are stored as 0, and nothing is tallied.
		set 
		{
			m_Energy.set(Mathf.Max(0, value)); 
		}
	}
	NmssSvInt m_Energy = new NmssSvInt(0);

	//보유 매직포인트
	public int MagicPoint
	{
		get 
		{
			return m_MagicPoint.get();	
		}
		// Stored exactly as given, with no clamp at 0.
		set 
		{
			m_MagicPoint.set(value);
		}
	}
	NmssSvInt m_MagicPoint = new NmssSvInt(0);

	/// <summary>
	/// Shows a message for a received item through CreateTweetBox: a count above 1 or an element
	/// item uses the plural text with the name and the count, and anything else uses the singular
	/// text with the name only.
	/// </summary>
	public void ViewPostGetMessage(int _nItemID, int _nCount = 1)
	{
		// 조각 단위일 경우? 원소일 경우 복수로 표현...
		bool bNumeral = ( _nCount > 1 || ZpItemUtil.IsElement(_nItemID) == true );
		string strItemName = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nItemID, KEY_ITEMDB.s_Name.ToString());
		
		string strMessage = ZpGlobalText.Instance.GetString(bNumeral ? "MailBox_Message_Items_Get" : "MailBox_Message_Item_Get");
		string _strValue = bNumeral ?	string.Format(strMessage, strItemName, _nCount) :
			string.Format(strMessage, strItemName);
		
		ZpGlobals.GlobalGUI.CreateTweetBox(_strValue, 2.0f);
	}
	/// <summary>
	/// Shows the received amount as totalAmount minus the current balance, so it must run before
	/// SetAmountGoods applies the new total: with 1,000 gold held and 1,500 reported, it shows 500.
	/// For energy and coupons the title fills the first slot of the text and the amount the second;
	/// for gold, cash and premium points the order is reversed.
	/// </summary>
	public void ViewPostGetMessage(byte goodsType, int totalAmount)
	{
		string strMessage = string.Empty;
		string strBuffer = string.Empty;
		string strBuffer2 = string.Empty;

		switch( goodsType )
		{
			case (byte)KMGoodsType.ENERGY:	strMessage = "MailBox_Message_Energy_Get";
												strBuffer = ZpGlobalText.Instance.GetString("Energy_TaskTitle");
												strBuffer2 = ZpUIHelper.GetValueToCommaNumber(totalAmount-Energy);
			break;
			case (byte)KMGoodsType.GAMEMONEY: 	strMessage = "MailBox_Message_Get";
												strBuffer =  ZpUIHelper.GetValueToCommaNumber(totalAmount-GameMoneyGold);
												strBuffer2 = ZpGlobalText.Instance.GetString("GameMoney_TaskTitle");
			break;
			case (byte)KMGoodsType.CASH: 	strMessage = "MailBox_Message_Get";
												strBuffer = ZpUIHelper.GetValueToCommaNumber(totalAmount-CashStar);
												strBuffer2 = ZpGlobalText.Instance.GetString("Cash_TaskTitle");
			break;
			case (byte)KMGoodsType.PREMIUMPOINT: 	strMessage = "MailBox_Message_Get";
												strBuffer = ZpUIHelper.GetValueToCommaNumber(totalAmount-PremiumPoint);
												strBuffer2 = ZpGlobalText.Instance.GetString("Premiempoint_TaskTitle");
			break;
			case (byte)KMGoodsType.COUPON:
												strMessage = "MailBox_Message_Energy_Get";
												strBuffer = ZpGlobalText.Instance.GetString("GoldTicketCount");
												// The coupon amount is measured against the
												// ENTER_GOLD_CHANNEL coupon count only.
												strBuffer2 = ZpUIHelper.GetValueToCommaNumber(totalAmount-ZpGlobals.PlayerM.GetCouponCount(KMCouponType.ENTER_GOLD_CHANNEL));
			break;
		}
		
		string strmessage = ZpGlobalText.Instance.GetString(strMessage);
		string _strValue = string.Format(strmessage, strBuffer,strBuffer2);
		
		ZpGlobals.GlobalGUI.CreateTweetBox(_strValue, 2.0f);
	}
	/// <summary>
	/// Uses the same message layout as the single form, but shows getCount directly as the received
	/// amount, so it does not depend on call order; only energy, gold and cash are handled.
	/// </summary>
	public void ViewPostGetMessageAll(byte goodsType, int getCount)
	{
		string strMessage = string.Empty;
		string strBuffer = string.Empty;
		string strBuffer2 = string.Empty;
		switch( goodsType )
		{
			case (byte)KMGoodsType.ENERGY:	strMessage = "MailBox_Message_Energy_Get";
												strBuffer = ZpGlobalText.Instance.GetString("Energy_TaskTitle");
												strBuffer2 = ZpUIHelper.GetValueToCommaNumber(getCount);
			break;
			case (byte)KMGoodsType.GAMEMONEY: 	strMessage = "MailBox_Message_Get";
												strBuffer =  ZpUIHelper.GetValueToCommaNumber(getCount);
												strBuffer2 = ZpGlobalText.Instance.GetString("GameMoney_TaskTitle");
			break;
			case (byte)KMGoodsType.CASH: 	strMessage = "MailBox_Message_Get";
												strBuffer = ZpUIHelper.GetValueToCommaNumber(getCount);
												strBuffer2 = ZpGlobalText.Instance.GetString("Cash_TaskTitle");
			break;
		}

		string strmessage = ZpGlobalText.Instance.GetString(strMessage);
		string _strValue = string.Format(strmessage, strBuffer,strBuffer2);
		
		ZpGlobals.GlobalGUI.CreateTweetBox(_strValue, 2.0f);
	}
	/// <summary>
	/// Applies a server total for one currency through its property, so the clamps and lifetime
	/// tallies in those setters apply, then refreshes the task bar. Only magic points also
	/// broadcast OnRefreshMagicPoint, and an unrecognised type changes nothing but still refreshes
	/// the task bar.
	/// </summary>
	public void SetAmountGoods(byte goodsType, int totalAmount)
	{
		switch(goodsType) 
		{
		//연료
		case (byte)KMGoodsType.ENERGY: 
			Energy = totalAmount;
			break;
		//골드
		case (byte)KMGoodsType.GAMEMONEY: 
			GameMoneyGold = totalAmount;
			break;
		//보석
		case (byte)KMGoodsType.CASH: 
			CashStar = totalAmount;
			break;
		//매직포인트
		case (byte)KMGoodsType.MAGICPOINT: 
			MagicPoint = totalAmount;
			ZpEventListener.Broadcast( (KMEventIDTable.OnRefreshMagicPoint).ToString() );
			break;
		//프리미엄 포인트
		case (byte)KMGoodsType.PREMIUMPOINT: 
			PremiumPoint = totalAmount;
			break;
		}

		ZpTaskBar.TaskBar().TaskBar_RefreshUI();
	}
	public void SetCoupon(AldaRo.KMCouponItem _couponInfo)
	{
		SetCoupon( _couponInfo.ItemID, _couponInfo.Quantity );
	}
	/// <summary>
	/// Ignores a null array and applies each coupon in order; a later entry for the same type
	/// overwrites an earlier one.
	/// </summary>
	public void SetCoupon(AldaRo.KMCouponItem[] _arrayCouponInfo)
	{
		if( _arrayCouponInfo == null ) 
			return;
		
		for( int i = 0; i < _arrayCouponInfo.Length; ++i )
		{
			SetCoupon( _arrayCouponInfo[i].ItemID, _arrayCouponInfo[i].Quantity );
		}
	}
	/// <summary>
	/// Resolves an item ID to a coupon type. Non-coupon items are ignored, the type name comes from
	/// the item DB's s_Type column, ID 38000101 is forced to ENTER_GOLD_CHANNEL, and the value
	/// "noText" is skipped before the name is parsed into KMCouponType.
	/// </summary>
	public void SetCoupon(int _nID, int _nQuantity)
	{
		string	strImageKey	= (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nID, KEY_ITEMDB.s_Icon.ToString());
		
		ItemType type = ZpItemUtil.GetItemType(_nID);
		if( type != ItemType.COUPON ) {
			return;
		}

		string strType = (string)ZpGlobals.s_ScriptItemDB.GetItemDB(_nID, KEY_ITEMDB.s_Type.ToString());
		if( _nID == 38000101 ) {
			strType = "ENTER_GOLD_CHANNEL";
		}
		if( "noText" == strType ) {
			return;
		}
		KMCouponType _type = ZpUtility.ParsingStringToEnumType<KMCouponType>(strType);

		SetCoupon(_type, _nQuantity);
	}
	/// <summary>
	/// Sets the count for a coupon type, creating its entry on first use; negative values and NONE
	/// are ignored, so a count can be set to 0 but never below it.
	/// </summary>
	public void SetCoupon(KMCouponType _type, int _nValue)
	{
		if( _nValue >= 0 && _type != KMCouponType.NONE ) 
		{
			if( !m_dicCoupon.ContainsKey(_type) ) 
			{
				m_dicCoupon.Add(_type, new NmssSvInt(0));
			}
			m_dicCoupon[_type].set(_nValue);
		}
	}
	Dictionary<KMCouponType, NmssSvInt> m_dicCoupon = new Dictionary<KMCouponType, NmssSvInt>();
	
	/// <summary>
	/// An unknown type is added with 0 before it is read, so even a query grows the dictionary.
	/// </summary>
	public int GetCouponCount( KMCouponType _type )
	{
		if( !m_dicCoupon.ContainsKey(_type) ) 
		{
			m_dicCoupon.Add(_type, new NmssSvInt(0));
		}
		return m_dicCoupon[_type].get();
	}
	public bool IsHaveCoupon( KMCouponType _type )
	{
		return GetCouponCount( _type ) > 0;
	}
	
	public DateTime FlowerChargeTime
	{
		get { return m_FlowerChargeTime; }
		set { m_FlowerChargeTime = value; }
	}

	DateTime m_FlowerChargeTime;


	//## 튜토리얼 진행상황 체크하는 부분.
	public void SetTutorialStateFromPacketData(AldaRo.KMTutorialInfo[] _arrayTurorialInfo)
	{
		// Null arrays and null entries are skipped; each TutorialType number is cast directly to
		// KMTutorialType, and its IsProgressable flag is stored.
		if( _arrayTurorialInfo != null ) 
		{
			for(int i = 0; i < _arrayTurorialInfo.Length; ++i)
			{
				AldaRo.KMTutorialInfo _info = _arrayTurorialInfo[i];
				if( _info != null ) 
				{
					SetTutorialState((KMTutorialType)_info.TutorialType, _info.IsProgressable);
				}
			}
		}
	}
	/// <summary>
	/// Upserts the flag; IsAblePlayTutorial returns it as the playable answer, and
	/// IsCompleteTutorialInMainMenu treats true as not yet done.
	/// </summary>
	public void SetTutorialState(KMTutorialType _eTutorialType, bool _bEnable)
	{
		if( m_dicTutorialState.ContainsKey(_eTutorialType) ) 
		{
			m_dicTutorialState[_eTutorialType] = _bEnable;
		}
		else 
		{
			m_dicTutorialState.Add(_eTutorialType, _bEnable);
		}
	}
	Dictionary<KMTutorialType, bool> m_dicTutorialState = new Dictionary<KMTutorialType, bool>();

	/// <summary>
	/// The scene manager's switch overrides the stored state: SKIP returns false and FORCE returns
	/// true, and otherwise the stored flag decides, with tutorials that have no stored state
	/// allowed.
	/// </summary>
	public bool IsAblePlayTutorial( KMTutorialType _eTutorialType )
	{
		switch( ZpGlobals.SceneM.m_UseTutorial )
		{
			case ZpSceneManager.RMSwitch.SKIP:	return false;
			case ZpSceneManager.RMSwitch.FORCE:	return true;
			default:
			{
				if( m_dicTutorialState.ContainsKey(_eTutorialType) ) 
				{
					return m_dicTutorialState[_eTutorialType];
				}
			}
			break;
		}

		return true;
	}

	/// <summary>
	/// Complete means that none of tutorial types 1 to 5 is stored as still playable; types never
	/// received count as done, the reverse of IsAblePlayTutorial's default. SKIP reports complete
	/// and FORCE reports incomplete.
	/// </summary>
	public bool IsCompleteTutorialInMainMenu
	{
		get
		{
			switch( ZpGlobals.SceneM.m_UseTutorial )
			{
				case ZpSceneManager.RMSwitch.SKIP:	return true;
				case ZpSceneManager.RMSwitch.FORCE:	return false;
				default:
				{
					for( byte i=1; i<6; i++)
					{
						if( m_dicTutorialState.ContainsKey((KMTutorialType)i) )
						{
							KMTutorialType type = (KMTutorialType)i;
							if( m_dicTutorialState[type] == true )
							{
								return false;
							}
						}
					}
				}
				break;
			}
			
			return true;
		}
	}

	//KM CODE
	public int rioLevel
	{
		get { return m_rioLevel.get();}
		set { m_rioLevel.set(value); }
	}
	public int vanillaLevel
	{
		get { return m_vanillaLevel.get();}
		set { m_vanillaLevel.set(value); }
	}
	public int totoLevel
	{
		get { return m_totoLevel.get();}
		set { m_totoLevel.set(value); }
	}
	/// <summary>
	/// Per-character levels, all starting at 0 until the server or SetDummyData sets them.
	/// </summary>
	NmssSvInt m_rioLevel = new NmssSvInt(0);
	NmssSvInt m_vanillaLevel = new NmssSvInt(0);
	NmssSvInt m_totoLevel = new NmssSvInt(0);
	//KM CODE
	public int Exp
	{
		get { return m_Exp.get();}
		// Also mirrored into SocialUser's user info when that exists.
		set 
		{ 
			m_Exp.set(value);
			if( m_SocialUser != null && m_SocialUser.m_UserInfo != null ) {
				m_SocialUser.m_UserInfo.m_Exp = value;
			}
		}
	}

	/// <summary>
	/// Replaced with a new LeagueInfo by PlayerDataReset.
	/// </summary>
	public LeagueInfo LeagueInfos = new LeagueInfo();

	public int Level
	{
		get { return m_Level.get();}
		// Mirrored into SocialUser's user info, which is where the local ranking entry takes its
		// level from.
		set 
		{ 
			m_Level.set(value);
			if( m_SocialUser != null && m_SocialUser.m_UserInfo != null ) {
				m_SocialUser.m_UserInfo.m_Level = value;
			}
		}
	}

	public int Score
	{
		get { return m_Score.get();}
		set { m_Score.set(value); }
	}

	public int PlayCount
	{
		get { return m_PlayCount.get();}
		// Mirrored into SocialUser's total race count when the race info exists.
		set 
		{ 
			m_PlayCount.set(value);
			if( SocialUser != null && SocialUser.m_RaceInfo != null )
			{
				SocialUser.m_RaceInfo.m_TotalPlayRaceCount = value;
			}
		}
	}
	
	public bool IsFirstLogin
	{
		get { return m_IsFirstLogin.get();}
		set { m_IsFirstLogin.set(value); }
	}

	public int WinStrait
	{
		get { return m_WinStrait.get();}
		set { m_WinStrait.set(value); }
	}

	NmssSvInt m_Exp = new NmssSvInt(0);
	NmssSvInt m_Level = new NmssSvInt(0);
	NmssSvInt m_Score = new NmssSvInt(0);
	NmssSvInt m_PlayCount = new NmssSvInt(0);
	NmssSvBool m_IsFirstLogin = new NmssSvBool(true);
	NmssSvInt m_WinStrait = new NmssSvInt(0);
	//------------------------------------------------------------------------------------
	public bool isInviteEnable
	{
		get { return m_InviteEnable.get();}
		set { m_InviteEnable.set(value); }
	}
	public bool isInviteInfoEnable
	{
		get { return m_InviteInfoEnable.get();}
		set { m_InviteInfoEnable.set(value); }
	}
	public bool isCouponEnable
	{
		get { return m_CouponEnable.get();}
		set { m_CouponEnable.set(value); }
	}
	public bool isPresentEnable
	{
		get { return m_PresentEnable.get();}
		set { m_PresentEnable.set(value); }
	}
	public bool isEnergyEnable
	{
		get { return m_EnergyEnable.get();}
		set { m_EnergyEnable.set(value); }
	}	
	public bool isFavorInviteKakaoEnable
	{
		get { return m_FavorInviteKakaoEnable.get();}
		set { m_FavorInviteKakaoEnable.set(value); }
	}
	public bool isFriendTapInviteKakao
	{
		get { return m_FriendTapInviteKakao.get();}
		set { m_FriendTapInviteKakao.set(value); }
	}
	public bool isFriendTapFriendKakao
	{
		get { return m_FriendTapFriendKakao.get();}
		set { m_FriendTapFriendKakao.set(value); }
	}

	public int FriendTapFrist
	{
		get { return m_FriendTapFrist.get();}
		set { m_FriendTapFrist.set(value); }
	}
	public bool isMoveServerKakaoFriend
	{
		get { return m_MoveServerKakaoFriend.get();}
		set { m_MoveServerKakaoFriend.set(value); }
	}
	public bool isCertificationEnable
	{
		get { return m_CertificationEnable.get();}
		set { m_CertificationEnable.set(value); }
	}
	public bool isSmartPopupEnable
	{
		get { return m_SmartPopupEnable.get();}
		set { m_SmartPopupEnable.set(value); }
	}
	public long isSmartPopupOpenCount
	{
		get { return m_SmartPopupOpenCount.get();}
		set { m_SmartPopupOpenCount.set(value); }
	}
	public bool isNmsgmidEnable
	{
		get { return m_NmsgmidEnable.get();}
		set { m_NmsgmidEnable.set(value); }
	}
	public int IOSSignCode
	{
		get { return m_IOSSignCode.get();}
		set { m_IOSSignCode.set(value); }
	}
	public bool isFriendshipStarEnable
	{
		get { return m_FriendshipStarEnable.get();}
		set { m_FriendshipStarEnable.set(value); }
	}
	public bool isKakaoLinkEnable
	{
		get { return m_KakaoLinkEnable.get();}
		set { m_KakaoLinkEnable.set(value); }
	}
	public bool isFirstBuyEnable
	{
		get { return m_FirstBuyEnable.get();}
		set { m_FirstBuyEnable.set(value); }
	}
	public bool isCreateMarblePop
	{
		get { return m_CreateMarblePop.get();}
		set { m_CreateMarblePop.set(value); }
	}
	public bool isPopupMain
	{
		get { return m_PopupMain.get();}
		set { m_PopupMain.set(value); }
	}
	public bool isPopupEvent
	{
		get { return m_PopupEvent.get();}
		set { m_PopupEvent.set(value); }
	}
	public bool isPopupNotice
	{
		get { return m_PopupNotice.get();}
		set { m_PopupNotice.set(value); }
	}
	public bool isEventNextNotice
	{
		get { return m_EventNextNotice.get();}
		set { m_EventNextNotice.set(value); }
	}
	public bool isEventFriendShip
	{
		get { return m_EventFriendship.get();}
		set { m_EventFriendship.set(value); }
	}
	public bool IsFriend_invite_KakaoLink
	{
		get { return m_Friend_invite_KakaoLink.get();}
		set { m_Friend_invite_KakaoLink.set(value); }
	}
	public string Friend_invite_message
	{
		get { return m_Friend_invite_message;}
		set { m_Friend_invite_message = value; }
	}
	public bool isShopEventMark
	{
		get { return m_ShopEventMark.get(); }
		set { m_ShopEventMark.set(value); }
	}

	public bool isInviteKakaoFriend
	{
		get { return m_InviteKakaoFriend.get(); }
		set { m_InviteKakaoFriend.set(value); }
	}

	public bool isReceiveMessageKaKaoOption
	{
		get { return m_isReceiveMessageKaKaoOption.get(); }
		set { m_isReceiveMessageKaKaoOption.set(value); }
	}
	public bool isReviewMarketEnable
	{
		get { return m_ReviewMarketEnable.get(); }
		set { m_ReviewMarketEnable.set(value); }
	}
	public long TotalClanMemberLimit
	{
		get { return m_TotalClanMemberLimit.get(); }
		set { m_TotalClanMemberLimit.set(value); }
	}
	public bool isTuningEventMark
	{
		get { return m_TuningEventMark.get(); }
		set { m_TuningEventMark.set(value); }
	}
	public bool isNoticeEventMark
	{
		get { return m_NoticeEventMark.get(); }
		set { m_NoticeEventMark.set(value); }
	}
	public bool isSpecialEventMark
	{
		get { return m_SpecialEventMark.get(); }
		set { m_SpecialEventMark.set(value); }
	}
	public bool isNoticeEventButton
	{
		get { return m_NoticeEventButton.get(); }
		set { m_NoticeEventButton.set(value); }
	}
	public bool isLobbyEventButtonEnable
	{
		get { return m_LobbyEventButtonEnable.get(); }
		set { m_LobbyEventButtonEnable.set(value); }
	}
	public long NextWeeklyUpdateDate
	{
		get { return m_NextWeeklyUpdateDate.get(); }
		set { m_NextWeeklyUpdateDate.set(value); }
	}

	public int TotalInviteCount
	{
		get { return m_TotalInviteCount.get(); }
		set { m_TotalInviteCount.set(value); }
	}
	public int OneDayTotalInviteCount
	{
		get { return m_OneDayTotalInviteCount.get(); }
		set { m_OneDayTotalInviteCount.set(value); }
	}

#region 랭킹보상

	/// <summary>
	/// 이전 친구 최고 순위 - Clear
	/// </summary>
	/// <value>The previous friend high score.</value>
	public List<AldaRo.KMAppFriendInfo> PrevFriendHighScore
	{
		get { return m_PrevFriendHighScore; }
		set { m_PrevFriendHighScore = value; }
	}
	List<AldaRo.KMAppFriendInfo> m_PrevFriendHighScore = new List<AldaRo.KMAppFriendInfo>();
	
	public bool isRaceRewardDisplayed
	{
		get { return m_RaceRewardDisplayed.get();}
		set { m_RaceRewardDisplayed.set(value); }
	}
	public bool isReviewDisplayed
	{
		get { return m_ReviewDisplayed.get();}
		set { m_ReviewDisplayed.set(value); }
	}
	public int LastRank
	{
		get { return m_LastRank.get();}
		set { m_LastRank.set(value); }
	}
	NmssSvBool m_RaceRewardDisplayed = new NmssSvBool(false);
	NmssSvBool m_ReviewDisplayed = new NmssSvBool(false);
	NmssSvInt m_LastRank = new NmssSvInt(0);
	
#endregion

	/// <summary>
	/// Initial values for the flag and counter properties above; each property returns its value
	/// here until something sets it.
	/// </summary>
	NmssSvBool m_InviteEnable = new NmssSvBool(true);
	NmssSvBool m_InviteInfoEnable = new NmssSvBool(true);
	NmssSvBool m_CouponEnable = new NmssSvBool(true);
	NmssSvBool m_PresentEnable = new NmssSvBool(true);
	NmssSvBool m_EnergyEnable = new NmssSvBool(true);
	NmssSvBool m_FavorInviteKakaoEnable = new NmssSvBool(true);
	NmssSvBool m_FriendTapInviteKakao = new NmssSvBool(true);
	NmssSvBool m_FriendTapFriendKakao = new NmssSvBool(true);
	NmssSvInt m_FriendTapFrist = new NmssSvInt(0);
	NmssSvBool m_MoveServerKakaoFriend = new NmssSvBool(true);
	NmssSvBool m_CertificationEnable = new NmssSvBool(false);
	NmssSvBool m_SmartPopupEnable = new NmssSvBool(true);
	NmssSvLong m_SmartPopupOpenCount = new NmssSvLong(3);
	NmssSvBool m_NmsgmidEnable = new NmssSvBool(false);
	NmssSvInt m_IOSSignCode = new NmssSvInt(-1);
	NmssSvBool m_FriendshipStarEnable = new NmssSvBool(false);
	NmssSvBool m_KakaoLinkEnable = new NmssSvBool(false);
	NmssSvBool m_FirstBuyEnable = new NmssSvBool(false);
	NmssSvBool m_CreateMarblePop = new NmssSvBool(false);
	NmssSvBool m_PopupMain = new NmssSvBool(true);
	NmssSvBool m_PopupEvent = new NmssSvBool(true);
	NmssSvBool m_PopupNotice = new NmssSvBool(false);
	NmssSvBool m_EventNextNotice = new NmssSvBool(true);
	NmssSvBool m_EventFriendship = new NmssSvBool(false);
	NmssSvBool m_Friend_invite_KakaoLink = new NmssSvBool(false);
	string m_Friend_invite_message = string.Empty;
	NmssSvBool m_ShopEventMark = new NmssSvBool(false);
	NmssSvBool m_InviteKakaoFriend = new NmssSvBool(false);	
	NmssSvBool m_isReceiveMessageKaKaoOption = new NmssSvBool(true);
	NmssSvBool m_ReviewMarketEnable = new NmssSvBool(true);
	NmssSvLong m_TotalClanMemberLimit = new NmssSvLong(2);
	NmssSvBool m_TuningEventMark = new NmssSvBool(false);
	NmssSvBool m_NoticeEventMark = new NmssSvBool(true);
	NmssSvBool m_SpecialEventMark = new NmssSvBool(true);
	NmssSvBool m_NoticeEventButton = new NmssSvBool(true);
	NmssSvBool m_LobbyEventButtonEnable = new NmssSvBool(false);
	NmssSvLong m_NextWeeklyUpdateDate = new NmssSvLong(0);
	NmssSvInt m_TotalInviteCount = new NmssSvInt(0);
	NmssSvInt m_OneDayTotalInviteCount = new NmssSvInt(0);
	NmssSvInt m_LastWeekClanCode = new NmssSvInt(0);
	public int LastWeekClanCode
	{
		get { return m_LastWeekClanCode.get(); }
		set { m_LastWeekClanCode.set(value); }
	}
	
	NmssSvBool m_Character_Package_Button = new NmssSvBool(true);
	public bool isCharacter_Package_Button
	{
		get { return m_Character_Package_Button.get(); }
		set { m_Character_Package_Button.set(value); }
	}

	NmssSvBool m_Enable_Cash_Fixed = new NmssSvBool(true);
	public bool isEnable_Cash_Fixed
	{
		get { return m_Enable_Cash_Fixed.get(); }
		set { m_Enable_Cash_Fixed.set(value); }
	}

	NmssSvBool m_PostFull_Mark = new NmssSvBool(false);
	public bool isPostFull_Mark
	{
		get { return m_PostFull_Mark.get(); }
		set { m_PostFull_Mark.set(value); }
	}

	NmssSvBool m_IsFirstBuy = new NmssSvBool(false);
	public bool IsFirstBuy
	{
		get { return m_IsFirstBuy.get(); }
		set { m_IsFirstBuy.set(value); }
	}

	NmssSvBool m_IsDailyComplete = new NmssSvBool(false);
	public bool IsDailyComplete
	{
		get { return m_IsDailyComplete.get(); }
		set { m_IsDailyComplete.set(value); }
	}

	NmssSvBool m_EnableWinStraitDefence = new NmssSvBool(false);
	public bool EnableWinStraitDefence
	{
		get { return m_EnableWinStraitDefence.get(); }
		set { m_EnableWinStraitDefence.set(value); }
	}

	NmssSvInt m_eVIPGradeChange = new NmssSvInt(0);
	/// <summary>
	/// Stored as an int and cast back to VIPUpgrade on each read.
	/// </summary>
	public VIPUpgrade VIPGradeChange
	{
		get { return (VIPUpgrade)m_eVIPGradeChange.get(); }
		set { m_eVIPGradeChange.set((int)value); }
	}

	/// <summary>
	/// Raises the purchase count up to a cap equal to the magic-item price table's row count minus
	/// 2: with 7 rows, the count stops at 5.
	/// </summary>
	public void IncreaseBuyMagicItemCount()
	{
		int maxCount = ZpGlobals.s_ScriptCSVDataPool.IfMagicItemPriceInfo.Info_Row - 2;

		if( maxCount <= ZpGlobals.PlayerM.MagicItemCount ) return;

		MagicItemCount++;
	}

	public void InitializeBuyMagicItemCount()
	{
		MagicItemCount = 0;
	}

	NmssSvInt m_BuyMagicItemCount = new NmssSvInt(0);
	public int MagicItemCount
	{
		get { return m_BuyMagicItemCount.get(); }
		set { m_BuyMagicItemCount.set(value); }
	}

	public ZpConsumeItemsRace ConsumeRandomItem
	{
		get{ return m_ConsumeRandom; }
		set { m_ConsumeRandom = value; }
	}

	NmssSvInt m_SpeedChannelType = new NmssSvInt(0);
	public int SpeedChannelType
	{
		get { return m_SpeedChannelType.get(); }
		set { m_SpeedChannelType.set(value); }
	}

	/// <summary>
	/// Drops both random IDs and the built combination, and also resets the magic-item purchase
	/// count to 0.
	/// </summary>
	public void ClearConsumeRandomItem()
	{
		m_ConsumeRandomIDFirst = 0;
		m_ConsumeRandomIDSecond = 0;

		m_ConsumeRandom = null;

		InitializeBuyMagicItemCount();
	}

	public int GetConsumeRandomIDFirst()
	{
		return m_ConsumeRandomIDFirst;
	}

	public int GetConsumeRandomIDSecond()
	{
		return m_ConsumeRandomIDSecond;
	}

	/// <summary>
	/// Records both IDs and builds the matching ZpConsumeItemsRace through its Create factory;
	/// ClearConsumeRandomItem undoes both.
	/// </summary>
	public void SetConsumeItem_RANDOM(int InFirstID, int InSedondID)
	{
		m_ConsumeRandomIDFirst = InFirstID;
		m_ConsumeRandomIDSecond = InSedondID;

		m_ConsumeRandom = ZpConsumeItemsRace.Create(InFirstID, InSedondID);
    }

	private int m_CharacterPackgeID;
	public int CharacterPackgeID
	{
		get { return m_CharacterPackgeID; }
		set { m_CharacterPackgeID = value; }
	}

	private int m_CharacterPackgeBuyCount;
	public int CharacterPackgeBuyCount
	{
		get { return m_CharacterPackgeBuyCount;}
		set { m_CharacterPackgeBuyCount = value;}
	}
	
	public int[] ConsumableItemList
	{
		get { return m_ConsumableItemList; }
		// Copies the incoming array, so later changes by the caller do not reach the stored list;
		// the value must be non-null. The getter returns the stored array itself.
		set { m_ConsumableItemList = new int[value.Length]; 
			  value.CopyTo(m_ConsumableItemList, 0);
			}
	}
	

	public List<short> RequestInfoList
	{
		get { return m_RequestInfoList; }
		set { m_RequestInfoList = value; }
	}
	List<short> m_RequestInfoList = new List<short>();

	//--------------------------------------------------
	//### 채널 타입 
	//--------------------------------------------------
	public KMChannelType ChannelType
	{
		get { return m_ChannelType; }
		set { m_ChannelType = value; }
	}

	private int m_ConsumeRandomIDFirst;
	private int m_ConsumeRandomIDSecond;

	//소모성 아이템 최대 갯수 
	//[0] = 소모성 아이템 의 종류 미사일, 포스실드
	//[1] = 추가 아이템 미사일 , 버프
	private int[] m_ConsumableItemList;
	
	// 랜덤 소모성 아이템
	private ZpConsumeItemsRace m_ConsumeRandom;

	private KMChannelType m_ChannelType;

	private eSmartPopUpInfo m_SmartpopIndex;
	private long m_iSmartPopReadyCount;

	private CASHGUIDE m_cashguide;
	private ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB m_partGuide;
	private int[] m_trasfer_reward_id;
	private int m_trasfer_reward_star;



	protected string m_ChannelUserID;
	protected string m_ChannelToken;

	protected long m_AuthTicket;
	private uint m_LoginChannelUID;
	/// <summary>
	/// Current room, null outside one, which makes GetGameMode fall back to the offline mode.
	/// </summary>
	protected ZpRoomData m_RoomData;
	/// <summary>
	/// Slot-keyed room players, created in Awake and emptied by ClearRoom.
	/// </summary>
	protected Dictionary<int, ZpRoomPlayer> m_DictionaryRoomPlayer;

	private int[] m_arrayDailyRewardID;

	public int[] DailyRewardIDs{
		get {return m_arrayDailyRewardID;}
		set { m_arrayDailyRewardID = value;}
	}

	// 로비 게임채널 활성화 여부.
	private bool m_bLobbyGameChannelView = false;
	public bool LobbyGameChannelView
	{
		get{
			return m_bLobbyGameChannelView;
		}
		set{
			m_bLobbyGameChannelView = value;
		}
	}

	//날짜 변경 체크
	private bool m_bChageDay = false;
	public bool ChageDay{
		get {return m_bChageDay;}
		set { m_bChageDay = value;}
	}

	//미션 관련
	public Dictionary<int, AldaRo.KMItemBook>IllustrateBookList = new Dictionary<int, AldaRo.KMItemBook>();
	public Dictionary<int, AldaRo.KMMissionInfo>MissionInfoArrayData = new Dictionary<int, AldaRo.KMMissionInfo>();
	public Dictionary<int, AldaRo.KMMissionRewardInfo>MissionRewardInfoArrayData = new Dictionary<int, AldaRo.KMMissionRewardInfo>();
	
	public bool isIllustratedBookNew{
		get {return m_IllustratedBookNew.get();}
		set { m_IllustratedBookNew.set(value);}
	}
	NmssSvBool m_IllustratedBookNew = new NmssSvBool(false);
	
	public bool isMissionNew{
		get {return m_MissionNew.get();}
		set { m_MissionNew.set(value);}
	}
	NmssSvBool m_MissionNew = new NmssSvBool(false);
	
	public bool isAchivementNew{
		get {return m_AchivementNew.get();}
		set { m_AchivementNew.set(value);}
	}
	NmssSvBool m_AchivementNew = new NmssSvBool(false);

	public bool isLeagueNew{
		get {return m_isLeagueNew.get();}
		set { m_isLeagueNew.set(value);}
	}
	NmssSvBool m_isLeagueNew = new NmssSvBool(false);


	private bool m_bChageOneDayMisstionList = false;
	public bool ChageOneDayMisstionList{
		get {return m_bChageOneDayMisstionList;}
		set { m_bChageOneDayMisstionList = value;}
	}

	//### 채널 타입 
	//--------------------------------------------------
	//[ KM Code
	//--------------------------------------------------
	//### 정지 팝업 및 종료 체크
	public eSmartPopUpInfo SmartPopIndex
	{
		get { return m_SmartpopIndex; }
		set { m_SmartpopIndex = value; }
	}

	public long SmartPopReadyCount
	{
		get { return m_iSmartPopReadyCount;   }
		set { m_iSmartPopReadyCount = value; }
	}
	
	public CASHGUIDE CashGuide
	{
		get { return m_cashguide;   }
		set { m_cashguide = value; }
	}

	public ZpGarage_GarageManager_ItemTypeCategoryTab.ITEM_TYPE_CATEGORY_TAB PartsGuide
	{
		get { return m_partGuide;   }
		set { m_partGuide = value; }
	}

	//------------------------------------------------------------------------------------
	//[ 갯차차 미리보기 시스템 구현
	//------------------------------------------------------------------------------------

	//고난도 가챠 미션 관련
	private NmssSvInt m_BonusGachaGagePoint = new NmssSvInt(0);
	public int BonusGachaGagePoint
	{
		get { return m_BonusGachaGagePoint.get(); }
		set { m_BonusGachaGagePoint.set(value); }
	}
	
	private NmssSvInt m_BonusGachaPoint1LvCount = new NmssSvInt(0);
	public int BonusGachaPoint1LvCount
	{
		get { return m_BonusGachaPoint1LvCount.get(); }
		set { m_BonusGachaPoint1LvCount.set(value); }
	}

	private NmssSvInt m_BonusGachaPoint2LvCount = new NmssSvInt(0);
	public int BonusGachaPoint2LvCount
	{
		get { return m_BonusGachaPoint2LvCount.get(); }
		set { m_BonusGachaPoint2LvCount.set(value); }
	}


	private NmssSvInt m_BonusGachaPoint3LvCount = new NmssSvInt(0);
	public int BonusGachaPoint3LvCount
	{
		get { return m_BonusGachaPoint3LvCount.get(); }
		set { m_BonusGachaPoint3LvCount.set(value); }
	}
	//------------------------------------------------------------------------------------
	//] KM Code
	//------------------------------------------------------------------------------------

	//------------------------------------------------------------------------------------
	// 이미지 이전 관련 정보
	//------------------------------------------------------------------------------------
	public int[] trasfer_reward
	{
		get { return m_trasfer_reward_id; }
		set { m_trasfer_reward_id = value; }
	}
	
	public int trasfer_reward_star
	{
		get { return m_trasfer_reward_star; }
		set { m_trasfer_reward_star = value; }
	}

	private ZpPushData m_pushData;
	public ZpPushData PushData
	{
		// Created on first read, so after PlayerDataReset sets it to null, the next reader gets a
		// fresh ZpPushData.
		get {
			if( m_pushData == null ) m_pushData = new ZpPushData();
			return m_pushData;
		}
	}

	private AldaRo.KMFixedChargeData m_cashfixed = null;
	
	public AldaRo.KMFixedChargeData CashFixed
	{
		get { return m_cashfixed; }
		set { m_cashfixed = value; }
	}
	
	
	
	private DateTime m_EndEventTicks;
	public DateTime PlayEventEndTicks
	{
		get { return m_EndEventTicks; }
		set { m_EndEventTicks = value; }
	}

	
	private List<AldaRo.KMGuerrillaEventInfo> m_PlayEventInfo = new List<AldaRo.KMGuerrillaEventInfo>();
	public List<AldaRo.KMGuerrillaEventInfo> PlayEventInfo
	{
		get { return m_PlayEventInfo; }
		set { m_PlayEventInfo = value;}
	}

	private List<AldaRo.KMGuerrillaData> m_UserPlayEventInfo = new List<AldaRo.KMGuerrillaData>();
	public List<AldaRo.KMGuerrillaData> UserPlayEventInfo
	{
		get { return m_UserPlayEventInfo; }
		set { m_UserPlayEventInfo = value;}
	}
	
	/// <summary>
	/// True when any event definition in PlayEventInfo matches any user record in UserPlayEventInfo
	/// on type and action, with the definition's Condition equal to the record's Value. It reads
	/// both lists through ZpGlobals.PlayerM rather than this instance.
	/// </summary>
	public bool IsExistEndPlayEvent()
	{
		if( ZpGlobals.PlayerM.PlayEventInfo != null && ZpGlobals.PlayerM.UserPlayEventInfo != null)
		{
			for (int i=0; i<ZpGlobals.PlayerM.PlayEventInfo.Count; i++)
			{
				for (int j=0; j<ZpGlobals.PlayerM.UserPlayEventInfo.Count; j++)
				{
					AldaRo.KMGuerrillaEventInfo infoType = ZpGlobals.PlayerM.PlayEventInfo[i];
					AldaRo.KMGuerrillaData infoDataEvent = ZpGlobals.PlayerM.UserPlayEventInfo[j];
					if( infoType.Type == infoDataEvent.Type && infoType.Action == infoDataEvent.Action && infoType.Condition == infoDataEvent.Value) 
					{
						return true;
					}
				}
			}
		}
		return false;
	}

	private bool m_UserPlayEventView = false;
	public bool UserPlayEventView
	{
		get { return m_UserPlayEventView; }
		set { m_UserPlayEventView = value;}
	}

	private bool m_PlayEventCompulsionEnd = false;
	public bool PlayEventCompulsionEnd
	{
		get { return m_PlayEventCompulsionEnd; }
		set { m_PlayEventCompulsionEnd = value;}
	}


	private bool m_CharacterSkillLockView = false;
	public bool CharacterSkillLockView
	{
		get { return m_CharacterSkillLockView; }
		set { m_CharacterSkillLockView = value;}
	}
	
	// 랭킹 변경 체크 팝업 출력 여부
	private bool m_ShowRankingChangePopupView = false;
	public bool ShowRankingChangePopupView
	{
		get { return m_ShowRankingChangePopupView; }
		set { m_ShowRankingChangePopupView = value;}
	}

	//리그 궈한 제약 및 상태 값 체크
	private bool m_LeagueChangeView = false;
	public bool LeagueChangeView
	{
		get{
			return m_LeagueChangeView;
		}
		set{
			m_LeagueChangeView = value;
		}
	}

	private bool m_newPostNoti = false;
	public bool NewPostNoti
	{
		get{
			return m_newPostNoti;
		}
		set{
			m_newPostNoti = value;
		}
	}

	/// <summary>
	/// Merges package records by SerialNumber cast to PurchaseType: an unseen type stores the
	/// incoming record itself, while a known type takes only its PurchaseCount and keeps its other
	/// fields. A null array changes nothing.
	/// </summary>
	public void UpdatePackageItemInfo(AldaRo.KMMonthlyPackageInfo[] _arrPackageItemInfo)
	{
		if( _arrPackageItemInfo == null )
			return;

		for(int i = 0; i < _arrPackageItemInfo.Length; ++i)
		{
			AldaRo.KMMonthlyPackageInfo packageItem = null;
			AldaRo.KMMonthlyPackageInfo newInfo = _arrPackageItemInfo[i];
			if( !TryGetPackageItem((AldaRo.PurchaseType)newInfo.SerialNumber, out packageItem) )
			{
				mDict_PackageItem[(AldaRo.PurchaseType)newInfo.SerialNumber] = newInfo;
			}
			else
			{
				packageItem.PurchaseCount = newInfo.PurchaseCount;
			}
		}
	}

	/// <summary>
	/// Plain lookup; a missing type returns false and a null record.
	/// </summary>
	public bool TryGetPackageItem(AldaRo.PurchaseType _PurchaseType, out AldaRo.KMMonthlyPackageInfo _PackageItem)
	{
		return mDict_PackageItem.TryGetValue(_PurchaseType, out _PackageItem);
	}

	private List<GarageEnhanceSale> m_Garage_Enhance_Sale = new List<GarageEnhanceSale>();
	public List<GarageEnhanceSale> Garage_Enhance_Sale
	{
		get { return m_Garage_Enhance_Sale; }
		set { m_Garage_Enhance_Sale = value; }
	}

	/// <summary>
	/// Reward settings for an event race; the constructor starts the four _MP values at 10 and the
	/// mode at STANDALONE, and leaves m_EndDate at 0.
	/// </summary>
	public class EventReward
	{
		public long		m_SeqID;
		public int 		m_TrackID;
		public SolleNixMode 	m_Mode;
		public int		m_Exp_MP;
		public int		m_Point_MP;
		public int		m_Gold_MP;
		public int		m_Magic_MP;
		public long		m_EndDate;
		
		public EventReward()
		{
			m_SeqID = 0;
			m_TrackID = 0;
			m_Mode = SolleNixMode.STANDALONE;
			m_Exp_MP = 10;
			m_Point_MP = 10;
			m_Gold_MP = 10;
			m_Magic_MP = 10;			
		}
	};



	//########################################
	//## 래쓰 친구 프로필 정보 체크하기
	//########################################
	public class FriendProfileInfo
	{
		public long uID;
		public string m_UserPlayerID;
		public string m_strPlatformID;

		public string strNickName;
		public string strProfileImgURL;
		public int nProfileImgIndex;
		public int nLevel;
		public VIP_GRADE eVIPGrade;
		/// <summary>
		/// Source for GetAccessState: -1 means in a game, 0 means logged in, and any other value
		/// means logged out.
		/// </summary>
		private long logoutTicks;
		/// <summary>
		/// Copied from the server's refresh time by SetInfo and overwritten by the
		/// Update...SendEnableEnergyTime methods; ZpUtility.CheckSendEnergyTime judges it.
		/// </summary>
		public long sendEnergyRefreshTime;
		/// <summary>
		/// SetInfo does not touch this flag, so it survives list refreshes; the constructor starts
		/// it at false.
		/// </summary>
		public bool bRequestedFavor;
		public bool bReceiveMessage;
		public bool bGameFriend;

		private bool bSeasonOne =false;
		public bool SeasonOne
		{
			get { return bSeasonOne; }
			set { bSeasonOne = value; }
		}

		public FriendProfileInfo()
		{
		}
		public FriendProfileInfo( AldaRo.KMSocialProfile _info, bool _bGameFriend, bool _bSetDecrypt = true )
		{
			SetInfo( _info, _bGameFriend, _bSetDecrypt);
			bRequestedFavor = false;
		}
		public long GetLogoutTicks {
			get { return logoutTicks; }
		}
		/// <summary>
		/// Copies a server profile into this entry and resets SeasonOne. Decryption of the platform
		/// ID is always attempted, and if it throws, the error is logged and the old value kept.
		/// The image URL is decrypted only when _bSetDecrypt is set and the URL is non-empty, and
		/// is copied raw otherwise; a failed decryption likewise keeps the old URL.
		/// </summary>
		public void SetInfo( AldaRo.KMSocialProfile _info, bool _bGameFriend, bool _bSetDecrypt = true )
		{
			uID = _info.UserUID;
			bSeasonOne = false;
			strNickName = _info.name;
			nProfileImgIndex = _info.profileImgIndex;
			nLevel = _info.level;
			eVIPGrade = (VIP_GRADE)_info.VIPGrade;
			logoutTicks = _info.logoutTicks;
			sendEnergyRefreshTime = _info.TimeToSendRefreshFatigueGoods;
			bReceiveMessage = _info.KakaoMsgOption;
			bGameFriend = _bGameFriend;

			try {
				m_strPlatformID = NorlaNix.ACECryptor.Decrypt( _info.PlatformID, "0123456789abcdef" );
			} catch (System.Exception e) {
				UnityEngine.Debug.LogError( e.Message );
				UnityEngine.Debug.LogError( e.StackTrace );
			}

			if( _bSetDecrypt && !string.IsNullOrEmpty(_info.profileImgURL) ) 
			{
				try {
					strProfileImgURL = NorlaNix.ACECryptor.Decrypt( _info.profileImgURL, "0123456789abcdef" );
				} catch (System.Exception e) {
					UnityEngine.Debug.LogError( e.Message );
					UnityEngine.Debug.LogError( e.StackTrace );
				}
			}
			else 
			{
				strProfileImgURL = _info.profileImgURL;
			}
		}
		public eFriendAccessState GetAccessState()
		{
			switch( logoutTicks )
			{
			case -1:
				return eFriendAccessState.GAME_PLAYING;
			case 0:
				return eFriendAccessState.LOGIN;
			default:
				return eFriendAccessState.LOGOUT;
			}
		}
		/// <summary>
		/// Relies on the enum order: any state whose value does not exceed LOGIN counts as logged
		/// in.
		/// </summary>
		public bool IsLogin()
		{
			return GetAccessState() <= eFriendAccessState.LOGIN;
		}
		public bool IsGamePlaying()
		{
			return ( GetAccessState() == eFriendAccessState.GAME_PLAYING );
		}
		/// <summary>
		/// Only a friend who is logged in and not in a game can be invited.
		/// </summary>
		public bool IsEnableInviteGameRoom()
		{
			return ( GetAccessState() == eFriendAccessState.LOGIN );
		}
		/// <summary>
		/// Requires the friend's own receive flag. When the player manager exists, the matching app
		/// friend must also not have blocked messages, so a friend missing from the app list gives
		/// false.
		/// </summary>
		public bool IsReceiveSocialMessage()
		{
			if( bReceiveMessage ) 
			{
				if( ZpGlobals.PlayerManagerIsNull() ){
					return true;
				}
				else 
				{
					return ZpGlobals.PlayerM.IsReceiveMessage(m_strPlatformID);
				}
			}
			return false;
		}
	}
	//########################################
	//########################################





	//########################################
	//## 래쓰 소셜 유저 정보 체크하기
	#region USER INFO
	public class ZpSocialUser
	{
		/// <summary>
		/// Default construction goes through the null-packet path, so every section object exists
		/// and starts empty.
		/// </summary>
		public ZpSocialUser()
		{
			setSocialUserWithPacket(null);			
		}

		public ZpSocialUser( AldaRo.KMSocialInfo _SocialInfo )
		{
			setSocialUserWithPacket(_SocialInfo);
		}

		public SocialUserInfo m_UserInfo;
		public FriendState m_FriendState;
		public SocialProfileInfo m_ProfileInfo;
		public SocialRankingInfo m_RankingInfo;
		public SocialEquipInfo m_EquipInfo;
		public SocialRaceInfo m_RaceInfo;

		/// <summary>
		/// Rebuilds every section from the packet, or from empty defaults when it is null; the
		/// section objects are replaced rather than updated, so references taken earlier keep the
		/// old data.
		/// </summary>
		public void setSocialUserWithPacket( AldaRo.KMSocialInfo _SocialInfo )
		{
			if(_SocialInfo != null)
			{
				m_UserInfo = new SocialUserInfo( _SocialInfo );
				m_FriendState = (FriendState)_SocialInfo.FriendState;
				m_ProfileInfo = new SocialProfileInfo( _SocialInfo );
				m_RankingInfo = new SocialRankingInfo( _SocialInfo );
				m_EquipInfo = new SocialEquipInfo( _SocialInfo );
				m_RaceInfo = new SocialRaceInfo( _SocialInfo );
			}
			else 
			{
				m_UserInfo = new SocialUserInfo();
				m_FriendState = FriendState.NONE;
				m_ProfileInfo = new SocialProfileInfo();
				m_RankingInfo = new SocialRankingInfo();
				m_EquipInfo = new SocialEquipInfo();
				m_RaceInfo = new SocialRaceInfo();
			}
		}
	}

	/// <summary>
	/// User section of a social packet; constructors given null leave every field at its default.
	/// </summary>
	public class SocialUserInfo
	{
		public long m_UserUID;
		public string m_UserPlayerID;
		public string m_UserPlatformID;
		public string m_NickName;
		public int m_Level;
		public int m_Exp;
		
		public tagUserVIPInfo m_VIPInfo;
		public tagUserVIPInfo m_VIPPrevInfo;

		public struct tagUserVIPInfo
		{
			public VIP_GRADE m_VipGrade;
			public int m_VipPoint;
			
			public tagUserVIPInfo( VIP_GRADE _eGrade, int _nPoint )
			{
				m_VipGrade = _eGrade;
				m_VipPoint = _nPoint;
			}
			
			/// <summary>
			/// A null packet gives VIP_None with 0 points.
			/// </summary>
			public tagUserVIPInfo(PacketNtVIPInfo _Info)
			{
				if(_Info != null) {
					m_VipGrade = (VIP_GRADE)_Info.VIPGrade;
					m_VipPoint = (int)_Info.VIPPoint;
				}
				else {
					m_VipGrade = VIP_GRADE.VIP_None;
					m_VipPoint = 0;
				}
			}
		}
		
		public int m_TotalGainGameMoneyGold;
		public int m_TotalUseCashStar;
		public int m_TotalPrimeiumPoint;
		public long m_LoginTick;
		public long m_LogoutTick;
		public bool m_IsAcceptFriendRequest;
		public SocialUserInfo()
		{}
		public SocialUserInfo( AldaRo.KMSocialInfo _SocialInfo )
		{
			if( _SocialInfo == null ) 
				return;
			
			SetUserInfo(_SocialInfo.SocialUserInfo);
		}
		public SocialUserInfo( AldaRo.KMSocialUserInfo _UserInfo )
		{
			if( _UserInfo == null ) 
				return;
			
			SetUserInfo(_UserInfo);
		}
		
		/// <summary>
		/// Encrypts the stored plain platform ID with ACECryptor on every read.
		/// </summary>
		public string GetUserPlatformID
		{
			get
			{
				return NorlaNix.ACECryptor.Encrypt( m_UserPlatformID, "0123456789abcdef" );
			}
		}

		/// <summary>
		/// Copies the server user fields; the player and platform IDs come from ZpConst rather than
		/// the packet, so every user info built this way carries the same IDs whatever packet it
		/// came from.
		/// </summary>
		public void SetUserInfo( AldaRo.KMSocialUserInfo _UserInfo )
		{						
			m_UserUID = _UserInfo.UserUID;
			m_NickName = _UserInfo.Name;
			m_Level = _UserInfo.Level;
			m_Exp = _UserInfo.ExpPoint;
			m_TotalGainGameMoneyGold = _UserInfo.TotalGainSilver;
			m_TotalUseCashStar = _UserInfo.TotalUseGold;
			m_LoginTick = _UserInfo.LoginTicks;
			m_LogoutTick = _UserInfo.LogoutTicks;
			m_IsAcceptFriendRequest = _UserInfo.FriendRequest;
			
			m_VIPInfo = new SocialUserInfo.tagUserVIPInfo( (VIP_GRADE)_UserInfo.VipGrade, (int)_UserInfo.VIPPoint );

			m_UserPlayerID = ZpConst.PLAYER_ID;
			m_UserPlatformID = ZpConst.SOCIAL_ID;
		}
	};
	
	/// <summary>
	/// Profile section of a social packet; the image URL is kept in decrypted form when decryption
	/// succeeds.
	/// </summary>
	public class SocialProfileInfo
	{
		public int m_ProfileIndex;
		public string m_ProfileURL;
		
		//유저 상태메세지 - Race Lobby
		public string m_NoticeMsg;
		
		public SocialProfileInfo()
		{}
		public SocialProfileInfo( AldaRo.KMSocialInfo _SocialInfo )
		{
			if( _SocialInfo == null ) 
				return;
			
			SetProfileInfo(_SocialInfo.SocialProfileInfo);
		}
		public SocialProfileInfo( AldaRo.KMSocialProfileInfo _ProfileInfo )
		{
			if( _ProfileInfo == null ) 
				return;
			
			SetProfileInfo(_ProfileInfo);
		}
		
		/// <summary>
		/// Stores the raw URL first and then replaces it with the decrypted form; a decryption
		/// exception is swallowed, so the raw value stays.
		/// </summary>
		public void SetProfileInfo( AldaRo.KMSocialProfileInfo _ProfileInfo )
		{				
			m_ProfileIndex = _ProfileInfo.ProfileImgIndex;
			m_ProfileURL = _ProfileInfo.ProfileImgURL;
			m_NoticeMsg = _ProfileInfo.Notice;
			
			try {
				m_ProfileURL = NorlaNix.ACECryptor.Decrypt( _ProfileInfo.ProfileImgURL, "0123456789abcdef" );
			} catch(System.Exception) {
			}
		}
	};
	
	/// <summary>
	/// High and current score from the ranking section of a social packet.
	/// </summary>
	public class SocialRankingInfo
	{
		public int m_HighScore;
		public int m_CurrentScore;
		
		public SocialRankingInfo()
		{}
		public SocialRankingInfo( AldaRo.KMSocialInfo _SocialInfo )
		{
			if( _SocialInfo == null ) 
				return;
			
			SetRankingInfo(_SocialInfo.SocialRankInfo);
		}
		public SocialRankingInfo( AldaRo.KMSocialRankInfo _RankingInfo )
		{
			if( _RankingInfo == null ) 
				return;
			
			SetRankingInfo(_RankingInfo);
		}
		
		public void SetRankingInfo( AldaRo.KMSocialRankInfo _RankingInfo )
		{				
			m_HighScore = _RankingInfo.HighScore;
			m_CurrentScore = _RankingInfo.CurrentScore;
		}
	};
	
	/// <summary>
	/// Equipped character, car parts with their upgrade levels, paint and skill level from a social
	/// packet.
	/// </summary>
	public class SocialEquipInfo
	{
		public int m_CharacterID;
		
		public int m_CarBodyItemID;
		public int m_CarBodyLevel;
		public int m_CarSpoilerItemID;
		public int m_CarSpoilerLevel;
		public int m_CarWheelItemID;
		public int m_CarWheelLevel;
		
		public int m_PaintID;
		
		//캐릭터 스킬 레벨
		public int m_CharacterSkillLevel;
		
		public SocialEquipInfo()
		{}
		public SocialEquipInfo( AldaRo.KMSocialInfo _SocialInfo )
		{
			if( _SocialInfo == null ) 
				return;
			
			SetEquipInfo(_SocialInfo.SocialEquipInfo);
		}
		public SocialEquipInfo( AldaRo.KMSocialEquipInfo _EquipInfo )
		{
			if( _EquipInfo == null ) 
				return;
			
			SetEquipInfo(_EquipInfo);
		}
		
		public void SetEquipInfo( AldaRo.KMSocialEquipInfo _EquipInfo )
		{				
			m_CharacterID = _EquipInfo.CharacterID;
			
			m_CarBodyItemID = _EquipInfo.CarBodyItemID;
			m_CarBodyLevel = _EquipInfo.CarBodyUpgradeLevel;
			m_CarSpoilerItemID = _EquipInfo.CarSpoilerItemID;
			m_CarSpoilerLevel = _EquipInfo.CarSpoilerUpgradeLevel;
			m_CarWheelItemID = _EquipInfo.CarWheelItemID;
			m_CarWheelLevel = _EquipInfo.CarWheelUpgradeLevel;
			
			m_PaintID = _EquipInfo.PaintID;

			m_CharacterSkillLevel = _EquipInfo.MasteryLevel;
		}
	};
	
	/// <summary>
	/// Race counts from a social packet; the PlayCount setter keeps m_TotalPlayRaceCount in step
	/// for the local user.
	/// </summary>
	public class SocialRaceInfo
	{
		public int m_TotalPlayRaceCount;
		public int m_ItemRaceCount;
		public int m_SpeedRaceCount;
		public int m_WinCount;
		
		public SocialRaceInfo()
		{}
		public SocialRaceInfo( AldaRo.KMSocialInfo _SocialInfo )
		{
			if( _SocialInfo == null ) 
				return;
			
			SetRaceInfo(_SocialInfo.SocialRaceInfo);
		}
		public SocialRaceInfo( AldaRo.KMSocialRaceInfo _RaceInfo )
		{
			if( _RaceInfo == null ) 
				return;
			
			SetRaceInfo(_RaceInfo);
		}
		
		public void SetRaceInfo( AldaRo.KMSocialRaceInfo _RaceInfo )
		{				
			m_TotalPlayRaceCount = _RaceInfo.PlayCount;
			m_ItemRaceCount = _RaceInfo.ItemModeCount;
			m_SpeedRaceCount = _RaceInfo.SpeedModeCount;
			m_WinCount = _RaceInfo.WinCount;
		}
	};
	#endregion
	//########################################
	//########################################


	public class SocialFriendInfo
	{
		public string m_strPlatformID;
		public string m_strAccessToken;
		public string m_strNickName;
		public string m_strProfileImgURL;
		public string m_strHashUserKey;
		/// <summary>
		/// IsReceiveMessage returns false for a friend with this flag set.
		/// </summary>
		public bool m_bMessageBlock;
	};

	/// <summary>
	/// League class and tier for each of the two forms, item and speed, each held in an NmssSvInt
	/// wrapper.
	/// </summary>
	public class LeagueInfo
	{
		private NmssSvInt m_LItemClass = new NmssSvInt(0);
		private NmssSvInt m_LSpeedClass = new NmssSvInt(0);
		private NmssSvInt m_LItemTier = new NmssSvInt(0);
		private NmssSvInt m_LSpeedTier = new NmssSvInt(0);

		#region get/set
		public int LItemClass
		{
			get { return m_LItemClass.get();}
			set { m_LItemClass.set(value); }
		}
		public int LSpeedClass
		{
			get { return m_LSpeedClass.get();}
			set { m_LSpeedClass.set(value); }
		}
		public int LItemTier
		{
			get { return m_LItemTier.get();}
			set { m_LItemTier.set(value); }
		}
		public int LSpeedTier
		{
			get { return m_LSpeedTier.get();}
			set { m_LSpeedTier.set(value); }
		}
		#endregion

		#region func
		/// <summary>
		/// Maps the mode-select form to its class; any other form logs an error and returns
		/// 9999999.
		/// </summary>
		public int GetGameModeClass(ZpGameModeSelect.eGameForm Form)
		{
			switch (Form)
			{
				case ZpGameModeSelect.eGameForm.ITEM:
					return LItemClass;
				case ZpGameModeSelect.eGameForm.SPEED:
					return LSpeedClass;
				default:
					Debug.LogError("GameMode Select ERROR!!!");
					return 9999999;
			}
		}

		/// <summary>
		/// Same mapping for league game modes: only LEAGUE_ITEM and LEAGUE_SPEED are mapped, and
		/// others log an error and return 9999999.
		/// </summary>
		public int GetGameModeClass(SolleNixMode Form)
		{
			switch (Form)
			{
				case SolleNixMode.LEAGUE_ITEM:
					return LItemClass;
				case SolleNixMode.LEAGUE_SPEED:
					return LSpeedClass;
				default:
					Debug.LogError("GameMode Select ERROR!!!");
					return 9999999;
			}
		}

		/// <summary>
		/// Tier for the league game mode, with the same 9999999 result for unmapped modes.
		/// </summary>
		public int GetGameModeTier(SolleNixMode Form)
		{
			switch (Form)
			{
				case SolleNixMode.LEAGUE_ITEM:
					return LItemTier;
				case SolleNixMode.LEAGUE_SPEED:
					return LSpeedTier;
				default:
					Debug.LogError("GameMode Select ERROR!!!");
					return 9999999;
			}
		}

		/// <summary>
		/// Smaller of the two classes; when they are equal, the item class is returned.
		/// </summary>
		public int GetMinClass()
		{
			return ((LItemClass <= LSpeedClass) ? LItemClass : LSpeedClass);
		}
		public int GetMaxClass()
		{
			return ((LItemClass >= LSpeedClass) ? LItemClass : LSpeedClass);
		}

		/// <summary>
		/// Tier of the form with the higher class; when the classes are equal, the smaller tier is
		/// taken, counting a tier of 0 as 5. For example, both at class 2 with item tier 0 and
		/// speed tier 3 gives min(5, 3) = 3, while item class 3 over speed class 2 gives the item
		/// tier.
		/// </summary>
		public int GetMaxTier()
		{
			if (LItemClass == LSpeedClass)
			{
				return ((((LItemTier == 0) ? 5 : LItemTier) <= ((LSpeedTier == 0) ? 5 : LSpeedTier)) ? ((LItemTier == 0) ? 5 : LItemTier) : ((LSpeedTier == 0) ? 5 : LSpeedTier));
			}
			else if (LItemClass > LSpeedClass)
			{
				return LItemTier;
			}
			else if (LItemClass <= LSpeedClass)
			{
				return LSpeedTier;
			}
			return 0;
		}
		#endregion
	}

}
