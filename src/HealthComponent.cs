/*
 * Game component storing health as a plain int with no bounds applied.
 */
using Entitas;
using Gardaro;

[Game]
public class HealthComponent : IComponent {
  public int value;
}
