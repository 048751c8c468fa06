/// <summary>
/// One item of the VIP shop. bSell is false while the server blinds the item for the player.
/// </summary>
public class tagVIPShopItem
{
	public tagShopItemInfo	itemInfo;
	public bool				bSell;
}
