/*
 * Plain data for one item's UI entry; the constructor starts it at zero counts, empty strings and
 * REWARD_NONE.
 */
using UnityEngine;

public class ItemUIInfo{
	public int itemID;
	public string name;
	public string iconPath;
	public int quantity;
	public RewardType rewardType;
	
	
	public ItemUIInfo()
	{
		itemID = 0;
		name = string.Empty;
		iconPath = string.Empty;
		quantity = 0;
		rewardType = RewardType.REWARD_NONE;
	}
}
