/*
 * Holds application settings sent as a dictionary in static fields and copies most of them into
 * the player state. Initialize walks a fixed set of keys and calls ZpUtility.ParseDict with a ref
 * to the matching static field for each one. For many keys, a true return then triggers an
 * assignment to a member of ZpGlobals.PlayerM. The remaining keys are only stored here for other
 * code to read. The iOS certification keys are read only when ZpGlobals.SceneM.m_UseCertification
 * is zero. The garage_enhance_sale entry is turned from nested string lists into GarageEnhanceSale
 * objects before it is handed over.
 */
using System.Collections.Generic;
using System.Runtime.ConstrainedExecution;

/// <summary>
/// Every member is static, so there is one shared copy of each value, and calling Initialize again
/// overwrites only what ParseDict writes on that call.
/// </summary>
public class ZpApplicationTxt
{
    /// <summary>
    /// Parsed near the end of Initialize, right after global_cdn_url, and never forwarded to
    /// PlayerM, so readers take it from this field.
    /// </summary>
    public static bool global_cdn_enable= false;
    /// <summary>
    /// No initializer, so it holds the C# default false until ParseDict writes it.
    /// </summary>
    public static bool recommanded_package_enable;
    /// <summary>
    /// String fields without an initializer stay null until their key is parsed, so readers must
    /// allow for null when the key never arrives.
    /// </summary>
    public static string recommanded_package_image_url;
    public static string friend_ship_info_image_url;             //친구 좋아요 주급 보상 설명 이미지
    public static string event_friend_ship_info_image_url;       //친구 좋아요 보상 설명 이미지(이번주 matching_time_event에 보상)

    public static bool exo_win_event_enable = false;                //EXO 대국민 승리기원 비밀 이벤트 
    /// <summary>
    /// Keeps 5000 unless the key is parsed, and it is not forwarded to PlayerM.
    /// </summary>
    public static long exo_win_event_reward = 5000L;                //EXO 대국민 승리기원 보상 언리얼 수

    /// <summary>
    /// Starts true, so the event counts as on when the dictionary omits the key, provided ParseDict
    /// leaves the field alone in that case.
    /// </summary>
    public static bool teamplay_goldx2_event_enable = true;         //팀 매칭 골드 2배 이벤트 여부

    public static bool hash_cache_enable = false;                   // 해쉬 적용 여부

    public static int recommanded_package_image_cache;
    /// <summary>
    /// Null until parsed, and only stored here.
    /// </summary>
    public static string global_cdn_url;

    public static bool hundred_million_enable = false;              //억세지 사용 이벤트 여부
    /// <summary>
    /// Kept as raw strings; Initialize does not convert them to times.
    /// </summary>
    public static string hundred_million_start_time;                //억세지 사용 이벤트 시작 시간
    public static string hundred_million_end_time;                  //억세지 사용 이벤트 종료 시간

    public static bool guest_warring_window = true;                 //게스트 경고창 표시 여부

    /// <summary>
    /// Public and also forwarded: Initialize copies it to PlayerM.isSmartPopupEnable when the key
    /// parses.
    /// </summary>
    public static bool smart_popup_enable = true;                 //스마트 팝업 사용여부 
    /// <summary>
    /// Passed to PlayerM.isSmartPopupOpenCount as a long with no conversion.
    /// </summary>
    public static long smart_popup_opencount = 3;                 //스마트 팝업 오픈 수 

    /// <summary>
    /// Initialize reads this from the key "lobby_event_button", not from a key matching the field
    /// name.
    /// </summary>
    public static bool lobby_event_button_enable = true;            // 로비에서 이벤트로 들어갈 수 있는 버튼 기능 활성화 여부

    public static bool character_package_button = true;             //캐릭터 교체 패키지 활성화 여부

    public static bool enable_cash_fixed = true;                    // 캐시 판매 이벤트 활성화 여부


