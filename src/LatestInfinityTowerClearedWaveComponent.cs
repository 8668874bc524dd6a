/*
 * Unique Game component holding one int, the latest cleared wave number.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Unique]
public class LatestInfinityTowerClearedWaveComponent: IComponent {
  public int value;
}
