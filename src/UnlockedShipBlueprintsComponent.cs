/*
 * UnlockedShipBlueprintsComponent and EquippedShipBlueprintsComponent are unique Game components,
 * and each holds its own ShipBlueprintCollection. The collection wraps a private list and refuses
 * duplicates. The Add(ShipBlueprint) and Remove methods dispatch AddedEvent or RemovedEvent only
 * when the list actually changes. FindItem looks up a blueprint by the Guid on its itemData.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using System.Collections;
using System.Collections.Generic;
using Sigtrap.Relays;

[Game, Unique]
public class UnlockedShipBlueprintsComponent : IComponent
{
    public ShipBlueprintCollection value = new ShipBlueprintCollection();
}

[Game, Unique]
public class EquippedShipBlueprintsComponent : IComponent
{
	public ShipBlueprintCollection value = new ShipBlueprintCollection();
}

public class ShipBlueprintCollection
{
	public Relay<ShipBlueprint> AddedEvent = new Relay<ShipBlueprint>();
	public Relay<ShipBlueprint> RemovedEvent = new Relay<ShipBlueprint>();

	private List<ShipBlueprint> collection = new List<ShipBlueprint>();

	/// <summary>
	/// Returns the first blueprint whose itemData Guid matches, or null when none matches.
	/// </summary>
	public ShipBlueprint FindItem(string Guid) => collection.Find(item => item.itemData.Guid == Guid);
	public int IndexOf(ShipBlueprint blueprint) => collection.IndexOf(blueprint);

	/// <summary>
	/// Empties the list without dispatching RemovedEvent for the cleared blueprints.
	/// </summary>
	public void Clear() => collection.Clear();

	public bool Remove(ShipBlueprint blueprint)
	{
		if (Contains(blueprint))
		{
			collection.Remove(blueprint);
			RemovedEvent?.Dispatch(blueprint);
			return true;
		}

		return false;
	}
	public bool Add(ShipBlueprint blueprint)
	{
        if (!Contains(blueprint))
        {
	        collection.Add(blueprint);
			AddedEvent?.Dispatch(blueprint);
			return true;
        }

        return false;
	}

	/// <summary>
	/// This overload builds a ShipBlueprint from the item data and level, rejects it if any entry
	/// already has that itemData, and dispatches no AddedEvent.
	/// </summary>
	public bool Add(ShipBlueprintItemData itemData, int level)
	{
		if (!Contains(itemData))
		{
			collection.Add(new ShipBlueprint(level, itemData));
			return true;
		}

		return false;
	}

	public bool Contains(ShipBlueprintItemData itemData)
	{
		foreach (var item in collection)
		{
			if (item.itemData == itemData) return true; 
		}

		return false;
	}

	public bool Contains(ShipBlueprint blueprint)
	{
		return collection.Contains(blueprint);
	}

	/// <summary>
	/// Yields items lazily, so adding or removing blueprints during iteration makes the List
	/// enumerator throw.
	/// </summary>
	public IEnumerable<ShipBlueprint> GetCollection()
	{
		foreach (var item in collection)
		{
			yield return item;
		}
	}
}
