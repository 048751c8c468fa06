/*
 * Defines the shared enumerations, plus one small struct, that the rest of the client uses as
 * named constants. They cover network event identifiers, connection and room states, platform and
 * social types, shop, post and reward categories, vehicle part and skill effects, ranking,
 * mission, stage and sound identifiers. Most enums number their members implicitly from zero in
 * declaration order, so a member's number is its position. Many end with an END, MAX or COUNT
 * member whose value is one past the last real member. Two skill enums copy their numbers from
 * PARTS_FUNC so values convert between them unchanged.
 */
using UnityEngine;
using System;

#pragma warning disable 0414

/// <summary>
/// Every member after NET_LOGIN_VERSION_RESULT = 0 is numbered implicitly, one higher than the
/// previous one. Inserting, removing or reordering a member therefore renumbers every later event,
/// which matters wherever the number is stored, sent or used as an index. END is last, so its value
/// equals the number of events declared before it.
/// </summary>
[Serializable]
public enum NETEVENT
{
    // Network
    NET_LOGIN_VERSION_RESULT = 0,
    NET_LOGIN_CERTIFICATION_TOKEN_RESULT,
    NET_LOGIN_CERTIFICATION_RESULT,
    NET_LOGIN_PLATFORM_RESULT,
    NET_LOGIN_GAMESERVER_RESULT,
    NET_LOGIN_USER_INVENTORY_RESULT,
        NET_LOGIN_USER_INFO_RESULT,
        NET_LOGIN_USER_SOCIAL_INFO_RESULT,
        NET_LOGIN_USER_SOCIAL_APPFRIENDS_INFO_RESULT,
        NET_LOGIN_SCHOOL_COMPETITION_INFO_RESULT,
        NET_LOGIN_REQUEST_INFO_RESULT,
    NET_LOGIN_DATALOAD_FINISH_RESULT,
    NET_LOGIN_EVENT_CHECK,
    NET_LOGIN_FIRSTONE_CHECK_EVENT_RESULT,
    NET_LOGIN_CONTINUE_REQUEST_RESULT,
    NET_LOGIN_ENTER_GAMESERVER_RESULT,
    NET_PROFILE_EDIT_MESSAGE_RESULT,

    NET_ROOM_GOTO_WAITING,
    NET_ROOM_ENTER_FRIEND,
    NET_ROOM_ENTER_TOGETHER,
    NET_ROOM_LEAVE,
    NET_ROOM_START_ENABLE,
    NET_ROOM_REFRESH_PLAYERS,
    NET_ROOM_INVITE_FRIEND,
    NET_ROOM_INVITE_FRIEND_DENIAL,
    NET_ROOM_INVITE_LEAVE_SERVER_RESULT,
        NET_ROOM_INVITE_MOVE_SERVER_RESULT,
    NET_ROOM_START_GAME,
    NET_ROOM_READY_FAILD,
    NET_ROOM_PUBLIC,
		NET_ROOM_AUTO_START,
		NET_ROOM_CANCEL_AUTO_START,
		NET_ROOM_WARNING_KICK,
		NET_ROOM_CANCEL_AUTO_KICK,
    NET_ROOM_PLAYSOUND_ANYONE_JOIN,

    NET_INAPP_BUY_RESULT,
    NET_INAPP_TRANSACTION_RESULT,
    NET_INAPP_VERIFY_RESULT,
    NET_INAPP_GET_ITEMINFO,
    NET_INAPP_PURCHASE_RESULT,
        NET_INAPP_GIFT_TRANSACTION_RESULT,
        NET_INAPP_GIFT_VERIFY_RESULT,
        NET_INAPP_FRIENDSHIP_RESULT,

    NET_ACCOUNT_WITHDRAWAL,
    NET_ACCOUNT_RESTORE,
    NET_ACCOUNT_RESTORE_RESULT,

    NET_POST_LOAD,
    NET_POST_ATTACHMENT_POST,
    NET_POST_ATTACHMENT_GOODS,
    NET_POST_ATTACHMENT_PAINT,
    NET_POST_ATTACHMENT_POST_PRODUCT_ITEM,
    NET_POST_ACCEPT_ENERGY,
    NET_POST_ACCEPT_ALL_ENERGY,  
    NET_POST_ACCEPT_ALL_POST,
    NET_POST_DELETE,
	NET_POST_NEW_CHECK,

    NET_PERIOD_ITEM_BUY,
    NET_PERIOD_ITEM_UPDATE,
    NET_PERIOD_ITEM_DELETE,

    NET_TUNING_PAINTSHOP_ENTER_GACHA_RESULT,
    NET_TUNING_PAINTSHOP_BUY_RESULT,
    NET_TUNING_PAINTSHOP_GACHA_RESULT,

    NET_WEEKLY_MY_INFO,
    NET_WEEKLY_FRIEND_INFO,
    NET_WEEKLY_FRIENDS_SCOUR,
    NET_WEEKLY_RANK_UPDATE_COMPLATE,
    NET_WEEKLY_SHOW_LASTWEEK_RANKING,
    NET_SCHOOL_ADMISSION_COMPLATE,
    NET_SCHOOL_REQUEST_SCHOOL_LIST,
    NET_SCHOOL_TRANSFERS_COMPLATE,

