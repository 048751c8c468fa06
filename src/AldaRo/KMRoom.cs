using System.Security.Cryptography;
using UnityEngine;
using KMCSCommonLib;

namespace AldaRo
{
    #region [ PlayerState ]

    public enum PlayerState
    {
        /// <summary>
        /// NOT_READY is 0 and so is the default state.
        /// </summary>
        NOT_READY,
        READY,
        IN_STORE,
    }

    #endregion [ PlayerState ]


    #region [ TeamType ]

    /// <summary>
    /// 장착타입 설정
    /// 보편 아이템이면 NONE
    /// </summary>
    public enum TeamType
    {
        /// <summary>
        /// NONE is 0, so an unset TeamType is the value that both teams may equip.
        /// </summary>
        NONE = 0,           // RED 장비도 착용 가능하고, BLUE 장비도 장착 가능합니다.
        RED,                // RED 팀 유저는 착용할 수 있고, BLUE 팀 유저는 착용할 수 없습니다.
        BLUE,               // RED 팀 유저는 착용할 수 없고, BLUE 팀 유저는 착용할 수 있습니다.
    }
    #endregion [ TeamType ]
}

namespace KMCSCommonLib
{
    public enum RESPONSE_LOGIN_TYPE
    {
        /// <summary>
        /// Only 0 means success; every other value, including 1, is not a completed login.
        /// </summary>
        RCCT_SUCCESS                    = 0,    // 로그인에 성공하였습니다.
        RCCT_PROCEED                    = 1,    // 로그인 본인인증 절차 과정. 이후 담당자로부터 결과가 도착해야합니다.
        RCCT_INVALID_STATE              = 2,    // 현재 채널의 상태에서 로그인 할 수 없습니다.ex) 자동매칭=> 수동매칭으로 되면서 채널 인덱스는 있으나 상태가 대기상태가 아닌 경우
        RCCT_IS_FULL                    = 3,    // 채널에 정원이 모두 참
        RCCT_IS_INVALID_CHANNEL         = 4,    // 유효하지 않는 채널입니다.
        RCCT_SAME_CHANNEL               = 5,    // 이미 다른존에 있는 유저입니다.
        RCCT_UNABLE_PLACE               = 6,    // 로그인 할 수 없는 상황입니다.
        RCCT_INVALID_PREPARE_TIME       = 7,    // 입장 가능한 시유이 아님(입장 제한 시간을 초과함).
    }
}
