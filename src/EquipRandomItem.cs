using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Equips one random item from the first database with a random quality and level. Nothing
	/// happens if there is no equipment or no items.
	/// </summary>
	void OnClick ()
	{
		if (equipment == null) return;

		// Get the list of items in the database
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// InvDatabase.list must hold at least one database, or indexing [0] throws.
		if (items.Count == 0) return;

		// Number of item quality levels
		int qualityMax = 12;

		// Get a random item
		int index = Random.Range(0, items.Count);
		InvBaseItem baseItem = items[index];

		// Create an instance of this item
		InvGameItem item = new InvGameItem(index, baseItem);

		// Give it a random quality and level
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityMax);
		item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);
		equipment.Equip(item);
	}
}