    NET_INVITE_EVENT_CONFIRM_SERVER,

    NET_POPUPMANAGER_ADD_RECOMMENDED,
    NET_POPUPMANAGER_ADD_DAILY_REWARD,
	NET_POPUPMANAGER_ADD_INDUCE_FIRST_BUY,
    NET_POPUPMANAGER_ADD_RETURN_TO_GAME,
    NET_POPUPMANAGER_ADD_INDUCE_INVITE,
    NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD,
    NET_POPUPMANAGER_ADD_WEEKLY_RANKING_REWARD_PREVIEW,
    NET_POPUPMANAGER_ADD_SCHOOL_TRANSFER_COMPLATE,
    NET_POPUPMANAGER_ADD_INDUCE_SCHOOL_ADMISSION,

    NET_MAGICBOX_DIALOG_OPEN,
    NET_MAGICBOX_BUY_BY_MAGICPOINT_RESULT,
    NET_MAGICBOX_BUY_BY_STAR_RESULT,
    NET_MAGICBOX_BUY_BY_GOLD_RESULT,

    NET_RANK_LIST,
        NET_RANKLIST_ITEMMODE,
        NET_RANKLIST_SPEEDMODE,

    NET_UPGRADE_ITEM_RESULT,
    NET_OPEN_HIDDEN_SKILL_RESULT,
    NET_UPGRADE_IMMEDIATELY_RESULT,
    NET_SKILL_UPGRADE_RESULT,
    NET_SKILL_UPGRADE_IMMEDIATELY_RESULT,
    NET_STAT_ENHANCE_RESULT,

    NET_SEND_ENERGY_RESULT,
    NET_SEND_ENERGY_RESULT_FAILED,

    NET_ROOM_BROADCAST_PING,
    NET_ROOM_BROADCAST_CHAT,

    NET_RECOMMEND_BUY_COMPLATE,

    NET_ACHIEVEMENT_UPDATE,
    NET_ACHIEVEMENT_CHECK,

    NET_EXO_EVENT,

    NET_DAILYMISSION_SHOW,

    NET_RECEIVE_SHOW_FRIENDS_POPUP,
    NET_RECEIVE_SOCIALFRIENDSLIST,
    NET_RECEIVE_GAMEFRIENDSLIST,
    NET_RECEIVE_FRIENDS_REQUESTLIST,
    NET_RECEIVE_FRIENDS_SENDREQUEST_WAITINGLIST,
    NET_RECEIVE_RECOMMEND_FRIEND_REQUESTLIST,
    NET_RESPONSE_FRIEND,
    NET_CANCEL_REQUEST_FRIEND,
    NET_ADD_FRIEND,
    NET_DELETE_FRIEND,
    NET_SET_IS_ACCEPT_FRIEND_REQUEST,
    NET_FRIEND_APP_INVITE_RESULT,

    NET_REQUEST_USERINFO,
    NET_ROOM_BROADCAST_CHATTING,

    NET_NEWREQUEST_FRIEND_NOTICE,

    NET_DECOMPOSE_VEHICLE_ITEM,
    NET_DECOMPOSE_RECIPE_ITEM,
    NET_DISASSEMBLE_RESULT,
    NET_TUTORIAL_DISASSEMBLE_RESULT,
    NET_PARTSITEM_SELL_RESULT,
    NET_PARTSALCHEMY_RESULT,

    NET_VIP_GRADE_CHANGE_NOTICE,
    NET_VIP_STORE_ITEMLIST_UPDATE,
	NET_COUPON_COUNT_UPDATE,

    NET_CAREER_ENTER_WORLDMAP,
    NET_CAREER_FRIENDS_STAGE_INFO,
    NET_CAREER_OPEN_NEXT_STAGE,
    NET_CAREER_RECEIVE_REWARDINFO,
    NET_CAREER_LEAVE_LOBBY,
    NET_CAREER_PUZZLE_EXCHANGE_ITEM,
    NET_CAREER_SHOW_FAVOR_DIALOG,
    NET_CAREER_FAVOR_REFRESH_FRIENDSLIST,
    NET_CAREER_SHOW_FAVORGIVE_DIALOG,
    NET_CAREER_FAVOR_REFRESH_REQUESTLIST,
    NET_CAREER_NEWREQUEST_FAVOR_NOTICE,
    NET_WEBVIEW_COMPLETE,

    NET_MISSION_UPDATE,
    NET_PARTS_EVOLUTION_RESULT,

    // Network
    END
};

/// <summary>
/// Because IOS is 0, default(MobilePlatformType) and any unassigned field of this type read as IOS
/// rather than as "no platform".
/// </summary>
public enum MobilePlatformType : int
{
    IOS = 0,
    ANDROID,
    WINDOWSPHONE,
}

public enum MarblePopLocation : int
{
    MAIN = 0,
    EVENT,
    ETC,
}

/// <summary>
/// None = 0 is the default value. MAX follows Level and so equals 3, one past the last real
/// qualification.
/// </summary>
public enum QualificationType : int
{
    None = 0,
    Achievement,
    Level,
    MAX
}

/// <summary>
/// The values are explicit, so they stay fixed if members are reordered. Casting an int outside 0–2
/// to this enum raises no error; it just yields an unnamed value.
/// </summary>
public enum UserProfileImgType : int
{
    WEB = 0,
    LOCAL = 1,
    PHOTO = 2
}

