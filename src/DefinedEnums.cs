//------------------------------------------------------------------------------
//----------------------  These definitions can be used globally. ---------------
//------------------------------------------------------------------------------
#region Login, Channel
public enum E_GAME_SERVER_TYPE
{
    /// <summary>
    /// No explicit values, so DEV is 0, QA 1 and REAL 2, and a field of this type that is never
    /// assigned reads as DEV.
    /// </summary>
    e_SERVER_TYPE_DEV,          //개발 서버
    e_SERVER_TYPE_QA,           //테스트 서버
    e_SERVER_TYPE_REAL,         //리얼 서버
}

public enum E_MATCHING_CHANNEL_TYPE
{
    /// <summary>
    /// Numbered from 0, so e_CHANNEL_TYPE_MAX is 4, equal to the number of channel types above it
    /// and usable as an array length or loop bound.
    /// </summary>
    e_CHANNEL_TYPE_COMMON_NORMAL,       //공통 채널
    e_CHANNEL_TYPE_NORMAL,              //일반 채널
    e_CHANNEL_TYPE_EXTRA,               //엑스트라 채널
    e_CHANNEL_TYPE_PK,                  //PK 채널
    e_CHANNEL_TYPE_MAX
}

/// <summary>
/// 방장이 대전룸을 만드는 방식에 따른 분류
/// </summary>
public enum E_MATCHING_GAME_CREATE_MODE_TYPE
{
    /// <summary>
    /// Numbered 0 to 2 with MAX 3, while KMCreateMode lists the same three modes from 1
    /// (WITH_TOGETHER 1, WITH_FRIEND 2, PRACTICE 3), so the two enums differ by one for each mode.
    /// </summary>
    e_GAME_CREATE_MODE_WITH_TOGETHER,       //함께하기 (기본)
    e_GAME_CREATE_MODE_WITH_FRIEND,         //친구와함께
    e_GAME_CREATE_MODE_PRACTICE,            //연습모드

    e_GAME_CREATE_MODE_MAX
}

public enum E_GAME_ROOM_GROUP
{
    /// <summary>
    /// Starts at 1, one above the same-order entries of E_MATCHING_CHANNEL_TYPE (common normal is 0
    /// there and 1 here), so a plain cast between the two shifts the channel; 0 has no name here
    /// and is what an unset field holds.
    /// </summary>
    GROUP_COMMON_NORMAL = 1,
    GROUP_CHANNEL_NORMAL = 2,
    GROUP_CHANNEL_EXTRA = 3,
    GROUP_CHANNEL_PK = 4
}
#endregion

#region GameMode
internal enum GAMEMODE
{
    /// <summary>
    /// NONE follows ITEM = 2 without a value, so it is 3, not 0, and an unset field holds 0, which
    /// matches no member.
    /// </summary>
    COMMON = 1,
    ITEM = 2,
    NONE,
}
#endregion

#region DBTable
public enum INGAME_DBTABLE
{
    /// <summary>
    /// The explicit 0 start makes the six tables 0 to 5 and END 6, the table count.
    /// </summary>
    c_CameraForBigCar = 0,
    c_ControlSensitivity,
    c_IngameOptions,
    c_SlipSensitivity,
    c_SlowdownRoadSensitivity,
    c_WaitingRoomMatchingButton,
    END
}
#endregion

#region ItemDef
public enum ItemType
{
    /// <summary>
    /// 8 is skipped, so values jump from PRODUCT 7 to SPECIAL 9, and NONE is 11 rather than 0,
    /// leaving an unset field at an unnamed 0.
    /// </summary>
    VEHICLE = 1,    // 탈것(자동차, 부스터, 서스펜션 등)
    COSTUME = 2,    // 캐릭터
    GOODS = 3,      // 재화 
    PAINT = 4,      // 페인트
    ACTIVE = 5,     // 액티브 스킬
    COUPON = 6,     // 쿠폰
    PRODUCT = 7,    // 개조용 부품(제작 부품)
    SPECIAL = 9,    // 스페셜
    PARTS_SKILL = 10, // 장착형 스킬 
    NONE = 11,
}

public enum ItemClass
{
    /// <summary>
    /// Values rise in declaration order (B 1 up to TSSS 7, END 8), so comparing two members with
    /// &lt; or &gt; follows this list.
    /// </summary>
    None = 0,
    B,
    A,
    S,
    SS,
    SSP,
    SSS,
    TSSS,

    END
}

public enum GoodsType
{
    /// <summary>
    /// ENERGY through the premium point match KMGoodsType (1 to 5), but COUPON is 8 here and 6
    /// there, so a cast between the two is exact only for those five.
    /// </summary>
    ENERGY = 1,     // 에너지
    GAMEMONEY = 2,  // 게임머니
    CASH = 3,       // 캐쉬
    MAGIC_POINT = 4,// 마법의 가루(유료)
    PREMIEMPOINT = 5,// 프리미엄 포인트
    COUPON = 8,     // 쿠폰
    NONE = 9,
}

