using UnityEngine;

/// <summary>
/// 고객센터 화면 열기 옵션
/// </summary>
public enum NMCustomerSupportPage
{
	Home = 0,		///< 고객센터 메인 화면
	FAQ = 1,		///< 자주묻는질문
	Inquiry = 2,	///< 1:1 문의 화면
	Guide = 3,		///< 고객센터 이용 가이드
	/// <summary>
	/// InquiryHistory has no explicit value and takes 4 after Guide.
	/// </summary>
	InquiryHistory,	///< 문의관리
}
