// Stand-in replacing NGUI's example inventory classes, written from the game's one caller (src/EquipItems.cs).
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public int id;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

public class InvGameItem
{
	public enum Quality { Lowest = 0, Highest = 11 }

	public int baseItemID;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem bi)
	{
		baseItemID = id;
		baseItem = bi;
	}
}

/// <summary>Item definitions held by the scene's database object.</summary>
public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public static InvBaseItem FindByID(int id)
	{
		InvDatabase db = FindObjectOfType<InvDatabase>();
		return db == null ? null : db.items.Find(x => x.id == id);
	}
}

/// <summary>The items equipped on an object.</summary>
public class InvEquipment : MonoBehaviour
{
	public List<InvGameItem> equippedItems = new List<InvGameItem>();

	public void Equip(InvGameItem item)
	{
		equippedItems.Add(item);
	}
}
