// Stand-in for the game's server: the player within one run, shared by all the server's
// connections. It starts as the player data file gives it (Player.json and the data files laid
// over it, PlayerData.cs) and changes as each request asks (Responder.cs): the balances, the
// inventory's items (paints too) and elements, the gacha gauge, the tickets and coupons, the posts,
// the friends and requests and the option to take requests, the energy sent, the favours asked of
// the player, the nickname, the VIP grade, the league, the item ranking, the VIP shop's sales, the
// win streak, the exp and record, the profile photo, the career's stages and daily plays, the time
// attack's best time on each track, the tutorials done, the notices told. A reply that carries a
// part of the player (Apply) carries it as it stands now, the player's own profile and social info
// too; nothing is kept between runs.
// A change that another request makes joins here: the part it changes, read once from the file.
using System;
using System.Collections.Generic;
using System.Reflection;
using AldaRo;

namespace GameServer
{
	public sealed class PlayerRun
	{
		// Each goods' balance, by the user info's field that holds it.
		private static readonly Dictionary<KMGoodsType, string> BALANCES = new Dictionary<KMGoodsType, string>
		{
			{ KMGoodsType.ENERGY, "energy" }, { KMGoodsType.GAMEMONEY, "silver" }, { KMGoodsType.CASH, "gold" },
			{ KMGoodsType.MAGICPOINT, "magicPoint" }, { KMGoodsType.PREMIUMPOINT, "PremiumPoint" },
		};

		public readonly PlayerData Data;
		// When the run started, which the posts' and the favours' times count from.
		public readonly DateTime Started = DateTime.Now;
		public readonly KMUserInfo User;
		// Each tutorial's state, as the user info tells it (one done is not progressable).
		public readonly List<KMTutorialInfo> Tutorials;
		public readonly List<KMUserItem> Items;
		// The elements and recipes.
		public readonly List<KMProductItem> Products;
		public readonly List<KMPost> Posts;
		public readonly List<KMSocialProfile> Friends;
		// The requests received and those the player sent.
		public readonly List<KMSocialProfile> Received;
		public readonly List<KMSocialProfile> Sent;
		public readonly List<KMRecommendPlayerInfo> Recommended;
		public string Nickname;
		// The profile photo chosen (its index and URL), the data's until one is.
		public readonly KMSocialProfileInfo Photo;
		public readonly PacketCsRsGachaGuagePoint Gauge;
		// The gold channel's tickets (the coupon that PacketCSNtUpdateCouponQuantity names).
		public int Tickets;
		// The other coupons held (a race reward's second pick, ...).
		public readonly List<KMCouponItem> Coupons;
		// The career stages opened, with the goals completed, and the daily stages' plays left.
		public readonly List<KMCareerStageInfo> Stages;
		public readonly List<KMDailyStageInfo> DailyStages;
		// The friends who asked the player for a favour, and those the player asked.
		public readonly List<KMCareerFriendProfileInfo> FavorAsks;
		public readonly List<long> FavorAsked = new List<long>();
		// The next time each friend (by uid) can be sent energy.
		public readonly Dictionary<long, long> EnergySent = new Dictionary<long, long>();
		public byte VipGrade;
		public float VipPoint;
		public readonly PacketCSRsMyLeagueInfo League;
		public readonly PacketCSRsSocialItemRaceRank ItemRank;
		// The VIP shop's sales (a bought one is blind) and their next free refresh.
		public VIPSaleItem[] VipSales;
		public long VipRefreshTime;
		// The local player's winning streak, which each room's slot starts with.
		public byte WinStreak;
		// Whether the player takes friend requests (the request tab's option).
		public bool TakesRequests;
		// The races run in each kind of mode (item, speed), as the player's profile counts them.
		public readonly KMSocialRaceInfo Races;
		// The player's best time attack time on each track (by its id).
		public readonly Dictionary<int, float> BestTimes = new Dictionary<int, float>();
		// The notices told, whether the account asked to be restored, and whether the friend's
		// room invitation was told (Notices.cs).
		public readonly HashSet<C2SPacketEnum> Told = new HashSet<C2SPacketEnum>();
		public bool Restored;
		public bool Invited;
		private long m_lastItemUid;

