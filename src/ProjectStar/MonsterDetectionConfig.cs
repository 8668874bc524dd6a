/*
 * ReviveConfig variant that reports itself as a monster detection config and turns off showing the
 * revive amount per tick.
 */
using System;

namespace ProjectStar
{
    [Serializable]
    public class MonsterDetectionConfig : ReviveConfig
    {
        protected override bool canShowReviveAmountPerTick()
        {
            return false;
        }

        protected override bool IsMonsterDetectionConfig()
        {
            return true;
        }
    }
}
