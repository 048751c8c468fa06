/// <summary>
/// Holds either an item ID with empty text, or text with item ID 0.
/// </summary>
public class NotificationMsg
{
	public int itemID;
	public string Msg = string.Empty;
	
	// 상점에서 아이템 구입시 호출
	public NotificationMsg(int id_)
	{ 
		itemID = id_;
		Msg = string.Empty;
	}
	// default
	public NotificationMsg(string msg_)
	{
		itemID = 0;
		Msg = msg_;
	}
}
