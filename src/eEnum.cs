using System;
using LitJson;
using System.Xml.Serialization;

public enum eModelCameraOption
{
	/// <summary>
	/// END is 16, one past MainMenu_WaitingRoom at 15; keep it last so it stays the count.
	/// </summary>
	MainMenu_Lobby,
	MainMenu_ModelView,
	MainMenu_MyRoom_Vehicle,
	MainMenu_MyRoom_Vehicle_ShowInfo,
	MainMenu_MyRoom_Vehicle_HideInfo,
	MainMenu_MyRoom_Avatar,
	MainMenu_MyRoom_Avatar_TOTO,
	MainMenu_MyRoom_Avatar_DISNEY,
	MainMenu_Store_Vehicle,
	MainMenu_Store_Vehicle_ShowInfo,
	MainMenu_Store_Vehicle_HideInfo,
	MainMenu_Store_Avatar,
	MainMenu_Store_Avatar_TOTO,
	MainMenu_Store_Avatar_DISNEY,
	MainMenu_ReadyRoom,
	MainMenu_WaitingRoom,

	END,
}

public enum eIngameOptions
{
	/// <summary>
	/// The only member is 1, so default(eIngameOptions), which is 0, has no name.
	/// </summary>
	USE_DRIFT_RESISTANCE = 1,
}

public enum eFriendAccessState
{
	/// <summary>
	/// GAME_PLAYING is -1, which makes LOGIN 0 and LOGOUT 1, so a zero-initialised state reads as
	/// LOGIN.
	/// </summary>
	GAME_PLAYING = -1,		//! 게임플레이중
	LOGIN,					//! 로그인상태
	LOGOUT,					//! 로그아웃상태
	NONE,
}

public enum eGACHYA_TYPE
{
	ITEM,
	PAINT,
}

/// <summary>
/// NONE is 0 here, so GACHA_GAGE is 5 here but 0 in eGachaTypeInfo, and PAINT_NORMAL_GACHA is 2
/// here but 3 there; a cast between the two enums does not match members by name.
/// </summary>
public enum eGachaType
{
	NONE,
	TOTAL_GACHA,				///토탈 보디 가챠
	PAINT_NORMAL_GACHA,			///파츠 페인트(일반)
	PAINT_HIGH_GACHA,			///파츠 페인트(고급)
	SKILL_GACHA,				///파츠 스킬
	GACHA_GAGE,					///가챠 게이지
};

public enum eGachaTypeInfo
{
	GACHA_GAGE,							///가챠 게이지
	TOTAL_NORMAL_GACHA,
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
	BODY_NOMAL_ONE,
	BODY_HIGH_ONE,
	SPOILER_WHEEL_NOMAL_ONE,
	SPOILER_WHEEL_HIGH_ONE,
	BODY_NOMAL_TEN,
	BODY_HIGH_TEN,
	SPOILER_WHEEL_NOMAL_TEN,
	SPOILER_WHEEL_HIGH_TEN,
	BONUS_WHEEL,
	BONUS_SPOILER,
	BONUS_BODY,
};

public  enum eGACHYA_PRICE_TYPE//가챠샵 가격 타입
{
	GOLD,
	STAR,
};

/// <summary>
/// The bill icon type of a gacha card (ItemGachaUIinfo.BillIconType): 1 for a star (cash) price,
/// 2 for a gold price.
/// </summary>
public enum eBuyType
{
	STAR = 1,
	GOLD,
};

/// @brief 가챠 상품태그
public enum eGoodsTagType
{
	/// <summary>
	/// NONE is last (3), so default(eGoodsTagType) is NEW, not NONE.
	/// </summary>
	NEW,
	HOT,
	SALE,
	NONE,
}

/// <summary>
/// END is 3, one past PVP.
/// </summary>
public enum eSystemGuideType
{
	OUTGAME,
	INGAME,
	PVP,

	END,
}

public enum eSystemGuideMenuType
{
	/// <summary>
	/// Values fall in three runs: GAME_ entries 0 to 5, CAR_ and CHARACTER_ entries 6 to 11, and
	/// PVP_ entries 12 to 14. END is 15.
	/// </summary>
	GAME_CONTROL,		// 게임 조작법
	GAME_CHANNEL,			// 게임 채널시스템
	GAME_MODE,				// 게임 모드
    GAME_VIEW,              // 인게임 화면 설명
	GAME_ITEM_TIP,			// 아이템 사용법
	GAME_STORE,				// 가챠 상점

