// Stand-in for NGUI's inventory example (InvBaseItem, InvGameItem, InvDatabase, InvEquipment):
// databases in the scene hold item templates, and equipment keeps one item per slot.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Head, Hands, Feet, Trinket }
	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1, maxItemLevel = 50;
}

[Serializable]
public class InvGameItem
{
	public enum Quality { Broken, Poor, Worn, Plain, Sturdy, Fine, Good, Superior, Rare, Enchanted, Epic, Legendary }
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;
	int id;
	InvBaseItem item;

	public InvGameItem(int id, InvBaseItem baseItem) { this.id = id; item = baseItem; }
	public InvBaseItem baseItem { get { return item; } }
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The active databases in the scene.</summary>
	public static InvDatabase[] list { get { return FindObjectsOfType<InvDatabase>(); } }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] slots = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	/// <summary>Puts item in its slot and returns what was there (an item with no slot comes back as is).</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		int slot = (int)item.baseItem.slot;
		InvGameItem previous = slots[slot];
		slots[slot] = item;
		return previous;
	}
}
