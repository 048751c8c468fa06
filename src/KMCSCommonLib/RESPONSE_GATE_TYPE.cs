/*
 * Declares gate response result codes; RGT_FAIL is zero, the enum's default value.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace KMCSCommonLib
{
    public enum RESPONSE_GATE_TYPE
    {
        RGT_FAIL = 0,
        RGT_REMAIN,
        RGT_EXECUTE,
        RGT_RETRY,
    }

}