/// <summary>
/// The numbering runs LOBBY = 0 up to GAME = 8, so END = 9. LOBBY_WAIT, MATCHING and LOAD_IDLE come
/// after END and get 10, 11 and 12. END is therefore not the count of all states, and a range check
/// of the form value &lt; END excludes those three.
/// </summary>
public enum NET_STATE : int
{

	LOBBY = 0,          // 로비 ( 대기실 방리스트 )

    REQUEST_ROOM_TOGETHER_ENTER,   // 따로 또 같이 방 입장 요청
    REQUEST_ROOM_FRIEND_ENTER,     // 함께하기 방 입장 요청
    REQUEST_ROOM_PRACTICE_ENTER,// 연습하기

    REQUEST_ROOM_LEAVE,

    ROOM_TOGEHTER,  // 따로 또 같이방 이용 중 
    ROOM_FRIEND,        // 함께하기 방 이용 중 

    REQUEST_GAME_START,

    GAME,   // 게임 중

    END,

    LOBBY_WAIT,
    MATCHING,
    LOAD_IDLE,
};

/// <summary>
/// GAME = 0 through COSTUMERCARE = 5 are implicit, so OPTION_END = 6 is the number of option
/// entries before it.
/// </summary>
public enum OPTION_TYPE : int
{
    GAME = 0,
    TUTORIAL,
    INFORMATION,
    PROFILE,
    RESTOREPURCHASES,
    COSTUMERCARE,
    OPTION_END,
}

/// <summary>
/// Here laohu is 1. In SOCIAL_TYPE, LAOHU is 3, and in PLATFORM_TYPE the value 1 is FENRETO, so
/// these three enums must not be cast into one another by number.
/// </summary>
public enum PlatformIDs
{
    none = 0,
    laohu = 1
}

/// <summary>
/// NONE = 0 is the default, so an unset platform type reads as NONE.
/// </summary>
public enum PLATFORM_TYPE : int
{
    NONE = 0,
    FENRETO = 1,
    ONESDK = 2,
}

#region SLOT
/// <summary>
/// MAX = 4, one past SLOT_OBSERVER = 3, so it equals the number of slot states.
/// </summary>
public enum SlotState
{
    SLOT_EMPTY = 0,
    SLOT_JOINED = 1,
    SLOT_AI = 2,
    SLOT_OBSERVER = 3,
    MAX
}

/// <summary>
/// The explicit values keep each social type's number fixed regardless of member order; NONE = 0 is
/// the default.
/// </summary>
public enum SOCIAL_TYPE
{
    NONE = 0,
    KAKAO = 1,
    FACEBOOK = 2,
    LAOHU = 3,
}
#endregion

/// <summary>
/// Only two states are named. Any other number cast to this type is an unnamed value.
/// </summary>
public enum RoomInfoState : int
{
    WAITING = 0,
    PLAYING = 1,
}

#region CHAT
/// <summary>
/// INVALID = 0 makes the default value of a Setting field INVALID, distinct from both ON and OFF.
/// An unassigned setting can therefore be told apart from one explicitly set off.
/// </summary>
public enum Setting
{
    INVALID = 0,
    ON = 1,
    OFF = 2
};

/// <summary>
/// NONE is declared last and gets 2, so default(TexturePath) is PROFILE, not NONE.
/// </summary>
public enum TexturePath
{
    PROFILE = 0,
    CAREERMODE_CUTSCENE,
    NONE,
};

#endregion

#region PACKET

/// <summary>
/// The two sizes are held as enum members, so using them in arithmetic or buffer lengths needs an
/// explicit cast to int, e.g. (int)PacketVariables.C2S_PKT_HDR_SIZE gives 14. No member is 0, so
/// default(PacketVariables) has no name.
/// </summary>
public enum PacketVariables
{
    C2S_PKT_HDR_SIZE = 14,
    RELAY_PKT_HDR_SIZE = 10,
};

#endregion

public enum PostViewType
{
    POST_VIEW_IMG = 1,
    POST_VIEW_TEXT
}

/// <summary>
/// The values are explicit and not contiguous: 0 to 3, then 60 and 70. Code cannot treat this enum
/// as a dense range or derive one command from another by adding one.
/// </summary>
public enum RelayPacketEnum
{
    CMD_NONE = 0,

    CMD_RelayPacketHeader = 1,
    CMD_RelayPacketPing = 2,
    CMD_RelayPacketSync = 3,


    RELAY_TEST_LATENCY_PING = 60,
    RELAY_TEST_LATENCY_PONG = 70,
};


// 클릭 버튼
public enum TOUCH_SCREEN
{
    /// <summary>
    /// With 0 for hide and 1 for show, an int flag of 0 or 1 casts directly to the matching member.
    /// </summary>
    HIDE_BUTTON = 0, // 숨김
    SHOW_BUTTON = 1  // 보여줌
}

/// <summary>
/// Without an access modifier this top-level enum is internal, so it is visible only inside its own
/// assembly.
/// </summary>
enum TIPINTIP : int
{
    DISABLE = 0,
    ENABLE = 1,
}

