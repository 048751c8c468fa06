/// <summary>
/// 인게임에서 사운드 Key로 사용됨[무조건 사운드Clip의 명칭과 일치하게]
/// </summary>
public enum eInGameBGMSoundClipKey
{
	/// <summary>
	/// Holds 0 and carries no Description, so it has no clip name; the clip keys start at 101.
	/// </summary>
	eBGM_NONE,

	/// <summary>
	/// Values 101 to 103 are set explicitly; a member added after Retire without a value becomes
	/// 104.
	/// </summary>
	[System.ComponentModel.Description("ZIPI_BGM_UI_Finish")]
	eInGameBGM_Goal = 101,

	[System.ComponentModel.Description("ZIPI_BGM_UI_RaceOver")]
	eInGameBGM_RaceOver = 102,

	[System.ComponentModel.Description("ZIPI_BGM_UI_Retire_5sec")]
	eInGameBGM_Retire = 103,
};

/// <summary>
/// 인게임에서 사운드 Key로 사용됨[무조건 사운드Clip의 명칭과 일치하게]
/// </summary>
public enum eSoundClipKey
{
	/// <summary>
	/// Values here are implicit, from 0 for NONE to 21 for Make_Success, so inserting a member
	/// shifts every later key by one.
	/// </summary>
	eBGM_NONE,

	/// <summary>
	/// The Description string, not the member name, is the clip name, and the two differ: Lobby
	/// maps to BGM_Lobby02.
	/// </summary>
	[System.ComponentModel.Description("BGM_Lobby02")]
	eBGMSound_Lobby,												// 로비 화면 BGM
	
	[System.ComponentModel.Description("BGM_MyRoom")]
	eBGMSound_MyRoom,												// 마이룸 화면 BGM

	[System.ComponentModel.Description("BGM_Shop")]
	eBGMSound_Shop,													// 가챠스토어 화면 BGM
	
	[System.ComponentModel.Description("BGM_Tuning_Shop")]
	eBGMSound_Tuning_Shop,											// 튜닝숍 건물 화면 BGM

	[System.ComponentModel.Description("BGM_TimeAttack")]
	eBGMSound_TimeAttack_WaitingRoom,									// TimeAttcak Waiting Room 화면 BGM

	[System.ComponentModel.Description("BGM_Item_Waitroom")]
	eBGMSound_Item_WaitingRoom,										// 아이템 Waiting Room 화면 BGM

	[System.ComponentModel.Description("BGM_Speed_Waitroom")]
	eBGMSound_Speed_WaitingRoom,									// 스피드 Waiting Room 화면 BGM
	
	[System.ComponentModel.Description("BGM_Story_Map")]
	eBGMSound_Career_Map,											// 커리어 맵 화면 BGM

	[System.ComponentModel.Description("BGM_CutScene_Boss_Start")]
	eBGMSound_Career_CutScene_Boss,									// 커리어 보스 스테이지 컷신 BGM

	[System.ComponentModel.Description("BGM_CutScene_Hidden_Start")]
	eBGMSound_Career_CutScene_Hidden,								// 커리어 히든 스테이지 컷신 BGM
	
	[System.ComponentModel.Description("BGM_CutScene_Normal_Start")]
	eBGMSound_Career_CutScene_Normal,								// 커리어 일반 스테이지 컷신 BGM
		
	[System.ComponentModel.Description("BGM_CutScene_User_Win")]
	eBGMSound_Career_CutScene_Win,									// 커리어 승리 연출 컷신 BGM

	[System.ComponentModel.Description("BGM_CutScene_User_Lose")]
	eBGMSound_Career_CutScene_Lose,									// 커리어 패배 연출 컷신 BGM

	[System.ComponentModel.Description("Achivement_01")]
	eBGMSound_Open_Achivement,										// 특정 업적 완료시 해금 사운드

	[System.ComponentModel.Description("GetAffect")]
	eBGMSound_GetAffectSkill,										// UnLock Affect Jingle

	[System.ComponentModel.Description("RequireElement")]
	eBGMSound_RequireElement,										// 원소 모자라서 구매 못할때

	[System.ComponentModel.Description("RequireGold")]
	eBGMSound_RequireGold,											// 골드 모자라서 구매 못할때

