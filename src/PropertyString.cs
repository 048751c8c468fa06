/// <summary>
/// PlayerPrefs keys of the lobby's popups; each key is its own name.
/// </summary>
public class PropertyString
{
	public const string _7DAY_REWARD_SHOW_POPUP_DAYCOUNT		= "_7DAY_REWARD_SHOW_POPUP_DAYCOUNT";
	public const string _DAILY_REWARD_SHOW_POPUP_DAYCOUNT		= "_DAILY_REWARD_SHOW_POPUP_DAYCOUNT";
	public const string _DAILY_REWARD_SHOW_POPUP_REWARDTYPE	= "_DAILY_REWARD_SHOW_POPUP_REWARDTYPE";
	public const string _INDUCE_FIRST_BUY_DAY_					= "_INDUCE_FIRST_BUY_DAY_";
	public const string _INDUCE_FRIEND_INVITE_DAY_				= "_INDUCE_FRIEND_INVITE_DAY_";
}
