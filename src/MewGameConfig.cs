/*
 * Holds the modifier and reward definitions for mew game runs and picks the reward matching how
 * many modifier flags are set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MewGameConfig : AddressableSingletonScriptableObject<MewGameConfig>
{
    public List<MewGameModifierData> mewGameModifiers;
    public List<MewGameRewardData> mewGameRewards;

    public MewGameFlags impawsibleMewGameModifiers = 0;

    public MewGameRewardData GetMewGameReward(MewGameFlags flag)
    {
        int modifierCount = GetMewGameModifierCount(flag);

        // Find returns null when no reward lists that count.
        return mewGameRewards.Find((item) => item.mewModifierCount == modifierCount);
    }

    public int GetMewGameModifierCount(MewGameFlags flag)
    {
        int modifierFlagCount = 0;

        while (flag != 0)
        {
            // flag & (flag - 1) clears the lowest set bit, so 0b1011 takes three passes.
            var removeLastFlag = flag & (flag - 1);
            flag = removeLastFlag;
            modifierFlagCount++;
        }

        return modifierFlagCount;
    }

    public bool GetImpawsibleChallenge(MewGameFlags flag)
    {
        // True when flag contains every impawsible modifier; with none configured (0), any flag
        // passes.
        return (impawsibleMewGameModifiers & flag) == impawsibleMewGameModifiers;
    }
}