/// <summary>
/// The byte base type limits stored values to 0–255. E_MAX is set explicitly to 4, one past
/// E_RETURN_USER = 3, matching the number of user types.
/// </summary>
public enum USER_TYPE : byte
{
    E_NONE = 0,
    E_NORMAL_USER = 1,
    E_NEW_USER = 2,
    E_RETURN_USER = 3,
    E_MAX = 4
}

/// <summary>
/// COUNT is 3, one past RETURN_USER = 2, so it equals the number of reward targets.
/// </summary>
public enum RewardTarget : int
{
    SEND_USER = 0,
    SEND_CONNECTED,
    RETURN_USER,
    COUNT,
}

/// <summary>
/// REWARD_NONE = 0 is the default. REWARD_DONE = 3 is declared last as an ordinary member, not a
/// count.
/// </summary>
public enum RewardType : int
{
    REWARD_NONE = 0,
    REWARD_ITEM,
    REWARD_GOODS,
    REWARD_DONE,
}

/// <summary>
/// Only NONE and SPEED_POWER_MOVE have explicit values, and every later member counts up from 1.
/// The numbers in the trailing comments hold only while the declaration order is unchanged.
/// SKILL_VEHICLEPARTS and SKILL_CHARACTER copy their values from these members, so renumbering here
/// renumbers those enums as well.
/// </summary>
public enum PARTS_FUNC
{
    NONE = 0,                            // 0 : 효과 없음 삭제아이템.

    SPEED_POWER_MOVE = 1,                // 1 : 이동속도 비례 최대속력 증가
    SPEED_NITRO_OIL,                     // 2 : 현재 대비 최대속력 ( 연료: 니트로 관련)
    SPEED_ENGINE_OIL,                    // 3 : 현재 대비 최대속력 ()

    UPGRADE_ICEBALL,                     // 4 : 아이스볼 포스 관련
    UPGRADE_HAMMER,                      // 5 : 망치 포스 관련
    UPGRADE_TURTLE,                      // 6 : 거북이 포스 관련
    UPGRADE_MISSILE,                     // 7 : 유도미사일 포스 관련
    UPGRADE_BANANA,                      // 8 : 파워 관련 

    DEFENCE_ICEBALL,                     // 9 : 아이스볼 방어력
    DEFENCE_MISSILE,                     // 10 : 유도미사일 방어력 
    DEFENCE_BANANA,                      // 11 : 바나나 방어력 
    DEFENCE_THUNDER,                     // 12 : 번개치기 방어력 
    DEFENCE_TURTLE,                      // 13 : 거북이 (연막 효과시간?)
    DEFENCE_HAMMER,                      // 14 : 망치-스턴 영향 감소

    BANANA_MASTER,                       // 15 : 바나나 강화
    NITRO_MASTER,                        // 16 : 니트로 강화
    MISSILE_MASTER,                      // 17 : 유도미사일 강화
    HAMMER_MASTER,                       // 18 : 망치 강화
    WARP_MASTER,                         // 19 : 차원문 강화
    TURTLE_MASTER,                       // 20 : 거북이 강화
    THUNDER_MASTER,                      // 21 : 번개 강화
    ICE_MASTER,                          // 22 : 아이스볼 강화
    START_MASTER,                        // 23 : 부스터-시작 강화
    SLIPSTREAM_MASTER,                   // 24 : 슬립스트림 강화
    CHARGE_MASTER,                       // 25 : 차지해제시 강화
    GAUGE_MASTER,                        // 26 : 게이지 획득 강화
    DRIFTBOOSTER_MASTER,                 // 27 : 부스터-드리프트 강화
    CRASH_MASTER,                        // 28 : 충돌 강화
    EXP_BOOSTER,                         // 29 : 경험치 부스터
    LASTSPURT_MASTER,                    // 30 : 부스터-스퍼트 강화
    LAPBOOSTER_MASTER,                   // 31 : 부스터-랩 강화

    WIDE_TURTLE,                         // 32 : 거북이 공격범위 증가
    IMUNE_HAMMER,                        // 33 : 망치 공격 면역
    IMUNE_THUNDER,                       // 34 : 번개 공격 면역
    FAST_NITRO,                          // 35 : 니트로 사용가능속도증가
    GUARD_NITRO,                         // 36 : 니트로 연가시간(무적)
    LIMITLESS_BOOSTER,                   // 37 : 부스터 무한
    RECOVER_GAUGE_LAP1,                  // 38 : lap 완주시 게이지 충전
    RECOVER_GAUGE_LAP2,                  // 39 : lap 완주시 게이지 충전
    RECOVER_GAUGE_LAP3,                  // 40 : lap 완주시 게이지 충전
    FAST_STREAM,                         // 41 : 슬립 스트림 게이지 충전속도 증가
    START_MASTER_SPEED,                  // 42 : 시작부스터 최대속도 증가
    DRIFTBOOSTER_MASTER_SPEED,           // 43 : 드리프트부스터 최대속도 증가
    LASTSPURT_MASTER_SPEED,              // 44 : 라스트스퍼트 최대속도 증가

    UPGRADE_WARP,                        //45 : 차원문 포스증가
    UPGRADE_THUNDER,						//46 : 번개치기 포스 강화

	/// <summary>
	/// Counting on from UPGRADE_THUNDER = 46, UPGRADE_ALL is 47, DEFENCE_ALL is 48 and END is 49.
	/// </summary>
	UPGRADE_ALL,
	DEFENCE_ALL,

