/*
 * Scene data lookup that routes demo and preview overworld names to the main overworld entry and
 * lists the overworld scenes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProjectStar;

[System.Serializable]
public class SceneDatabase : DatabaseBase<SceneDatabase, SceneData>
{
    public override SceneData GetEntry(string key)
    {
        if(key == Constants.DemoOverworldSceneName || key == Constants.PreviewOverworldSceneName)
        {
            key = Constants.MainOverworldSceneName;
        }
        return base.GetEntry(key);
    }

    public IEnumerable<string> GetOverworldSceneNames()
    {
        foreach (var item in contentTable)
        {
            if (item.Value.isOverworld)
            {
                yield return item.Key;
            }
        }
        // Both overworld enumerators end with one extra null after the matches, so callers must
        // skip a null element. An empty database yields just that null.
        yield return null;
    }

    public IEnumerable<SceneData> GetOverworldSceneData()
    {
        foreach (var item in contentTable)
        {
            if (item.Value.isOverworld)
            {
                yield return item.Value;
            }
        }
        yield return null;
    }
}