		public PlayerRun(PlayerData data)
		{
			Data = data;
			User = data.Read<PacketCSRsUserInfo>().userInfo ?? new KMUserInfo();
			Tutorials = new List<KMTutorialInfo>(data.Read<PacketCSRsUserInfo>().TutorialInfo ?? new KMTutorialInfo[0]);
			Items = new List<KMUserItem>(data.Read<PacketCSNtUserGeneralItem>().items ?? new KMUserItem[0]);
			Products = new List<KMProductItem>(data.Read<PacketCSNtUserProductItem>().productItems ?? new KMProductItem[0]);
			Posts = new List<KMPost>(data.Read<PacketCSRsLoadPostBox>().posts ?? new KMPost[0]);
			// The data gives a post's tickTime (when the post box deletes it) in ticks from the run's start.
			foreach (KMPost post in Posts)
				post.tickTime += Started.Ticks;
			Friends = new List<KMSocialProfile>(data.Read<PacketCSRsFriendList>().socialInfoList ?? new KMSocialProfile[0]);
			Received = new List<KMSocialProfile>(data.Read<PacketCSRsFriendRequestList>().socialInfoList ?? new KMSocialProfile[0]);
			Sent = new List<KMSocialProfile>(data.Read<PacketCSRsFriendResponseList>().socialInfoList ?? new KMSocialProfile[0]);
			Recommended = new List<KMRecommendPlayerInfo>(data.Read<PacketCSRsRecommendFriendList>().RecommendFriendArray ?? new KMRecommendPlayerInfo[0]);
			KMSocialInfo social = data.Read<PacketCSRsUserSocialInfo>().socialInfo;
			Nickname = social != null && social.SocialUserInfo != null ? social.SocialUserInfo.Name : null;
			Photo = social != null && social.SocialProfileInfo != null ? social.SocialProfileInfo : new KMSocialProfileInfo();
			Gauge = data.Read<PacketCsRsGachaGuagePoint>();
			KMCouponItem tickets = data.Read<PacketCSNtUpdateCouponQuantity>().couponItem;
			Tickets = tickets != null ? tickets.Quantity : 0;
			Coupons = new List<KMCouponItem>(data.Read<PacketCSNtUserCouponItem>().couponItems ?? new KMCouponItem[0]);
			PacketCSRsCareerEpisodeMap map = data.Read<PacketCSRsCareerEpisodeMap>();
			Stages = new List<KMCareerStageInfo>(map.stageInfo ?? new KMCareerStageInfo[0]);
			DailyStages = new List<KMDailyStageInfo>(map.DailyStageList ?? new KMDailyStageInfo[0]);
			FavorAsks = new List<KMCareerFriendProfileInfo>(data.Read<PacketCSRsCareerFavorAskList>().FriendsProfileArray ?? new KMCareerFriendProfileInfo[0]);
			VipGrade = social != null && social.SocialUserInfo != null ? social.SocialUserInfo.VipGrade : (byte)0;
			VipPoint = social != null && social.SocialUserInfo != null ? social.SocialUserInfo.VIPPoint : 0;
			TakesRequests = social != null && social.SocialUserInfo != null && social.SocialUserInfo.FriendRequest;
			Races = social != null && social.SocialRaceInfo != null ? social.SocialRaceInfo : new KMSocialRaceInfo();
			League = data.Read<PacketCSRsMyLeagueInfo>();
			ItemRank = data.Read<PacketCSRsSocialItemRaceRank>();
			PacketCSRsGameRoomInfo room = data.Read<PacketCSRsGameRoomInfo>();
			KMPlayerInfo local = Array.Find(room.arrPlayerInfo ?? new KMPlayerInfo[0], player => player.slotId == room.byMySlotID);
			WinStreak = local != null ? local.winningStreak : (byte)0;
			m_lastItemUid = data.LastItemUid();
		}

