/*
 * Component in the Game and World contexts storing a float duration.
 */
using Entitas;

[Game, World]
public class SpawnerOverrideDurationComponent : IComponent
{
    public float value;
}