	END
}

/// <summary>
/// The values are explicit and contiguous, 0 to 8. There is no END member, so the highest part
/// number is PAINT = 8.
/// </summary>
public enum PartsType
{
    BODY = 0,       // 차체
    STEERING = 1,   // 핸들
    SEAT = 2,       // 시트
    SPOILER = 3,    // 스포일러
    MUFFLER = 4,    // 머플러
    SUSPENSION = 5, // 서스펜션
    WHEEL = 6,      // 휠
    ENGINE = 7,     // 엔진
    PAINT = 8,      // 도색작업
}

/// <summary>
/// NONE = 5 is last, so the default value of this type is BALANCE = 0, not NONE.
/// </summary>
public enum StyleType
{
    BALANCE = 0,                                    // 밸런스
    SPORTS = 1,                                     // 스프린트
    POWER = 2,                                      // 파워
    CHARACTER = 3,                                  // 캐릭터
    DISNEY = 4,                                     // 디즈니
    NONE = 5
}


/// <summary>
/// The value 6 is skipped, so PACKAGE is 7. Casting 6 to this type gives an unnamed value.
/// </summary>
public enum ZpInAppStore_TYPE
{
    NONE = 0,		// NOT_SET
    FLOWER = 1,		// 게임머니
    GOLD = 2,		// 캐시
    STAR = 3,		// 스마트
    SMART = 4,		// 해외스마트
    ELEMENT = 5,	// 기타
    PACKAGE = 7,    // 패키지
}

/// <summary>
/// Backed by a byte, so each tab fits in one byte. NONE = 0 is what an unset tab reads as.
/// </summary>
public enum PostBoxTab : byte
{
    NONE = 0,            // NOT_SET
    ENERGY = 1,		// 에너지
    GAME_MONEY = 2,		// 게임머니
    CASH = 3,		// 캐시
    ITEM = 4,		// 아이템
    PREMIUMPOINT = 5,		// 프리미엄포인트
}


/// <summary>
/// NONE = 0 is the default, then UP = 1 and DOWN = 2.
/// </summary>
public enum VIPUpgrade
{
    NONE = 0,

    UP,
    DOWN
}

/// <summary>
/// The grades count up from VIP_None = 0 to VIP_Diamond = 5. END = 6 equals the number of grades,
/// VIP_None included.
/// </summary>
public enum VIP_GRADE : int
{
    VIP_None = 0,
    VIP_Brass,
    VIP_Silver,
    VIP_Gold,
    VIP_Platinum,
    VIP_Diamond,
    END,
}
#pragma warning restore 0414



#region CAREER
/// <summary>
/// NONE = 0 is the default. The four request kinds follow as 1 to 4.
/// </summary>
public enum RequestType
{
    NONE = 0,
    REQUEST_WEEKLY_RANK,
    REQUEST_SCHOOL_COMPETITION,
    REQUEST_SCHOOL_TRANSFER,
    REQUEST_RETURN_EVENT_POPUP,
}
#endregion // #region END CAREER

#region EXO 스킬
/// <summary>
/// Each member takes its number from the PARTS_FUNC member of the same name, so a cast between the
/// two enums keeps the meaning. UPGRADE_ICEBALL (4) and UPGRADE_HAMMER (5) have no member here, so
/// casting those PARTS_FUNC values gives unnamed SKILL_VEHICLEPARTS values.
/// </summary>
public enum SKILL_VEHICLEPARTS
{
    SPEED_POWER_MOVE = PARTS_FUNC.SPEED_POWER_MOVE,    // 이동속도 비례 최대속력 증가
    SPEED_NITRO_OIL = PARTS_FUNC.SPEED_NITRO_OIL,         // 현재 대비 최대속력 ( 연료: 니트로 관련)
    SPEED_ENGINE_OIL = PARTS_FUNC.SPEED_ENGINE_OIL,        // 현재 대비 최대속력 ()

    UPGRADE_TURTLE = PARTS_FUNC.UPGRADE_TURTLE,         // 거북이 포스 관련
    UPGRADE_MISSILE = PARTS_FUNC.UPGRADE_MISSILE,        // 유도미사일 포스 관련
    UPGRADE_BANANA = PARTS_FUNC.UPGRADE_BANANA,         // 파워 관련 

    DEFENCE_ICEBALL = PARTS_FUNC.DEFENCE_ICEBALL,        // 아이스볼 방어력
    DEFENCE_MISSILE = PARTS_FUNC.DEFENCE_MISSILE,        // 유도미사일 방어력 
    DEFENCE_BANANA = PARTS_FUNC.DEFENCE_BANANA,         // 바나나 방어력 
    DEFENCE_THUNDER = PARTS_FUNC.DEFENCE_THUNDER,        // 번개치기 방어력 
    DEFENCE_TURTLE = PARTS_FUNC.DEFENCE_TURTLE,         // 거북이 (연막 효과시간?)
    DEFENCE_HAMMER = PARTS_FUNC.DEFENCE_HAMMER,          // 망치-스턴 영향 감소

    /// <summary>
    /// 15 is one past DEFENCE_HAMMER, which is 14 in PARTS_FUNC, and the same number as
    /// PARTS_FUNC.BANANA_MASTER.
    /// </summary>
    END = 15
}