public enum ItemTabCategory
{
    LeaguePoint = 1,
    Characters = 2,
    Parts = 3,

    /// <summary>
    /// Max is pinned at 100, far above the three tabs, so it is not a count of them.
    /// </summary>
    Max = 100,
}
#endregion

#region InGameDefine
public enum E_TutorialEvent
{
    // 인트로 튜토리얼
    TUTORIAL_INTRO_SKIP = 0,    // 최초시작시 스킵해서 생성했을 경우 
    TUTORIAL_TOUCH_DONE,        // 최초시작시 스킵하지 않고 생성했을 경우 플레이어가 터치까지 완료

    //메인메뉴 튜토리얼 
    TUTORIAL_COMPLETE,          //인트로 스킵, 터지, 이벤트 진행 완료시
    TUTORIAL_COMPLETE_RESULT,   //리절트 상태에서 보상을 받기전 연출을 보여주는 처리

    /// <summary>
    /// Implicit numbering continues from TUTORIAL_COMPLETE_RESULT (3), so this is 4 and each later
    /// member is one more; inserting a member anywhere shifts every value after it, END included.
    /// </summary>
    TUTORIAL_INGAME_DRIFT_BTN_ON,
    TUTORIAL_INGAME_ITEM_GET,
    TUTORIAL_INGAME_START,
    TUTORIAL_INGAME_NITRO_GAUGE_UP,
    TUTORIAL_INGAME_NITRO_GAUGE_FULL,
    TUTORIAL_INGAME_BOOSTER_INGAME,
    TUTORIAL_INGAME_SLIP_STREAM,
    TUTORIAL_INGAME_ALL_COMPLETE,

    TUTORIAL_GACHASTORE_GACHA_START,
    TUTORIAL_GACHASTORE_GACHA_INFO,
    TUTORIAL_GACHASTORE_GACHA_PICK,
    TUTORIAL_GACHASTORE_GACHA_RESULT,

    TUTORIAL_COMPOSE_START,
    TUTORIAL_COMPOSE_PICK,
    TUTORIAL_COMPOSE_PICK1,
    TUTORIAL_COMPOSE_PICK2,
    TUTORIAL_COMPOSE_PICK3,
    TUTORIAL_COMPOSE_RESULT,
    TUTORIAL_COMPOSE_FINISH,

    TUTORIAL_GARAGE_START,
    TUTORIAL_GARAGE_UPGRADE_START,
    TUTORIAL_GARAGE_UPGRADE_ACTION,
    TUTORIAL_GARAGE_GO_LOBBY,

    TUTORIAL_CAREERMODE_START,
    TUTORIAL_CAREERMODE_FORCED_OPEN_STAGE,
    TUTORIAL_CAREERMODE_FAVOR,
    TUTORIAL_CAREERMODE_STAGE,
    TUTORIAL_CAREERMODE_FINISH,

    TUTORIAL_ACHIEVEMENT_TOTALNORMALGACHA_START,
    TUTORIAL_ACHIEVEMENT_TOTALNORMALGACHA_RESULT,
    TUTORIAL_ACHIEVEMENT_TOTALNORMALGACHA_FINISH,

    TUTORIAL_PLAY_START,
    TUTORIAL_PLAY_ONE,
    TUTORIAL_PLAY_TWO,
    TUTORIAL_PLAY_RESULT,

    TUTORIAL_PAINT_START,
    TUTORIAL_PAINT_RESULT,

    TUTORIAL_MAINMENU_IN_GARAGE,
    TUTORIAL_MAINMENU_IN_RANKING,
    TUTORIAL_MAINMENU_IN_SELECT_CHANNEL,
    TUTORIAL_MAINMENU_IN_SELECT_MODE,
    TUTORIAL_MAINMENU_IN_WAITINGROOM,
    TUTORIAL_MAINMENU_IN_CAREERMODE,
    TUTORIAL_MAINMENU_ALL_COMPLETE,

    /// <summary>
    /// These four request and highlight members share the step numbering and take the values 48 to
    /// 51.
    /// </summary>
    REQUEST_INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST,
    INORDER_PROGRESS_TUTORIAL_HIGHLIGHT_UILIST,
    REQUEST_MANUAL_HIGHLIGHT_UILIST,
    MANUAL_HIGHLIGHT_UILIST,

    /// <summary>
    /// END is 52, one past the last member.
    /// </summary>
    END,
}