    CAR_UPGRADE,		// 튜닝숍
	CAR_SKILL,		// 튜닝숍
    CAR_DISASSEMBLE,		// 튜닝숍
    CAR_MAKING,		// 튜닝숍
    CHARACTER_MASTERY,		// 튜닝숍
    CHARACTER_SKILL,		// 튜닝숍
                      
    PVP_LEAGUE,               // PVP
    PVP_LEAGUE_PENALTY,       // PVP
    PVP_LEAGUE_CLASS,         // PVP
	
    END,
}


public enum eTutorial_ManualType
{
	/// <summary>
	/// The lobby entries are 0 to 4, PREMIUM_STORE is 10 and END is 11.
	/// </summary>
	MANUAL_LOBBY,						// 로비 설명
    MANUAL_LOBBY_MAGICBOX,
    MANUAL_LOBBY_RANKING,
    MANUAL_LOBBY_ACHIEVEMENT,
    MANUAL_LOBBY_DAILYMISSION,

	MANUAL_GARAGE,						// 튜닝숍
    MANUAL_DISASSEMBLE,

    MANUAL_WAITINGROOM_ITEM,		// 대기실 설명(기본모드)
	MANUAL_WAITINGROOM_SPEED,		// 대기실 설명(스피드모드,리그모드)
	MANUAL_WAITINGROOM_TIMEATTACK,	// 대기실 설명(타임어택모드)

	MANUAL_PREMIUM_STORE,           // 유료 아이템 스토어

	END,
}

public enum eTutorial_Manual_TextType
{
	/// <summary>
	/// Values are implicit, from 0 (LOBBY_ENERGY) to 70 (PREMIUM_STORE_PRICE), and END is 71; an
	/// entry added anywhere but just before END shifts every later value.
	/// </summary>
	MANUAL_LOBBY_ENERGY,	
	MANUAL_LOBBY_GAMEMONEY,	

	MANUAL_LOBBY_CASH,
	MANUAL_LOBBY_MAGIC_BOX,
	MANUAL_LOBBY_MAIL_BOX,
	MANUAL_LOBBY_OPTION,
	MANUAL_LOBBY_ILLUSTRATED_BOOK,
	MANUAL_LOBBY_ACHIEVEMENT,
	MANUAL_LOBBY_FRIENDS,
	MANUAL_LOBBY_RANKING,
    MANUAL_LOBBY_NOTICE,
    MANUAL_LOBBY_EVENT,
    MANUAL_LOBBY_DAILY_MISSION,
	MANUAL_LOBBY_GACHA_STORE,
	MANUAL_LOBBY_MULTI_MODE,
	MANUAL_LOBBY_SINGLE_MODE,

	MANUAL_MAGIC_BOX_POINT_INFO,
    MANUAL_MAGIC_BOX_POINT,
	MANUAL_MAGIC_BOX_PICK_ONE,
    MANUAL_MAGIC_BOX_PICK_TEN,
	
	MANUAL_ACHIEVEMENT_COMPLETED_COUNT,
	MANUAL_ACHIEVEMENT_NAME,
	MANUAL_ACHIEVEMENT_TARGET,
	MANUAL_ACHIEVEMENT_REWARD,

	MANUAL_DAILYMISSION_TARGET,
	MANUAL_DAILYMISSION_ENDTIME,
	MANUAL_DAILYMISSION_PROGRESSING,
	MANUAL_DAILYMISSION_REWARD,

    MANUAL_RANKING_ITEM,
    MANUAL_RANKING_SPEED,
    MANUAL_RANKING_REMAINTIME,
	MANUAL_RANKING_MYRANK,
	MANUAL_RANKING_MYREWARD,
    MANUAL_RANKING_PLAYED_FRIENDS_COUNT,
	MANUAL_RANKING_REWARDLIST,
	

