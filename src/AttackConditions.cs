/// <summary>
/// Lists three attack condition kinds, valued 0 to 2 in the order declared.
/// </summary>
public enum AttackConditions
{
    DistanceToTarget,
    WithinSight,
    TargetOnShipOrWaterOrUnreachable,
}
