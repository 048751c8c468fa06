using UnityEngine;

/// <summary>
/// 화면 상태 코드
/// </summary>
public enum NMUiViewState
{
	/// <summary>
	/// Explicit codes keep each state's number fixed even if members move.
	/// </summary>
	OPENED = 0,		///< 화면 열림
	CLOSED = 1,		///< 화면 닫힘
	FAILED = 2,		///< 화면 렌더 실패.
	REWARDED = 3,	///< 보상 요청
}