		/// <summary>Sets on the packet the parts of the player that it carries, as they stand.</summary>
		public void Apply(object packet)
		{
			if (packet is PacketCSRsUserInfo)
			{
				((PacketCSRsUserInfo)packet).userInfo = User;
				((PacketCSRsUserInfo)packet).TutorialInfo = Tutorials.ToArray();
				((PacketCSRsUserInfo)packet).ItemMode = League.ItemLeagueInfo;
				((PacketCSRsUserInfo)packet).SpeedMode = League.SpeedLeagueInfo;
			}
			else if (packet is PacketCSNtUserGeneralItem)
				((PacketCSNtUserGeneralItem)packet).items = Items.ToArray();
			else if (packet is PacketCSNtUserProductItem)
				((PacketCSNtUserProductItem)packet).productItems = Products.ToArray();
			else if (packet is PacketCSNtUserCouponItem)
				((PacketCSNtUserCouponItem)packet).couponItems = Coupons.ToArray();
			else if (packet is PacketCSRsLoadPostBox)
				((PacketCSRsLoadPostBox)packet).posts = Posts.ToArray();
			else if (packet is PacketCSRsFriendList)
				((PacketCSRsFriendList)packet).socialInfoList = SetSendTimes(Friends.ToArray());
			else if (packet is PacketCSRsKakaoFriendList)
				SetSendTimes(((PacketCSRsKakaoFriendList)packet).socialInfoList);
			else if (packet is PacketCSRsFriendRequestList)
				((PacketCSRsFriendRequestList)packet).socialInfoList = Received.ToArray();
			else if (packet is PacketCSRsFriendResponseList)
				((PacketCSRsFriendResponseList)packet).socialInfoList = Sent.ToArray();
			else if (packet is PacketCSRsRecommendFriendList)
				((PacketCSRsRecommendFriendList)packet).RecommendFriendArray = Recommended.ToArray();
			else if (packet is PacketCsRsGachaGuagePoint)
				Set(packet, Gauge);
			else if (packet is PacketCSRsCareerEpisodeMap)
			{
				((PacketCSRsCareerEpisodeMap)packet).stageInfo = Stages.ToArray();
				((PacketCSRsCareerEpisodeMap)packet).DailyStageList = DailyStages.ToArray();
			}
			else if (packet is PacketCSRsUserSocialInfo && ((PacketCSRsUserSocialInfo)packet).socialInfo != null)
				SetOwn(((PacketCSRsUserSocialInfo)packet).socialInfo);
			else if (packet is PacketCSRsGetUserInfo && ((PacketCSRsGetUserInfo)packet).socialInfo != null)
				SetOwn(((PacketCSRsGetUserInfo)packet).socialInfo);
			else if (packet is PacketCSRsCareerFavorAskList)
				((PacketCSRsCareerFavorAskList)packet).FriendsProfileArray = FavorAsks.ToArray();
			else if (packet is PacketCSRsCareerNewFavorAskCheck)
				((PacketCSRsCareerNewFavorAskCheck)packet).IsNewFavorRequest = FavorAsks.Count > 0;
			else if (packet is PacketCSRsMyLeagueInfo)
				Set(packet, League);
			else if (packet is PacketCSRsSocialItemRaceRank)
				Set(packet, ItemRank);
		}

		// Each friend's next energy send, as the run keeps it.
		private KMSocialProfile[] SetSendTimes(KMSocialProfile[] friends)
		{
			long next;
			foreach (KMSocialProfile friend in friends ?? new KMSocialProfile[0])
				friend.TimeToSendRefreshFatigueGoods = EnergySent.TryGetValue(friend.UserUID, out next) ? next : friend.TimeToSendRefreshFatigueGoods;
			return friends;
		}

