/*
 * Serializable game-over advice entry: a content line, an advice type and a probability value kept
 * between 1 and 20. It also holds an optional scene and a list of unit configs.
 */
using ProjectStar;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GameOverAdviceInfo
{
    public BasicLine content;
    public GameOverSpecificAdviceType adviceType;
    [RangeAttribute(1,20)] public int adviceProbabilty = 1;
    public SceneData sceneData;
    public List<UnitConfig> possibleUnitConfigs = new List<UnitConfig>();
        
    void Reset()
    {
        sceneData = null;
        possibleUnitConfigs.Clear();
    }
}