	MANUAL_GARAGE_ITEM_ABILITY,
	MANUAL_GARAGE_ITEM_IMAGE,
	MANUAL_GARAGE_DISASSEMBLE,
    MANUAL_GARAGE_ITEM_NAME,
    MANUAL_GARAGE_TOTAL_ABILITY,
    MANUAL_GARAGE_SKILL,
    MANUAL_GARAGE_CARPARTS_TAB,
    MANUAL_GARAGE_CHARACTER_TAB,
    MANUAL_GARAGE_RECIPE,
    MANUAL_GARAGE_INGREDIENT,
    MANUAL_GARAGE_EVOLUTION,

    MANUAL_DISASSEMBLE_CARPARTS_TAB,
    MANUAL_DISASSEMBLE_SORT,
	MANUAL_DISASSEMBLE_ALL_DESELECT,
	MANUAL_DISASSEMBLE_SELECTED_COUNT,
	MANUAL_DISASSEMBLE_SELECTED_ITEMS,

	MANUAL_WAITINGROOM_ITEM_OPEN_ROOM,
	MANUAL_WAITINGROOM_ITEM_INVITE_FRIEND,
	MANUAL_WAITINGROOM_ITEM_START_READY,
	MANUAL_WAITINGROOM_ITEM_EQUIP_ITEMS,
	MANUAL_WAITINGROOM_ITEM_RANDOM_ITEM,
	MANUAL_WAITINGROOM_ITEM_TRACKLIST,

	MANUAL_WAITINGROOM_SPEED_OPEN_ROOM,
	MANUAL_WAITINGROOM_SPEED_INVITE_FRIEND,
	MANUAL_WAITINGROOM_SPEED_START_READY,
	MANUAL_WAITINGROOM_SPEED_EQUIP_ITEMS,
	MANUAL_WAITINGROOM_SPEED_RANDOM_ITEM,
	MANUAL_WAITINGROOM_SPEED_TRACKLIST,

	MANUAL_WAITINGROOM_TIMEATTACK_TOP10,
	MANUAL_WAITINGROOM_TIMEATTACK_RECORD,
	MANUAL_WAITINGROOM_TIMEATTACK_START,
	MANUAL_WAITINGROOM_TIMEATTACK_EQUIP_ITEMS,
	MANUAL_WAITINGROOM_TIMEATTACK_ITEMS_ABILITY,
	MANUAL_WAITINGROOM_TIMEATTACK_TRACK,

	MANUAL_PREMIUM_STORE_TAP,
	MANUAL_PREMIUM_STORE_PRICE,

	END,
}

public enum eSmartPopUpInfo
{
    /// <summary>
    /// Each POPNUM value equals its suffix, from 1 to 12; NONE is 0.
    /// </summary>
    NONE = 0,
    POPNUM_01 = 1,
    POPNUM_02 = 2,
    POPNUM_03 = 3,
    POPNUM_04 = 4,
    POPNUM_05 = 5,
    POPNUM_06 = 6,
    POPNUM_07 = 7,
    POPNUM_08 = 8,
    POPNUM_09 = 9,
    POPNUM_10 = 10,
    POPNUM_11  = 11,
    POPNUM_12  = 12,
};

public enum eSmartPopUpPrice
{
    NONE    = 0,
    /// <summary>
    /// Each price is 11000 times the count in its name: THREE is 3 × 11000 = 33000.
    /// </summary>
    ONE      = 11000,
    THREE    = 33000,
    FIVE     = 55000,
};

public enum eRoadProperty
{
	// 도로 속성 : COLITEM_ 도로별 특성에 따라 여러가지 속성이 존재 할 수 있음  ( 슬립/도로상태/죠인트 등 ) ( 도로그룹  or 도로개별특성 ? )
	ROAD_DEFAULT = 0,

	// 길의 모양 : 일시적 공간을 이동 하는 도로 이런것 들 추가 가능
	ROAD_SHAPE_START= 1,
	/// <summary>
	/// Shape members run from SHAPE_START at 1 to SHAPE_END at 17. They must stay below 100 or they
	/// collide with ROAD_MAT_START.
	/// </summary>
	ROAD_PHY_STICK,			/// 길 자체가 생성시점부터 움직이는 모양
	ROAD_CYLINDER,			/// uv가 펼쳐지지 않은 원통형 
	