	[System.ComponentModel.Description("RequireSilver")]
	eBGMSound_RequireSilver,										// 실버 모자라서 구매 못할때

	[System.ComponentModel.Description("Select_Career_01")]
	eBGMSound_Join_Career_Mode,										// 커리어 모드 진입시 사운드

	[System.ComponentModel.Description("Singleplay_01")]
	eBGMSound_Join_TimeAttack_Mode,									// 싱글 모드 실행시 사운드

	[System.ComponentModel.Description("MakeSuccess")]
	eBGMSound_Make_Success,											// 조합하기 사운드
};

/// <summary>
/// GREEN is 0, BLUE 1, RED 2, so default(eLastSpeedUpZone) is GREEN.
/// </summary>
public enum eLastSpeedUpZone //마지막 스피드업 존 색
{
    GREEN,
    BLUE,
    RED
};

/// <summary>
/// Backed by ushort, so values must stay within 0 to 65535.
/// </summary>
public enum eChangeDataTpye : ushort
{
    None = (ushort)0,
    Mission = (ushort)1
}

//VIP의 혜택정보
public struct tagVIPBenefitsInfo
{	
	public int nBonusMaxEnergy;			
	public int nStoreShowItemCount;			
	public int nStoreRefreshDelayTime;		
	public int nExpBonus;					
	public int nSilverBonus;
	public int nRankPointBonus;	
	public int nRewardID;
}

//매직박스 타입
public enum eMAGICBOX_TYPE
{
	/// <summary>
	/// ONE is 0 and TEN is 1; the value is an index, not the number of boxes opened.
	/// </summary>
	ONE,								
	TEN									
};

//매직박스 가격정보 구조체
[UnityEngine.SerializeField]
public struct tagMagicItemPriceInfo
{
    public int Count;
    public int Price;
	public int SaleRate;
}

//매직박스 가격타입
public enum eMAGICBOX_PRICE_TYPE 
{
	/// <summary>
	/// silver is 0, gold 1, point 2, while eGACHYA_PRICE_TYPE uses 0 for GOLD, so the two price
	/// enums do not share values.
	/// </summary>
	silver,								
	gold,
	point
};

/// <summary>
/// END equals the member count, 3 with ALL included; keep it last so it stays the count.
/// </summary>
public enum eIllustratedBook_TabViewType
{
	ALL,
	CarParts,				
	Character,											
	END,
}

public enum eIllustratedBook_ConditionType
{
	First,				
	Second,											
	END,
}

/// <summary>
/// ALL is 0, so Body is 1, Spoiler 2, Wheel 3 and END 4.
/// </summary>
public enum eIllustratedBook_SerchCarPartsFirst
{
	ALL,
	Body,						
	Spoiler,						
	Wheel,						
	END,
}

/// <summary>
/// ALL is 0 and the classes run from B_Class 1 to SSP_Class 5, so END is 6.
/// </summary>
public enum eIllustratedBook_SerchCarPartsSecond
{
	ALL,
	B_Class,
	A_Class,
	S_Class,
	SS_Class,
	SSP_Class,
	END,
}

/// <summary>
/// ALL is 0, AllType 3 and END 4.
/// </summary>
public enum eIllustratedBook_SerchCharacterFirst
{
	ALL,
	ItemType,
	SpeedType,
	AllType,
	END,
}

/// <summary>
/// CarParts is 0 and Character 1 here, but 1 and 2 in eIllustratedBook_TabViewType, which has ALL
/// at 0, so a direct cast between them is off by one.
/// </summary>
public enum eIllustatedBookType
{
	CarParts,
	Character,
}

/// <summary>
/// default(skillValues) leaves every field 0, multipliers included; the figures quoted in the
/// member comments are not set by the struct itself.
/// </summary>
public struct skillValues
{
	public float m_MulPowerMove;				///< 가속의 배율 (0.5, 변화x)
	public float m_MulDecreaseRatio;			///< 드리프트시 감소 비율을 감소시킴
	public float m_MulSteerAbs;					///< 드리프트시 회전 반경을 감소시킴			