public enum INAPPSTEP
{
    /// <summary>
    /// INAPPSTEP_COUNT is 2, and INAPPTYPE_COUNT below is 3, each equal to the number of members
    /// before it.
    /// </summary>
    RECEIPT = 0,
    FRIENDSHIP,

    INAPPSTEP_COUNT,
}

public enum INAPPTYPE
{
    SHOP_TYPE = 0,
    PRESENT_TYPE,
    FIRSTBUY_TYPE,

    INAPPTYPE_COUNT,
}
#endregion

#region Realtime_Msg
internal enum E_PUSH_EVENT_MSG
{
    /// <summary>
    /// None is 0, so a default value means no event, and ChangeRankingBoast is 1.
    /// </summary>
    None,

    ChangeRankingBoast,
}
#endregion
public enum KEY_ITEMDB
{
    /// <summary>
    /// Only this first key has a value and the rest count up in declaration order, so upgrade_level
    /// is 167 and END is 168, the key count. Keys are sorted alphabetically ignoring case, and
    /// adding one in sorted position moves every later value.
    /// </summary>
    b_waitingroom=0,
	BillPhase01,
	BillPhase02,
	chance,
	chance_id,
	ClassPhase,
	f_AIAutoDriftPercent,
	f_AIEvadeObtaclePercent,
	f_AIOptimalCoursePercent,
	f_AIStartBoosterPercent,
	f_Consumvalue1,
	f_Consumvalue2,
	f_GainUpgradeItemPercent,
	f_Height,
	f_SubPower,
	f_TrackRange,
	HighSilverRate,
	i_AccelBonus,
	i_Acceleration,
	i_AffectFlag,
	i_AffectID1,
	i_AffectID2,
	i_AffectID3,
	i_AIBody,
	i_AIBody_Skill_UpLv,
	i_AIBody_UpLv,
	i_AICharacter_Skill_UpLv,
	i_AICostume,
	i_AIPaint,
	i_AISpoiler_Skill_UpLv,
	i_AISpolier,
	i_AISpolier_UpLv,
	i_AIWheel,
	i_AIWheel_Skill_UpLv,
	i_AIWheel_UpLv,
	i_AIWPointSet,
	i_AvartarType,
	i_BaseTimeItem,
	i_BaseTimeSpeed,
	i_CameraFar,
	i_CarPartsType,
	i_Channel,
	i_CharReqLv,
	i_Class,
	i_Decompose,
	i_DefaultChair,
	i_DefaultEngine,
	i_DefaultGloves,
	i_DefaultHair,
	i_DefaultHandle,
	i_DefaultHat,
	i_DefaultMuffler,
	i_DefaultPaint,
	i_DefaultPants,
	i_DefaultShoes,
	i_DefaultSpoiler,
	i_DefaultSuspension,
	i_DefaultSuspensionBase,
	i_DefaultTop,
	i_DefaultWheel,
	i_DisplayPartsID,
	i_ElementType,
	i_FreeDrift,
	i_GameMode,
	i_GaugeGetRate,
	i_GoodsType,
	i_Group,
	i_Handling,
	i_Illustrated,
	/// <summary>
	/// i_index (69) and i_Index (70) are separate members because C# names are case-sensitive, and
	/// so are i_Selltype and i_SellType; a name lookup that ignores case matches both of a pair.
	/// </summary>
	i_index,
	i_Index,
	i_ItemGetPosition,
	i_ItemID,
	i_ItemPrice,
	i_Lineup,
	i_MainA,
	i_MainB,
	i_MainG,
	i_MainR,
	i_MaterialIndex,
	i_MaxAffect,
	i_Maxlevel,
	i_MaxSpeed,
	i_MaxspeedBonus,
	i_MinTime,
	i_NewFlag,
	i_NewTrack,
	i_OverrideBone,
	i_OverrideChair,
	i_OverrideEngine,
	i_OverrideGloves,
	i_OverrideHair,
	i_OverrideHandle,
	i_OverrideHat,
	i_OverrideMuffler,
	i_OverridePaint,
	i_OverridePants,
	i_OverrideShoes,
	i_OverrideSpoiler,
	i_OverrideSuspension,
	i_OverrideSuspensionBase,
	i_OverrideTop,
	i_OverrideWheel,
	i_PaintID,
	i_PartsExp,
	i_PartsType,
	i_Percent,
	i_Permutation,
	i_PointBonus,
	i_possibleGachaPaint,
	i_Qty,
	i_Quantity,
	i_Random,
	i_RaraBonus,
	i_RareFlag,
	i_ReqLv,
	i_RequireHair,
	i_Selltype,
	i_SellType,
	i_SetAffectID,
	i_SetBody,
	i_SetID,
	i_SetSpoiler,
	i_SetType,
	i_SetWheel,
	i_show,
	i_ShowFlag,
	i_StatType,
	i_SubA,
	i_SubB,
	i_SubG,
	i_SubR,
	i_TrackLap,
	i_TrackLevel,
	i_Turbo,
	i_TurboBonus,
	i_UniqueType,
	i_UnlockFalg,
	i_UpgradeAccelPerLevel,
	i_UpgradeFlag,
	i_UpgradeMaxSpeedPerLevel,
	i_UpgradePrice,
	i_UpgradeTurboPerLevel,
	i_Voicetype,
	LowSilverRate,
	max,
	min,
	quantity,
	rate,
	s_AIAvatar,
	s_AIName,
	s_Description,
	s_Faceicon,
	s_Form,
	s_Icon,
	s_IconName,
	s_ItemType,
	s_MaterialName,
	s_Message,
	s_Name,
	s_Scenename,
	s_ShopItemName,
	s_SoundName,
	s_Theme,
	s_Type,
	target_ElementClass,
	target_ElementType,
	upgrade_level,
    END
}
public enum KEY_ACHIEVEMENT
{
    /// <summary>
    /// Numbered from 0 without gaps up to GOAL_RECORD_LEAGUESPEED_CLASS_CHALLENGER at 94; the blank
    /// line after it adds no value, so the two streak keys are 95 and 96 and END is 97.
    /// </summary>
    GOAL_COLLECT_PARTS_BODY = 0,
    GOAL_COLLECT_PARTS_SPOILER,
    GOAL_COLLECT_PARTS_WHEEL,
    GOAL_COLLECT_T1_PARTS_BODY,
    GOAL_COLLECT_T1_PARTS_SPOILER,
    GOAL_COLLECT_T1_PARTS_WHEEL,
    GOAL_COLLECT_T2_PARTS_BODY,
    GOAL_COLLECT_T2_PARTS_SPOILER,
    GOAL_COLLECT_T2_PARTS_WHEEL,
    GOAL_COLLECT_T3_PARTS_BODY,
    GOAL_COLLECT_T3_PARTS_SPOILER,
    GOAL_COLLECT_T3_PARTS_WHEEL,
    GOAL_COLLECT_T4_PARTS_BODY,
    GOAL_COLLECT_T4_PARTS_SPOILER,
    GOAL_COLLECT_T4_PARTS_WHEEL,
    GOAL_COLLECT_T5_PARTS_BODY,
    GOAL_COLLECT_T5_PARTS_SPOILER,
    GOAL_COLLECT_T5_PARTS_WHEEL,
    GOAL_COLLECT_CHARACTER_DISNEY,
    GOAL_APPLY_PAINT_PAINT_NORMAL_PAINT,
    GOAL_APPLY_PAINT_PAINT_RARE_PAINT,
    GOAL_UPGRADE_UPGRADE_ALL_PARTS,
    GOAL_UPGRADE_UPGRADE_BODY,
    GOAL_UPGRADE_UPGRADE_SPOILER,
    GOAL_UPGRADE_UPGRADE_WHEEL,
    GOAL_FULLY_UPGRADE_UPGRADE_BODY,
    GOAL_FULLY_UPGRADE_UPGRADE_SPOILER,
    GOAL_FULLY_UPGRADE_UPGRADE_WHEEL,
    GOAL_PLAY_PLAY_MATCH,
    GOAL_FIRST_CLASS_PLAY_MATCH,
    GOAL_PLAY_PLAY_ITEM_FFA,
    GOAL_FIRST_CLASS_PLAY_ITEM_FFA,
    GOAL_PLAY_PLAY_ITEM_TEAM,
    GOAL_FIRST_CLASS_PLAY_ITEM_TEAM,
    GOAL_VICTORY_PLAY_ITEM_TEAM,
    GOAL_WINNIG_STREAK_PLAY_ITEM_FFA,
    GOAL_WINNIG_STREAK_PLAY_ITEM_TEAM,
    GOAL_FOURTH_CLASS_PLAY_MATCH,
    GOAL_PLAY_PLAY_CONTINUOUSLY_DAYS,
    GOAL_COMPLETE_PLAY_DAILY_MISSION,
    GOAL_PLAY_PLAY_PLAYHOURS,
    GOAL_RECORD_PLAY_LEVEL,
    GOAL_COMPLETE_SINGLEMODE_EPISODE_1,
    GOAL_PLAY_SINGLEMODE_SINGLE_PLAY,
    GOAL_FIRST_CLASS_SINGLEMODE_SINGLE_PLAY,
    GOAL_FIRST_CLASS_SINGLEMODE_EPISODE_1,
    GOAL_FIRST_CLASS_SINGLEMODE_EPISODE_2,
    GOAL_FIRST_CLASS_SINGLEMODE_EPISODE_3,
    GOAL_FIRST_CLASS_SINGLEMODE_EPISODE_4,
    GOAL_FIRST_CLASS_SINGLEMODE_EPISODE_5,
    GOAL_COLLECT_GOODS_SILVER,
    GOAL_OWN_SOCIAL_FRIENDS,
    GOAL_INVITE_SOCIAL_FRIENDS,
    GOAL_WITHPLAY_SOCIAL_FRIENDS,
    GOAL_FIRST_CLASS_PLAY_SPEED,
    GOAL_WINNIG_STREAK_FIRST_CLASS_PLAY_SPEED,
    GOAL_PLAY_SINGLEMODE_TIMEATTACK,
    GOAL_FIRST_CLASS_SINGLEMODE_STORY_MODE,
    GOAL_PLAY_SINGLEMODE_STORY_MODE,
    /// <summary>
    /// These two placeholders are 59 and 60, the same as their suffixes, and dropping them would
    /// move every later key down by two.
    /// </summary>
    ACHIEVEMENT_EMPTYKEY_59,
    ACHIEVEMENT_EMPTYKEY_60,
    GOAL_WINNIG_STREAK_FIRST_CLASS_PLAY_ITEM,
    GOAL_COLLECT_PARTS_ALL,
    GOAL_UPGRADE_PARTS_ALL,
    GOAL_FULLY_UPGRADE_PARTS_ALL,
    GOAL_MAKE_PRODUCT_PARTS_ALL,
    GOAL_LOGIN_PLAY_DAILY_MISSION,
    GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_1,
    GOAL_COMPLETE_PLAY_WEEKLY_MISSION,
    GOAL_COMPLETE_PLAY_MONTHLY_MISSION,
    GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_2,
    GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_3,
    GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_4,
    GOAL_COMPLETE_SINGLEMODE_HIDDEN_STAGE_5,
    GOAL_COMPLETE_SINGLEMODE_EPISODE_2,
    GOAL_COMPLETE_SINGLEMODE_EPISODE_3,
    GOAL_COMPLETE_SINGLEMODE_EPISODE_4,
    GOAL_COMPLETE_SINGLEMODE_EPISODE_5,
    GOAL_COMPLETE_SINGLEMODE_DAILY_STAGE_1,
    GOAL_COMPLETE_SINGLEMODE_DAILY_STAGE_2,
    GOAL_COMPLETE_SINGLEMODE_DAILY_STAGE_3,
    GOAL_COMPLETE_SINGLEMODE_DAILY_STAGE_4,
    GOAL_COMPLETE_SINGLEMODE_DAILY_STAGE_5,
    GOAL_RECORD_LEAGUEITEM_CLASS_SILVER,
    GOAL_RECORD_LEAGUEITEM_CLASS_GOLD,
    GOAL_RECORD_LEAGUEITEM_CLASS_PLATINUM,
    GOAL_RECORD_LEAGUEITEM_CLASS_DIAMOND,
    GOAL_RECORD_LEAGUEITEM_CLASS_MASTER,
    GOAL_RECORD_LEAGUEITEM_CLASS_CHALLENGER,
    GOAL_RECORD_LEAGUESPEED_CLASS_SILVER,
    GOAL_RECORD_LEAGUESPEED_CLASS_GOLD,
    GOAL_RECORD_LEAGUESPEED_CLASS_PLATINUM,
    GOAL_RECORD_LEAGUESPEED_CLASS_DIAMOND,
    GOAL_RECORD_LEAGUESPEED_CLASS_MASTER,
    GOAL_RECORD_LEAGUESPEED_CLASS_CHALLENGER,

