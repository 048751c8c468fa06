namespace KMCSCommonLib
{
    public enum eItemGiveCause
    {
        E_NORMAL,
        E_REWARD,

        /// <summary>
        /// E_MAX equals the number of causes before it (2) only while new causes are added above
        /// it.
        /// </summary>
        E_MAX
    };

    /// <summary>
    /// Item이 사라지는 원인
    /// W800502	아이템 삭제 이유 코드값. 
    /// 0	일반 아이템 제거(기본 디폴트값입니다.)
    /// 1	아이템 사용
    /// 2	아이템 판매
    /// 3	아이템 기간 만료로 인한 자동 제거
    /// 4	아이템 생산으로 소비됨.
    /// 5	복합 스킬 연계에 의한 아이템 소모
    /// 99	지피운영툴에 의한 강제 제거
    /// </summary>
    public enum eItemDeleteCause
    {
        /// <summary>
        /// Values 0 to 5 come from member order and match the code table above, so a member
        /// inserted before E_COMPOSE would renumber those after it.
        /// </summary>
        E_NORMAL = 0,
        E_USE,
        E_SELL,
        E_EXPIRATION,
        E_CONSUMED_VIA_PRODUCE,
        E_COMPOSE,

        /// <summary>
        /// Pinned at 99 to match the table; E_MAX is 100, so it is not a count of members.
        /// </summary>
        E_ZIPI_MANAGER_TOOL = 99,
        E_MAX = 100
    };

    public enum eMoneyType
    {
        E_GAME_MONEY,       // 골드
        E_CASH,

        E_MAX
    }

    public enum ePeriodIncreadMethod
    {
        E_NONE,
        E_BUY,
        E_POST,

        E_MAX
    }

    public enum ePeriodCategory
    {
        E_NONE,

        E_UNLIMITED,  // 무제한

        E_PERIOD,     // 기간
        E_ONCE,       // 일회용

        E_MAX
    }

    public enum ePeriodType
    {
        E_NONE,

        /// <summary>
        /// Values are positions, not day counts: E_3DAY is 1, E_7DAY is 2 and E_30DAY is 3.
        /// </summary>
        E_3DAY,
        E_7DAY,
        E_30DAY,

        E_MAX
    }
}

namespace AldaRo
{
    #region [ Game option ]

    public enum GameOption
    {
        /// <summary>
        /// Numbering starts at 1, so default(GameOption), which is 0, names no option.
        /// </summary>
        Flower = 1,
        MsgAlarm = 2,
        ViewPicture = 3,
        KakaoMsg = 4,
    }

    
    #endregion [ Game option ]


    #region 아이템 타입

    /// <summary>
    /// 구매처 설정
    /// </summary>
    public enum PurchasingPlace
    {
        NORMAL_STORE,
        VIP_STORE,
    }

    /// <summary>
    /// 구매 유형
    /// </summary>
    public enum BuyType
    {
        NONE = 0,
        NORMAL,
        FIRST
    }

    /// <summary>
    /// 상품 타입
    /// </summary>
    public enum GoodsType
    {
        FLOWER = 1,
        GOLD = 2,
        STAR = 3,
    }

    #endregion


    public enum VersionType
    {
        latest_Version,
        Recommend_Versoin,
        Require_Version,
    }

    public enum GmCommand
    {
        GM_SERVER_CHECK_KICK,

        GM_USER_KICK,
        GM_BASE_NOTI,
        GM_URGENT_NOTI,
        GM_USER_OVERLAP,

        END
    }

    public enum PlatformType
    {
        IOS,
        ANDROID,
        WINDOWSPHONE,

        /// <summary>
        /// 개발 테스트 서버
        /// </summary>
        Dev = 90,

        END = 99
    }


    #region [ 아이템 구매 타입 ]
    public enum PurchaseType
    {
        MONTHLY_STAR_01     = 38,
        MONTHLY_STAR_02     = 39,
        MONTHLY_GOLD_01     = 40,
        MONTHLY_GOLD_02     = 41,
        MONTHLY_CHARACTER   = 42,
        EVENT_CHARACTER_01  = 43,
        EVENT_CHARACTER_02  = 44,
    }
    #endregion [ 아이템 구매 타입 ]
    public enum KMKaKaoMsgID
    {
        Gift   = 1,
        Pester = 2,
        Flower = 3,
    }
}

namespace zpMenu
{
    public enum eMenuPrefabType
    {
        NULL = 0,

        // 타이틀
        MenuLobby,

        // 로비 필드
        MenuMyRoom,
        MenuStore,
        MenuTuningShop,
        MenuMailBox,
    }
    public enum eAvetartOrVehicleType
    {
        NONE = 0,

        VEHICLE,
        AVATAR,
    }
}
