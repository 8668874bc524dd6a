using System.Collections.Generic;
using Core;

/// <summary>
/// Holds a stat with a base value and il holds the hud feedback (buff|debuff feedback value)
/// </summary>
[System.Serializable]
public class CombatAgentStat
{
    public int baseValue;
    /// <summary>
    /// Recomputed on every read as the sum of all buffs. With no buffs it is 0.
    /// </summary>
    public int bonusValue
    {
        get
        {
            int val = 0;
            foreach (StatBuff statBuff in buffs)
            {
                val += statBuff.value;
            }
            return val;
        }
    }
    public int value
    {
        get
        {
            return baseValue + bonusValue;
        }
    }

    /// <summary>
    /// Not serialized, so buffs are never saved with the stat.
    /// </summary>
    [System.NonSerialized] public HashSet<StatBuff> buffs = new HashSet<StatBuff>();

    public CombatAgentStat(int baseVal)
    {
        this.baseValue = baseVal;
    }

    /// <summary>
    /// A null stat reads as 0.
    /// </summary>
    public static implicit operator int(CombatAgentStat stat) 
    {
        if(stat is null)
        {
            return 0;
        }
        
        return stat.value;
    }
}
