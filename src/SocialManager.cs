/// <summary>
/// The social platform the game signs in with.
/// </summary>
public class SocialManager
{
	/// <summary>
	/// The name of a social platform as the text keys carry it, e.g. "KAKAO".
	/// </summary>
	public string GetSocialName(SOCIAL_TYPE type)
	{
		return type.ToString();
	}
}