	public float m_DurationGaugeBoosterLv1;		///< 게이지 부스터 레벨1의 지속시간
	public float m_MulGaugeBoosterLv1;			///< 게이지 부스터 레벨1의 배율
	public float m_DurationGaugeBoosterLv2;		///< 게이지 부스터 레벨2의 지속시간
	public float m_MulGaugeBoosterLv2;			///< 게이지 부스터 레벨2의 배율
	public float m_DurationGaugeBoosterLv3;		///< 게이지 부스터 레벨3의 지속시간
	public float m_MulGaugeBoosterLv3;			///< 게이지 부스터 레벨3의 배율

	public float m_MulNitroOilMastery;			///< 니트로 사용시 가속 배율

	public float m_ExcellentTime;				///< 게이트 온 성공시간 (0.57초,변화x)
	public float m_DurationStartUp;				///< 스타트 부스터 지속시간 (스탯이 아닌 0.5초)
	public float m_MulWhenExcellent;			///< 게이트 온 성공에 대한 배율
	public float m_BaseTimeWhenFailed;			///< 실패 스타트 기본시간 (1.8초, 변화x)
	
	public float m_AdditionalSpeedByStartBooster;				///< 스타트 부스터 상승 스피드
	public float m_AdditionalAccelByExcellentStartBooster;		///< 스타트 성공시 가속 상승
	public float m_AdditionalAccelByFailedStartBooster;			///< 스타트 실패시 가속 상승

	public float m_DurationInstantBoosterLv1;	///< 즉발 부스터 레벨1의 지속시간
	public float m_MulInstantBoosterLv1;		///< 즉발 부스터 레벨1의 배율
	public float m_DurationInstantBoosterLv2;	///< 즉발 부스터 레벨2의 지속시간
	public float m_MulInstantBoosterLv2;		///< 즉발 부스터 레벨2의 배율
	public float m_DurationInstantBoosterLv3;	///< 즉발 부스터 레벨3의 지속시간
	public float m_MulInstantBoosterLv3;		///< 즉발 부스터 레벨3의 배율

	public float m_DistanceActivateLastSpurt;	///< 추가 부스터 활성화 최소 멀어짐 값 5500미터
	public float m_AdditionalSpeedByLastSpurt;	///< 라스트 스퍼트 추가 스피드 
	public float m_AdditionalAccelByLastSpurt;	///< 라스트 스퍼트 추가 가속

	public float m_DurationLapBooster;			///< 곡선구간 코너 탈출 부스터 지속시간(600ms, 변화x)
	public float m_AdditionalAccelByLapBooster;	///< 곡선구간 부스터 추가 가속
	public float m_MulLapBoosterMastery;		///< 곡선구간 부스터 배율
	
	public float m_DurationStopByMissile;		///< 미사일 공격에 의한 정지 시간(4초, 변화x)
	public float m_DurationSlowDownByHammer;	///< 일반 공격 해머에 의한 견제 시간 (2초)
	public float m_DurationStopByUpgradeHammer;	///< 공공격 해머에 의한 정지시간(4초, 변화x)

	public float m_SlowDownPerSecByHammer;		///< 일반 공격 해머에 의해 1초마다 감소하는 스피드 (15M, 변화x)
	public float m_MinSpeedByHammer;			///< 일반 공격 해머에 의해 감소한 스피드 최소값 (40M, 변화x)

	public float m_DurationSlowDownbyTurtle;	///< 터틀 일반 아이템 사용에 의한 시간 (2초)
	public float m_DurationSlowDownByUpgradeTurtle;	///< 터틀 공공격에 의한 시간 (2초)
	public float m_SlowDownPerSecByTurtle;		///< 터틀 일반 아이템에 의한 1초당 감소 스피드(15M, 변화x)
	public float m_MinSpeedByTurtle;			///< 터틀 일반 아이템에 의한 감소 스피드(40M, 변화x)
	public float m_MinSpeedByUpgradeTurtle;		///< 터틀 공공격에 의한 감소 스피드(40M, 변화x)
	public float m_RadiusSlowDownByUpgradeTurtle;				///< 터틀 공공격에 의한 추가 영향을 받는 반경(20M, 변화x) 
	public float m_DurationSlowDownInRadiusOfUpgradeTurtle;		///< 추가 영향을 받는 유저의 4초, 변화x

	public float m_DurationSpeedUpByNitro;				///< 니트로 기본 지속시간 (2초, 변화x)
	public float m_DurationSpeedUpByUpgaradeNitro;		///< 슈퍼 니트로 기본 지속시간(3초, 변화x)

