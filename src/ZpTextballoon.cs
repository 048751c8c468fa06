/// <summary>
/// The description balloon of the costume info: the chat balloon, shown with a description.
/// </summary>
public class ZpTextballoon : ZpChatting_TextBalloon
{
	public void SetTextDesc(string _strDesc)
	{
		ShowText(_strDesc);
	}

	public void DisableBalloon()
	{
		HideTextBalloon();
	}
}
