/*
 * Int counter component registered in both the Game and Combat contexts.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
public class IntCounterComponent : IComponent {
  public int value;
}