    //INVITE_ON
    static bool show_invite = false;
    /// <summary>
    /// The private fields here serve as parse targets. PlayerM is assigned only on a true ParseDict
    /// return, so these initializers reach PlayerM only by way of a parse.
    /// </summary>
    static bool show_inviteinfo = false;
    static bool show_coupon = false;
    static bool show_present = false;
    static bool show_energy = false;
    static bool favor_invite_kakao = true;
    static bool friendtap_invite_kakao = true;                          // 강화 로비에서 친구 신청시 카카오 메시지 전송 기능 활성화 여부
    static bool friendtap_friend_kakao = true;                          // 강화 로비에서 친구 수락시 카카오 메시지 전송 기능 활성화 여부
    /// <summary>
    /// Null until parsed, and forwarded to PlayerM.Friend_invite_message only when the key parses.
    /// </summary>
    static System.String friend_invite_message;                                        // 강화 로비에서 친구 신청시 전송되는 카카오 메시지
    /// <summary>
    /// Parsed as a long and narrowed to int for PlayerM.FriendTapFrist. Values outside the int
    /// range wrap under the default unchecked conversion.
    /// </summary>
    static System.Int64 friendtap_first = 0;                            // 강화 로비 최초 진입 여부

    static bool move_server_kakao_friend = true;                        // 다른 서버로 이동시 카카오 메시지 전송 기능 활성화 여부
    //INVITE_OFF


    static bool friendship_star = false;                                //프렌시쉽 별 
    static bool kakao_link3 = false;
    static bool first_buy = false;                                      //첫 구매 이벤트 사용 

    static bool friend_invite_kakao_link3 = false;                      //친구 요청 사용

    static bool shop_event_mark = false;                                //샵 이벤트 GuideMark 사용
    static bool tuning_event_mark = false;                              //튜닝 이벤트 GuideMark 사용
    static bool school_event_mark = false;                              //스쿨 이벤트 GuideMark 사용
    static bool notice_event_mark = false;                              //공지사항 이벤트 GuideMark 사용
    static bool special_event_mark = false;                              //스페셜 이벤트 Lock_Regular

    static bool school_event_button = false;                            //스쿨 이벤트 Button 사용
    static bool notice_event_button = false;                            //공지사항 이벤트 Button 사용
    static bool exo_event_button = false;                               // EXO 이벤트 버튼 사용 
    static bool exo_event_count_button = false;                         // EXO 이벤트 버튼 카운트 사용 


    /// <summary>
    /// Forwarded as a long to PlayerM.TotalClanMemberLimit, with no range check against this 999
    /// default.
    /// </summary>
    static System.Int64 total_clan_member_limit = 999;                  //클랜 인원 제한 추가 최대 999명으로?

    static bool popup_main = false;                                    //승급전 이벤트 메인 팝업창
    static bool popup_event = false;                                   //승급전 이벤트 SubMenu 팝업창
    static bool popup_notice = false;                                  //승급전 이벤트 진입후 리스트 팝업창
    static bool event_next_notice = false;                             //스페셜 이벤트 다음 경주 팝업창

    static bool event_friend_ship = false;                             //이번주 matching_time_event에 보상

    static bool school_board_buttton = false;                             //스쿨 게시판 버튼 표시 (임시 ON/OFF)

    static bool invite_kakao_friend = false;                            // INVITEM창 카카오 친구 초대 활성화 여부 (임시 제어)

    static bool review_market_enable = false;                            // 마켓 리뷰 활성화 여부

    /// <summary>
    /// Parsed in Initialize but not forwarded, so the value lives only in this field.
    /// </summary>
    static bool push_enable = true;                                      //FCM 푸쉬 활성화 여부 (개발용 기능)

    static bool use_certification = false;                               //iOS 본인인증 적용여부 (2014.07.25)

    static bool use_nmsgmid = false;                               //iOS MID 변경으로 인해 Nmsg 적용여부

    /// <summary>
    /// Parsed only when the certification gate in Initialize passes. It is then narrowed to int for
    /// PlayerM.IOSSignCode.
    /// </summary>
    static long ios_sign_code = -1;                                     //iOS 버전관리


    /// <summary>
    /// Replaced by ParseDict. Each element is expected to be a List&lt;object&gt; of strings
    /// describing one sale.
    /// </summary>
    static List<object> garage_enhance_sale = new List<object>();


