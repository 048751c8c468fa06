using UnityEngine;

/// <summary>
/// The social platform the game signs in with; it lives with the scene managers, as
/// ZpGlobals.SocialM.
/// </summary>
public class SocialManager : MonoBehaviour
{
	void Awake()
	{
		ZpGlobals.SocialM = this;
	}

	/// <summary>
	/// The name of a social platform as the text keys carry it, e.g. "KAKAO".
	/// </summary>
	public string GetSocialName(SOCIAL_TYPE type)
	{
		return type.ToString();
	}
}
