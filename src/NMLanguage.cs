using UnityEngine;

/// <summary>
/// 지원언어 목록
/// </summary>
public enum NMLanguage
{
	/// <summary>
	/// None is zero, so a default language value means none chosen.
	/// </summary>
	None = 0,
	Korean,					///< 한국어
	Japanese,				///< 일본어
	English,				///< 영어
	Thai,					///< 태국어
	SimplifiedChinese,		///< 중국어 간체
	TraditionalChinese,		///< 중국어 번체
}
