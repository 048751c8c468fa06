/// <summary>
/// State of the vehicle play tool, a developer scene that drives a car without the game's
/// managers. The game itself never turns it on: bToolState stays false and m_ScriptTool null.
/// m_ScriptTool is the tool scene's race settings (its test flags, such as m_TestUpgradeItem).
/// </summary>
public static class GlobalsPlayTool
{
	public static bool bToolState = false;
	public static ZpGameMaster m_ScriptTool = null;
}
