using Entitas;

/// <summary>
/// A flag with no fields; Entitas generates a bool property for it.
/// </summary>
[Game]
//Use whenever you want to flag an entities state as "fleeing"
public class Fleeing : IComponent { }
