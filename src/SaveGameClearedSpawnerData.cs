/*
 * Tracks the IDs of spawners marked as cleared in the current save slot, as a set of strings
 * reached through currSaveFileInstance. The UnitSpawner overloads read spawnerId and forward to
 * the string overloads. GetCopyOfInternalList hands out the contents as a plain list.
 */
using System;
using System.Collections.Generic;
using Gardaro;

[Serializable]
public class SaveGameClearedSpawnerData {
	public static SaveGameClearedSpawnerData currSaveFileInstance {
		get {
			return SaveGameManager.Instance.currSaveSlot?.clearedSpawnerData;
		}
	}

	// FIELDS

	HashSet<string> clearedSpawners = new HashSet<string>();

    // PUBLIC METHODS
    public void Add(UnitSpawner spawner) {
	    // The spawner must not be null, because its spawnerId is read directly.
	    Add(spawner.spawnerId);
    }
    public void Add(string spawnerId) {
        // Already added
        if (clearedSpawners.Contains(spawnerId)) {
            return;
        }

        clearedSpawners.Add(spawnerId);
    }

    public bool Contains(UnitSpawner spawner) {
	    return Contains(spawner.spawnerId);
    }
    public bool Contains(string spawnerId) {
        return clearedSpawners.Contains(spawnerId);
    }

    public bool Remove(UnitSpawner spawner) {
	    return Remove(spawner.spawnerId);
    }
    public bool Remove(string spawnerId) {
        // Returns false when the ID was not in the set.
        return clearedSpawners.Remove(spawnerId);
    }

    public void Clear() {
        clearedSpawners.Clear();
    }

    public List<string> GetCopyOfInternalList() {
        List<string> extractedList = new List<string>();
        //Unity is not able to serialize a HashSet by default.
        foreach (var spawnerName in clearedSpawners) {
            extractedList.Add(spawnerName);
        }

        // A new list is built on each call, so edits to it leave the set untouched; the order
        // follows set enumeration and carries no meaning.
        return extractedList;
    }
}