	public float m_AdditionalSpeedByNitro;				///< 일반 니트로 사용시 스피드 증가 값(25M, 변화x)
	public float m_AdditionalSpeedByUpgaradeNitro;		///< 공공격 니트로 사용시 스피드 증가값(35M, 변화x)

	public float m_DistanceGateInSpawnByWarp;			///< 일반 아이템 워프게이트의 Gate In 이동 거리(50M, 변화x)
	public float m_DistanceGateOutSpawnByWarp;			///< 일반 아이템 워프게이트 Gate Out 의 이동거리(지정하지않음)
	public float m_DistanceGateInSpawnByUpgradeWarp;	///< 공격 워프게이트의 Gate In 이동 거리(50M,변화x)
	public float m_DistanceGateOutSpawnByUpgradeWarp;	///< 공격 워프게이트의 Gate Out 이동거리

	public float m_LifeTimeOfWarpGate;					///< 일반 아이템 워프게이트 유지 시간(5초,변화x)
	public float m_LifeTimeOfUpgradeWarpGate;			///< 공공격 워프게이트 유지시간(10초)

	public float m_DurationSlowDownByBanana;			///< 바나나 사용에 의한 저주 시간(2초)
	public float m_SlowDownPerSecByBanana;				///< 바나나 사용에 의한 1초당 감소 스피드(15M)
	public float m_MinSpeedByBanana;					///< 바나나 사용에 의한 감소 스피드

	public float m_DurationSlowDownByThunder;			///< 일반 번개 사용에 의한 시간(2초)
	public float m_DurationStopByUpgradeThunder;		///< 공공격 번개에 의한 시간(4초)
	public float m_SlowDownPerSecByThunder;				///< 일반 번개에 의한 1초당 감소 스피드(15M)
	public float m_MinSpeedByThunder;					///< 일반 번개에 의한 감소 스피드

	public float m_LifeTimeIceField;					///< 일반 아이템 사용에 의한 유지 시간(20초)
	public float m_LifeTimeUpgradeIceField;				///< 일반 공공격에 의한 유지 시간(20초)

	public float m_CapturedTimeIcePoly;					///< 아이스박스3*3에 의해 갇힌 시간				
	public float m_CapturedTimeIceCube;					///< 아이스박스15*15에 의해 갇힌 시간
};

/// <summary>
/// END is 3, the number of cut-scene types before it.
/// </summary>
public enum eCareerCutSceneType 
{
	NORMAL,				// 일반
	PLAYER_WIN,			// 승리연출 컷신
	PLAYER_LOSE,		// 패배연출 컷신

	END,				// 끝
}

//Carrer 보여질 타입
public enum eCareerCutSceneShowType
{
	/// <summary>
	/// END is 3; it marks the count, not a fourth show point.
	/// </summary>
	ENTER_STAGE,		// 경기 들어가기 전에
	SELECT_STAGE,		// 선택 대기 씬에서
	PLAY_RESULT,		// 경기 끝나고

	END,				// 끝
}

//선수품목 조합(묶였는지 묶인아이템인지)
public enum eAffectUseItemType 
{
	PARTS,
	CHARACTER,
	ALL
}

public struct tagCareerEpisodOpenCondion
{
	public int nFavorWaitHour;				//대기시간(시간)
	public int nFavorNeedCount;				//필요 호감도
}

[UnityEngine.SerializeField]
public struct tagPartsUpgradePriceInfo
{
	/// <summary>
	/// The array is null in a default instance, and copying the struct copies only the reference,
	/// so copies share one price array.
	/// </summary>
	public int Index;
	public ZpPrice[] LevelUpPrice;
}

[UnityEngine.SerializeField]
public struct tagCharacterUpgradePriceInfo
{
	public int Level;
	/// <summary>
	/// Same as LevelUpPrice: null until assigned and shared between copies of the struct.
	/// </summary>
	public ZpPrice[] AvatarType;
}

[UnityEngine.SerializeField]
public struct tagLevelExp
{
	/// <summary>
	/// exp is per level, not cumulative: if level 2 needs 100 and level 3 needs 150, reaching level
	/// 3 from level 1 takes 250 in total.
	/// </summary>
	public int level;		//레벨
	public int exp;			//이전 레벨과 현재 레벨 사이에 필요한 exp
    public int expR;        // 레벨 바뀌는 exp, 이후 레벨부터 exp값
    public float scoreBonus;// 레벨보너스
};