	/// <summary>
	/// The explicit 4 is the value this member would get anyway. A member inserted above it would
	/// also get 4 and duplicate it rather than move it.
	/// </summary>
	ROAD_SURF_ROUGH=4,		/// 노면이 바뀜
	ROAD_WEAKENED_JUMP,		/// 주행 중 유저가 길  옆으로 넘어감
	ROAD_JUMP_FALL,			/// 주행 중 아래로 떨어짐
	ROAD_BUMPY,		/// 범프스림 효과 발생( 마찰력 감소 )

	// 길의 특성변경(최대,최소거리)
	ROAD_SLOWDOWN_LEVEL1,		///< 최대속도 제한,
	ROAD_SLOWDOWN_LEVEL2,		///< 최대속도 제한,
	ROAD_SLOWDOWN_LEVEL3,		///< 최대속도 제한,

	ROAD_LIMITS_MAXSPEED_170,	///< 최대속도 강제,
	ROAD_LIMITS_MAXSPEED_180,	///< 최대속도 강제,
	ROAD_LIMITS_MAXSPEED_190,	///< 최대속도 강제,

	ROAD_FORCE_MAXSPEED_100,	///< 최대속도 강제,
	ROAD_FORCE_MAXSPEED_125,	///< 최대속도 강제,
	ROAD_FORCE_MAXSPEED_150,    ///< 최대속도 강제,

	ROAD_SHAPE_END,

	// 도로의 색
	ROAD_MAT_START = 100,	// 일반구간 아스팔트, 스타트구간, 낙하구간 필요
	/// <summary>
	/// The materials are 101 to 106, between MAT_START at 100 and MAT_END at 107.
	/// </summary>
	ROAD_MAT_GRASS,			/// 잔디
	ROAD_MAT_WATER,			/// 물
	ROAD_MAT_STONE,			/// 돌
	ROAD_MAT_SAND,			/// 모래
	ROAD_MAT_DUST,			/// 먼지
	ROAD_MAT_WOOD,			/// 나무
	ROAD_MAT_END,

	// 도로의 슬립, 마찰력 -, 이 COLITEM에 들어가는 모든길에 기본 마찰, 그안에 다른특성 추가 가능
	ROAD_SLIP_START = 200,	/// 작은 
	/// <summary>
	/// The slip levels are 201 to 203, between SLIP_START at 200 and SLIP_END at 204.
	/// </summary>
	ROAD_SLIP_LEVEL1,		/// 중간
	ROAD_SLIP_LEVEL2,		/// 크다
	ROAD_SLIP_LEVEL3,		/// 불가능
	ROAD_SLIP_END,

	// 드리프트 조작
	ROAD_DRIFT_START = 300,	/// 드리프트 금지
	/// <summary>
	/// The drift members are 301 to 304, between DRIFT_START at 300 and DRIFT_END at 305.
	/// </summary>
	ROAD_DRIFT_DISABLE,		/// 드리프트 금지
	ROAD_DRIFT_ENABLE,		/// 드리프트 가능
	ROAD_DRIFT_RIGHT,		/// 오른쪽 드리프트 방향강제
	ROAD_DRIFT_LEFT,		/// 왼쪽 드리프트 방향강제
	ROAD_DRIFT_END,

	/// <summary>
	/// Follows DRIFT_END, so it is 306 and lies outside every START/END bracket; END is 307.
	/// </summary>
	ROAD_FIXED_CAMERA,      /// 카메라 고정

	END
}

[UnityEngine.SerializeField]
public struct tagWeeklyRewardInfo//주간 보상
{
	public int minRank;			//최소순위
	public int maxRank;			//최고순위
	public int itemID;			//아이템 ID
	public int friendCount;		//return을 위한 칭구수
}


[UnityEngine.SerializeField]
public struct tagFriendInviteRewardInfo //초대 보상
{
	public int inviteCount;		//초대친구 수
	public int rewardId;		//보상아이템 ID
}

public struct tagGhostInfo//타임어택 고스트 정보
{
	public int trackID;			//트랙 ID
	public float recordTime;	//기록 시간
};

public struct tagMagicPointInfo
{
	public int nMagicPoint;		//매직포인트 개수
	public string strDesc;
	public string strImgName;
};

