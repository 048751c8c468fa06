using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// @brief 타이틀 퀘스트 정보
public struct tagPlayEventInfo
{
    public KMGuerrillaEvent.Type Type;
    public KMGuerrillaEvent.Action Action;
    public string s_Desc;
}

/// @brief 커플퍼즐 툴팁 UI정보
public struct tagPuzzlePieceToolTipUIInfo
{
	/// <summary>
	/// Null in a default instance; copying the struct copies the list reference, so all copies edit
	/// one shared list.
	/// </summary>
	public List<int> ListStageIndex;				/** 스테이지 목록 */
	public Vector2 TexSize;							/** 이미지 크기 (아이템 하나당) */
	public Vector3 PiecePos;						/** 위치 */
	public int PuzzleIndex;							/** 커플퍼즐 인덱스 */
	public GameObject PuzzleButtonObj;				/** 출력할 버튼부모인*/
}

/// @brief 캐릭터 이벤트 튜닝인덱스
public struct tagCharacterPackageInfo
{
	public int ID;							//인덱스(번호)
	public string s_ProductID;				//상품번호(비엠에 알려주는 번호)
	public int i_LRewardID01;				//이벤트보상
	public int i_LMainProduct;				//메인상품
	public int i_LpurchaseLimite;			//구입제한
};

/// @brief 기간 이벤트 튜닝인덱스
public struct tagCharacterEventSetTimerInfo
{
	public int ID;							//인덱스(번호)
	public string s_ProductID;				//상품번호(비엠에 알려주는 번호)
	/// <summary>
	/// Both are DateTime.MinValue in an unfilled instance; nothing here checks that StartDay is not
	/// after EndDay.
	/// </summary>
	public System.DateTime Date_StartDay;	//이벤트 시작 날짜
	public System.DateTime Date_EndDay;		//이벤트 종료 날짜
};

/// @brief 효과 정보
public struct tagAffect
{
	public PARTS_FUNC AffectType;		//! 효과 타입
	public string Name;					//! 효과 이름
	public int GameType;
	public int GameMode;
	public int GameRule;
	public CALCULATE_METHOD CalculateMethod;	//! 계산 방식
	public string Notify;

	/// <summary>
	/// PERCENT is 0, so a default CalculateMethod is PERCENT.
	/// </summary>
	public enum CALCULATE_METHOD
	{
		PERCENT,
		ADDITION,
	}
};

public struct tagAffectInfo
{
	public int AffectType;				//! 효과 타입
	public int AffectUseItemType;		//! 효과 사용 아이템 타입
	public string Name;					//! 효과 이름
	public string Text;					//! 효과 설명
	public string IconName_big;			//! 오른쪽 상단에 툴팁 표시할때 쓰는 아이콘
	public string IconName_small;		//! 하단 슬롯에 적용된 효과 아이콘
};

/// @brief 효과 수치
public struct tagAffectValue
{
	public int AffectID;				//! 효과 ID
	public PARTS_FUNC AffectType;		//! 효과 타입
	public float Value;					//! 수치
	public float UpgradePlusValue;		//! 업그레이드시 추가 수치
};

/// @brief 쿠폰 정보
public struct tagCoupon
{
	public int nCouponID;		///< 쿠폰 ID
	public KMCouponType eType;	///< 쿠폰 타입 일반아이템 or 재화
	public int nItemID;			///< 아이템 ID
	public int nValue;			///< 값(획득재화, 아이템갯수)
	public string strIcon;		///< Icon 텍스트
	public string strName;		///< 쿠폰명
}

[UnityEngine.SerializeField]
public struct tagCityInfo
{
	public int cityCode;		//시티코드
	public string cityName;		//시티이름
	/// <summary>
	/// The nesting runs city to region (regionMap) to clan (clanMap), each keyed by int. The maps
	/// are null until assigned and shared between struct copies.
	/// </summary>
	public Dictionary<int, tagRegionInfo> regionMap;	//리전맵

}
[UnityEngine.SerializeField]
public struct tagRegionInfo
{
	public int regionCode;		//리전코드
	public string regionName;	//리전이름
	public Dictionary<int, tagClanInfo> clanMap;	//레벨 이름(학교이름 부분)
}
[UnityEngine.SerializeField]
public struct tagClanInfo
{
	public int clanCode;		//클랜코드
	public int areaCode;
	public string schoolName;	//학교이름
}
[UnityEngine.SerializeField]
public struct tagGameplayTipInfo
{
	public int type;		//구분
	public int type_tip;	//tip했던것 구분
	public string icon;		//아이콘 이름
	public string title;	//제목
	public string[] descriptoin;//설명
}

public struct tagTrackBonus
{
	public int TrackID;							///< 트랙 아이디
	public int MaxSpeed;						///< 최고 속도
	public int Acceleration;					///< 가속 
	public int Turbo;							///< 터보

};

[UnityEngine.SerializeField]
public struct tagTutorialText
{
	public string step;
	public string totoSpriteTextName;
	public string text;
	public int skip;
};

/// @brief 아이템 판매 가격 정보
public struct tagItemSellPrice
{
	public int nNormalItemSellPrice;			///< 일반 아이템 판매 가격
	public int nRareItemSellPrice;			///< 희귀 아이템 판매 가격
}

/// @brief 부품 합성 정보
public struct tagPartsAlchemyInfo
{
    public ItemClass eLimitedClass;	// S 등급은 조합불가
    public int nDefaultPrice;		// 기본가격
    public float fRareRate;			// 희귀도의 가격가중치
    public float fSamePartsRate;	// 같은 파츠 결합 시 가격 가중치

}

/// @brief Setting.sheet
[UnityEngine.SerializeField]
public struct tagTutorialMainMenuSceneInfo
{
	public enum TUTORIAL_TYPE
	{
		LOBBY,
		STORE,
		UPGRADE,
		WAITINGROOM,
	}
	public TUTORIAL_TYPE Type;
	public string Desc;
	/// <summary>
	/// Holds a function name as text, so the compiler cannot check it against any method.
	/// </summary>
	public string DelegateFunc;
	public float DelayTime;
}

/// @brief 파츠 가챠 정보
public struct tagCarPartsGachaInfo
{
	public int Serial;
	public int ItemID;
	public int PartsType;
	public int BillType;
	public int Rate;
	public int ExtraRate;
	public int OnOffFlag;
}

/// @brief 우편 문구 정보
public struct tagPostStringInfo
{
	public KMPostMessageType post_type;
	public int postType_num;
	public string text_key;
	public string text_value;
	public string text_description;
}

/// @brief 바퀴 반지름 정보
public struct tagWheelRadiusInfo
{
	public int m_BodyId;
	public float m_RadiusF;
	public float m_RadiusR;
	public float m_Ratio;
	public float m_Width;
}
