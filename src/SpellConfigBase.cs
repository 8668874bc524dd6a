/*
 * Base for spell configs. Subclasses supply the ordered level list, and the level queries here
 * treat it as 1-based. It also holds the base upgrade cost and its multiplier.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class SpellConfigBase : GenericDatabaseEntry {
   
    public int baseUpgradeCost;
    public float incrementBaseUpgradeCostMultiplier;

    public int GetMaxLevel() {
        SpellLevelConfigBase config;
        return GetMaxLevel(out config);
    }

    /// <summary>
    /// The max level is the level count, and the last level's config is passed out. An empty list
    /// makes the index -1 and throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetMaxLevel(out SpellLevelConfigBase spellLevelConfig) {
        var levels = GetSpellLevels();

        spellLevelConfig = levels[levels.Count - 1];
        return levels.Count;
    }

    public SpellLevelConfigBase GetConfigAtLevel(int level) {
        int lvlIdx = level - 1;
        var levels = GetSpellLevels();

        // Level 1 maps to index 0. With 3 levels, level 3 returns index 2, while level 4, level 0
        // or a negative level return null.
        if (levels.Count > lvlIdx && level > 0)
            return levels[lvlIdx];

        return null;
    }

    public abstract List<SpellLevelConfigBase> GetSpellLevels();
}