		// The packet takes the fields of another of its class.
		private static void Set(object packet, object from)
		{
			foreach (FieldInfo field in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				field.SetValue(packet, field.GetValue(from));
		}

		/// <summary>The tutorial of the type is done: the next login's user info tells it so.</summary>
		public void CompleteTutorial(byte tutorialType)
		{
			Tutorials.RemoveAll(info => info.TutorialType == tutorialType);
			Tutorials.Add(new KMTutorialInfo(tutorialType, false));
		}

		/// <summary>The career stage of the number, opened with no goal completed if it was not.</summary>
		public KMCareerStageInfo Stage(short stageNumber)
		{
			KMCareerStageInfo stage = Stages.Find(info => info.StageNumber == stageNumber);
			if (stage == null)
			{
				stage = new KMCareerStageInfo { StageNumber = stageNumber, Complete = new bool[3] };
				Stages.Add(stage);
			}
			return stage;
		}

		// The player's own social info shows the nickname registered, the VIP grade, the option to
		// take requests, the level and exp, the photo chosen, the record (wins and plays, in each
		// kind of mode) and the items equipped.
		private void SetOwn(KMSocialInfo social)
		{
			social.SocialProfileInfo = social.SocialProfileInfo ?? new KMSocialProfileInfo();
			social.SocialProfileInfo.ProfileImgIndex = Photo.ProfileImgIndex;
			social.SocialProfileInfo.ProfileImgURL = Photo.ProfileImgURL;
			if (social.SocialUserInfo != null && Nickname != null)
				social.SocialUserInfo.Name = Nickname;
			if (social.SocialUserInfo != null)
			{
				social.SocialUserInfo.VipGrade = VipGrade;
				social.SocialUserInfo.VIPPoint = VipPoint;
				social.SocialUserInfo.FriendRequest = TakesRequests;
				social.SocialUserInfo.Level = User.level;
				social.SocialUserInfo.ExpPoint = User.exp;
			}
			if (social.SocialRaceInfo != null)
			{
				social.SocialRaceInfo.WinCount = User.winCount;
				social.SocialRaceInfo.PlayCount = User.playCount;
				social.SocialRaceInfo.ItemModeCount = Races.ItemModeCount;
				social.SocialRaceInfo.SpeedModeCount = Races.SpeedModeCount;
			}
			if (social.SocialEquipInfo != null)
				SetEquipment(social.SocialEquipInfo);
		}

		/// <summary>The equipment info takes the items equipped: the avatar worn, the parts and the paint.</summary>
		public void SetEquipment(KMSocialEquipInfo equipment)
		{
			KMUserItem avatar = Avatar();
			if (avatar != null)
				equipment.CharacterID = avatar.itemId;
			foreach (KMUserItem item in Items.FindAll(held => held.isEquip))
			{
				switch (Responder.Kind(item.itemId))
				{
				case "part 1":
					equipment.CarBodyItemID = item.itemId;
					equipment.CarBodyUpgradeLevel = item.upgradeLevel;
					break;
				case "part 2":
					equipment.CarSpoilerItemID = item.itemId;
					equipment.CarSpoilerUpgradeLevel = item.upgradeLevel;
					break;
				case "part 3":
					equipment.CarWheelItemID = item.itemId;
					equipment.CarWheelUpgradeLevel = item.upgradeLevel;
					break;
				case "part 4":
					equipment.PaintID = item.itemId;
					break;
				}
			}
		}

		/// <summary>The room's slot takes the avatar worn (its kind and properties too) and the parts worn.</summary>
		public void SetEquipment(KMPlayerInfo slot)
		{
			KMSocialEquipInfo worn = new KMSocialEquipInfo(slot.avatarCostume, slot.vehicleBody, slot.vehicleBodyLevel, slot.vehicleSpoiler, slot.vehicleSpoilerLevel, slot.vehicleTire, slot.vehicleTireLevel, slot.vehiclePaint, 0);
			SetEquipment(worn);
			slot.avatarCostume = worn.CharacterID;
			slot.selectAvatar = AvatarType(worn.CharacterID);
			KMUserItem avatar = Avatar();
			slot.PropertyInfoArray = avatar != null ? avatar.PropertyInfoArray : slot.PropertyInfoArray;
			slot.vehicleBody = worn.CarBodyItemID;
			slot.vehicleBodyLevel = worn.CarBodyUpgradeLevel;
			slot.vehicleSpoiler = worn.CarSpoilerItemID;
			slot.vehicleSpoilerLevel = worn.CarSpoilerUpgradeLevel;
			slot.vehicleTire = worn.CarWheelItemID;
			slot.vehicleTireLevel = worn.CarWheelUpgradeLevel;
			slot.vehiclePaint = worn.PaintID;
		}

		// The avatar worn, as the client wears it (one of each kind of character): the costume worn
		// of the character's kind where one is, else the character; null for none.
		private KMUserItem Avatar()
		{
			KMUserItem character = Items.Find(item => item.isEquip && Responder.Kind(item.itemId) == "character");
			return character == null ? null : Items.Find(item => item.isEquip && Responder.Kind(item.itemId) == "costume " + AvatarType(character.itemId)) ?? character;
		}

		// The kind of character (i_AvartarType) of a character or a costume.
		private static int AvatarType(int itemId)
		{
			return Tables.Int(Tables.Row("Table/cs_DefaultCharacter", "i_Index", itemId) ?? Tables.Row("Table/cs_Costume", "i_Index", itemId), "i_AvartarType");
		}

		public int Balance(KMGoodsType goods)
		{
			string field;
			return BALANCES.TryGetValue(goods, out field) ? Convert.ToInt32(typeof(KMUserInfo).GetField(field).GetValue(User)) : 0;
		}

		public void Add(KMGoodsType goods, int amount)
		{
			FieldInfo field = typeof(KMUserInfo).GetField(BALANCES[goods]);
			field.SetValue(User, Convert.ChangeType(Balance(goods) + amount, field.FieldType));
		}

		/// <summary>Takes the price from the balance; false, and nothing taken, when it is short.</summary>
		public bool Pay(KMGoodsType goods, int price)
		{
			if (Balance(goods) < price)
				return false;
			Add(goods, -price);
			return true;
		}

		/// <summary>Each balance, by goods.</summary>
		public Dictionary<KMGoodsType, int> Balances()
		{
			Dictionary<KMGoodsType, int> balances = new Dictionary<KMGoodsType, int>();
			foreach (KMGoodsType goods in BALANCES.Keys)
				balances[goods] = Balance(goods);
			return balances;
		}

		/// <summary>A uid that no item has had.</summary>
		public long NewItemUid()
		{
			return ++m_lastItemUid;
		}

		/// <summary>The item of the uid, or null.</summary>
		public KMUserItem Item(long itemUid)
		{
			return Items.Find(item => item.itemUid == itemUid);
		}

		/// <summary>A new item of the id, with a new uid, in the inventory.</summary>
		public KMUserItem AddItem(int itemId, byte upgradeLevel)
		{
			KMUserItem item = new KMUserItem { itemUid = NewItemUid(), itemId = itemId, upgradeLevel = upgradeLevel, itemClass = (byte)Tables.Int(Tables.Row("Table/cs_CarParts", "i_Index", itemId), "i_Class"), Quantity = 1,
				PropertyInfoArray = new KMPropertyInfo[0], SkillInfo = new KMSkillInfo() };
			Items.Add(item);
			return item;
		}

		/// <summary>Whether the player holds the count of the product (element, recipe, kit).</summary>
		public bool Holds(int itemId, int count)
		{
			KMProductItem product = Products.Find(held => held.ItemID == itemId);
			return count == 0 || product != null && product.Quantity >= count;
		}

		/// <summary>Takes the count of the product; gives it as it is left (gone at 0).</summary>
		public KMProductItem Use(int itemId, int count)
		{
			KMProductItem product = Products.Find(held => held.ItemID == itemId);
			if (product == null)
				return new KMProductItem { ItemID = itemId };
			product.Quantity -= count;
			if (product.Quantity == 0)
				Products.Remove(product);
			return product;
		}

		/// <summary>The count of the product added to the player's, with a new uid if none was held.</summary>
		public KMProductItem AddProduct(int itemId, int count, byte itemType)
		{
			KMProductItem product = Products.Find(held => held.ItemID == itemId);
			if (product == null)
			{
				product = new KMProductItem { ItemUID = NewItemUid(), ItemID = itemId, ItemType = itemType };
				Products.Add(product);
			}
			product.Quantity += count;
			return product;
		}

		/// <summary>The new item as a purchase or draw reply carries it.</summary>
		public KMBuyItemInfo AddBought(int itemId)
		{
			KMUserItem item = AddItem(itemId, 1);
			return new KMBuyItemInfo { itemUID = item.itemUid, itemID = item.itemId, upgradeLevel = item.upgradeLevel, PropertyInfoArray = new KMPropertyInfo[0] };
		}
	}
}
