/// <summary>
/// Event names of ZpEventListener that the popup sequence shares; each is the name of its handler.
/// </summary>
public class ZpEventString
{
	public const string SHOW_NEXT_POPUP_DIALOG					= "SHOW_NEXT_POPUP_DIALOG";
	public const string LobbyPopupSequenceEnd					= "LobbyPopupSequenceEnd";
	public const string PressButtonWeeklyRankingEvent			= "PressButtonWeeklyRankingEvent";
	public const string OnShowRanking							= "OnShowRanking";
	public const string PressCheckBox_School					= "PressCheckBox_School";
	public const string POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE	= "POPUPMANAGER_ADD_DAILY_MISSION_COMPLETE";
}
