using UnityEngine;

/// <summary>
/// 암호화 방식
/// </summary>
public enum NMCipherType
{
	/// <summary>
	/// Only two modes exist; AES_128_CBC takes value 1 implicitly after RC4_40.
	/// </summary>
	RC4_40 = 0,		///< 40 bit RC4
	AES_128_CBC,	///< 128 bit AES-CBC
}
