using UnityEngine;

/// <summary>
/// 성별
/// </summary>
public enum NMGender
{
	/// <summary>
	/// Explicit values fix the stored or transmitted number, so reordering members keeps meanings.
	/// </summary>
	MALE = 0,
	FEMALE = 1,
	OTHER = 2,
}