    GOAL_WINNIG_STREAK_FIRST_CLASSPLAY_LEAGUE_ITEM,
    GOAL_WINNIG_STREAK_FIRST_CLASSPLAY_LEAGUE_SPEED,

    END
}
public enum KEY_INGAMEDB
{
    /// <summary>
    /// The explicit 0 start puts s_type at 19 and END at 20; the blank lines add nothing.
    /// </summary>
    f_AdditionalHeight = 0,
    f_AngleMultiplier,
    f_CameraFollowRatio,
    f_ClampForce,
    f_DecreasePercent,
    f_DecreasePerHour,
    f_DelayTime,
    f_DriftSideForce,
    f_DriftSlipStiffness,
    f_MinSlowDownSpeed,
    f_MulSideForce,
    f_MulSideForceDirChanged,
    f_SlipStiffness,
    f_TargetAngleOfBody,
    f_TimeToReturnZero,
    f_TimeToTargetAngle,
    i_bool,
    i_UseOption,
    s_OptionName,
    s_type,


    END
}
public enum KMCreateMode
{
    /// <summary>
    /// CAREER (4) has no counterpart in E_MATCHING_GAME_CREATE_MODE_TYPE, and MAX is 5.
    /// </summary>
    NONE = 0,
    WITH_TOGETHER,
    WITH_FRIEND,
    PRACTICE,
    CAREER,
    MAX
}

