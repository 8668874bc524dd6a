/*
 * Fills table, which maps the save stone and autosave zone ids found in the open scenes to the
 * matching ids in the main overworld scene. AutomaticMapInDemoScene compares each object's id,
 * without its scene part, against every SaveStoneDatabase key, and keeps only keys whose scene
 * part equals mainOverworldSceneId. It reads SaveStoneDatabase.Instance.table, so if that table is
 * empty every id is logged as unmatched. Existing entries are never overwritten, and conflicts and
 * unmatched ids are only logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Gardaro.ProjectStar;

public class DemoSaveStoneMappingDatabase : AddressableSingletonScriptableObject<DemoSaveStoneMappingDatabase>
{
    [System.Serializable]
    public class DemoSaveStoneMappingDict : UnitySerializedDictionary<string, string> { }
    public DemoSaveStoneMappingDict table = new();

    public string mainOverworldSceneId;
    public string demoOverworldSceneId;
    public string previewOverworldSceneId;

    void AutomaticMapInDemoScene()
    {
        // Only active objects in the loaded scenes are found, so a disabled stone or spawn point
        // gets no entry.
        List<SaveStoneBehaviour> stones = FindObjectsOfType(typeof(SaveStoneBehaviour)).Cast<SaveStoneBehaviour>().ToList();
        List<SaveSpawnPointBehaviour> spawnPts = FindObjectsOfType(typeof(SaveSpawnPointBehaviour)).Cast<SaveSpawnPointBehaviour>().ToList();

        foreach (SaveStoneBehaviour stone in stones)
        {
            bool foundLink = false;
            string stoneIdNoScene = stone.stoneId.GetStoneIdWithoutScene();
            string stoneSceneId = stone.stoneId.GetStoneSceneId();
            
            foreach (KeyValuePair<string, SaveStoneData> pair in SaveStoneDatabase.Instance.table)
            {
                string dbStoneIdNoScene = pair.Key.GetStoneIdWithoutScene();
                string dbStoneSceneId = pair.Key.GetStoneSceneId();
                // A database key counts as a match only when its id part equals the object's and
                // its scene is the main overworld; keys in other scenes are skipped.
                if (stoneIdNoScene != dbStoneIdNoScene || dbStoneSceneId != mainOverworldSceneId)
                    continue;

                foundLink = true;
                string prevLink;
                // If two database keys match, the first one enumerated is stored and each later,
                // different one logs an error; a rerun leaves identical links unchanged and logs
                // nothing.
                if (table.TryGetValue(stone.stoneId, out prevLink))
                {
                    if (prevLink != pair.Key)
                        Debug.LogError($"Stone {stone.stoneId} in scene already has a link to stone id {prevLink} when we're trying to link it to stone {pair.Key}. Entry not changed.");
                }
                else
                {
                    table[stone.stoneId] = pair.Key;
                }
            }


            if (!foundLink)
                Debug.LogError($"Automatic linkage for stone {stone.stoneId} not found in SaveStoneDatabase.");
        }


        // Autosave zones go through the same matching, keyed by saveZoneId, and share the same
        // table, so a zone id equal to a stone id lands on the stone's entry.
        foreach (SaveSpawnPointBehaviour spawnPt in spawnPts)
        {
            bool foundLink = false;
            string stoneIdNoScene = spawnPt.saveZoneId.GetStoneIdWithoutScene();
            string stoneSceneId = spawnPt.saveZoneId.GetStoneSceneId();
            foreach (KeyValuePair<string, SaveStoneData> pair in SaveStoneDatabase.Instance.table)
            {
                string dbStoneIdNoScene = pair.Key.GetStoneIdWithoutScene();
                string dbStoneSceneId = pair.Key.GetStoneSceneId();
                if (stoneIdNoScene != dbStoneIdNoScene || dbStoneSceneId != mainOverworldSceneId)
                    continue;

                foundLink = true;
                string prevLink;
                if (table.TryGetValue(spawnPt.saveZoneId, out prevLink))
                {
                    if (prevLink != pair.Key)
                        Debug.LogError($"Autosave zone {spawnPt.saveZoneId} in scene already has a link to stone id {prevLink} when we're trying to link it to stone {pair.Key}. Entry not changed.");
                }
                else
                {
                    table[spawnPt.saveZoneId] = pair.Key;
                }
            }


            if (!foundLink)
                Debug.LogError($"Automatic linkage for autosave zone {spawnPt.saveZoneId} not found in SaveStoneDatabase.");
        }
    }

}