[UnityEngine.SerializeField]
public struct tagLevelInfo
{
	public int levelCode;		//레벨코드
	public string levelName;	//레벨이름
}
[UnityEngine.SerializeField]
public struct tagSchoolDisplayInfo
{
	public int clanCode;		//학번 코드
	public string levelName;	//레벨 이름
	public string cityName;		//도시 이름
	public string regionName;	//리전 이름
	public string schoolName;	//학교 이름

}

/// <summary>
/// SetName_Chart 를 유니티에서 읽어온다
/// </summary>
public struct tagSetItemInfo
{
	public int SetID;							///< 세트 아이디
	public int SetType;							///< 세트 타입
	public int BodyID;							///< 보디 ID
	public int SpoilerID;						///< 스포일러 ID
	public int WheelID;							///< 휠 ID
	public int displayPartsID;					///< 주 보디 ID
	public int affectID;						///< 효과 ID
}

//세이브 타입
public enum eTutorialInorderProgressType 
{
	/// <summary>
	/// NONE is 0, the steps run from 1 (GACHASTORE) to 5 (CAREERMODE), and END is 6. If progress is
	/// saved as a number, reordering members changes what saved values mean.
	/// </summary>
	NONE,
	INORDER_PROGRESS_GACHASTORE,					///< 튜토리얼 진행중 가챠상점 단계
	INORDER_PROGRESS_GARAGE,						///< 튜토리얼 진행중 튜닝상점 단계
	INORDER_PROGRESS_PAINT,							///< 튜토리얼 진행중 페인팅 단계
	INORDER_PROGRESS_PLAY,							///< 튜토리얼 진행중 플레이 단계
	INORDER_PROGRESS_CAREERMODE,					///< 튜토리얼 진행중 커리어모드 단계

	END,

	AUTO_UPGRADE_TUTORIAL,
}
namespace KMCSCommonLib
{
	/// @brief 로비, 레디룸의 상수
	public enum BMChannelType : short
	{
		/// <summary>
		/// Backed by short. E_NONE is 0, E_LOBBY 1, E_CAREER 10 and E_MAX 11, one past the last
		/// channel.
		/// </summary>
		E_NONE = 0,

		E_LOBBY,							///< 로비 채널

		E_COMMON_NORMAL,					///< [일반 채널] 일반
		E_COMMON_CASH,						///< [일반 채널] 캐시

		E_LEAGUER_NORMAL,					///< [리그 채널] 일반
		E_LEAGUER_CASH,						///< [리그 채널] 캐시
		E_LEAGUER_HONOR,					///< [리그 채널] 영예
		E_LEAGUER_TICKET,					///< [리그 채널] 티켓

		E_SINGLE_RANKING,					///< [싱글 채널] 랭킹 도전
		E_SINGLE_TIMEATTCK,					///< [싱글 채널] 타임어택 도전

		E_CAREER,							///< [커리어]

		E_MAX,
	};

	/// @brief 채팅 타입
	public enum ChattingType
	{
		E_NORMAL,
		E_CHANNEL,
	};

	public enum EloPoint
	{
		/// <summary>
		/// An enum used as a constant, so code needs (int)EloPoint.E_BASE to get 3000 as a number.
		/// </summary>
		E_BASE = 3000,	//기본점수
	};

	/// @brief 채널 이동
	public enum RESPONSE_CHANGE_CHANNEL_TYPE
	{
		/// <summary>
		/// SUCCESS is 0 and PROCEED is 1. PROCEED means the move is still being handled, so not
		/// every non-zero value is a failure.
		/// </summary>
		RCCT_SUCCESS,			//	채널이동 성공
		RCCT_PROCEED,			//	채널이동 요청 처리중
		RCCT_INVALID_STATE,		//	채널이동 할 수 있는 상태 아님
		RCCT_IS_FULL,			//	채널의 꽉참으로 인한 채널이동 실패
		RCCT_IS_INVALID_CHANNEL,
		RCCT_SAME_CHANNEL,		//	같은 채널로의 이동
		RCCT_UNABLE_PLACE,		//	이동할 수 없는 위치
		RCCT_INVALID_PREPARE_TIME,
	}
}
