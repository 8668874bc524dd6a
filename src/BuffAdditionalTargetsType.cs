using UnityEngine;

// this relates to adding more targets after event has been completed.
// only applicable to a few spells
public enum BuffAdditionalTargetsType
{
    NONE,
    RANDOM_TARGETS_IN_AOE,
    ALL_TARGETS_IN_AOE,
}

/// <summary>
/// Lifecycle events raised when a buff changes.
/// </summary>
public enum BuffEventType
{
    ADDED,
    REMOVED,
    REFRESHED
}