public enum KMNotitype
{
    /// <summary>
    /// Values run 0 to 4 in order, with no MAX or END member to bound a loop.
    /// </summary>
    NONE =0,
	LEVELUP,//레벨
	DAILYMISSION,//데일리미션
	ACHIEVEMENT,//업적
	VIPGRADE,//VIP등급
}

public enum KMNotiMessageType
{
    /// <summary>
    /// POSTBOX_MAX is the only member besides NONE and has value 1; it is not a count.
    /// </summary>
    NONE = 0,
    POSTBOX_MAX,
}

public enum SolleNixMode
{
    /// <summary>
    /// NONE is -1, so 0 is STANDALONE and an unset field reads as STANDALONE; 9 and 10 are unused,
    /// and MAX follows CAREER as 14.
    /// </summary>
    NONE = -1,
    STANDALONE = 0,		//StandAlone
    ITEM = 1,			//ITEM_DASH
    SPEED = 2,			//SPEED_DASH
    ITEMTEAM = 3,		//ITEM_TEAM_DASH	
    TUTORIAL = 4,		//튜토리얼
    PRACTICE = 5,		//연습
    TIMEATTACK = 6,		//타임어택
    LEAGUE_ITEM = 7,	//리그
    LEAGUE_SPEED = 8,	//리그
    GRANDPRIX_ITEM = 11,	//그랑프리
    GRANDPRIX_SPEED = 12,	//그랑프리
    CAREER = 13,        //커리어모드
    MAX
}

