/*
 * Gardaro FloatStat recovery settings, plus one float elapsed timer.
 */
using Entitas;
using Gardaro;

[Game]
public class RecoveryComponent : IComponent {
    public FloatStat stat;
    public float elapsed;
    public FloatStat AggroDelay;
    public FloatStat recoveryAmt;
}
