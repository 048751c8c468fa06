using UnityEngine;

/// <summary>
/// 계정연동 처리 종류
/// </summary>
public enum NMChannelConnectOptionType
{
	/// <summary>
	/// Only Cancel is pinned; the rest count up from zero, so inserting a member renumbers later
	/// ones.
	/// </summary>
	Cancel = 0,					///< 취소
	UpdateChannelConnection,	///< 계정 연동 갱신
	LoadChannelConnection,		///< 계정 불러오기
	CreateChannelConnection,	///< 계정 생성
}
