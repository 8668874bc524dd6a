/*
 * Looks up a spell's attack-stat multiplier: it resolves the level config, then returns the stat's
 * multiplier only when the attack stat's flags include the queried stat, and returns 0 otherwise.
 */
using Gardaro;

public static class SpellFormula
{
    public static float GetSpellAttackStatMultiplier(SpellConfigBase spellConfig,
                                                     AttackStatFlags queryStatType,
                                                     int spellLevel)
    {
        return SpellFormula.GetSpellAttackStatMultiplier(spellConfig.GetConfigAtLevel(spellLevel), queryStatType);
    }

    public static float GetSpellAttackStatMultiplier(SpellLevelConfigBase spellLevelConfig,
                                                     AttackStatFlags queryStatType)
    {
        if (spellLevelConfig == null)
            return 0;

        AttackStat attackStatRef = spellLevelConfig.GetAttackStat();

        // HasFlag needs every bit of queryStatType, so a combined query matches only when all its
        // stats are present.
        if (attackStatRef != null && attackStatRef.attackStatFlags.HasFlag(queryStatType))
        {
            return attackStatRef.GetSpecificMultiplier(queryStatType);
        }

        return 0;
    }

}
