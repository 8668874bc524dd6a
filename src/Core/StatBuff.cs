/*
 * Holds stat buff values: the base class stores a settable integer, and the multiplicative kind
 * computes its value from a stat's base value on each read.
 */
namespace Core
{
    public class StatBuff
    {
        public virtual int value { get; set; }
    }

    public class StatBuffMultiplicative : StatBuff
    {
        /// <summary>
        /// The product is truncated toward zero; base 15 with multiplier 1.5 gives 22.
        /// </summary>
        public override int value => (int) (agentStat.baseValue * multiplier);
        public float multiplier { get; private set; }
        
        private CombatAgentStat agentStat;

        public StatBuffMultiplicative(float multiplierValue, CombatAgentStat stat)
        {
            agentStat = stat;
            multiplier = multiplierValue;
        }
    }
}
