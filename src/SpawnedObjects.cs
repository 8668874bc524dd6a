using System.Collections.Generic;

/// <summary>
/// A spawner's record of one spawn table row: how many of its units are up and their respawn timers.
/// </summary>
[System.Serializable]
public class SpawnedObjects
{
    public SpawnTableItem tableItem;
    public int currentCount;
    public List<float> deadTimer;
}