public struct tagSmartPopInfo //스마트 팝업 정보
{
    public eSmartPopUpInfo smartpop_type;         //어떤 팝업인기
    public int lGroup;            //파생갯수 정보
    public int sGroup;            //파생 고유번호 정보
    public int PriceType;          // 가격 종류(현금, 머니)
    public string ProductId;         //상품 번호(bm에 연결 할 번호)
    /// <summary>
    /// RealPrice is display text and PriceValue is the number; nothing here keeps the two in step.
    /// </summary>
    public string RealPrice;        // 실제가격 텍스트
    public int PriceValue;         // 실제가격 밸류
    public int Pur_Chase;          // 구매확률
    public int Unpur_Chase;        // 미구매 확률
    public int lGoodsID;          // 상품 아이디
    public int lGoodsCount;       // 상품 총 갯수
    public int lGoodsBouse;
    /// <summary>
    /// Null in a default instance, and copies of the struct share the same array.
    /// </summary>
    public SGoodItem[] sArrayGoodItem;
};

[UnityEngine.SerializeField]
public struct tagRecommendInfo
{
	/// <summary>
	/// The five item slots are flat triples of fields rather than an array, so adding a slot means
	/// adding three more fields.
	/// </summary>
	public int productID;
	public int itemNo1_ItemId;
	public int itemNo1_ChangeType;
	public int itemNo1_ChangeCount;
	public int itemNo2_ItemId;
	public int itemNo2_ChangeType;
	public int itemNo2_ChangeCount;
	public int itemNo3_ItemId;
	public int itemNo3_ChangeType;
	public int itemNo3_ChangeCount;
	public int itemNo4_ItemId;
	public int itemNo4_ChangeType;
	public int itemNo4_ChangeCount;
	public int itemNo5_ItemId;
	public int itemNo5_ChangeType;
	public int itemNo5_ChangeCount;
	public int priceType;
	public int priceValue;
}

public struct tagSpecialStoreInfo
{
	public int Index;
	public int i_SerialNumber;
	public int i_SItemType;
	public int i_SItemID;
	public int i_SCategory;
	public int i_SachievementID;
	public int i_SGoodsID01;
	public int i_SGoodsValue01;
	public int i_SGoodsID02;
	public int i_SGoodsValue02;
	public int i_QualificationType;
}

public struct tagPaintGachaChanceInfo
{
	public int itemID;
	public string name;
	public int goodsType;
	public int billType;
	public int chance;
}

public struct tagMonthFreeInfo
{
	public int ID;
	public string s_PayDay;
	public string s_ItemIndex;
	public int i_Quantity;
}

/// @brief 유저 아이템 획득수단 타입
public enum eAcquisitionItemType
{
	NONE = 0,
	PARTS_NORMAL = 1,			//! 파츠일반 레어도 아이템
	PARTS_MAKE = 2,				//! 파츠조합 레어도 아이템
	CHARACTER = 3,				//! 선수품목 레어도 아이템
	RECIPE = 4,							//! 조합서
	DISASSEMBLE_ELEMENTS = 5,			//! 분해하여 획득한 원소
	PLAY_ELEMENTS = 6,					//! 경기중 획득한 원소
	S_CLASS_ASSEMBLE_ELEMENTS = 7,		//! 파츠 조합시 사용된원소(파츠조합시 소모되지만 SClass람보르기니처럼 Rare 파츠를 만들때만 소모되는 원소)
	EVOLUTION_KITS = 8,					//! 진화 키트
}

public struct tagItemAcquisitionCourse
{
	public eAcquisitionItemType type;	//! 획득수단 명칭 텍스트 인덱스
	public string typename;				//! 획득수단 명칭
	/// <summary>
	/// Null until assigned, and shared between copies of the struct.
	/// </summary>
	public int[] arr_Course;			//! 획득수단의 경로 NPC,상점 등의 위치
}

public struct tagVIPInfo
{
	public VIP_GRADE eGrade;	///< 등급
	public string strIcon;		///< 아이콘
	public string strColor;		///< 색상
	public int nStandardPoint;	///< 기준점수 (VIP
};

/// @breif 스킬 레벨별 경험치 정보
public struct tagAffectSkillExpInfo
{
	public int level;			///< 레벨
	public int TotalExpValue;	///< 현재 획득한 경험치 최대치값
	public int LevelMaxExpValue;///< 현재 레벨의 줄업 가능한 경험치(스킬경험치가 이값 이상으로 오르지않는다)
	public ZpPrice unlockPrice;	///< 줄업 가격
};