// 캐릭터 마스터
public enum SKILL_CHARACTER
{
    /// <summary>
    /// Values run contiguously from 15 (BANANA_MASTER) to 31 (LAPBOOSTER_MASTER), matching the
    /// PARTS_FUNC members of the same names.
    /// </summary>
    BANANA_MASTER = PARTS_FUNC.BANANA_MASTER,        // 바나나 강화
    NITRO_MASTER = PARTS_FUNC.NITRO_MASTER,     // 니트로 강화
    MISSILE_MASTER = PARTS_FUNC.MISSILE_MASTER,     // 유도미사일 강화
    HAMMER_MASTER = PARTS_FUNC.HAMMER_MASTER,      // 망치 강화
    WARP_MASTER = PARTS_FUNC.WARP_MASTER,        // 차원문 강화
    TURTLE_MASTER = PARTS_FUNC.TURTLE_MASTER,      // 거북이 강화
    THUNDER_MASTER = PARTS_FUNC.THUNDER_MASTER,     // 번개 강화
    ICE_MASTER = PARTS_FUNC.ICE_MASTER,         // 아이스볼 강화
    START_MASTER = PARTS_FUNC.START_MASTER,       // 부스터-시작 강화
    SLIPSTREAM_MASTER = PARTS_FUNC.SLIPSTREAM_MASTER,  // 슬립스트림 강화
    CHARGE_MASTER = PARTS_FUNC.CHARGE_MASTER,      // 차지해제시 강화
    GAUGE_MASTER = PARTS_FUNC.GAUGE_MASTER,       // 게이지 획득 강화
    DRIFTBOOSTER_MASTER = PARTS_FUNC.DRIFTBOOSTER_MASTER, // 부스터-드리프트 강화
    CRASH_MASTER = PARTS_FUNC.CRASH_MASTER,       // 충돌 강화
    EXP_BOOSTER = PARTS_FUNC.EXP_BOOSTER,        // 경험치 부스터
    LASTSPURT_MASTER = PARTS_FUNC.LASTSPURT_MASTER,   // 부스터-스퍼트 강화
    LAPBOOSTER_MASTER = PARTS_FUNC.LAPBOOSTER_MASTER, // 부스터-랩 강화

    /// <summary>
    /// 32 is one past LAPBOOSTER_MASTER = 31 and the same number as PARTS_FUNC.WIDE_TURTLE.
    /// </summary>
    END = 32
}
#endregion EXO 스킬

/// <summary>
/// As a struct, SGoodItem is copied whole on assignment or when passed by value, so changing a
/// copy's fields leaves the original unchanged. A default instance has all three fields at 0.
/// </summary>
public struct SGoodItem
{
	public int SGoodsID;     // 아이템 ID
	public int SGoodsType;   // 아이템 종류
	public int SGoodsCount;  // 갯수
}

/// <summary>
/// Internal by default. The four positions are fixed at 0 to 3.
/// </summary>
enum MY_POSITION : int
{
	OUT = 0,
	IN = 1,
	UP = 2,
	DOWN = 3
};


/// <summary>
/// CLASS = 0 is the default search type.
/// </summary>
[Serializable]
public enum RankingSearchType
{
    CLASS = 0,
    TOP  = 1,
}

/// <summary>
/// S_CALSS through D_CLASS are 0 to 4, so END = 5 equals the number of rank classes.
/// </summary>
[Serializable]
enum RANK_CLASS
{
    S_CALSS = 0,
    A_CLASS = 1,
    B_CLASS = 2,
    C_CLASS = 3,
    D_CLASS = 4,

    END
}

/// <summary>
/// The values are explicit, 0 to 2, so reordering the members does not change them.
/// </summary>
[Serializable]
enum RANK_TYPE
{
    RANK_POINT = 0,
    GOLD = 1,
    EXP = 2
}

/// <summary>
/// WEEK = 0 is the default period.
/// </summary>
[Serializable]
enum RANK_PERIOD
{
    WEEK = 0,
    MONTH = 1
}


#region Mission
/// <summary>
/// Backed by a byte. NONE = 0 is the default, followed by daily, weekly and monthly as 1 to 3.
/// </summary>
public enum MISSION_SCHEDULE_TYPE : byte
{
    NONE = 0,
    DAILY_MISSION,
    WEEKLY_MISSION,
    MONTHLY_MISSION
};
#endregion

#region PartsEvolution

/// <summary>
/// The members are numbered 0 to 6 so each can serve as a zero-based position. END = 7 gives their
/// count.
/// </summary>
public enum WEALTH
{
    i_Index = 0,			// 인덱스
    i_ShowFlag = 1,			// 영역별 붙여넣기 플래그(0:미사용, 1:교체, 2:신규추가)
    i_UnlockFalg = 2,		// 잠금해제플래그(0:초기액세스 비노출, 1:초기액세스 노출, 2:초기액세스 잠금해제)
    i_Permutation = 3,		// 정렬순서
    i_Group = 4,			// 구분자
    i_NewFlag = 5,			// NEW 표시
    s_Icon = 6,				// 아이콘파일명
    END
}