/// <summary>
/// Backed by byte, so values must stay within 0 to 255. The values are not all powers of two (3 and
/// 7 share bits with 1, 2 and 4), so combining members with | does not yield a distinct value for
/// each combination.
/// </summary>
public enum KMPostType : byte
{
    NONE = 0,
    NOTICE = 1,
    FLOWER = 2,
    GOLD = 3,
    STAR = 4,
    FIXED_CHARGE = 5,
    EVENT = 7,
    USERGIFT = 8,
    WEEKLYRANK = 9,
    FRIENDSHIP = 10,
    RETURNUSER = 11,
    EVENTREWARD = 16,
    MAGICBOX = 32,
    REWARD = 64,
}

public enum KMPostMessageType : byte
{
    /// <summary>
    /// Runs without gaps from 0 to 52, and as a byte enum it can grow only to 255; a larger value
    /// fails to compile.
    /// </summary>
    NONE = 0,
    SERVER_TEXT = 1,
    ATTENDENT_REWARD = 2,
    RETURNUSER_REWARD = 3,
    DAILYMISSION_REWARD = 4,
    GIFT_MESSAGE = 5,
    PROVIDECOMPLETE_MESSAGE = 6,
    GIFT_ENERGY_MESSAGE = 7,
    EVENT_REWARD_MESSAGE = 8,
    PURCHASE_MESSAGE = 9,
    QUIESCENCE_MESSAGE = 10,
    WEEKLYREWARD_MESSAGE = 11,
    FRIENDSHIP_MESSAGE = 12,
    INVITEFRIENDREWARD_MESSAGE = 13,
    TUTORAILREWARD_MESSAGE = 14,
    NOTICE_LEVELUP_MESSAGE = 15,
    CBT1_BUGREWARD = 16,
    MAILBOX_MAXITEM_MESSAGE = 17,
    CAREER_REWARD_MESSAGE = 18,
    ACHIEVEMENT_REWARD_MESSAGE = 19,
    I_VIPREWARDMAIL = 20,
    SEASON1USERREWARD_MESSAGE = 21,
    WHITEFLOWERREWARD_MESSAGE = 22,
    RAINBOWFLOWERREWARD_MESSAGE = 23,
    SHOUT_GACHA_MESSAGE = 24,
    SHOUT_PAINT_MESSAGE = 25,
    SHOUT_MAKE_MESSAGE = 26,
    SHOUT_TIMEATTACK_MESSAGE = 27,
    SOCIALITEMRACERANK_REWARD = 28,
    SOCIALSPEEDRACERANK_REWARD = 29,
    CROSSPROMOTION_MESSAGE = 30,
    CAREER_REWARD_POST_DESC = 31,
    DAILY_MISSION_REWARD = 32,
    WEEKLY_MISSION_REWARD = 33,
    MONTHLY_MISSION_REWARD = 34,
    ADDITIONAL_DAILY_MISSION_REWARD = 35,
    ADDITIONAL_WEEKLY_MISSION_REWARD = 36,
    ADDITIONAL_MONTHLY_MISSION_REWARD = 37,
    GMCHEATGIVEREWARD = 38,
    SMARTPOPUPPURCHASE = 39,
    BOONG2PROVIDEREWARD = 40,
    REVIEWREWARD = 41,
    WATERPLAYEVENTREWARD = 42,
    ADVANCE_REGISTRATION_EVENT = 43,
    DISCONNECT_REWARD = 44,
    SEASON1FRIEND_NOTIFY_REWARD = 45,
    PEPERO_EVENT_REWARD = 46,
    FIXED_CHARGE_MESSAGE = 47,
    LEAGUE_WEEKLY_REWARD = 48,
    LIMITED_SALE_PACKAGE_MESSAGE = 49,
    CHARACTER_PACKAGE_MESSAGE = 50,
    GUERRILLA_EVENT_REWARD = 51,
    NEW_YEAR_EVENT_REWARD = 52,
}

