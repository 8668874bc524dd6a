/*
 * Fieldless Game flag with no data fields.
 */
using Entitas;

[Game]
public class ProcessingDestinationRelayComponent : IComponent { }