    /// <summary>
    /// Reads ZpGlobals.SceneM on every call and touches ZpGlobals.PlayerM whenever a forwarded key
    /// parses, so both must already exist. Each ParseDict call is independent: a false return skips
    /// only its own assignment, and the later keys are still processed.
    /// </summary>
    public static void Initialize(System.Collections.IDictionary InDictionary)
    {

        // These keys have no PlayerM counterpart. The return value is ignored, and the static
        // fields are the only output.
        ZpUtility.ParseDict(InDictionary, "recommanded_package_enable", ref recommanded_package_enable);
        ZpUtility.ParseDict(InDictionary, "recommanded_package_image_url", ref recommanded_package_image_url);
        ZpUtility.ParseDict(InDictionary, "friend_ship_info_image_url", ref friend_ship_info_image_url);
        ZpUtility.ParseDict(InDictionary, "event_friend_ship_info_image_url", ref event_friend_ship_info_image_url);

        ZpUtility.ParseDict(InDictionary, "exo_win_event_enable", ref exo_win_event_enable);
        // The long ref overload is used here, matching the field's type.
        ZpUtility.ParseDict(InDictionary, "exo_win_event_reward", ref exo_win_event_reward);

        ZpUtility.ParseDict(InDictionary, "teamplay_goldx2_event_enable", ref teamplay_goldx2_event_enable);

        ZpUtility.ParseDict(InDictionary, "hash_cache_enable", ref hash_cache_enable);

        //INVITE_ON
        if (ZpUtility.ParseDict(InDictionary, "show_invite", ref show_invite))
        {
            // Assigned only inside the true branch. When ParseDict returns false,
            // PlayerM.isInviteEnable keeps its previous value instead of taking this class's
            // default.
            ZpGlobals.PlayerM.isInviteEnable = show_invite;
        }
        if (ZpUtility.ParseDict(InDictionary, "show_inviteinfo", ref show_inviteinfo))
        {
            ZpGlobals.PlayerM.isInviteInfoEnable = show_inviteinfo;
        }
        if (ZpUtility.ParseDict(InDictionary, "show_coupon", ref show_coupon))
        {
            ZpGlobals.PlayerM.isCouponEnable = show_coupon;
        }
        if (ZpUtility.ParseDict(InDictionary, "show_present", ref show_present))
        {
            ZpGlobals.PlayerM.isPresentEnable = show_present;
        }
        if (ZpUtility.ParseDict(InDictionary, "show_energy", ref show_energy))
        {
            ZpGlobals.PlayerM.isEnergyEnable = show_energy;
        }
        if (ZpUtility.ParseDict(InDictionary, "favor_invite_kakao", ref favor_invite_kakao))
        {
            ZpGlobals.PlayerM.isFavorInviteKakaoEnable = favor_invite_kakao;
        }
        if (ZpUtility.ParseDict(InDictionary, "friendtap_invite_kakao", ref friendtap_invite_kakao))
        {
            ZpGlobals.PlayerM.isFriendTapInviteKakao = friendtap_invite_kakao;
        }
        if (ZpUtility.ParseDict(InDictionary, "friendtap_friend_kakao", ref friendtap_friend_kakao))
        {
            ZpGlobals.PlayerM.isFriendTapFriendKakao = friendtap_friend_kakao;
        }

        if (ZpUtility.ParseDict(InDictionary, "friendtap_first", ref friendtap_first))
        {
            // Example: a parsed value of 1 gives FriendTapFrist 1. The int cast is the only
            // transformation applied to this key.
            ZpGlobals.PlayerM.FriendTapFrist = (int)friendtap_first;
        }

        if (ZpUtility.ParseDict(InDictionary, "move_server_kakao_friend", ref move_server_kakao_friend))
        {
            ZpGlobals.PlayerM.isMoveServerKakaoFriend = move_server_kakao_friend;
        }
        //INVITE_OFF

        if (ZpUtility.ParseDict(InDictionary, "friendship_star", ref friendship_star))
        {
            ZpGlobals.PlayerM.isFriendshipStarEnable = friendship_star;
        }
        if (ZpUtility.ParseDict(InDictionary, "kakao_link3", ref kakao_link3))
        {
            // The dictionary key and field are named kakao_link3, but the value lands in
            // PlayerM.isKakaoLinkEnable.
            ZpGlobals.PlayerM.isKakaoLinkEnable = kakao_link3;
        }
        if (ZpUtility.ParseDict(InDictionary, "first_buy", ref first_buy))
        {
            ZpGlobals.PlayerM.isFirstBuyEnable = first_buy;
        }
        if (ZpUtility.ParseDict(InDictionary, "friend_invite_kakao_link3", ref friend_invite_kakao_link3))
        {
            ZpGlobals.PlayerM.IsFriend_invite_KakaoLink = friend_invite_kakao_link3;
        }
        if (ZpUtility.ParseDict(InDictionary, "friend_invite_message", ref friend_invite_message))
        {
            ZpGlobals.PlayerM.Friend_invite_message = friend_invite_message;
        }

        if (ZpUtility.ParseDict(InDictionary, "shop_event_mark", ref shop_event_mark))
        {
            ZpGlobals.PlayerM.isShopEventMark = shop_event_mark;
        }
        if (ZpUtility.ParseDict(InDictionary, "tuning_event_mark", ref tuning_event_mark))
        {
            ZpGlobals.PlayerM.isTuningEventMark = tuning_event_mark;
        }
        if (ZpUtility.ParseDict(InDictionary, "notice_event_mark", ref notice_event_mark))
        {
            ZpGlobals.PlayerM.isNoticeEventMark = notice_event_mark;
        }
        if (ZpUtility.ParseDict(InDictionary, "special_event_mark", ref special_event_mark))
        {
            ZpGlobals.PlayerM.isSpecialEventMark = special_event_mark;
        }
        if (ZpUtility.ParseDict(InDictionary, "notice_event_button", ref notice_event_button))
        {
            ZpGlobals.PlayerM.isNoticeEventButton = notice_event_button;
        }

        if (ZpUtility.ParseDict(InDictionary, "total_clan_member_limit", ref total_clan_member_limit))
        {
            // Copied unchanged as a long, so a server value larger or smaller than 999 passes
            // straight through.
            ZpGlobals.PlayerM.TotalClanMemberLimit = total_clan_member_limit;
        }

        if (ZpUtility.ParseDict(InDictionary, "popup_main", ref popup_main))
        {
            ZpGlobals.PlayerM.isPopupMain = popup_main;
        }
        if (ZpUtility.ParseDict(InDictionary, "popup_event", ref popup_event))
        {
            ZpGlobals.PlayerM.isPopupEvent = popup_event;
        }
        if (ZpUtility.ParseDict(InDictionary, "popup_notice", ref popup_notice))
        {
            ZpGlobals.PlayerM.isPopupNotice = popup_notice;
        }
        if (ZpUtility.ParseDict(InDictionary, "event_next_notice", ref event_next_notice))
        {
            ZpGlobals.PlayerM.isEventNextNotice = event_next_notice;
        }
        if (ZpUtility.ParseDict(InDictionary, "event_friend_ship", ref event_friend_ship))
        {
            ZpGlobals.PlayerM.isEventFriendShip = event_friend_ship;
        }
        if (ZpUtility.ParseDict(InDictionary, "invite_kakao_friend", ref invite_kakao_friend))
        {
            ZpGlobals.PlayerM.isInviteKakaoFriend = invite_kakao_friend;
        }

        if (ZpUtility.ParseDict(InDictionary, "review_market_enable", ref review_market_enable))
        {
            ZpGlobals.PlayerM.isReviewMarketEnable = review_market_enable;
        }

        // Parsed with no PlayerM assignment, unlike the keys around it.
        ZpUtility.ParseDict(InDictionary, "push_enable", ref push_enable);

        // When the cast value is nonzero, none of the three keys below is parsed. Their static
        // fields and PlayerM members then keep their previous values.
        if ((int)ZpGlobals.SceneM.m_UseCertification == 0) //게스트 테스트 아닐때만
        {
            // iOS 본인인증 적용여부 (2014.07.25)
            if (ZpUtility.ParseDict(InDictionary, "use_certification", ref use_certification))
            {
                ZpGlobals.PlayerM.isCertificationEnable = use_certification;
            }

            // iOS MID 변경으로 인해 Nmsg 적용여부
            if (ZpUtility.ParseDict(InDictionary, "use_nmsgmid", ref use_nmsgmid))
            {
                ZpGlobals.PlayerM.isNmsgmidEnable = use_nmsgmid;
            }
            if (ZpUtility.ParseDict(InDictionary, "ios_sign_code", ref ios_sign_code))
            {
                // The -1 default reaches PlayerM only if the key parses. Otherwise IOSSignCode is
                // not assigned here at all.
                ZpGlobals.PlayerM.IOSSignCode = (int)ios_sign_code;
            }
        }

        if (ZpUtility.ParseDict(InDictionary, "smart_popup_enable", ref smart_popup_enable))
        {
            ZpGlobals.PlayerM.isSmartPopupEnable = smart_popup_enable;
        }
        if (ZpUtility.ParseDict(InDictionary, "smart_popup_opencount", ref smart_popup_opencount))
        {
            // Copied as a long, so the count is not narrowed the way friendtap_first is.
            ZpGlobals.PlayerM.isSmartPopupOpenCount = smart_popup_opencount;
        }

        if (ZpUtility.ParseDict(InDictionary, "lobby_event_button", ref lobby_event_button_enable))
        {
            ZpGlobals.PlayerM.isLobbyEventButtonEnable = lobby_event_button_enable;
        }

        if (ZpUtility.ParseDict(InDictionary, "character_package_button", ref character_package_button))
        {
            ZpGlobals.PlayerM.isCharacter_Package_Button = character_package_button;
        }

        if (ZpUtility.ParseDict(InDictionary, "enable_cash_fixed", ref enable_cash_fixed))
        {
            ZpGlobals.PlayerM.isEnable_Cash_Fixed = enable_cash_fixed;
        }

        // The URL is parsed before its enable flag. Neither is forwarded, so readers must check
        // both fields here.
        ZpUtility.ParseDict(InDictionary, "global_cdn_url", ref global_cdn_url);
        ZpUtility.ParseDict(InDictionary, "global_cdn_enable", ref global_cdn_enable);

        ZpUtility.ParseDict(InDictionary, "hundred_million_enable", ref hundred_million_enable);
        // Both times are parsed even when hundred_million_enable is false; nothing here ties them
        // to the flag.
        ZpUtility.ParseDict(InDictionary, "hundred_million_start_time", ref hundred_million_start_time);
        ZpUtility.ParseDict(InDictionary, "hundred_million_end_time", ref hundred_million_end_time);

        ZpUtility.ParseDict(InDictionary, "guest_warring_window", ref guest_warring_window);

        // The raw value is a list of lists. Each inner list becomes exactly one GarageEnhanceSale,
        // in the same order.
        if (ZpUtility.ParseDict(InDictionary, "garage_enhance_sale", ref garage_enhance_sale))
        {
            List<GarageEnhanceSale> sales = new List<GarageEnhanceSale>();
            foreach(object val in garage_enhance_sale){
                // The cast throws InvalidCastException if an element is not a List<object>.
                // Nothing here catches it, so PlayerM.Garage_Enhance_Sale is left unassigned.
                List<object>enhance_list = (List<object>) val;
                GarageEnhanceSale sale = new GarageEnhanceSale();
                // Because the loop variable is a string, foreach casts each element, and a
                // non-string entry also throws. Grade names set itemclass and part names set
                // itemparts, and a later string of the same kind overrides an earlier one.
                // Example: ["A","WHEEL","SS"] ends as itemclass SS with itemparts WHEEL.
                foreach(string item in enhance_list) {
                    // Matching is exact and case-sensitive. Any string not listed falls through
                    // with no effect, so that member keeps whatever value a new GarageEnhanceSale
                    // starts with.
                    switch(item){
                          case "TSSS":
                            sale.itemclass = ItemClass.TSSS;
                        break;
                          case "SSS":
                            sale.itemclass = ItemClass.SSS;
                        break;
                          case "SSP":
                            sale.itemclass = ItemClass.SSP;
                        break;
                          case "SS":
                            sale.itemclass = ItemClass.SS;
                        break;
                          case "S":
                            sale.itemclass = ItemClass.S;
                        break; 
                          case "A":
                            sale.itemclass = ItemClass.A;
                        break; 
                          case "B":
                            sale.itemclass = ItemClass.B;
                        break; 
                          case "BODY":
                            sale.itemparts = ZpInventory.VEHICLE_PARTS.BODY;
                        break; 
                        
                          case "SPOILER":
                            sale.itemparts = ZpInventory.VEHICLE_PARTS.SPOILER;
                        break; 
                        
                          case "WHEEL":
                            sale.itemparts = ZpInventory.VEHICLE_PARTS.WHEEL;
                        break;
                        }
                    }
                // Added even when no string matched, so an empty inner list still yields one sale
                // with default members.
                sales.Add(sale);
                }
            // Replaces PlayerM's list as a whole. An empty outer list assigns an empty list, while
            // a false ParseDict return leaves the old list in place.
            ZpGlobals.PlayerM.Garage_Enhance_Sale = sales;
            }
           


    
    }


}
