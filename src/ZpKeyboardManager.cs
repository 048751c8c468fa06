/*
 * Declares an empty singleton whose behaviour comes only from ZpSingleton.
 */
using UnityEngine;

public class ZpKeyboardManager : ZpSingleton<ZpKeyboardManager>
{
}