/// <summary>
/// Positions 0 to 2, with END = 3 as the count.
/// </summary>
public enum SUSPENSION
{
    i_Index = 0,					// 인덱스
    f_Height = 1,					// 차체 높이
    i_OverrideSuspensionBase = 2,	// 서스펜션타입 정보
    END
};

/// <summary>
/// Positions 0 and 1, with END = 2 as the count.
/// </summary>
public enum STRINGTABLE
{
    i_Index = 0,		// 인덱스
    s_Message = 1,		// 표시할 텍스트
    END
};
#endregion

#region Challenge

// 챌린지 스테이지 타입
public enum StageType : int
{
	/// <summary>
	/// NORMAL is 0 and the special stage types jump to 21–24. Numbers 1 to 20 have no name, so a
	/// range check against END = 25 alone also accepts unnamed values.
	/// </summary>
	NORMAL = 0,
	BOSS = 21,
	FAVOR = 22,
	HIDDEN = 23,
	DAILY_LIMITED = 24,
	END = 25
};

#endregion

#region Sound

/// <summary>
/// Every member is implicitly numbered in declaration order from BGM_BRIDGE01 = 0. Adding or
/// removing a sound anywhere but just before END renumbers every later one, which affects any
/// stored or indexed use of these numbers.
/// </summary>
public enum SOUND_FX : int
{
    BGM_BRIDGE01 = 0,
    BGM_MENU,
    BGM_TITLE,
    BM_CITY_01_M,
    BM_CITY_02_M,
    BM_FINISH_M,
    BM_RACEOVER,
    BM_RETIRE,
    BM_SEA_01_M,
    BM_SEA_02_M,
    BM_STADIUM_01_M,
    FINAL_LAP,
    ACCEL,
    BOOSTER,
    BOOSTER_SHORT,
    BOOSTER_START,
    BRAKE,
    BRIDGE,
    COUNT_1,
    COUNT_2,
    COUNT_3,
    COUNT_DOWN,
    COUNT_START,
    CRASH,
    CRASH_BOOM,
    CRASH_BOX,
    CRASHOBJECT,
    DRIFT,
    DRIFT1,
    DRIFTUP,
    ENGINE,
    ENGINE_DEFAULT,
    ENGINE_DOWN,
    ENGINE_IDLE,
    ENGINE_KLAXON,
    ENGINE_POWER,
    ENGINE_SMART,
    ENGINE_SPORTS,
    EXELLENT,
    FINALLAP,
    FINISH,
    GAUGE_FILL_FAST,
    GAUGE_GET,
    HORN_DEFAULT,
    ITEM_ENTER,
    ITEM_GET,
    ITEM_READY,
    ITEM_ROULETTE,
    ITEM_ATTACKED,
    JUMP_BOUND,
    LAB,
    LEVELUP,
    PROPELLER,
    RACEOVER,
    RESET,
    RESULT,
    RETIRE,
    RETIRECOUNT,
    REVENGE,
    ROAD_ASPHALT_01,
    ROAD_BLOCK_01,
    ROAD_GRASS_01,
    ROAD_SAND_01,
    ROAD_SAND_02,
    ROAD_WATER_01,
    ROAD_WOOD_01,
    SIDEDASH_ATTACK,
    SIDEDASH_ATTACKED,
    SIDEDASH_USE,
    SLIPSTREAM_AREA,
    SLIPSTREAM_GET,
    TRICK_USE,
    ADRENALIN_RECEIVE,
    ADRENALIN_USE,
    BANANA_ING,
    BANANA_PRESS,
    BANANA_UP_USE,
    BANANA_USE,
    DRAGON_FLY,
    DRAGON_RETURN,
    DRAGON_USE,
    GODGUARD_END,
    GODGUARD_ING,
    GODGUARD_SUCCESS_HAMMER,
    GODGUARD_SUCCESS_MISSLE,
    GODGUARD_SUCCESS_TURTLES,
    GODGUARD_USE,
    GUARD,
    GUARD_END,
    GUARD_ING,
    GUARD_UP,
    HAMMER_FLY,
    HAMMER_ING,
    HAMMER_UP_FLY,
    HAMMER_UP_ING,
    HAMMER_UP_USE,
    HAMMER_USE,
    ICEBALL_BOMB,
    ICEBALL_BREAK,
    ICEBALL_ING,
    ICEBALL_ING_CRASH,
    ICEBALL_ROLLING_HIT,
    ICEBALL_UP_BREAK,
    ICEBALL_UP_CRASH,
    ICEBALL_UP_FREEZE_HIT,
    ICEBALL_UP_ING,
    ICEBALL_UP_ING_CRASH,
    ICEBALL_UP_ROLLING,
    ICEBALL_UP_USE,
    ICEBALL_UP_WARNING,
    ICEBALL_USE,
    LOCK_END,
    LOCK_HIT,
    LOCK_ING,
    LOCK_ITEM_USE,
    LOCK_USE,
    MISSILE_EXPLOSION,
    MISSILE_FLY_WARNING,
    MISSILE_ON_FIRE,
    MISSILE_TARGET,
    MISSILE_UP_EXPLOSION,
    MISSILE_UP_TARGET,
    MISSLE_FIRE,
    MISSLE_TARGET_START,
    MISSLE_UP_FIRE,
    MISSLE_UP_TARGET_START,
    MISSLE_WARNNING,
    NITRO,
    NITRO_UP,
    PAINT_FLY,
    PAINT_ING,
    PAINT_UP_FLY,
    PAINT_UP_ING,
    PAINT_UP_USE,
    PAINT_USE,
    THUNDERBOLT_FLY,
    THUNDERBOLT_ING,
    THUNDERBOLT_UP_FLY,
    THUNDERBOLT_UP_ING,
    THUNDERBOLT_UP_USE,
    THUNDERBOLT_USE,
    TIMEBOMB_COUNT,
    TIMEBOMB_EQUIP,
    TIMEBOMB_EXPLOSION,
    TIMEBOMB_FUSE,
    TIMEBOMB_RADER,
    TIMEBOMB_RUN,
    TIMEBOMB_TRANSFER,
    TIMEBOMB_UP_EXPLOSION,
    TIMEBOMB_UP_USE,
    TIMEBOMB_USE,
    TIMEBOMB_WALK,
    TURTLES_FLY,
    TURTLES_ING,
    TURTLES_RETURN,
    TURTLES_UP_FLY,
    TURTLES_UP_ING,
    TURTLES_UP_LINK,
    TURTLES_UP_RETURN,
    TURTLES_UP_USE,
    TURTLES_USE,
    WARP_OPEN,
    WARP_PASS,
    WARP_USE,
    WIPER_USE,
    CAR_FLAT_RETURN,
    CAR_FLATING,
    MOVING_SLAB,
    ROCK_DROP,
    ROCK_ROLLING_LOOP,
    STALACTITE_CRASH,
    STALACTITE_DROP,
    WATERSPLASH,
    CLOTHE,
    PARTS,
    UI_BIG,
    UI_SMALL,
    BOTTON_B,
    BUTTON_A,
    DROPDOWN_A,
    POPUP_A,
    POPUP_B,
    BOY_ITEMNITROUSE,
    BOY_ATTACKITEMFAIL,
    BOY_ATTACKITEMSUCCESS,
    BOY_ITEMSUFFER,
    BOY_RESET,
    BOY_FENCECRASH,
    BOY_ATTACKITEMUSE,
    BOY_GUARDSUCCESS,
    GIRL_ITEMNITROUSE,
    GIRL_ATTACKITEMFAIL,
    GIRL_ATTACKITEMSUCCESS,
    GIRL_ITEMSUFFER,
    GIRL_RESET,
    GIRL_FENCECRASH,
    GIRL_ATTACKITEMUSE,
    GIRL_GUARDSUCCESS,
    CAT_ITEMNITROUSE,
    CAT_ATTACKITEMFAIL,
    CAT_ATTACKITEMSUCCESS,
    CAT_ITEMSUFFER,
    CAT_RESET,
    CAT_FENCECRASH,
    CAT_ATTACKITEMUSE,
    CAT_GUARDSUCCESS,
    CROSSRAIL_WARNING,
    TRAIN_STEAM_ENGINE_LOOP,
    TRAIN_WHISTLE,
    SHOW_PASSIVE_ICON,
    PASSIVE_ICON_IN,
    PASSIVE_EFFECT,
    ATTACKEDBOOSTER_ICON,
    LASTSPURT_ICON,
    GET_GOLD_ICON,
    STAT_EFFECT,
    ACTIVE_ICON_IN,
    ACTIVE_USE,
    TYPING,
    TU_DRIVINGSCHOOL,
    TU_POPUPTITLE,
    TU_POPUP,
    TU_POPUPIMG,
    TU_FINGER,
    TU_TOUCH,
    RESULT_LEVELUP,
    SYSV_INGAME_PASSIVE,
    SYSV_INGAME_COUNT3,
    SYSV_INGAME_COUNT2,
    SYSV_INGAME_COUNT1,
    SYSV_INGAME_RACESTART,
    SYSV_INGAME_MAXSPEED_UP,
    SYSV_INGAME_TURBO_UP,
    SYSV_INGAME_ACCEL_UP,
    SYSV_INGAME_SLIPSTREAM,
    SYSV_INGAME_LASTSPURT,
    SYSV_INGAME_2LAP,
    SYSV_INGAME_FINALLAP,
    SYSV_INGAME_WINNER,
    SYSV_INGAME_RACEOVER,
    SYSV_INGAME_GOAL,
    SYSV_INGAME_RETIRE,
    SYSV_INGAME_RESULT_1ST,
    SYSV_INGAME_RESULT_2ND,
    SYSV_INGAME_RESULT_3RD,
    SYSV_INGAME_RESULT_4TH,
    SYSV_INGAME_RESULT_RETIRE,
    SYSV_INGAME_LEVELUP,
    SYSV_INGAME_RESULT_WIN,
    SYSV_INGAME_RESULT_LOSE,
    LAPGOLDBONUS,
    SYSV_INGAME_STARTBOOSTER,
    SYSV_INGAME_STARTBOOSTER_NICE,
    SYSV_INGAME_SHOTBOOSTER,
    SYSV_INGAME_LAPBOOSTER,
    SYSV_INGAME_GAUGE_UP,
    MAGNETICFIEID,
    BALLON,
    BALLON_END,
    BALLON_BOOM,
    /// <summary>
    /// Declared last, so its value equals the number of sounds above it.
    /// </summary>
    END
}

#endregion
