using UnityEngine;

/// <summary>
/// 연동 채널 종류
/// </summary>
public enum NMChannel
{
	/// <summary>
	/// Values are explicit and skip 3 and 4, so the numbers are not a dense index range.
	/// </summary>
	EveryFenreto = 0,
	Facebook = 1,
	Kakao = 2,
	GooglePlus = 5,
	AppleGameCenter = 6,
	Naver = 7,
}
