/*
 * Maps respawn point ids to player spawn positions and the kind of place they come from.
 * UpdateCurrentSceneSaveStoneInfo scans the open scene for save stones, portals, independent spawn
 * points and chests that autosave when opened. It creates or overwrites one entry per id and
 * leaves entries that are not in the scene untouched. Callers read the table through the indexer
 * or TryGetValue.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class SaveStoneData
{
    /// <summary>
    /// Positions for player one and player two in co-op, and for the lone player in single player.
    /// </summary>
    public Vector3 p1SpawnPos;
    public Vector3 p2SpawnPos;
    public Vector3 singlePlayerSpawnPos;
    public SpawnPosLocationType spawnLocationType;
}

public class SaveStoneDatabase : AddressableSingletonScriptableObject<SaveStoneDatabase>
{
    [System.Serializable]
    public class SaveStoneDict : UnitySerializedDictionary<string, SaveStoneData> { }
   
    public SaveStoneDict table = new SaveStoneDict();

    public SaveStoneData this[string key]
    {
        get => table[key];
        set => table[key] = value;
    }

    public bool TryGetValue(string key, out SaveStoneData value)
    {
        return table.TryGetValue(key, out value);
    }
    
    public void UpdateCurrentSceneSaveStoneInfo()
    {
        var stones = FindObjectsOfType(typeof(SaveStoneBehaviour)).Cast<SaveStoneBehaviour>().ToList();
        var portals = FindObjectsOfType(typeof(InstancePortalBehaviour)).Cast<InstancePortalBehaviour>().ToList();
        var spawnPoints = FindObjectsOfType(typeof(SaveSpawnPointBehaviour)).Cast<SaveSpawnPointBehaviour>().ToList();
        var chests = FindObjectsOfType(typeof(ChestData)).Cast<ChestData>().ToList();

        // Sources are written in this order, so if two share an id, the later one (portal, then
        // spawn point, then chest) wins.
        foreach (var sb in stones)
        {
            if (!table.TryGetValue(sb.stoneId, out var data))
            {
                data = new SaveStoneData();
                table[sb.stoneId] = data;
            }
            // playerPositions is read as player one, player two, single player, so it needs at
            // least three entries.
            data.p1SpawnPos = sb.playerPositions[0];
            data.p2SpawnPos = sb.playerPositions[1];
            data.singlePlayerSpawnPos = sb.playerPositions[2];
            data.spawnLocationType = SpawnPosLocationType.PARROT;
        }

        foreach (var ipb in portals)
        {
            if (ipb.portal == null) continue;
            
            if (!table.TryGetValue(ipb.portal.Guid, out var data))
            {
                data = new SaveStoneData();
                table[ipb.portal.Guid] = data;
            }
            
            // For portals, the helper computes player one's position and the single-player
            // position, while player two's position comes from the behaviour.
            data.p1SpawnPos = RespawnPlayersOrientationHelper.CalculateP1SpawnPos(ipb.portal, true);
            data.p2SpawnPos = ipb.p2Pos;
            data.singlePlayerSpawnPos = RespawnPlayersOrientationHelper.CalculateP1SpawnPos(ipb.portal, false);
            data.spawnLocationType = SpawnPosLocationType.PORTAL;
        }

        foreach (var sp in spawnPoints)
        {
            // Only independent spawn points get an entry of their own.
            if (!sp.isIndependent) continue;
            
            if (!table.TryGetValue(sp.saveZoneId, out var data))
            {
                data = new SaveStoneData();
                table[sp.saveZoneId] = data;
            }

            data.p1SpawnPos = sp.p1Pos;
            data.p2SpawnPos = sp.p2Pos;
            // Single player reuses player one's position here.
            data.singlePlayerSpawnPos = sp.p1Pos;
            data.spawnLocationType = SpawnPosLocationType.AUTOSAVE_ZONE;
        }
        
        foreach (var chest in chests)
        {
            if (!chest.TriggerAutoSaveWhenOpened) continue;
            
            if (!table.TryGetValue(chest.chestID.Guid, out var data))
            {
                data = new SaveStoneData();
                table[chest.chestID.Guid] = data;
            }

            data.p1SpawnPos = chest.playerPositions[0];
            data.p2SpawnPos = chest.playerPositions[1];
            data.singlePlayerSpawnPos = chest.playerPositions[2];
            data.spawnLocationType = SpawnPosLocationType.AUTOSAVE_ZONE;
        }
    }

    /// <summary>
    /// Fills any single-player position left at exactly zero with the midpoint of the two co-op
    /// positions. For example, (0,0,4) and (2,0,0) give (1,0,2). A spawn placed at the origin is
    /// replaced as well.
    /// </summary>
    private void UpdateSinglePlayerSpawnPos()
    {
        foreach (var pair in table)
        {
            if (pair.Value.singlePlayerSpawnPos == Vector3.zero)
            {
                pair.Value.singlePlayerSpawnPos = (pair.Value.p1SpawnPos + pair.Value.p2SpawnPos) / 2;
            }
        }
    }
}