/// <summary> Post 타입 </summary>
public enum E_PostType
{
    /// <summary>
    /// Energy and Rest are set to 1 and 2, so ALL and ePT_Received follow as 3 and 4, and 0 has no
    /// name.
    /// </summary>
    Energy = 1, // 에너지 Post
    Rest = 2, // 휴식 Post
    ALL,
    ePT_Received,
}

public enum KMChannelType : byte
{
    /// <summary>
    /// NORMAL 1 and PK 3 carry the same numbers as in E_MATCHING_CHANNEL_TYPE, where 0 is the
    /// common channel rather than NONE.
    /// </summary>
    NONE = 0,
    NORMAL,     //일반 채널
    PREMIUM,    //프리미엄 채널
    PK,         //PK 채널
    MAX
}

public enum KMGoodsType
{
    /// <summary>
    /// Implicit values give COUPON 6 and MAX 7.
    /// </summary>
    NONE = 0,
    ENERGY,         //에너지
    GAMEMONEY,		//게임머니
    CASH,			//캐시
    MAGICPOINT,		//마법탭
    PREMIUMPOINT,   //프리미엄 포인트
    COUPON,			//쿠폰
    MAX
}

public enum KMCouponType : byte
{
    /// <summary>
    /// Byte-backed and numbered from 0 to GACHA_PAINT_RARE at 20, with no MAX member.
    /// </summary>
    NONE = 0,
    ENTER_BRONZE_CHANNEL,
    ENTER_SILVER_CHANNEL,
    ENTER_GOLD_CHANNEL,
    ENTER_PK_CHANNEL,
    GIVE_ITEM,
    GIVE_GOODS,
    UPGRADE_CAR_PARTS,
    GACHA_CAR_PARTS,
    GACHA_PAINT,
    GACHA_RACE_REWARD,
    GACHA_HIDDEN_SKILL,
    GACHA_CHARACTER,
    CHANGE_NICKNAME,
    GACHA_TOTAL,
    GACHA_PARTS_NORMAL,
    GACHA_PARTS_RARE,
    GACHA_CHARACTER_NORMAL,
    GACHA_CHARACTER_RARE,
    GACHA_PAINT_NORMAL,
    GACHA_PAINT_RARE

}

public enum KMProductItemType : byte
{
    NONE = 0,
    RECIPE,			//레시피
    ELEMENT,		//엘리먼트
    GOODS,			//재화
    CARPARTS,		//부품
}

public enum KMGachaType
{
    /// <summary>
    /// Starts at 1 and runs without gaps to BONUS_GACHA_BODY at 25, while DUMMY_COUPON is pinned at
    /// 9999, so a loop from the first to the last member passes through thousands of unnamed
    /// values.
    /// </summary>
    TOTAL_NORMAL_GACHA = 1,
    TOTAL_HIGH_GACHA,
    PAINT_NORMAL_GACHA,
    PAINT_HIGH_GACHA,
    SKILL_NORMAL_GACHA,
    SKILL_HIGH_GACHA,
    CHARACTER_NORMAL_GACHA,
    CHARACTER_HIGH_GACHA,
    MAGICBOX_NORMAL_ONE,
    MAGICBOX_HIGH_ONE,
    MAGICBOX_NORMAL_TEN,
    MAGICBOX_HIGH_TEN,
    TOTAL_NORMAL_GACHA_TEN,
    TOTAL_HIGH_GACHA_TEN,
    NORMAL_BODY_GACHA,
    HIGH_BODY_GACHA,
    NORMAL_PARTS_GACHA,
    HIGH_PARTS_GACHA,
    NORMAL_BODY_GACHA_TEN,
    HIGH_BODY_GACHA_TEN,
    NORMAL_PARTS_GACHA_TEN,
    HIGH_PARTS_GACHA_TEN,
    BONUS_GACHA_WHEEL,
    BONUS_GACHA_SPOILER,
    BONUS_GACHA_BODY,
    DUMMY_COUPON = 9999,
}

