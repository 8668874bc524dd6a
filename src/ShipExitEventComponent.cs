/*
 * Game-context flag component with no fields; presence alone matters.
 */
using Entitas;

[Game]
public class ShipExitEventComponent : IComponent {}
