/*
 * Fieldless Game flag, stored as presence with no values.
 */
using Entitas;

[Game]
public class PreviouslyRunningComponent : IComponent { }