public enum KMAvatarClass
{
    /// <summary>
    /// RIO is 1, so END is 4, the three avatars occupy 1 to 3, and 0 has no name.
    /// </summary>
    RIO = 1,	//리오
    VANILLA,    //바닐라
    TOTO,		//토토
    END
}

public enum SolleNixScene
{
    NONE = 0,
    LOBBY,
    CAREER_MODE,
    WAIT_ROOM,
    GAME_ROOM,
    IN_GAME,
    INVITE_FRIEND,
    MAX
}

public enum SolleNixRoomState
{
    /// <summary>
    /// There is no NONE, so INIT is 0 and is what an unset field holds; states count up in
    /// declaration order to MAX 11, so ordering comparisons follow this list.
    /// </summary>
    INIT,
    WAIT,
    SCENE_LOAD,
    WAIT_COUNTDOWN,
    PLAY_COUNTDOWN,
    RACING,
    RETIRE,
    RACE_OVER,
    REWARD_DISPLAY,
    GAME_END,
    BREAK_ROOM,
    MAX
}

public enum SolleNixRoomPlayModeType
{
    /// <summary>
    /// ITEM 1 and SPEED 2 carry the same numbers as ITEM and SPEED in SolleNixMode.
    /// </summary>
    NONE = 0,
    ITEM,	//아이템레이스
    SPEED,	//스피드레이스
}

public enum SolleNixRoomGroup : short
{
    /// <summary>
    /// Backed by short, with the four groups at 1 to 4, the same numbers as E_GAME_ROOM_GROUP,
    /// where EXTRA takes the place of PREMIUM.
    /// </summary>
    NONE = 0,
    E_COMMON_NORMAL,
    E_CHANNEL_NORMAL,
    E_CHANNEL_PREMIUM,
    E_CHANNEL_PK,
    MAX
}

public enum KMLeagueClass : byte
{
    /// <summary>
    /// Byte-backed, from BRONZE_CLASS 1 up to CHALLENGER_CLASS 7, with MAX 8.
    /// </summary>
    NONE = 0,
    BRONZE_CLASS,
    SILVER_CLASS,
    GOLD_CLASS,
    PLATINUM_CLASS,
    DIA_CLASS,
    MASTER_CLASS,
    CHALLENGER_CLASS,
    MAX
}

public enum KMLeagueTier : byte
{
    /// <summary>
    /// FIRST_TIER to FIFTH_TIER are 1 to 5, matching their ordinal words, and MAX is 6.
    /// </summary>
    NONE = 0,
    FIRST_TIER,
    SECOND_TIER,
    THIRD_TIER,
    FOURTH_TIER,
    FIFTH_TIER,
    MAX
}

public enum KMLeagueRewardState : byte
{
    NONE = 0,
    IMPOSSIBLE_PROVIDE,
    POSSIBLE_PROVIDE,
    COMPLETE_PROVIDE,
    MAX
}

public enum KMSpecialStoreCheckType : byte
{
    NONE = 0,
    ACHIEVENEMT,
    USER_LEVEL,
}

public enum KMCareerEpisode : byte
{
    /// <summary>
    /// EPISODE_1 to EPISODE_5 equal 1 to 5, so the number in each name is its value.
    /// </summary>
    NONE = 0,
    EPISODE_1,
    EPISODE_2,
    EPISODE_3,
    EPISODE_4,
    EPISODE_5,
}

public enum KMTutorialType : byte
{
    NONE = 0,
    GACHA_TUTORIAL,
    GARAGE_TUTORIAL,
    PAINT_TUTORIAL,
    PLAY_TUTORIAL,
    CAREER_MODE_TUTORIAL,
    END
}

public enum KMTutorialStep
{
    /// <summary>
    /// SKIP is 0, so an unset field of this type reads as SKIP rather than COMPLETE.
    /// </summary>
    SKIP = 0,
    COMPLETE,
}

public enum FriendState
{
    /// <summary>
    /// NONE is 0 and STATE_MAX is 5, one past the last state.
    /// </summary>
    NONE = 0,
    ADD_FRIEND,
    REQUEST_FRIEND,
    FRIEND,
    KAKAO_FRIEND,
    STATE_MAX
}

[UnityEngine.SerializeField]
public enum E_WeelyRankItemType
{
    /// <summary>
    /// FriendInfo is 0 and None comes last at 3, so an unset field reads as FriendInfo, not None.
    /// </summary>
    FriendInfo = 0,
    MyInfo,
    Banner,
    None,
}
