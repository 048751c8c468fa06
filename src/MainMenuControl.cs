namespace zpMenu
{
	/// <summary>
	/// A menu screen of the main menu (lobby, garage, mail box, store, tuning shop).
	/// </summary>
	public interface MainMenuControl
	{
	}
}
