/// <summary>
/// Comparison TriggerHelper.Compare applies.
/// </summary>
public enum TriggerValueComparison
{
    Equal,
    LessThan,
    LessThanOrEqual,
    GreaterThan,
    GreatherThanOrEqual,
    NotEqual,
}
